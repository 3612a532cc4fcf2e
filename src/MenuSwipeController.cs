/*
 * Pages the level-select screen between two pages: a left swipe shows the second page, a right
 * swipe the first. Each page change sets the Animator's isFirst flag, swaps the more/less buttons
 * and dims the inactive page dot to 30% alpha. touchEnabled keeps LoadLevel from firing during a
 * swipe and for half a second after it, so a swipe that ends over a level button does not load
 * that level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuSwipeController : MonoBehaviour {

	public GameObject more;
	public GameObject less;
	public GameObject page1;
	public GameObject page2;

	private bool catchSwipe = false;
	/// <summary>
	/// Default travel in pixels; Start replaces it when the screen density is known.
	/// </summary>
	private float swipeThreshold = 50;
	private bool touchEnabled = true;

    public Animator anim {
        get { return gameObject.GetComponent<Animator>(); }
    }

	public void Start() {
		// About a fifth of an inch of travel, so 320 dpi gives 64 px. An unknown density (0) keeps
		// the 50 px default.
		if(Screen.dpi > 0) {
			swipeThreshold = Screen.dpi * 0.2f;
		}

		// A current level of 16 or more opens directly on the second page.
		if(GameState.Instance.currentLevel >= 16) {
			if(anim != null) {
                anim.SetBool("isFirst", false);
            }
            more.SetActive(false);
			less.SetActive(true);
			page1.GetComponent<Image>().color = new Color(1f,1f,1f,0.3f);
			page2.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		}
	}

    private void OnEnable() {
    	EasyTouch.On_TouchStart += On_TouchStart;
    	EasyTouch.On_SwipeStart += On_SwipeStart;
    	EasyTouch.On_Swipe += On_Swipe;
    	EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    private void OnDisable() {
        UnsubscribeEvent();
    }

    void OnDestroy() {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent() {
        EasyTouch.On_TouchStart -= On_TouchStart;
    	EasyTouch.On_SwipeStart -= On_SwipeStart;
    	EasyTouch.On_Swipe -= On_Swipe;
    	EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    private void On_TouchStart(Gesture gesture) {
    
    }

    /// <summary>
    /// Blocks level loading for the whole swipe; StopAllCoroutines cancels any pending EnableTouch,
    /// so a new swipe is not cut short by the last one's timer.
    /// </summary>
    private void On_SwipeStart(Gesture gesture) {
    	catchSwipe = true;
    	touchEnabled = false;
    	StopAllCoroutines();
    }


    /// <summary>
    /// The first direction past the threshold acts and clears catchSwipe. Up and down swipes are
    /// used up with no page change.
    /// </summary>
    private void On_Swipe(Gesture gesture) {
    	float dist = Vector2.Distance( gesture.startPosition, gesture.position );

        if(catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Right && dist > swipeThreshold)
        {
            ShowLess();
            catchSwipe = false;
        }
        else if(catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Left && dist > swipeThreshold)
        {
            ShowMore();
            catchSwipe = false;
        }
        else if(catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Up && dist > swipeThreshold)
        {
            catchSwipe = false;
        }
        else if(catchSwipe && gesture.swipe == EasyTouch.SwipeDirection.Down && dist > swipeThreshold)
        {
            catchSwipe = false;
        }
    }

    /// <summary>
    /// Re-arms swipe detection and unblocks level buttons 0.5 s later.
    /// </summary>
    private void On_SwipeEnd(Gesture gesture) {
    	catchSwipe = true;

        StartCoroutine(EnableTouch(0.5f));
    }

    public void ButtonPressed() {
    	Debug.Log("---------------------------------- DPI : " + Screen.dpi);
    }

	public void ShowMore() {
		if(anim != null) {
            anim.SetBool("isFirst", false);
        }
        less.SetActive(true);
		more.SetActive(false);
		page1.GetComponent<Image>().color = new Color(1f,1f,1f,0.3f);
		page2.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
	}

	public void ShowLess() {
		if(anim != null) {
            anim.SetBool("isFirst", true);
        }
        more.SetActive(true);
		less.SetActive(false);
		page1.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		page2.GetComponent<Image>().color = new Color(1f,1f,1f,0.3f);
	}

    public IEnumerator EnableTouch(float waitTime = 0.5f) {
        yield return new WaitForSeconds(waitTime);
        touchEnabled = true;
    }

    /// <summary>
    /// Ignored while touchEnabled is false; otherwise stores the level in GameState before
    /// LevelManager loads it.
    /// </summary>
    public void LoadLevel(int level) {
        if(touchEnabled) {
            GameState.Instance.currentLevel = level;
            LevelManager.Instance.LoadLevel();
        }
    }
}
