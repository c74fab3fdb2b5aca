using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as Unity would load it: the channel assets, the text database
/// filled from its data file, and the objects created inactive, their serialized fields set, then
/// activated, LevelContainer first and RootGameManager next.
/// </summary>
public class Scene {
    /// <summary>
    /// With these thresholds the fifth success reaches the surface and the tenth reaches the end.
    /// </summary>
    public const int SURFACE_SCORE = 5;
    public const int END_SCORE = 10;

    public readonly TextMeshProUGUI leftText;
    public readonly TextMeshProUGUI rightText;
    public readonly TextMeshProUGUI clockText;
    public readonly TextMeshProUGUI scoreText;
    public readonly Camera camera;
    public readonly GameObject environment;
    public readonly QuitGame quitButton;
    public readonly CoreLoopChannel coreLoopChannel;

    private readonly List<GameObject> roots = new List<GameObject>();

    public Scene( bool isEndless )
    {
        var typerChannel = ScriptableObject.CreateInstance<TyperChannel>();
        var successTyperChannel = ScriptableObject.CreateInstance<SuccessTyperChannel>();
        var timerChannel = ScriptableObject.CreateInstance<TimerChannel>();
        var scoreChannel = ScriptableObject.CreateInstance<ScoreChannel>();
        coreLoopChannel = ScriptableObject.CreateInstance<CoreLoopChannel>();
        var plantChannel = ScriptableObject.CreateInstance<PlantGenerationFeedbackChannel>();
        // Each side gets its own channel instance, so a raise on one is not heard by the other.
        var leftChannel = ScriptableObject.CreateInstance<TextToConvalidateChannel>();
        var rightChannel = ScriptableObject.CreateInstance<TextToConvalidateChannel>();
        var textDatabase = ScriptableObject.CreateInstance<TextDatabase>();
        // The data file is read from beside the executable; File.ReadAllText throws if it is
        // missing.
        JsonUtility.FromJsonOverwrite( File.ReadAllText( Path.Combine( AppContext.BaseDirectory, "data", "TextDatabase.json" ) ), textDatabase );

        // Root gives an inactive object, so every serialized field is set before any Awake or
        // OnEnable runs. Otherwise LevelContainer's OnEnable would subscribe through a null
        // channel.
        Host.AddSerialized<LevelContainer>( Root( "Level" ), ( "levelEndLess", isEndless ), ( "surfaceScore", SURFACE_SCORE ), ( "endScore", END_SCORE ),
            ( "successTyperChannel", successTyperChannel ), ( "scoreChannel", scoreChannel ) );
        Host.AddSerialized<RootGameManager>( Root( "Game" ), ( "textDatabase", textDatabase ), ( "timerChannel", timerChannel ),
            ( "successTyperChannel", successTyperChannel ), ( "coreLoopChannel", coreLoopChannel ),
            ( "leftTextToConvalidateChannel", leftChannel ), ( "rightTextToConvalidateChannel", rightChannel ) );
        Host.AddSerialized<Typer>( Root( "Typer" ), ( "typerChannel", typerChannel ) );

        // Left, then right. Only the names, the channel and isLeftText differ between the two
        // passes.
        foreach ( bool isLeft in new[] { true, false } ) {
            GameObject side = Root( isLeft ? "Left" : "Right" );
            // The phrase object starts inactive and is handed to TextConvalidation as aspect.
            GameObject aspect = Child( side, isLeft ? "Left phrase" : "Right phrase", false );
            TextMeshProUGUI text = aspect.AddComponent<TextMeshProUGUI>();
            Host.AddSerialized<TextConvalidation>( side, ( "typerChannel", typerChannel ), ( "successTyperChannel", successTyperChannel ),
                ( "textToConvalidateChannel", isLeft ? leftChannel : rightChannel ), ( "coreLoopChannel", coreLoopChannel ),
                ( "aspect", aspect ), ( "textMesh", text ), ( "isLeftText", isLeft ),
                ( "guessedColor", new Color( 0.2f, 0.8f, 0.2f ) ), ( "toGuessColor", new Color( 1f, 1f, 1f ) ) );
            // Each readonly text field is assigned exactly once, on its own pass.
            if ( isLeft ) {
                leftText = text;
            }
            else {
                rightText = text;
            }
        }

        GameObject clock = Root( "Clock" );
        GameObject clockAspect = Child( clock, "Time left", false );
        clockText = clockAspect.AddComponent<TextMeshProUGUI>();
        Host.AddSerialized<TimerClockUI>( clock, ( "aspect", clockAspect ), ( "textMesh", clockText ),
            ( "coreLoopChannel", coreLoopChannel ), ( "timerChannel", timerChannel ) );

        GameObject days = Root( "Days" );
        scoreText = days.AddComponent<TextMeshProUGUI>();
        // Set by hand, since no score event is raised before the first success.
        scoreText.SetText( "0" );
        Host.AddSerialized<ScoreText>( days, ( "scoreChannel", scoreChannel ), ( "textMeshProUGUI", scoreText ) );

        GameObject sound = Root( "Sound" );
        // The clips carry names only, no sound data.
        Host.AddSerialized<SoundProvider>( sound, ( "audioSource", sound.AddComponent<AudioSource>() ),
            ( "successTyperChannel", successTyperChannel ), ( "scoreChannel", scoreChannel ),
            ( "pop", new AudioClip { name = "pop" } ), ( "onSurfaceSound", new AudioClip { name = "surface" } ), ( "win", new AudioClip { name = "win" } ) );

        GameObject cameraObject = Root( "Camera" );
        cameraObject.transform.position = new Vector3( 0, 0, -10 );
        camera = cameraObject.AddComponent<Camera>();
        environment = Child( cameraObject, "Environment", true );
        Host.AddSerialized<CameraPlantFollow>( cameraObject, ( "envirementSurfaceFollower", environment ), ( "plantGenerationFeedbackChannel", plantChannel ),
            ( "secondToMoveToLook", 0.5f ), ( "offset", new Vector2( 0, 1 ) ) );

        Host.AddSerialized<PlantGenerator>( Root( "Plant" ), ( "successTyperChannel", successTyperChannel ), ( "coreLoopChannel", coreLoopChannel ),
            ( "plantGenerationFeedbackChannel", plantChannel ), ( "sectionHeight", 1f ), ( "secondToGrowSection", 0.5f ) );

        GameObject endScreens = Root( "End screens" );
        // The titles must stay in the order of the fields below: complete, endless, under surface,
        // on surface.
        var screens = new[] { "THE PLANT REACHED ITS END", "THE ENDLESS GROWTH IS OVER", "THE PLANT NEVER SAW THE SURFACE", "THE PLANT REACHED THE SURFACE" }
            .Select( title => EndScreenWith( endScreens, title ) ).ToArray();
        // Esc reaches this QuitGame whether or not its screen is open.
        quitButton = screens[ 0 ].GetComponent<QuitGame>();
        Host.AddSerialized<EndScreen>( endScreens, ( "coreLoopChannel", coreLoopChannel ), ( "completeScreen", screens[ 0 ] ),
            ( "endlessScreen", screens[ 1 ] ), ( "underSurfaceScreen", screens[ 2 ] ), ( "onSurfaceScreen", screens[ 3 ] ) );

        // Activation follows the order of roots, so LevelContainer subscribes to
        // successTyperChannel before RootGameManager and the rest wake. Active children wake with
        // their root.
        foreach ( GameObject root in roots ) {
            root.SetActive( true );
        }
    }

