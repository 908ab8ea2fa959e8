/*
 * Base for gesture recognizers. Subclasses take touch-down, moving and touch-up callbacks and
 * report progress through SetState, which fires the gesture's event when it is recognized and
 * resets it when it fails or ends.
 */
using System.Collections.Generic;

namespace ZenvoRix
{
    public abstract class DPGesture
    {
        protected DPGestureState state;
        protected List<DPTouch> trackedTouches = new List<DPTouch>();

        protected virtual void Reset()
        {
            state = DPGestureState.Idle;
		}

        protected void SetState(DPGestureState newState)
        {
            state = newState;

            switch (state)
            {
                case DPGestureState.Recognized:
                case DPGestureState.RecognizedAndStillRecognizing:
                    TriggerEvent();
                    break;
                // Reset runs after state is assigned, so the base Reset turns FailedOrEnded back
                // into Idle at once.
                case DPGestureState.FailedOrEnded:
                    Reset();
                    break;

                default:
                    break;
            }
        }

        protected internal abstract void TouchDown(DPTouch touch);
		protected internal abstract void Touching(DPTouch touch);
		protected internal abstract void TouchUp(DPTouch touch);
		protected abstract void TriggerEvent();
    }
}
