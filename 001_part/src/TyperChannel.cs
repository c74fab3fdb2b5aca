/*
 * Relays each typed character to any handlers attached to its public delegate field. With no
 * handler attached, a send does nothing.
 */
using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/TyperChannel" )]
public class TyperChannel : ScriptableObject {
    public Action<char> onCharacterSended;

    public void SendCharacter( char character )
    {
        onCharacterSended?.Invoke( character );
    }
}
