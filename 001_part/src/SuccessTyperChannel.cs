using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/SuccessTyperChannel" )]
public class SuccessTyperChannel : ScriptableObject {
    /// <summary>
    /// Raised when a phrase is completed; the flag is true for the left phrase.
    /// </summary>
    public event Action<bool> onSuccess;

    public void InvokeSuccess( bool isLeftText )
    {
        onSuccess?.Invoke( isLeftText );
    }
}
