// Stand-in for the EasyTouch touch-input asset: its gesture events, raised from the touches that
// the hosting program hands to Touch.
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
    public Vector2 position;
    public Vector2 startPosition;
    public EasyTouch.SwipeDirection swipe;
}

public class EasyTouch : MonoBehaviour
{
    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down
    }

    public delegate void GestureHandler(Gesture gesture);

    public static EasyTouch instance;
    /// <summary>
    /// False: no events at all.
    /// </summary>
    public bool enable = true;

    public static event GestureHandler On_TouchStart;
    public static event GestureHandler On_TouchUp;
    public static event GestureHandler On_DragStart;
    public static event GestureHandler On_Drag;
    public static event GestureHandler On_DragEnd;
    public static event GestureHandler On_SwipeStart;
    public static event GestureHandler On_Swipe;
    public static event GestureHandler On_SwipeEnd;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// One touch from start to end in screen pixels. A touch that moves drags the picked object
    /// or, with none picked, swipes, in several steps as a finger does; every touch ends with
    /// On_TouchUp.
    /// </summary>
    public static void Touch(GameObject picked, Vector2 start, Vector2 end, int steps = 5) {
        var delta = end - start;
        var gesture = new Gesture {
            pickedObject = picked,
            startPosition = start,
            position = start,
            swipe = delta.magnitude == 0f ? SwipeDirection.None
                : System.Math.Abs(delta.x) > System.Math.Abs(delta.y) ? (delta.x > 0f ? SwipeDirection.Right : SwipeDirection.Left)
                : (delta.y > 0f ? SwipeDirection.Up : SwipeDirection.Down)
        };
        Raise(On_TouchStart, gesture);
        if(gesture.swipe != SwipeDirection.None) {
            Raise(picked != null ? On_DragStart : On_SwipeStart, gesture);
            for(var i = 1; i <= steps; i++) {
                gesture.position = start + delta * ((float)i / steps);
                Raise(picked != null ? On_Drag : On_Swipe, gesture);
            }
            Raise(picked != null ? On_DragEnd : On_SwipeEnd, gesture);
        }
        Raise(On_TouchUp, gesture);
    }

    private static void Raise(GestureHandler handler, Gesture gesture) {
        if(instance != null && instance.enable && handler != null) {
            handler(gesture);
        }
    }
}
