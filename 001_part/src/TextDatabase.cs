/*
 * Holds the difficulty sections of texts and picks two different texts plus a time limit for a
 * given score. The section used is the last one in list order whose minimum the score reaches, or
 * the first one otherwise. When there are no sections, or a section has fewer than two texts, it
 * returns placeholder texts and a time of zero.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/TextDatabase" )]
public class TextDatabase : ScriptableObject {
    [SerializeField]
    private List<TextSectionDifficulty> sections;

    public void GetSectionByScore( int score, out string firstText, out string secondText, out float time )
    {
        var section = GetSectionDifficulty( score );
        if ( section == null ) {
            firstText = "--NoSection--";
            secondText = "--NoSection--";
            time = 0.0f;
            return;
        }
        // At least two entries are needed so the redraw below can land on a different text.
        if ( section.Count <= 1 ) {
            firstText = "--TooLow--";
            secondText = "--TooLow--";
            time = 0.0f;
            return;
        }

        firstText = section.randomText;
        BeSureInNotDuplicate( section, in firstText, out secondText );
        time = section.timeForConvalidate;
    }

    private TextSectionDifficulty GetSectionDifficulty( int score )
    {
        if ( sections.Count == 0 ) {
            return null;
        }

        int lastIndex = 0;
        // The whole list is scanned without stopping. With minimums 0, 10 and 25, a score of 12
        // picks index 1, and a score below every minimum stays at index 0.
        for ( int i = 0; i < sections.Count; i++ ) {
            if ( score >= sections[i].difficultyMinScore ) {
                lastIndex = i;
            }
        }

        return sections[ lastIndex ];
    }

    /// <summary>
    /// Calls itself again with a new random draw until the result differs from the given text.
    /// </summary>
    private void BeSureInNotDuplicate( TextSectionDifficulty textSectionDifficulty, in string text, out string textToBeUnique )
    {
        textToBeUnique = textSectionDifficulty.randomText;

        if ( textToBeUnique.Equals( text ) ) {
            BeSureInNotDuplicate( textSectionDifficulty, in text, out textToBeUnique );
        }
    }
}
