/*
 * Runs the core game loop. On Start it triggers the init event and then the start event through
 * the core loop channel. Starting the game, and each successful typing, draws a new pair of texts
 * for the current score from the database. It sends one text to each side's convalidation channel
 * and the time limit to the timer channel. When the timer finishes, LevelContainer flags choose
 * the ending: endless, under the surface or on the surface. Event handlers are attached in
 * OnEnable and removed in OnDisable.
 */
using Framework.Runtime;
using UnityEngine;

public class RootGameManager : SinglentonMono<RootGameManager> {

    [SerializeField]
    private TextDatabase textDatabase;

    [SerializeField]
    private TimerChannel timerChannel;

    [SerializeField]
    private SuccessTyperChannel successTyperChannel;

    [SerializeField]
    private CoreLoopChannel coreLoopChannel;

    [SerializeField]
    private TextToConvalidateChannel leftTextToConvalidateChannel;

    [SerializeField]
    private TextToConvalidateChannel rightTextToConvalidateChannel;

    protected override void OnEnable()
    {
        base.OnEnable();
        timerChannel.onFinishTimer += OnFinishTimer;
        successTyperChannel.onSuccess += OnCompleteType;
        coreLoopChannel.onStartGame += OnStartGame;
    }

    private void OnDisable()
    {
        timerChannel.onFinishTimer -= OnFinishTimer;
        successTyperChannel.onSuccess -= OnCompleteType;
        coreLoopChannel.onStartGame -= OnStartGame;
    }

    private void Start()
    {
        // Init is raised before start, so the init handlers run before the start handler generates
        // the first pair of texts.
        coreLoopChannel.TriggerInit();
        coreLoopChannel.TriggerStart();
    }

    private void OnStartGame()
    {
        GenerateNewWordForConvalidate();
    }

    /// <summary>
    /// The side flag is ignored, because both sides get new texts after either one succeeds.
    /// </summary>
    private void OnCompleteType( bool _ )
    {
        // A finite level whose end is reached finishes by completion, so no new texts or timer are
        // sent. An endless level never stops here and keeps drawing texts.
        if ( !LevelContainer.instance.isLevelEndLess && LevelContainer.instance.reachedTheEnd ) {
            coreLoopChannel.TriggerFinishByComplete();
            return;
        }

        GenerateNewWordForConvalidate();
    }

    private void GenerateNewWordForConvalidate()
    {
        int currentScore = LevelContainer.instance.score;
        textDatabase.GetSectionByScore( currentScore, out string firstText, out string secondText, out float time );

        leftTextToConvalidateChannel.SetTextToConvalidate( firstText );
        rightTextToConvalidateChannel.SetTextToConvalidate( secondText );
        timerChannel.SetTimerTime( time );
    }

    private void OnFinishTimer()
    {
        // Endless is checked first, so the surface flag never affects how an endless level ends.
        if ( LevelContainer.instance.isLevelEndLess ) {
            coreLoopChannel.TriggerFinishEndless();
            return;
        }

        if ( !LevelContainer.instance.reachedTheSurface ) {
            coreLoopChannel.TriggerFinishUnderSurface();
            return;
        }
        coreLoopChannel.TriggerFinishOnSurface();
    }
}