    /// <summary>
    /// Each active text as "name: text", in scene order.
    /// </summary>
    public IEnumerable<string> ActiveTexts()
    {
        return UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Select( text => text.gameObject.name + ": " + text.text );
    }

    private GameObject Root( string name )
    {
        var root = new GameObject( name );
        root.SetActive( false );
        roots.Add( root );
        return root;
    }

    /// <summary>
    /// The parent is set after SetActive, while the child holds no components, so nothing wakes.
    /// Components added later wake only once the whole root chain is active.
    /// </summary>
    private static GameObject Child( GameObject parent, string name, bool isActive )
    {
        var child = new GameObject( name );
        child.SetActive( isActive );
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject EndScreenWith( GameObject parent, string title )
    {
        // Inactive, so its QuitGame and ScoreReachedText stay asleep until EndScreen opens it,
        // even though Title and Score are active in themselves.
        GameObject screen = Child( parent, "End screen", false );
        screen.AddComponent<QuitGame>();
        Child( screen, "Title", true ).AddComponent<TextMeshProUGUI>().SetText( title );
        GameObject score = Child( screen, "Score", true );
        Host.AddSerialized<ScoreReachedText>( score, ( "textMeshProUGUI", score.AddComponent<TextMeshProUGUI>() ) );
        return screen;
    }
}
