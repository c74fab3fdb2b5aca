/*
 * Animates localScale from the scale at activation to targetScale through SmoothLerpScale, with
 * the same four modes as the position and rotation tweeners. Unlike those, enabling does nothing
 * unless PlayOnEnable is set, and no transform or Euler source feeds the target: it is the
 * inspector value, an activation override, or the earlier start scale after a swap.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UsefulTool.Tweener
{
    public class TweenerScale : TweenerMain
    {
        [SerializeField] [Tooltip("Target vector of the animation.")]
        Vector3 targetScale;

        /// <summary>
        /// Set by Start and by each activation from the current localScale, which is relative to
        /// the parent.
        /// </summary>
        Vector3 startScale;

        bool shouldRescale;
        bool isAnimationInactive = true;
        /// <summary>
        /// Lets the completion branch run once per finished leg; activation sets it again.
        /// </summary>
        bool doOnce = true;

        int loopCounter_PingPong;
        bool isAnimationReversed;

        void OnEnable()
        {
            if (PlayOnEnable)
            {
                ActivateMovement();
            }
        }

        void Start()
        {
            UpdatePath();
        }

        void Update()
        {
            if (shouldRescale)
            {
                switch (LerpMode)
                {
                    case LerpModeEnum.ONCE:
                        // ONCE keeps its endpoints; a later activation re-reads the start from the
                        // reached scale.
                        isAnimationInactive = SmoothLerpScale(in startScale, in targetScale, false);
                        if (isAnimationInactive && doOnce)
                        {
                            DeactivateMovement();
                            doOnce = false;
                        }

                        break;

                    case LerpModeEnum.BUTTON:
                        isAnimationInactive = SmoothLerpScale(in startScale, in targetScale, isAnimationReversed);
                        if (isAnimationInactive && doOnce)
                        {
                            DeactivateMovement();
                            // The swap makes the next activation scale back to where this leg
                            // began.
                            InvertVectors(ref startScale, ref targetScale);
                            doOnce = false;
                            isAnimationReversed = !isAnimationReversed;
                        }

                        break;

                    case LerpModeEnum.PING_PONG:
                        if (loopCounter_PingPong < 2)
                        {
                            isAnimationInactive = SmoothLerpScale(in startScale, in targetScale, isAnimationReversed);
                            if (isAnimationInactive)
                            {
                                doOnce = true;
                            }

                            // After out and back the counter is 2, and the next Update resets it
                            // and stops.
                            if (isAnimationInactive && doOnce)
                            {
                                InvertVectors(ref startScale, ref targetScale);
                                doOnce = false;
                                isAnimationReversed = !isAnimationReversed;
                                loopCounter_PingPong++;
                            }
                        }
                        else
                        {
                            loopCounter_PingPong = 0;
                            DeactivateMovement();
                        }

                        break;

                    case LerpModeEnum.PING_PONG_REPEAT:
                        isAnimationInactive = SmoothLerpScale(in startScale, in targetScale, isAnimationReversed);
                        if (isAnimationInactive)
                        {
                            doOnce = true;
                        }

                        if (isAnimationInactive && doOnce)
                        {
                            // Repeats until deactivated.
                            InvertVectors(ref startScale, ref targetScale);
                            doOnce = false;
                            isAnimationReversed = !isAnimationReversed;
                        }

                        break;
                }
            }
        }

        void OnDisable()
        {
            // Only stops; progress stays for the next activation.
            DeactivateMovement();
        }

        public override void UpdatePath()
        {
            startScale = transform.localScale;
        }

        public void ActivateMovement()
        {
            shouldRescale = true;
            doOnce = true;
            loopCounter_PingPong = 0;
            UpdatePath();
        }

        /// <summary>
        /// An empty call binds to the parameterless overload, so this runs when an argument is
        /// passed; the override replaces targetScale for all later runs.
        /// </summary>
        public void ActivateMovement(Vector3 targetOverride = default)
        {
            targetScale = targetOverride;
            loopCounter_PingPong = 0;
            shouldRescale = true;
            doOnce = true;
            UpdatePath();
        }

        public void DeactivateMovement()
        {
            shouldRescale = false;
        }

        /// <summary>
        /// Passing true clears both progress counters so the next run starts the curve at 0.
        /// </summary>
        public void DeactivateMovement(bool shouldResetAnimation)
        {
            shouldRescale = false;

            if (shouldResetAnimation)
            {
                timeElapsed = 0;
                animationTimePosition = 0;
            }
        }
    }
}
