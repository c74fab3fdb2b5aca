/*
 * Writes the score stored in LevelContainer as a days-passed message each time the object is
 * enabled. The value is read once per enable and not updated afterwards.
 */
using TMPro;
using UnityEngine;

public class ScoreReachedText : MonoBehaviour {

    [SerializeField]
    private TextMeshProUGUI textMeshProUGUI;

    /// <summary>
    /// Runs in the editor and fills a missing label reference from the same GameObject.
    /// </summary>
    private void OnValidate()
    {
        if ( textMeshProUGUI == null ) {
            textMeshProUGUI = GetComponent<TextMeshProUGUI>();
        }
    }

    private void OnEnable()
    {
        SetScore( LevelContainer.instance.score );
    }

    private void SetScore( int score )
    {
        textMeshProUGUI.SetText( string.Format( "{0} DAYS HAVE PASSED", score ) );
    }
}
