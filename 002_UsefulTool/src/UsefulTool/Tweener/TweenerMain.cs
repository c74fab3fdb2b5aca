/*
 * Base MonoBehaviour holding the inspector settings for the tween components, and stepping one
 * animation frame per call. A derived component calls one SmoothLerp method each Update; that
 * method advances the shared timeElapsed or animationTimePosition, writes the transform or image,
 * and on completion resets that counter, fires LerpEndTrigger or LerpEndTriggerReverse and returns
 * true. What follows a true result, stopping or swapping endpoints through the Invert helpers, is
 * left to the derived class, which also overrides UpdatePath to capture its start value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UsefulTool.Tweener
{
    public class TweenerMain : MonoBehaviour
    {
        /// <summary>
        /// Chosen in the inspector; each derived Update switch implements these modes.
        /// </summary>
        protected enum LerpModeEnum
        {
            ONCE,
            BUTTON,
            PING_PONG,
            PING_PONG_REPEAT
        }

        [SerializeField] [Tooltip("Set if the animation should play when the object is enabled.")]
        protected bool PlayOnEnable;

        [SerializeField] [Tooltip("Set if the animation should play when the TimeScale is set to zero.")]
        protected bool PlayOnGamePaused;

        /// <summary>
        /// With LerpType TIME this is the whole animation in seconds; with SPEED it is the rate per
        /// second at which the curve's input grows, so 0.5 walks input 0 to 1 in 2 s.
        /// </summary>
        [SerializeField] [Tooltip("The desired duration or speed of the animation.")]
        protected float value = 1f;

        /// <summary>
        /// Evaluated at the progress value; its output becomes the lerp t.
        /// </summary>
        [SerializeField] [Tooltip("Desired curve for the animation.")]
        AnimationCurve easeCurve;

        [SerializeField] [Tooltip(
             "Choose the animation mode.\n ONCE: lerps between the two fixed vectors.\n BUTTON: if called again, the animation is inverted.\n PING PONG: goes back and forth between the vectors once.\n PING PONG REPEAT: what do you think it does Sherlock?")]
        protected LerpModeEnum LerpMode;

        [SerializeField] [Tooltip("Choose if the animation should be based on time or speed.")]
        LerpType LerpType;

        /// <summary>
        /// Progress in seconds for TIME mode, kept between frames and set back to 0 when an
        /// animation completes.
        /// </summary>
        protected float timeElapsed;

        /// <summary>
        /// Fired when a forward leg completes; legs run with isReversed set fire
        /// LerpEndTriggerReverse instead.
        /// </summary>
        [SerializeField] public UnityEngine.Events.UnityEvent LerpEndTrigger;

        [SerializeField] [Tooltip("Event triggered when the animation is played in reverse.")]
        public UnityEngine.Events.UnityEvent LerpEndTriggerReverse;


        protected UnityEngine.Events.UnityEvent LerpEnd = new UnityEngine.Events.UnityEvent();

        int loopCounter;
        /// <summary>
        /// Curve input for SPEED mode, grown by value per second.
        /// </summary>
        protected float animationTimePosition;

        /// <summary>
        /// Hook for derived classes to capture the current transform value as the start point.
        /// </summary>
        public virtual void UpdatePath() { }

        protected bool SmoothLerpPosition(in Vector3 startPoint, in Vector3 target, bool isReversed)
        {
            bool animationEnded = false;

            switch (LerpType)
            {
                case LerpType.TIME:
                    // Completion is a separate call: once timeElapsed reaches value, this call
                    // moves nothing and only resets and fires events, one frame after the last
                    // move. With value 2 and timeElapsed 1, the curve is evaluated at 0.5.
                    if (timeElapsed < value)
                    {
                        // The unscaled delta keeps the animation running while Time.timeScale is
                        // 0.
                        if (PlayOnGamePaused) timeElapsed += Time.unscaledDeltaTime;
                        else timeElapsed += Time.deltaTime;

                        // The last moving frame may pass t slightly above 1; Vector3.Lerp clamps t
                        // to 0..1.
                        transform.position = Vector3.Lerp(startPoint, target, easeCurve.Evaluate(timeElapsed / value));
                    }
                    else
                    {
                        // The reset comes before the events, so a listener that starts the tween
                        // again begins at 0.
                        timeElapsed = 0;
                        if (isReversed)
                        {
                            LerpEndTriggerReverse?.Invoke();
                        }
                        else
                        {
                            LerpEndTrigger?.Invoke();
                        }

                        animationEnded = true;
                    }

                    break;

                case LerpType.SPEED:
                    // Vector3 == is approximate, so this ends once the eased lerp lands within a
                    // tiny distance of the target, which needs the curve's output to reach about
                    // 1.
                    if (target != transform.position)
                    {
                        if (PlayOnGamePaused) animationTimePosition += Time.unscaledDeltaTime * value;
                        else animationTimePosition += Time.deltaTime * value;

                        transform.position = Vector3.Lerp(startPoint, target, easeCurve.Evaluate(animationTimePosition));
                    }
                    else
                    {
                        animationTimePosition = 0;
                        (isReversed ? LerpEndTriggerReverse : LerpEndTrigger)?.Invoke();
                        animationEnded = true;
                    }

                    break;
            }

            return animationEnded;
        }

        /// <summary>
        /// Same two-mode stepping as SmoothLerpPosition, but it writes localScale, which is
        /// relative to the parent.
        /// </summary>
        protected bool SmoothLerpScale(in Vector3 startPoint, in Vector3 target, bool isReversed)
        {
            bool animationEnded = false;

            switch (LerpType)
            {
                case LerpType.TIME:
                    if (timeElapsed < value)
                    {
                        if (PlayOnGamePaused) timeElapsed += Time.unscaledDeltaTime;
                        else timeElapsed += Time.deltaTime;

                        transform.localScale = Vector3.Lerp(startPoint, target, easeCurve.Evaluate(timeElapsed / value));
                    }
                    else
                    {
                        timeElapsed = 0;

                        if (isReversed)
                        {
                            LerpEndTriggerReverse?.Invoke();
                        }
                        else
                        {
                            LerpEndTrigger?.Invoke();
                        }

                        animationEnded = true;
                    }

                    break;

                case LerpType.SPEED:
                    if (target != transform.localScale)
                    {
                        if (PlayOnGamePaused) animationTimePosition += Time.unscaledDeltaTime * value;
                        else animationTimePosition += Time.deltaTime * value;

                        transform.localScale = Vector3.Lerp(startPoint, target, easeCurve.Evaluate(animationTimePosition));
                    }
                    else
                    {
                        animationTimePosition = 0;
                        (isReversed ? LerpEndTriggerReverse : LerpEndTrigger)?.Invoke();
                        animationEnded = true;
                    }

                    break;
            }

            return animationEnded;
        }

        /// <summary>
        /// Same stepping on world rotation; Quaternion.Lerp clamps t and normalizes the result.
        /// </summary>
        protected bool SmoothLerpRotation(in Quaternion startRotation, in Quaternion target, bool isReversed)
        {
            bool animationEnded = false;

            switch (LerpType)
            {
                case LerpType.TIME:
                    if (timeElapsed < value)
                    {
                        if (PlayOnGamePaused) timeElapsed += Time.unscaledDeltaTime;
                        else timeElapsed += Time.deltaTime;

                        transform.rotation = Quaternion.Lerp(startRotation, target, easeCurve.Evaluate(timeElapsed / value));
                    }
                    else
                    {
                        timeElapsed = 0;

                        if (isReversed)
                        {
                            LerpEndTriggerReverse?.Invoke();
                        }
                        else
                        {
                            LerpEndTrigger?.Invoke();
                        }

                        animationEnded = true;
                    }

                    break;

                case LerpType.SPEED:
                    // Quaternion == compares by dot product with a small tolerance, so
                    // near-identical rotations count as reached.
                    if (target != transform.rotation)
                    {
                        if (PlayOnGamePaused) animationTimePosition += Time.unscaledDeltaTime * value;
                        else animationTimePosition += Time.deltaTime * value;

                        transform.rotation = Quaternion.Lerp(startRotation, target, easeCurve.Evaluate(animationTimePosition));
                    }
                    else
                    {
                        animationTimePosition = 0;
                        (isReversed ? LerpEndTriggerReverse : LerpEndTrigger)?.Invoke();
                        animationEnded = true;
                    }

                    break;
            }

            return animationEnded;
        }

        /// <summary>
        /// Alpha variant for a UI Image; both modes set alpha exactly to target when they finish.
        /// </summary>
        protected bool SmoothLerpAlpha(in float startPoint, in float target, Image image, bool isReversed)
        {
            bool animationEnded = false;
            // Color is a struct, so the copy is edited and assigned back; C# doesn't allow setting
            // image.color.a in place.
            Color tempColor = image.color;

            switch (LerpType)
            {
                case LerpType.TIME:
                    if (timeElapsed < value)
                    {
                        if (PlayOnGamePaused) timeElapsed += Time.unscaledDeltaTime;
                        else timeElapsed += Time.deltaTime;

                        tempColor.a = Mathf.Lerp(startPoint, target, easeCurve.Evaluate(timeElapsed / value));
                        image.color = tempColor;
                    }
                    else
                    {
                        tempColor.a = target;
                        image.color = tempColor;
                        timeElapsed = 0;

                        if (isReversed)
                        {
                            LerpEndTriggerReverse?.Invoke();
                        }
                        else
                        {
                            LerpEndTrigger?.Invoke();
                        }

                        animationEnded = true;
                    }

                    break;

                case LerpType.SPEED:
                    // Approximate, as the vector comparisons are: the eased alpha may round to a
                    // value a hair off target.
                    if (!Mathf.Approximately(target, image.color.a))
                    {
                        if (PlayOnGamePaused) animationTimePosition += Time.unscaledDeltaTime * value;
                        else animationTimePosition += Time.deltaTime * value;

                        tempColor.a = Mathf.Lerp(startPoint, target, easeCurve.Evaluate(animationTimePosition));
                        image.color = tempColor;
                    }
                    else
                    {
                        tempColor.a = target;
                        image.color = tempColor;
                        animationTimePosition = 0;
                        (isReversed ? LerpEndTriggerReverse : LerpEndTrigger)?.Invoke();
                        animationEnded = true;
                    }

                    break;
            }

            return animationEnded;
        }

        /// <summary>
        /// Derived classes swap start and target after a leg so that the next leg runs the other
        /// way.
        /// </summary>
        protected void InvertFloats(ref float floatOne, ref float floatTwo)
        {
            float temp = floatOne;
            floatOne = floatTwo;
            floatTwo = temp;
        }

        protected void InvertVectors(ref Vector3 VectorOne, ref Vector3 VectorTwo)
        {
            Vector3 temp = VectorOne;
            VectorOne = VectorTwo;
            VectorTwo = temp;
        }

        protected void InvertQuaternions(ref Quaternion QuaternionOne, ref Quaternion QuaternionTwo)
        {
            Quaternion temp = QuaternionOne;
            QuaternionOne = QuaternionTwo;
            QuaternionTwo = temp;
        }

        protected virtual void DebugPrint(string print)
        {
            Debug.Log(print);
        }
    }
}
