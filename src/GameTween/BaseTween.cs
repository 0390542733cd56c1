/*
 * Plays a tween through a creator that subclasses supply. TweenFrom and TweenTo both pass
 * newVector to PlayTween, which picks the from or to duration and ease curve by method, gets a
 * creator from GetTweenCreatorForMethod and builds the tween with isRelative. It then sets an
 * AnimationCurve ease and an optional completion handler. newVector is never assigned in this
 * class, so it stays zero unless a subclass sets it.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace GameTween
{
    /// <summary>
    /// Abstract base Tween class.
    /// </summary>
    public abstract class BaseTween : MonoBehaviour
    {
        /// <summary>
        /// Builds and returns a tween for the given duration and target vector; PlayTween passes
        /// isRelative through from the serialized field.
        /// </summary>
        protected delegate GoTween TweenCreator(float duration, Vector3 newVector, bool isRelative);
        protected abstract TweenCreator GetTweenCreatorForMethod(TweenMethod method);

        [FormerlySerializedAs("duration")]
        [SerializeField]
        protected float fromDuration = 0;

        [FormerlySerializedAs("duration")]
        [SerializeField]
        protected float toDuration = 0;

        // From
        [SerializeField]
        protected AnimationCurve easeFrom = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
        // To
        [SerializeField]
        protected AnimationCurve easeTo = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

        // Is relative values
        [SerializeField]
        protected bool isRelative = true;

	    // Original vector
        protected Vector3 originalVector;

        // New loc
        protected Vector3 newVector;

        public virtual void TweenFrom()
        {
            TweenFrom(null);
        }

        public virtual void TweenFrom(Action<AbstractGoTween> onComplete)
        {
            PlayTween(newVector, TweenMethod.PositionFrom, onComplete);
        }

        public virtual void TweenTo()
        {
            TweenTo(null);
        }

        public virtual void TweenTo(Action<AbstractGoTween> onComplete)
        {
            PlayTween(newVector, TweenMethod.PositionTo, onComplete);
        }

        /// <summary>
        /// Closing is the same as TweenTo with the given handler.
        /// </summary>
        public virtual void TweenClose(Action<AbstractGoTween> onComplete = null)
        {
            TweenTo(onComplete);
        }

        protected virtual void PlayTween(Vector3 newVec, TweenMethod type, Action<AbstractGoTween> onComplete = null)
        {
            // Only PositionFrom takes the from duration and curve; any other method, PositionTo
            // included, takes the to values.
            float duration = (type == TweenMethod.PositionFrom) ? fromDuration : toDuration;
            AnimationCurve ease = (type == TweenMethod.PositionFrom) ? easeFrom : easeTo;
            TweenCreator creator = GetTweenCreatorForMethod(type);
            var tweener = creator(duration, newVec, isRelative);
            // Ease is set after the creator returns, so the tween always ends up on the serialized
            // curve.
            tweener.easeCurve = ease;
            tweener.easeType = GoEaseType.AnimationCurve;
            // With no handler, the tween runs without a completion callback.
            if (onComplete != null)
            {
                tweener.setOnCompleteHandler(onComplete);
            }
        }
    }
}
