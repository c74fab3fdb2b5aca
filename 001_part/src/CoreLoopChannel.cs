using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/CoreLoopChannel" )]
public class CoreLoopChannel : ScriptableObject {
    public event Action onInitGame;
    public event Action onStartGame;
    public event Action onFinishGame;
    public event Action onEndGame;

    public event Action onFinishByComplete;
    public event Action onFinishEndless;
    public event Action onFinishUnderSurface;
    public event Action onFinishOnSurface;

    /// <summary>
    /// Pause and resume stand apart from the finish sequence and raise no other event.
    /// </summary>
    public event Action onPauseFlowPlant;
    public event Action onResumeFlowPlant;

    public void TriggerInit()
    {
        onInitGame?.Invoke();
    }

    public void TriggerStart()
    {
        onStartGame?.Invoke();
    }

    public void TriggerFinishByComplete()
    {
        TriggerFinish( onFinishByComplete );
    }

    public void TriggerFinishEndless()
    {
        TriggerFinish( onFinishEndless );
    }

    public void TriggerFinishUnderSurface()
    {
        TriggerFinish( onFinishUnderSurface );
    }

    public void TriggerFinishOnSurface()
    {
        TriggerFinish( onFinishOnSurface );
    }

    public void TriggerPauseFlowPlant()
    {
        onPauseFlowPlant?.Invoke();
    }

    public void TriggerResumeFlowPlant()
    {
        onResumeFlowPlant?.Invoke();
    }

    /// <summary>
    /// Every ending raises onFinishGame first, then its own event, then onEndGame.
    /// </summary>
    private void TriggerFinish( Action ending )
    {
        onFinishGame?.Invoke();
        // An ending with no listener is skipped, but onFinishGame and onEndGame are still raised.
        ending?.Invoke();
        onEndGame?.Invoke();
    }
}
