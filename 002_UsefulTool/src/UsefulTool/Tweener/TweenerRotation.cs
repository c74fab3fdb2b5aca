/*
 * Rotates this object's world rotation from its current rotation to a target, given as Euler
 * angles or copied from rotationToCopy, using the TweenerMain stepping and the same four modes as
 * the position tweener. The Euler target becomes targetQuat on every enable and on activation with
 * an override, and completed legs stop or swap startPoint and targetQuat as the mode requires.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UsefulTool.Tweener
{
    public class TweenerRotation : TweenerMain
    {
        [SerializeField] [Tooltip("Target vector of the animation in euler angles.")]
        Vector3 target;

        Quaternion targetQuat;

        [SerializeField] [Tooltip("An optional object to copy the rotation from. Ignored if NULL.")] Transform rotationToCopy;

        Quaternion startPoint;

        bool shouldMove;
        bool isAnimationInactive = true;
        bool doOnce = true;

        int loopCounter_PingPong;
        bool isAnimationReversed;

        void OnEnable()
        {
            // Quaternion.Euler takes degrees; rotationToCopy, when set, replaces the result with
            // that object's rotation as it is at this moment.
            targetQuat = Quaternion.Euler(target);

            if (rotationToCopy != null)
            {
                targetQuat = rotationToCopy.rotation;
            }

            if (PlayOnEnable)
            {
                ActivateMovement();
            }
        }

        void Start()
        {
            // Captures the start rotation; each activation captures it again.
            UpdatePath();
        }

        void Update()
        {
            if (shouldMove)
            {
                switch (LerpMode)
                {
                    case LerpModeEnum.ONCE:
                        // ONCE keeps its endpoints, so a later activation starts from the reached
                        // rotation toward the same target.
                        isAnimationInactive = SmoothLerpRotation(in startPoint, in targetQuat, false);
                        if (isAnimationInactive && doOnce)
                        {
                            DeactivateMovement();
                            doOnce = false;
                        }

                        break;

                    case LerpModeEnum.BUTTON:
                        isAnimationInactive = SmoothLerpRotation(in startPoint, in targetQuat, isAnimationReversed);
                        if (isAnimationInactive && doOnce)
                        {
                            DeactivateMovement();
                            // Only targetQuat and startPoint swap; the Euler target field keeps
                            // its value.
                            InvertQuaternions(ref startPoint, ref targetQuat);
                            doOnce = false;
                            isAnimationReversed = !isAnimationReversed;
                        }

                        break;

                    case LerpModeEnum.PING_PONG:
                        if (loopCounter_PingPong < 2)
                        {
                            isAnimationInactive = SmoothLerpRotation(in startPoint, in targetQuat, isAnimationReversed);
                            if (isAnimationInactive)
                            {
                                doOnce = true;
                            }

                            // Two completed legs, out and back, and then the next Update resets
                            // the counter and stops.
                            if (isAnimationInactive && doOnce)
                            {
                                InvertQuaternions(ref startPoint, ref targetQuat);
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
                        isAnimationInactive = SmoothLerpRotation(in startPoint, in targetQuat, isAnimationReversed);
                        if (isAnimationInactive)
                        {
                            doOnce = true;
                        }

                        // Alternates until deactivated.
                        if (isAnimationInactive && doOnce)
                        {
                            InvertQuaternions(ref startPoint, ref targetQuat);
                            isAnimationReversed = !isAnimationReversed;
                            doOnce = false;
                        }

                        break;
                }
            }
        }

        void OnDisable()
        {
            // Progress is kept; re-enabling recomputes targetQuat, but startPoint is refreshed
            // only by Start or an activation.
            DeactivateMovement();
        }

        public override void UpdatePath()
        {
            startPoint = transform.rotation;
        }

        /// <summary>
        /// Starts the rotation towards the target.
        /// </summary>
        public void ActivateMovement()
        {
            // Keeps the current targetQuat, including one taken from rotationToCopy.
            shouldMove = true;
            doOnce = true;
            loopCounter_PingPong = 0;
            UpdatePath();
        }

        /// <summary>
        /// An empty call binds to the parameterless overload, so this one runs when an argument is
        /// passed; it sets the Euler target and ignores rotationToCopy.
        /// </summary>
        public void ActivateMovement(Vector3 targetOverride = default)
        {
            target = targetOverride;
            targetQuat = Quaternion.Euler(target);
            loopCounter_PingPong = 0;
            shouldMove = true;
            doOnce = true;
            UpdatePath();
        }

        public void DeactivateMovement()
        {
            shouldMove = false;
        }

        /// <summary>
        /// Clearing both counters makes the next activation start the curve at 0.
        /// </summary>
        public void DeactivateMovement(bool shouldResetAnimation)
        {
            shouldMove = false;

            if (shouldResetAnimation)
            {
                timeElapsed = 0;
                animationTimePosition = 0;
            }
        }
    }
}
