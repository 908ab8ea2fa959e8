/*
 * Gesture states: idle, recognized, recognized and still recognizing, and failed or ended.
 */
namespace ZenvoRix
{
    public enum DPGestureState
    {
        Idle,
        Recognized,
        RecognizedAndStillRecognizing,
        FailedOrEnded
    }
}
