/*
 * Mirrors the live score into a TextMeshPro label. While the component is enabled it listens to
 * the score channel and writes each received value as plain digits.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class ScoreText : MonoBehaviour {
    [SerializeField]
    private ScoreChannel scoreChannel;

    [SerializeField]
    private TextMeshProUGUI textMeshProUGUI;

    /// <summary>
    /// Runs in the editor and fills the label from the same GameObject, where RequireComponent
    /// guarantees a TextMeshProUGUI exists.
    /// </summary>
    private void OnValidate()
    {
        if ( textMeshProUGUI == null ) {
            textMeshProUGUI = GetComponent<TextMeshProUGUI>();
        }
    }

    private void OnEnable()
    {
        scoreChannel.onUpdateScore += SetScore;
    }

    private void OnDisable()
    {
        scoreChannel.onUpdateScore -= SetScore;
    }

    private void SetScore( int score )
    {
        textMeshProUGUI.SetText( score.ToString() );
    }
}
