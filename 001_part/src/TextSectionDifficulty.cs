/*
 * Serializable section holding a minimum score, a list of texts and a time limit. randomText
 * returns a random entry, or a placeholder when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TextSectionDifficulty {
    public int difficultyMinScore => minScore;
    public string randomText => texts.Count != 0 ? texts[ Random.Range( 0, texts.Count ) ] : "-NoText-";
    public int Count => texts.Count;
    public float timeForConvalidate => time;

    [SerializeField]
    private int minScore;

    [SerializeField]
    private List<string> texts;

    [SerializeField]
    private float time;
}
