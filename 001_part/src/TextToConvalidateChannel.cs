/*
 * Asset used as a broadcast point: SetTextToConvalidate raises the event for every subscriber and
 * does nothing when there are none.
 */
using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/TextToCanvalidateChannel")]
public class TextToConvalidateChannel : ScriptableObject {
    public event Action<string> onSetTextConvalidation;

    public void SetTextToConvalidate( string text )
    {
        onSetTextConvalidation?.Invoke( text );
    }
}
