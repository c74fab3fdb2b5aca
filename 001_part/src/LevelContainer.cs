using Framework.Runtime;
using UnityEngine;

public class LevelContainer : SinglentonMono<LevelContainer> {
    public int score { get; private set; }
    public bool isLevelEndLess => levelEndLess;
    /// <summary>
    /// Both thresholds count as reached on equality: with surfaceScore 5, the fifth success reaches
    /// the surface.
    /// </summary>
    public bool reachedTheSurface => score >= surfaceScore;
    public bool reachedTheEnd => score >= endScore;

    [SerializeField]
    private bool levelEndLess;

    [SerializeField]
    private int surfaceScore;

    [SerializeField]
    private int endScore;

    [Header( "Channels" )]
    [SerializeField]
    private SuccessTyperChannel successTyperChannel;

    [SerializeField]
    private ScoreChannel scoreChannel;

    protected override void OnEnable()
    {
        base.OnEnable();
        successTyperChannel.onSuccess += OnSuccess;
    }

    private void OnDisable()
    {
        successTyperChannel.onSuccess -= OnSuccess;
    }

    /// <summary>
    /// Each completed phrase counts a day.
    /// </summary>
    private void OnSuccess( bool _ )
    {
        // The flag is ignored, so every success adds one. Listeners receive the new total, which
        // is 1 after the first success.
        score++;
        scoreChannel.UpdateScore( score );
    }
}
