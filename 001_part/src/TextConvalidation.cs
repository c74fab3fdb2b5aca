/*
 * Shows one target text and tracks how far the player has typed it. Characters from the typer
 * channel are compared, ignoring case, with the next expected character. The typed prefix and the
 * remaining suffix are drawn in two rich-text colours. When the whole text is matched, it raises
 * success with its side flag. A new text from the convalidation channel resets progress, and so
 * does any success, from either side.
 */
using TMPro;
using UnityEngine;

public class TextConvalidation : MonoBehaviour {

    [Header( "Channels" )]
    [SerializeField]
    private TyperChannel typerChannel;

    [SerializeField]
    private SuccessTyperChannel successTyperChannel;

    [SerializeField]
    private TextToConvalidateChannel textToConvalidateChannel;

    [SerializeField]
    private CoreLoopChannel coreLoopChannel;

    [Header( "Text" )]
    [SerializeField]
    private GameObject aspect;

    [SerializeField]
    private TextMeshProUGUI textMesh;

    [SerializeField]
    private bool isLeftText;

    [Header( "Aspect" )]
    [SerializeField]
    private Color guessedColor;

    [SerializeField]
    private Color toGuessColor;

    private string text = "";
    /// <summary>
    /// Index of the last correctly typed character. A value of -1 means nothing is typed yet, so
    /// the expected character is always at lastIndexFound + 1.
    /// </summary>
    private int lastIndexFound = -1;

    private void OnEnable()
    {
        typerChannel.onCharacterSended += OnCharacterReceived;
        successTyperChannel.onSuccess += OnSuccessReceived;
        textToConvalidateChannel.onSetTextConvalidation += OnChangeTextToConvalidate;
        coreLoopChannel.onInitGame += Init;
        coreLoopChannel.onStartGame += StartLevel;
        coreLoopChannel.onEndGame += EndLevel;
    }

    private void OnDisable()
    {
        typerChannel.onCharacterSended -= OnCharacterReceived;
        successTyperChannel.onSuccess -= OnSuccessReceived;
        textToConvalidateChannel.onSetTextConvalidation -= OnChangeTextToConvalidate;
        coreLoopChannel.onInitGame -= Init;
        coreLoopChannel.onStartGame -= StartLevel;
        coreLoopChannel.onEndGame -= EndLevel;
    }

    private void Init()
    {
        textMesh.SetText( string.Empty );
    }

    private void StartLevel()
    {
        aspect.SetActive( true );
    }

    private void EndLevel()
    {
        aspect.SetActive( false );
    }

    private void OnCharacterReceived( char character )
    {
        // Stops reads past the end, for an empty text and for input after the text is already
        // complete.
        if ( lastIndexFound + 1 >= text.Length ) {
            return;
        }

        // A wrong character is ignored and progress is kept. Example: for "Cat" at -1, typing 'c'
        // matches 'C' and moves the index to 0.
        if ( char.ToLower( text[ lastIndexFound + 1 ] ) == char.ToLower( character ) ) {
            lastIndexFound++;
            OnUpdateIndex();
        }
        // Checked after every received character, so success fires as soon as the last character
        // matches. For "Cat" that happens when the index reaches 2.
        if ( ( lastIndexFound + 1 ) == text.Length ) {
            successTyperChannel.InvokeSuccess( isLeftText );
        }
    }

    /// <summary>
    /// Resets even when the other side succeeded, so both texts start over. The label is redrawn
    /// only when the next text arrives.
    /// </summary>
    private void OnSuccessReceived( bool fromLeft )
    {
        lastIndexFound = -1;
    }

    private void OnChangeTextToConvalidate( string text )
    {
        this.text = text;
        lastIndexFound = -1;
        OnUpdateIndex();
    }


    private void OnUpdateIndex()
    {
        var stringBuilder = new System.Text.StringBuilder();
        if ( lastIndexFound >= 0 ) {
            // Example: for "Cat" at index 0, the guessed part is "C" and the part still to type is
            // "at".
            stringBuilder.Append( "<color=#" + ColorUtility.ToHtmlStringRGB( guessedColor ) + ">" + text[ 0..( lastIndexFound + 1 ) ] + "</color>" );
        }
        
        stringBuilder.Append( "<color=#" + ColorUtility.ToHtmlStringRGB( toGuessColor ) + ">" + text[ ( lastIndexFound + 1 )..text.Length ] + "</color>" );

        textMesh.SetText( stringBuilder.ToString() );
    }
}
