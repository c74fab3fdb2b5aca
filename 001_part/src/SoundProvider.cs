/*
 * Plays audio cues for game events through one AudioSource. Each successful typing plays a pop.
 * Each score update checks LevelContainer flags to play a surface sound, a win sound or both.
 */
using Framework.Runtime;
using UnityEngine;

public class SoundProvider : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;

    [Header( "Channel" )]
    [SerializeField]
    private SuccessTyperChannel successTyperChannel;

    [SerializeField]
    private ScoreChannel scoreChannel;

    [Header( "Sounds" )]
    [SerializeField]
    private AudioClip pop;

    [SerializeField]
    private AudioClip onSurfaceSound;

    [SerializeField]
    private AudioClip win;

    private void OnEnable()
    {
        successTyperChannel.onSuccess += Pop;
        scoreChannel.onUpdateScore += OnSurface;
    }

    private void OnDisable()
    {
        successTyperChannel.onSuccess -= Pop;
        scoreChannel.onUpdateScore -= OnSurface;
    }

    private void Pop(bool _)
    {
        audioSource.PlayOneShot( pop );
    }

    /// <summary>
    /// The two checks are independent, so when both flags are true both clips play at once. The
    /// flags are read on every score update, so the clips play again on later updates while the
    /// flags stay true.
    /// </summary>
    private void OnSurface( int _ )
    {
        if ( LevelContainer.instance.reachedTheSurface ) {
            audioSource.PlayOneShot( onSurfaceSound );
        }

        if ( LevelContainer.instance.reachedTheEnd ) {
            audioSource.PlayOneShot( win );
        }
    }
}
