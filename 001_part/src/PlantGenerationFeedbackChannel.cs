using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Keyboard/PlantGenerationFeedbackChannel" )]
public class PlantGenerationFeedbackChannel : ScriptableObject {
    /// <summary>
    /// Both carry the middle of the section just added; the second is raised for the last one.
    /// </summary>
    public event Action<Vector2> onGenerateNewSectionMiddlePosition;
    public event Action<Vector2> onGenerateLastPlant;

    public void GenerateNewSectionMiddlePosition( Vector2 middlePosition )
    {
        onGenerateNewSectionMiddlePosition?.Invoke( middlePosition );
    }

    public void GenerateLastPlant( Vector2 middlePosition )
    {
        onGenerateLastPlant?.Invoke( middlePosition );
    }
}
