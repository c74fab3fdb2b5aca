using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/ScoreChannel" )]
public class ScoreChannel : ScriptableObject {
    /// <summary>
    /// LevelContainer sends the running total here, not the step.
    /// </summary>
    public event Action<int> onUpdateScore;

    public void UpdateScore( int score )
    {
        onUpdateScore?.Invoke( score );
    }
}
