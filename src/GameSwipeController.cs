/*
 * Turns EasyTouch swipes during a level into station picks. A left swipe targets the outpost when
 * it is enabled, up targets the destination, and down targets the start location. The pick goes to
 * the transport FSM as StationMouseDown; a right swipe is recognised but picks nothing. catchSwipe
 * is set when a swipe starts or ends and cleared by the first recognised direction, so each swipe
 * acts at most once.
 */
using UnityEngine;

public class GameSwipeController : MonoBehaviour {
	/// <summary>
	/// Static so that the static HandleSwipeGesture can read it; whichever instance runs Start last
	/// sets it for all.
	/// </summary>
	public static float swipeThreshold = 50;
	private bool catchSwipe = false;

	public void Start() {
		// The threshold is about a fifth of an inch, so 320 dpi gives 64 px. An unknown density (0)
		// keeps the threshold as it is.
		if(Screen.dpi > 0) {
			swipeThreshold = Screen.dpi * 0.2f;
		}
	}

    private void OnEnable() {
    	EasyTouch.On_SwipeStart += On_SwipeStart;
    	EasyTouch.On_Swipe += On_Swipe;
    	EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    /// <summary>
    /// Removing a handler that is not subscribed does nothing in C#, so unsubscribing in both
    /// OnDisable and OnDestroy is harmless.
    /// </summary>
    private void OnDisable() {
        UnsubscribeEvent();
    }

    void OnDestroy() {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent() {
    	EasyTouch.On_SwipeStart -= On_SwipeStart;
    	EasyTouch.On_Swipe -= On_Swipe;
    	EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    private void On_SwipeStart(Gesture gesture) {
    		catchSwipe = true;
    }


    private void On_Swipe(Gesture gesture) {
    	HandleSwipeGesture(gesture, ref catchSwipe);
    }

    /// <summary>
    /// catchSwipe is passed by ref so that clearing it here clears the caller's field.
    /// </summary>
    public static void HandleSwipeGesture(Gesture gesture, ref bool catchSwipe) {
		// On planet 1 level 1, once the first help has been shown, any swipe update that arrives
		// after the swipe was used dispatches the fourth help message event.
		if(GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 && !catchSwipe && PlayerPrefs.GetInt("DidShowFirstHelp", 0) == 1) {
			LeanTween.dispatchEvent((int)GameEvents.ConfigureFourthHelpMessage);
		}

		//hold swipe up when shows third tut
		bool isHoldingSwipeUp = false;
		if(GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 && PlayerPrefs.GetInt("DidShowThirdHelp", 0) == 0) {
			isHoldingSwipeUp = true;
		}

    	// Every branch needs straight-line travel above swipeThreshold, e.g. more than 64 px at
    	// 320 dpi.
    	float dist = Vector2.Distance( gesture.startPosition, gesture.position );
    	ATStation targetedStation = null;
        if(!isHoldingSwipeUp && catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Right && dist > swipeThreshold)
        {
            Debug.Log( "SWIPE RIGHT : " + gesture.swipe.ToString() + " / length : " + dist + " / total : " + Screen.width );
            catchSwipe = false;
        }
        else if(!isHoldingSwipeUp && catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Left && dist > swipeThreshold)
        {
          	Debug.Log( "SWIPE LEFT : " + gesture.swipe.ToString() + " / length : " + dist + " / total : " + Screen.width );
            catchSwipe = false;
            if(ATFacade.Instance.isOutpostEnabled) {
            	targetedStation = ATFacade.Instance.outpost;
            }
        }
        else if(catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Up && dist > swipeThreshold)
        {
          	Debug.Log( "SWIPE UP : " + gesture.swipe.ToString() + " / length : " + dist + " / total : " + Screen.width );
            catchSwipe = false;
            targetedStation = ATFacade.Instance.destination;
        }
        else if(!isHoldingSwipeUp && catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Down && dist > swipeThreshold)
        {
          	Debug.Log( "SWIPE DOWN : " + gesture.swipe.ToString() + " / length : " + dist + " / total : " + Screen.width );
            catchSwipe = false;
            targetedStation = ATFacade.Instance.startLocation;
        }
        if(targetedStation != null) {
	        ATFacade.Instance.transport.FSM.StationMouseDown( targetedStation );
	    }
    }

    private void On_SwipeEnd(Gesture gesture) {
    	catchSwipe = true;
    }
}
