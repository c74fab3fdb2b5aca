using UnityEngine;

/// <summary>
/// Opens the one screen that matches the ending the channel raises, and leaves the others as they
/// are.
/// </summary>
public class EndScreen : MonoBehaviour {
    [SerializeField]
    private CoreLoopChannel coreLoopChannel;

    [Header( "Screens" )]
    [SerializeField]
    private GameObject completeScreen;

    [SerializeField]
    private GameObject endlessScreen;

    [SerializeField]
    private GameObject underSurfaceScreen;

    [SerializeField]
    private GameObject onSurfaceScreen;

    /// <summary>
    /// The channel asset outlives this component, so every handler added here is removed in
    /// OnDisable. A handler left behind would still be called after the screen is disabled or
    /// destroyed.
    /// </summary>
    private void OnEnable()
    {
        coreLoopChannel.onFinishByComplete += OpenCompleteScreen;
        coreLoopChannel.onFinishEndless += OpenEndlessScreen;
        coreLoopChannel.onFinishUnderSurface += OpenUnderSurfaceScreen;
        coreLoopChannel.onFinishOnSurface += OpenOnSurfaceScreen;
    }

    private void OnDisable()
    {
        coreLoopChannel.onFinishByComplete -= OpenCompleteScreen;
        coreLoopChannel.onFinishEndless -= OpenEndlessScreen;
        coreLoopChannel.onFinishUnderSurface -= OpenUnderSurfaceScreen;
        coreLoopChannel.onFinishOnSurface -= OpenOnSurfaceScreen;
    }

    /// <summary>
    /// Each screen holds a ScoreReachedText, which reads the final score when the screen opens.
    /// </summary>
    private void OpenCompleteScreen()
    {
        completeScreen.SetActive( true );
    }

    private void OpenEndlessScreen()
    {
        endlessScreen.SetActive( true );
    }

    private void OpenUnderSurfaceScreen()
    {
        underSurfaceScreen.SetActive( true );
    }

    private void OpenOnSurfaceScreen()
    {
        onSurfaceScreen.SetActive( true );
    }
}
