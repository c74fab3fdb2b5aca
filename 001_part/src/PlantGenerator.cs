using System.Collections;
using UnityEngine;

public class PlantGenerator : MonoBehaviour {

    [Header( "Channels" )]
    [SerializeField]
    private SuccessTyperChannel successTyperChannel;

    [SerializeField]
    private CoreLoopChannel coreLoopChannel;

    [SerializeField]
    private PlantGenerationFeedbackChannel plantGenerationFeedbackChannel;

    [Header( "Section" )]
    [SerializeField]
    private float sectionHeight;

    [SerializeField]
    private float secondToGrowSection;

    private Coroutine growRoutine;

    private void OnEnable()
    {
        successTyperChannel.onSuccess += GenerateSection;
    }

    private void OnDisable()
    {
        successTyperChannel.onSuccess -= GenerateSection;
    }

    /// <summary>
    /// Each success stacks a section on top of the plant and pauses the flow while it grows. The
    /// art is missing, so a section is an empty placeholder object.
    /// </summary>
    private void GenerateSection( bool _ )
    {
        coreLoopChannel.TriggerPauseFlowPlant();

        Vector3 middlePosition = transform.position + Vector3.up * ( sectionHeight * ( transform.childCount + 0.5f ) );
        GameObject section = new GameObject( "Section " + transform.childCount );
        section.transform.position = middlePosition;
        section.transform.parent = transform;

        if ( LevelContainer.instance.reachedTheEnd ) {
            plantGenerationFeedbackChannel.GenerateLastPlant( middlePosition );
        }
        else {
            plantGenerationFeedbackChannel.GenerateNewSectionMiddlePosition( middlePosition );
        }

        // Only the newest section's growth resumes the flow.
        if ( growRoutine != null ) {
            StopCoroutine( growRoutine );
        }

        growRoutine = StartCoroutine( GrowSection() );
    }

    private IEnumerator GrowSection()
    {
        for ( float timeAccumulation = 0; timeAccumulation < secondToGrowSection; timeAccumulation += Time.deltaTime ) {
            yield return null;
        }

        coreLoopChannel.TriggerResumeFlowPlant();
    }
}
