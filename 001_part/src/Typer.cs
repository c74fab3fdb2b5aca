using UnityEngine;

public class Typer : MonoBehaviour {
    [SerializeField]
    private TyperChannel typerChannel;

    /// <summary>
    /// Every character typed this frame is sent, in the order it was typed.
    /// </summary>
    private void Update()
    {
        foreach ( char character in Input.inputString ) {
            typerChannel.SendCharacter( character );
        }
    }
}
