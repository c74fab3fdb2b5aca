using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/TimerChannel" )]
public class TimerChannel : ScriptableObject {
    /// <summary>
    /// Both raises do nothing while no listener is subscribed.
    /// </summary>
    public event Action<float> onSetTimer;
    public event Action onFinishTimer;

    public void SetTimerTime( float time )
    {
        onSetTimer?.Invoke( time );
    }

    public void InvokeFinishTimer()
    {
        onFinishTimer?.Invoke();
    }
}
