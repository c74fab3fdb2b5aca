/*
 * Plays the game scene frame by frame at 0.125 s a frame, typing phrases by setting
 * Input.inputString for a single frame. Every message that reaches the static log event is
 * collected as a sound name, such as "pop", "surface" or "win". The handler is added in the
 * constructor and removed in Dispose, so no handler from one test receives another test's
 * messages. Results are read from the scene's texts, clock and camera after each burst of frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scene that the start builds, a frame at a time.
/// </summary>
public class GameTests : IDisposable {
    /// <summary>
    /// Clock example: ten seconds less one frame is 9.875, which the clock shows as 9.88.
    /// </summary>
    private const float FRAME = 0.125f;

    private readonly List<string> sounds = new List<string>();
    private Scene scene;

    public GameTests()
    {
        Host.UnloadScene();
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
    }

    private void OnLog( string message, string stackTrace, LogType type )
    {
        sounds.Add( message );
    }

    private void Play( bool isEndless = false )
    {
        scene = new Scene( isEndless );
        // A first frame runs right away, so every test begins with the clock one frame down.
        Frames( 1 );
    }

    private static void Frames( int count )
    {
        for ( int i = 0; i < count; i++ ) {
            Host.RunFrame( FRAME );
        }
    }

    private static void Type( string keys )
    {
        Input.inputString = keys;
        Frames( 1 );
        // Clearing the keys after one frame keeps them from being typed again on the next frame.
        Input.inputString = "";
    }

    /// <summary>
    /// Removes rich-text tags such as &lt;color=#33CC33&gt;, leaving only the phrase letters.
    /// </summary>
    private static string Plain( TextMeshProUGUI text ) => Regex.Replace( text.text, "<[^>]*>", "" );

    /// <summary>
    /// Types the left phrase and waits while the section grows.
    /// </summary>
    private void Succeed( int times )
    {
        for ( int i = 0; i < times; i++ ) {
            Type( Plain( scene.leftText ) );
            // Four frames, 0.5 s, give the section time to grow before the next phrase is typed.
            Frames( 4 );
        }
    }

    [Fact]
    public void StartShowsTheFirstPairWithItsSectionsClock()
    {
        Play();

        var texts = scene.ActiveTexts().ToList();
        Assert.Contains( "Left phrase: " + scene.leftText.text, texts );
        Assert.Contains( "Right phrase: " + scene.rightText.text, texts );
        // A phrase starts as lowercase letters only, and the two sides always differ.
        Assert.Matches( "^[a-z]+$", Plain( scene.leftText ) );
        Assert.NotEqual( Plain( scene.leftText ), Plain( scene.rightText ) );
        Assert.Contains( "Time left: 9.88", texts );
    }

    [Fact]
    public void TypingAPhraseIgnoresCaseAndWrongKeysThenCountsADay()
    {
        Play();
        string phrase = Plain( scene.leftText );

        // The uppercase first letter still counts, the '#' is skipped, and only the typed part
        // turns green.
        Type( phrase.Substring( 0, 1 ).ToUpper() + "#" );
        Assert.Equal( "<color=#33CC33>" + phrase[ 0 ] + "</color><color=#FFFFFF>" + phrase.Substring( 1 ) + "</color>", scene.leftText.text );

        Type( phrase.Substring( 1 ).ToUpper() );
        // Finishing the phrase scores a day, logs one "pop", starts a new all-white phrase and
        // resets the clock to 10.00.
        Assert.Equal( "1", scene.scoreText.text );
        Assert.Equal( new[] { "pop" }, sounds );
        Assert.StartsWith( "<color=#FFFFFF>", scene.leftText.text );
        Assert.Equal( "10.00", scene.clockText.text );
    }

    [Fact]
    public void ASectionGrowsWhileTheClockStandsAndTheCameraGlidesToIt()
    {
        Play();
        Succeed( 1 );

        // The clock stands while the section grows and resumes one frame later.
        Assert.Equal( "10.00", scene.clockText.text );
        Assert.True( new Vector3( 0, 0.5f + 1f, -10 ) == scene.camera.transform.position );
        Assert.Equal( scene.camera.transform, scene.environment.transform.parent );
        Frames( 1 );
        Assert.Equal( "9.88", scene.clockText.text );
    }

    [Fact]
    public void OnTheSurfaceTheFollowerStaysBehindAndTheSurfaceSoundPlays()
    {
        Play();
        Succeed( Scene.SURFACE_SCORE - 1 );
        Assert.DoesNotContain( "surface", sounds );
        Assert.Equal( scene.camera.transform, scene.environment.transform.parent );

        // From the surface score on, the environment is unparented and stays put, each success
        // logs "surface", the clock restarts at 8.00 and phrases contain spaces.
        Succeed( 1 );
        Assert.Null( scene.environment.transform.parent );
        Vector3 leftBehind = scene.environment.transform.position;
        Succeed( 1 );

        Assert.True( leftBehind == scene.environment.transform.position );
        Assert.Equal( 2, sounds.Count( sound => sound == "surface" ) );
        Assert.Equal( "8.00", scene.clockText.text );
        Assert.Contains( " ", Plain( scene.leftText ) );
    }

    [Fact]
    public void ReachingTheEndFinishesByCompletionWithTheLastPlant()
    {
        Play();
        Succeed( Scene.END_SCORE );

        var texts = scene.ActiveTexts().ToList();
        Assert.Contains( "Title: THE PLANT REACHED ITS END", texts );
        Assert.Contains( "Score: 10 DAYS HAVE PASSED", texts );
        Assert.DoesNotContain( texts, text => text.StartsWith( "Left phrase" ) || text.StartsWith( "Time left" ) );
        Assert.Equal( 75, scene.camera.fieldOfView );
        // The last three sounds come in the order surface, win, pop.
        Assert.Equal( new[] { "surface", "win", "pop" }, sounds.Skip( sounds.Count - 3 ) );
    }

    [Theory]
    [InlineData( false, 0, "THE PLANT NEVER SAW THE SURFACE" )]
    [InlineData( false, Scene.SURFACE_SCORE, "THE PLANT REACHED THE SURFACE" )]
    [InlineData( true, Scene.END_SCORE, "THE ENDLESS GROWTH IS OVER" )]
    public void TheClockAtZeroOpensThatEndingsScreen( bool isEndless, int days, string title )
    {
        Play( isEndless );
        Succeed( days );
        // One hundred frames are 12.5 s, more than any clock these tests show, so the clock runs
        // out.
        Frames( 100 );

        var texts = scene.ActiveTexts().ToList();
        Assert.Contains( "Title: " + title, texts );
        Assert.Contains( "Score: " + days + " DAYS HAVE PASSED", texts );
        // Exactly one title and one score are shown, that is, a single ending screen.
        Assert.Equal( 2, texts.Count( text => text.StartsWith( "Title" ) || text.StartsWith( "Score" ) ) );
        Assert.DoesNotContain( texts, text => text.StartsWith( "Left phrase" ) || text.StartsWith( "Right phrase" ) || text.StartsWith( "Time left" ) );
    }

    [Fact]
    public void ANewGameAfterTheClockRanOutCountsDownAgain()
    {
        Play();
        Frames( 100 );

        // Init has to come before Start, and one frame later the clock counts down from a full
        // section again.
        scene.coreLoopChannel.TriggerInit();
        scene.coreLoopChannel.TriggerStart();
        Frames( 1 );

        Assert.Equal( "9.88", scene.clockText.text );
    }

    [Fact]
    public void QuitRunsTheQuitHandlers()
    {
        Play();
        bool quitting = false;
        Application.quitting += () => quitting = true;

        // The quit button leads to Application.Quit, as the isPlaying check shows, and the level
        // container's instance is then gone.
        scene.quitButton.Quit();

        Assert.True( quitting );
        Assert.False( Application.isPlaying );
        Assert.Null( LevelContainer.instance );
    }
}
