/*
 * Runs the in-level menus: pause, the help carousel and the game-over panel, each shown by setting
 * an Animator bool together with the shared overlay panel. A Stopwatch times play; it is stopped
 * whenever a panel blocks play and restarted when the panel closes. GameOver adds the elapsed
 * seconds to a stored total and counts finished games. Start compares the current planet and level
 * with the rules array and, the first time a rule matches, opens help as a tutorial on that rule's
 * page and records it in PlayerPrefs. The help pages sit on one RectTransform that is tweened one
 * page-step per arrow press, and isTabletEnabled blocks a new step until the tween completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using PaperPlaneTools;
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class GameMenuController : MonoBehaviour {
	public bool runAds;
    public GameObject pauseButton;
    public GameObject helpButton;
    public GameObject levelText;
    public GameObject pausePanel;
    public GameObject gameoverPanel;
    public GameObject overlayPanel;

	public GameObject helpPanel;
    public GameObject leftButton;
    public GameObject okButton;
    public GameObject rightButton;
	public GameObject screenPanel;

	[System.Serializable]
	public class LevelRule {
		/// <summary>
		/// Compared with GameState.Instance.currentPlanet.
		/// </summary>
		public int world;
		public int level;
	}

	public LevelRule[] rules;
	/// <summary>
	/// Index of the help page on screen; MovePanel sets it outright, while the arrow methods step
	/// it by one.
	/// </summary>
	private int currentRule = 0;
	/// <summary>
	/// Set by Start when help opens as a tutorial, so SetHelp(true) keeps the tutorial's page
	/// instead of resetting to page 0; cleared when help closes.
	/// </summary>
	private bool isTutorial = false;
	/// <summary>
	/// Marks the tutorial that shows pages 4 and 5 as a pair; while set, the arrows only switch
	/// between those two pages.
	/// </summary>
	private bool isWolfTutorial = false;
	private bool isResetting = false;

	/// <summary>
	/// Counts only unpaused play: Start() starts it, and every panel that blocks play stops it.
	/// </summary>
	private Stopwatch sessionWatch = new Stopwatch();

	public Animator pauseAnim {
        get { return pausePanel.GetComponent<Animator>(); }
    }

    public Animator helpAnim {
        get { return helpPanel.GetComponent<Animator>(); }
    }
    
    public Animator gameoverAnim {
        get { return gameoverPanel.GetComponent<Animator>(); }
    }

    public Animator overlayAnim {
        get { return overlayPanel.GetComponent<Animator>(); }
    }

	public Animator screenAnim {
        get { return screenPanel.GetComponent<Animator>(); }
    }
    
    public void SetPause(bool pause) {
        ATsSoundManager.Instance.Click();

        if(pauseAnim != null) {
            pauseAnim.SetBool("isVisible", pause);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", pause);
        }

		// Pausing freezes the clock and touch input, so paused time never reaches TotalTime;
		// resuming restarts both.
		if(pause) {
			sessionWatch.Stop();
			EasyTouch.instance.enable = false;
			pauseButton.SetActive(false);
        	helpButton.SetActive(false);
		} else {
			sessionWatch.Start();
			EasyTouch.instance.enable = true;
			pauseButton.SetActive(true);
        	helpButton.SetActive(true);
		}
    }

    public void SetHelp(bool help) {
        if(helpAnim != null) {
            helpAnim.SetBool("isVisible", help);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", help);
        }

		if(help) {
            sessionWatch.Stop();

            if(EasyTouch.instance != null) {
			    EasyTouch.instance.enable = false;
            }

            if(pauseButton != null) {
			    pauseButton.SetActive(false);
            }

            if(helpButton != null) {
			    helpButton.SetActive(false);
            }

			// When the player opens help, not a tutorial, the carousel goes back to page 0 with
			// the left arrow hidden. The right arrow shows only once tutorial 1 has been seen, so
			// until then page 0 is the only page.
			if(!isTutorial) {
				ATsSoundManager.Instance.Click();

				MovePanel(0);
				currentRule = 0;
				leftButton.SetActive(false);
				okButton.SetActive(true);
				if(PlayerPrefs.GetInt("DidShowTutorial1", 0) == 0) {
					rightButton.SetActive(false);
				} else {
					rightButton.SetActive(true);
				}
			}
		} else {
			ATsSoundManager.Instance.Beep();
			sessionWatch.Start();

			isTutorial = false;
			isWolfTutorial = false;
            
            if(EasyTouch.instance != null) {
			    EasyTouch.instance.enable = true;
            }
            
            if(pauseButton != null) {
			    pauseButton.SetActive(true);
            }

            if(helpButton != null) {
			    helpButton.SetActive(true);
            }

            // On planet 1 level 1, closing help while the third help message is still unseen asks
            // for that message by event.
            if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 && PlayerPrefs.GetInt("DidShowThirdHelp", 0) == 0) {
				LeanTween.dispatchEvent((int)GameEvents.ConfigureThirdHelpMessage);
			}
		}
    }

    public void GameOver() {
		sessionWatch.Stop();

		EasyTouch.instance.enable = false;
        pauseButton.SetActive(false);
        helpButton.SetActive(false);

        if(gameoverAnim != null) {
            gameoverAnim.SetBool("isGameOver", true);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", true);
        }

        // Adds one to the count of finished games.
        int totalGamesFinished = PlayerPrefs.GetInt("TotalGamesFinished", 0);
		totalGamesFinished += 1;
		PlayerPrefs.SetInt("TotalGamesFinished", totalGamesFinished);
		PlayerPrefs.Save();
	
		// Elapsed holds all unpaused time since Start, so 90 s of play added to a stored 300 s
		// gives a total of 390 s.
		float currentSessionTimeFinished = (float)sessionWatch.Elapsed.TotalSeconds;

        float totalTime = PlayerPrefs.GetFloat("TotalTime", 0f);
        totalTime += currentSessionTimeFinished;
		
		PlayerPrefs.SetFloat("TotalTime", totalTime);
		
		// Finishing the last level of planet 2 for the first time loads the GameOver scene. The
		// level count comes from PlanetData index 1, one less than the planet number.
		if(GameState.Instance.currentPlanet == 2 && GameState.Instance.currentLevel == GameDataConst.PlanetData[1].Length && PlayerPrefs.GetInt("DidFinishGreenPlanet", 0) == 0) {
            PlayerPrefs.SetInt("DidFinishGreenPlanet", 1);
			StartCoroutine(GameComplete());
		}

		PlayerPrefs.Save();
    }

	/// <summary>
	/// Sets the page outright with no tween: page n sits at (-1155n, -140n), so rule 4 gives
	/// (-4620, -560).
	/// </summary>
	private void MovePanel(int ruleNumber) {
		currentRule = ruleNumber;
		screenPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1155 * ruleNumber, -140 * ruleNumber);
	}


	/// <summary>
	/// Steps to the next page, which lies at -1155, -140 from the current position. Returns early
	/// while a step is still tweening.
	/// </summary>
	public void MovePanelLeft() {
		if(!isTabletEnabled) { return; }

		ATsSoundManager.Instance.Beep();
		// Ends as the highest tutorial number, from 0 to 6, whose flag is set, because each later
		// check overwrites it; with no flags it stays 0.
		int lastTutorial = 0;
		if(PlayerPrefs.GetInt("DidShowTutorial0", 0) == 1) {
			lastTutorial = 0;
		}
		if(PlayerPrefs.GetInt("DidShowTutorial1", 0) == 1) {
			lastTutorial = 1;
		}
		if(PlayerPrefs.GetInt("DidShowTutorial2", 0) == 1) {
			lastTutorial = 2;
		}
		if(PlayerPrefs.GetInt("DidShowTutorial3", 0) == 1) {
			lastTutorial = 3;
		}
		if(PlayerPrefs.GetInt("DidShowTutorial4", 0) == 1) {
			lastTutorial = 4;
		}
		if(PlayerPrefs.GetInt("DidShowTutorial5", 0) == 1) {
			lastTutorial = 5;
		}
		if(PlayerPrefs.GetInt("DidShowTutorial6", 0) == 1) {
			lastTutorial = 6;
		}

		currentRule += 1;

		Debug.Log(currentRule);

		// Equal to lastTutorial hides the right arrow, so the player cannot page past the last
		// tutorial seen. With tutorials 0–2 seen, stepping from page 1 to 2 hides it.
		if(isWolfTutorial) {
			leftButton.SetActive(true);
			rightButton.SetActive(false);
			okButton.SetActive(true);
		} else if(currentRule == lastTutorial) {
			rightButton.SetActive(false);
			leftButton.SetActive(true);
		} else {
			rightButton.SetActive(true);
			leftButton.SetActive(true);
		}
		RectTransform panelRectTransform = screenPanel.GetComponent<RectTransform>();
		Vector2 pos = panelRectTransform.anchoredPosition;
		Vector2 endPos = new Vector2(pos.x-1155, pos.y-140);
		// The tween runs from wherever the panel is, so each step is relative; EnableTabletTouch
		// on completion lets the next arrow press through.
		LeanTween.value( screenPanel, UpdatePanelAnchor, pos, endPos, 0.25f ).setEase(LeanTweenType.easeInQuad).setOnComplete(EnableTabletTouch);
		isTabletEnabled = false;
	}

	/// <summary>
	/// Mirror of MovePanelLeft: steps back one page, and page 0 hides the left arrow.
	/// </summary>
	public void MovePanelRight() {
		if(!isTabletEnabled) { return; }

		ATsSoundManager.Instance.Beep();
		currentRule -= 1;

		Debug.Log(currentRule);

		// In the paired tutorial this returns to page 4, and OK stays visible from then on.
		if(isWolfTutorial) {
			rightButton.SetActive(true);
			leftButton.SetActive(false);
			okButton.SetActive(true);
		} else if(currentRule == 0) {
			leftButton.SetActive(false);
			rightButton.SetActive(true);
		} else {
			leftButton.SetActive(true);
			rightButton.SetActive(true);
		}
		RectTransform panelRectTransform = screenPanel.GetComponent<RectTransform>();
		Vector2 pos = panelRectTransform.anchoredPosition;
		Vector2 endPos = new Vector2(pos.x+1155, pos.y+140);
		LeanTween.value( screenPanel, UpdatePanelAnchor, pos, endPos, 0.25f ).setEase(LeanTweenType.easeInQuad).setOnComplete(EnableTabletTouch);
		isTabletEnabled = false;
	}

    /// <summary>
    /// LeanTween calls this every frame with the interpolated position.
    /// </summary>
    public void UpdatePanelAnchor(Vector2 val) {
        screenPanel.GetComponent<RectTransform>().anchoredPosition = val;
    }

	/// <summary>
	/// False while a page tween runs.
	/// </summary>
	private bool isTabletEnabled = true;
	public void EnableTabletTouch() {
		isTabletEnabled = true;
	}

    private void Start() {
		sessionWatch.Start();

    	// The label counts across planets: planet 2 adds 15, so planet 2 level 3 shows "AT 18".
    	if(levelText != null) {
			TextMeshPro levelTextRenderer = levelText.GetComponent<TextMeshPro>();
			int totalLevel = 0;
			if(GameState.Instance.currentPlanet == 2) {
				totalLevel += 15;
			}
			totalLevel += GameState.Instance.currentLevel;
			levelTextRenderer.SetText("AT " + totalLevel.ToString());
    	}

    	for(int i=0, ic=rules.Length; i<ic; i++) {
			// Index 5 is never matched alone; its flag is set together with index 4 below.
			if(i!=5) {
				if(GameState.Instance != null && GameState.Instance.currentPlanet == rules[i].world && GameState.Instance.currentLevel == rules[i].level && PlayerPrefs.GetInt("DidShowTutorial" + i, 0) == 0) {
					isTutorial = true;
					leftButton.SetActive(false);
					rightButton.SetActive(false);
					// Rule 4 starts the paired tutorial on page 4 with only the right arrow, and
					// OK appears once page 5 is reached.
					if(i == 4) {
						isWolfTutorial = true;
						okButton.SetActive(false);
						leftButton.SetActive(false);
						rightButton.SetActive(true);
						MovePanel(i);
						PlayerPrefs.SetInt("DidShowTutorial4", 1);
						PlayerPrefs.SetInt("DidShowTutorial5", 1);
					} else {
						PlayerPrefs.SetInt("DidShowTutorial" + i, 1);
						MovePanel(i);
					}
					
					// Saved before SetHelp(true), which, with isTutorial set, leaves the page that
					// MovePanel chose.
					PlayerPrefs.Save();
					SetHelp(true);
				}
			}
    	}

    }

	/// <summary>
	/// Waits half a second, then replaces the current scene with the GameOver scene.
	/// </summary>
	public IEnumerator GameComplete() {
		yield return new WaitForSeconds(.5f);
		SceneManager.LoadScene("GameOver");
	}
}
