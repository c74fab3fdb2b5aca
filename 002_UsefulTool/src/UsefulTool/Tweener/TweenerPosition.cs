/*
 * Moves this object's world position from a start point to a target using the TweenerMain
 * stepping, in one of four modes. Update calls SmoothLerpPosition only while shouldMove is set,
 * and on each completed leg it either stops, or swaps startPoint and target and flips
 * isAnimationReversed so the next leg runs back. UpdatePath re-reads startPoint from the current
 * position on enable and on every activation, while target comes from the inspector,
 * targetTransform, SetTarget or an activation override.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UsefulTool.Tweener
{
    public class TweenerPosition : TweenerMain
    {
        [SerializeField] [Tooltip("Tick this setting if the destination position in input is relative to the object's parent.")]
        bool isPositionRelative;

        [SerializeField] [Tooltip("Target vector of the animation.")]
        Vector3 target;

        Vector3 startPoint;

        [SerializeField] [Tooltip("The position of the object referred here will be used as destination for the animation. Ignored if NULL.")]
        Transform targetTransform;

        [SerializeField] [Tooltip("If the animation should start from scratch every time the component is enabled.")]
        bool resetAnimationOnEnable;

        bool shouldMove;
        bool isAnimationInactive = true;
        /// <summary>
        /// Guards the end-of-leg handling so it runs once per completion.
        /// </summary>
        bool doOnce = true;

        int loopCounter_PingPong;
        bool isAnimationReversed;

        void OnEnable()
        {
            // OnEnable runs before Start, so the start point is set even when PlayOnEnable
            // activates here, and Start still converts the target before the first Update.
            UpdatePath();

            if (resetAnimationOnEnable)
            {
                // Only timeElapsed is reset; animationTimePosition keeps its value.
                timeElapsed = 0;
            }

            if (PlayOnEnable)
            {
                ActivateMovement();
            }
        }

        void Start()
        {
            UpdatePath();
            // A relative target is converted once here, through the parent's transform (position,
            // rotation and scale); with no parent it is already a world position. A
            // targetTransform overrides it and is read only once.
            if (isPositionRelative && targetTransform == null && transform.parent != null)
            {
                target = transform.parent.TransformPoint(target);
            }
            else if (targetTransform != null)
            {
                target = targetTransform.position;
            }
        }

        void Update()
        {
            if (shouldMove)
            {
                switch (LerpMode)
                {
                    case LerpModeEnum.ONCE:
                        isAnimationInactive = SmoothLerpPosition(in startPoint, in target, false);
                        if (isAnimationInactive && doOnce)
                        {
                            DeactivateMovement();
                            doOnce = false;
                        }

                        break;

                    case LerpModeEnum.BUTTON:
                        isAnimationInactive = SmoothLerpPosition(in startPoint, in target, isAnimationReversed);
                        if (isAnimationInactive && doOnce)
                        {
                            DeactivateMovement();
                            // After the swap, startPoint holds the reached position and target the
                            // old start, so the next activation plays the move back.
                            InvertVectors(ref startPoint, ref target);
                            doOnce = false;
                            isAnimationReversed = !isAnimationReversed;
                        }

                        break;

                    case LerpModeEnum.PING_PONG:
                        if (loopCounter_PingPong < 2)
                        {
                            isAnimationInactive = SmoothLerpPosition(in startPoint, in target, isAnimationReversed);
                            if (isAnimationInactive)
                            {
                                doOnce = true;
                            }

                            // Each completed leg swaps the ends and counts: A to B makes the
                            // counter 1, B to A makes it 2, and the following Update resets it and
                            // stops with the ends back at A to B.
                            if (isAnimationInactive && doOnce)
                            {
                                InvertVectors(ref startPoint, ref target);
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
                        isAnimationInactive = SmoothLerpPosition(in startPoint, in target, isAnimationReversed);
                        if (isAnimationInactive)
                        {
                            doOnce = true;
                        }

                        // There is no stop here: legs alternate until deactivated.
                        if (isAnimationInactive && doOnce)
                        {
                            InvertVectors(ref startPoint, ref target);
                            isAnimationReversed = !isAnimationReversed;
                            doOnce = false;
                        }

                        break;
                }
            }
        }

        void OnDisable()
        {
            // Stops without resetting progress, so re-enabling resumes at the saved timeElapsed
            // unless resetAnimationOnEnable is set, but from a start point re-read at the current
            // position.
            DeactivateMovement();
        }

        public override void UpdatePath()
        {
            startPoint = transform.position;
        }

        /// <summary>
        /// Starts the movement towards the target.
        /// </summary>
        /// <param name="targetOverride">If provided, the movement will go towards the provided point instead of the pre-assigned one.</param>
        public void ActivateMovement(Vector3 targetOverride = default)
        {
            // An empty call in C# binds to the parameterless overload, which is preferred over one
            // with omitted optional parameters, so this one runs when a target is passed and
            // always replaces target.
            UpdatePath();

            target = targetOverride;
            loopCounter_PingPong = 0;
            shouldMove = true;
            doOnce = true;
        }

        /// <summary>
        /// Neither overload resets timeElapsed or animationTimePosition, so a run continues from
        /// the last progress unless DeactivateMovement(true) cleared it.
        /// </summary>
        public void ActivateMovement()
        {
            shouldMove = true;
            doOnce = true;
            loopCounter_PingPong = 0;
            UpdatePath();
        }

        public void DeactivateMovement()
        {
            shouldMove = false;
        }

        public void DeactivateMovement(bool shouldResetAnimation)
        {
            shouldMove = false;
            if (shouldResetAnimation)
            {
                timeElapsed = 0;
                animationTimePosition = 0;
            }
        }

        public void SetTarget(Vector3 newTarget)
        {
            target = newTarget;
        }

        public void SetTarget(Transform newTarget)
        {
            // The position is copied once; later moves of newTarget are not followed.
            target = newTarget.position;
        }
    }
}
