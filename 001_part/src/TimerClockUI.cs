/*
 * Counts down the time limit for each text and shows it on a label. SetTimer from the timer
 * channel starts the count. Update subtracts frame time and, when the count reaches zero, raises
 * the finish-timer event and shows zero. Pause and resume events switch running off and on. The
 * game-finish event stops the count until the next init. Start and end events show and hide the
 * visual root.
 */
using TMPro;
using UnityEngine;

public class TimerClockUI : MonoBehaviour {

    [SerializeField]
    private GameObject aspect;

    [SerializeField]
    private TextMeshProUGUI textMesh;

    [SerializeField]
    private CoreLoopChannel coreLoopChannel;

    [SerializeField]
    private TimerChannel timerChannel;

    private const string ZERO_CLOCK = "0.0";

    private float remainingTime;
    private bool isRunning;
    private bool isFinish;

    private void OnEnable()
    {
        timerChannel.onSetTimer += SetTimer;
        coreLoopChannel.onInitGame += ResetClock;

        coreLoopChannel.onStartGame += ShowTimer;
        coreLoopChannel.onFinishGame += FinishTimer;
        coreLoopChannel.onEndGame += HideTimer;

        coreLoopChannel.onPauseFlowPlant += StopTimer;
        coreLoopChannel.onResumeFlowPlant += ResumeTimer;
    }

    private void OnDisable()
    {
        timerChannel.onSetTimer -= SetTimer;
        coreLoopChannel.onInitGame -= ResetClock;

        coreLoopChannel.onStartGame -= ShowTimer;
        coreLoopChannel.onFinishGame -= FinishTimer;
        coreLoopChannel.onEndGame -= HideTimer;

        coreLoopChannel.onPauseFlowPlant -= StopTimer;
        coreLoopChannel.onResumeFlowPlant -= ResumeTimer;
    }

    private void ResetClock()
    {
        // Only the finished flag and the label are reset. isRunning and remainingTime keep their
        // values until the next SetTimer.
        isFinish = false;
        textMesh.text = ZERO_CLOCK;
    }

    /// <summary>
    /// Once the game finishes the countdown stays stopped until the next game's init clears
    /// isFinish.
    /// </summary>
    private void Update()
    {
        if ( !isRunning || isFinish ) {
            return;
        }

        // After expiry, remainingTime stays at or below zero, so this return stops the finish
        // event from firing again every frame. This lasts until SetTimer gives a new time.
        if ( remainingTime <= 0.0f ) {
            return;
        }

        remainingTime -= Time.deltaTime;
        if ( remainingTime <= 0.0f ) {
            timerChannel.InvokeFinishTimer();
            textMesh.text = ZERO_CLOCK;
            return;
        }

        // F2 formatting follows the current culture and may use a comma. The replace forces a dot,
        // so "3,14" becomes "3.14".
        textMesh.text = string.Format( "{0:F2}", remainingTime ).Replace(',','.');
    }

    private void ShowTimer()
    {
        aspect.SetActive( true );
    }

    private void HideTimer()
    {
        aspect.SetActive( false );
    }

    private void ResumeTimer()
    {
        isRunning = true;
    }

    private void StopTimer()
    {
        isRunning = false;
    }

    private void FinishTimer()
    {
        isRunning = false;
        isFinish = true;
        textMesh.text = ZERO_CLOCK;
    }

    private void SetTimer( float time )
    {
        // A new time also restarts a count that was paused.
        isRunning = true;
        remainingTime = time;
        textMesh.text = string.Format( "{0:F2}", remainingTime ).Replace(',','.');
    }
}
