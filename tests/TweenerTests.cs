/*
 * Drives the tweener components frame by frame at 0.125 s a frame on a linear 0 to 1 curve. Each
 * tweener is built by Host.AddSerialized, which fills its serialized fields by name. The end and
 * reverse-end events are shared and counted, so the tests can check how often each one is raised.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UsefulTool.Tweener;
using Xunit;

public class TweenerTests
{
    const float FRAME = 0.125f;

    readonly UnityEvent end = new UnityEvent();
    readonly UnityEvent reverseEnd = new UnityEvent();
    int ends;
    int reverseEnds;

    public TweenerTests()
    {
        Host.UnloadScene();
        end.AddListener(() => ends++);
        reverseEnd.AddListener(() => reverseEnds++);
    }

    /// <summary>
    /// A tweener over half a second on a straight 0 to 1 curve, as a scene would set it.
    /// </summary>
    T Tweener<T>(string mode, LerpType lerpType, params (string, object)[] fields) where T : TweenerMain, new()
    {
        // A time of 0.5 s and a speed of 2 are chosen so that both lerp types are expected to
        // reach the same points after the same frames.
        var common = new (string, object)[] { ("LerpMode", mode), ("LerpType", lerpType), ("value", lerpType == LerpType.TIME ? 0.5f : 2f),
            ("easeCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1))), ("LerpEndTrigger", end), ("LerpEndTriggerReverse", reverseEnd) };
        return Host.AddSerialized<T>(new GameObject(typeof(T).Name), common.Concat(fields).ToArray());
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame(FRAME);
        }
    }

    [Theory]
    [InlineData(LerpType.TIME)]
    [InlineData(LerpType.SPEED)]
    public void OnceReachesTheTargetAndRaisesTheEndOnce(LerpType lerpType)
    {
        var tweener = Tweener<TweenerPosition>("ONCE", lerpType, ("target", new Vector3(2, 0, 0)));
        tweener.ActivateMovement();

        Frames(3);
        // Three frames are 0.375 s, 0.75 of 0.5 s, and 0.75 of the way to x 2 is 1.5.
        Assert.True(new Vector3(1.5f, 0, 0) == tweener.transform.position);
        Frames(10);

        Assert.True(new Vector3(2, 0, 0) == tweener.transform.position);
        // Ten more frames end well past the target, yet the end event is raised only once.
        Assert.Equal((1, 0), (ends, reverseEnds));
    }

    [Fact]
    public void ARelativeTargetIsInTheParentsSpace()
    {
        var parent = new GameObject("Parent");
        parent.transform.position = new Vector3(10, 0, 0);
        var tweener = Tweener<TweenerPosition>("ONCE", LerpType.TIME, ("target", new Vector3(2, 0, 0)), ("isPositionRelative", true));
        tweener.transform.parent = parent.transform;
        tweener.transform.position = new Vector3(11, 0, 0);
        Frames(1);

        tweener.ActivateMovement();
        Frames(10);

        // The target (2, 0, 0) is measured from the parent at x 10, giving x 12, not from the
        // object's own start at x 11.
        Assert.True(new Vector3(12, 0, 0) == tweener.transform.position);
    }

    [Theory]
    [InlineData(LerpType.TIME)]
    [InlineData(LerpType.SPEED)]
    public void ButtonPlaysBackOnTheNextActivationWithTheReverseEvent(LerpType lerpType)
    {
        var tweener = Tweener<TweenerPosition>("BUTTON", lerpType, ("target", new Vector3(0, 4, 0)));
        tweener.ActivateMovement();
        Frames(10);
        Assert.True(new Vector3(0, 4, 0) == tweener.transform.position);

        tweener.ActivateMovement();
        Frames(10);

        // The second activation plays back to the start and raises only the reverse event.
        Assert.True(new Vector3(0, 0, 0) == tweener.transform.position);
        Assert.Equal((1, 1), (ends, reverseEnds));
    }

    [Fact]
    public void PingPongGoesOutAndBackOnceThenStops()
    {
        var tweener = Tweener<TweenerPosition>("PING_PONG", LerpType.TIME, ("target", new Vector3(0, 0, 3)));
        tweener.ActivateMovement();

        Frames(5);
        // Five frames, 0.625 s, are past 0.5 s, so the tween is at the target; the next 20 frames
        // bring it back, and it stops there.
        Assert.True(new Vector3(0, 0, 3) == tweener.transform.position);
        Frames(20);

        Assert.True(new Vector3(0, 0, 0) == tweener.transform.position);
        Assert.Equal((1, 1), (ends, reverseEnds));
    }

    [Fact]
    public void RotationAndScaleGoFromWhereTheyAreToTheirTargets()
    {
        var rotation = Tweener<TweenerRotation>("ONCE", LerpType.TIME, ("target", new Vector3(0, 90, 0)));
        var scale = Tweener<TweenerScale>("ONCE", LerpType.TIME, ("targetScale", new Vector3(3, 3, 3)));
        // One frame runs before the start values are set, so the tweens begin from those values at
        // activation.
        Frames(1);
        rotation.transform.rotation = Quaternion.Euler(new Vector3(0, 45, 0));
        scale.transform.localScale = new Vector3(2, 2, 2);
        rotation.ActivateMovement();
        scale.ActivateMovement();

        Frames(2);
        // Two frames are half of 0.5 s: rotation from 45 degrees toward 90 has 22.5 degrees left,
        // and scale from 2 toward 3 is at 2.5.
        Assert.Equal(22.5f, Quaternion.Angle(rotation.transform.rotation, Quaternion.Euler(new Vector3(0, 90, 0))), 1);
        Assert.True(new Vector3(2.5f, 2.5f, 2.5f) == scale.transform.localScale);
        Frames(8);

        Assert.True(Quaternion.Euler(new Vector3(0, 90, 0)) == rotation.transform.rotation);
        Assert.True(new Vector3(3, 3, 3) == scale.transform.localScale);
        // Both tweeners raise the shared end event once each.
        Assert.Equal(2, ends);
    }

    public class Fade : TweenerMain
    {
        public Image image;
        public float target;

        void Update()
        {
            // Calls SmoothLerpAlpha every frame to fade the image alpha from 1 to the target.
            SmoothLerpAlpha(1f, target, image, false);
        }
    }

    [Theory]
    [InlineData(LerpType.TIME, 0f)]
    [InlineData(LerpType.SPEED, 0.2f)]
    public void SmoothLerpAlphaFadesAnImageForASubclass(LerpType lerpType, float target)
    {
        var fade = Tweener<Fade>("ONCE", lerpType);
        fade.image = fade.gameObject.AddComponent<Image>();
        fade.image.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        fade.target = target;

        Frames(2);
        // After half of 0.5 s the alpha is halfway: 0.5 for target 0 and 0.6 for target 0.2.
        Assert.Equal(Mathf.Lerp(1f, target, 0.5f), fade.image.color.a);
        Frames(3);

        // Only the alpha changes; red, green and blue stay at 0.5.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, target), fade.image.color);
        Assert.Equal(1, ends);
    }
}
