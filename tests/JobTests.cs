/*
 * Plays whole jobs of the game through Play's helpers: each test begins from a restarted engine
 * and a deleted preferences file, saves the keys it needs, launches or opens a level, then sends
 * text commands and checks the captured console lines such as "Scene: ..." and "Sound: ...",
 * objects found by name, GameState and PlayerPrefs. Commands inside one Do call run in order, and
 * waits are placed where a move or slide must end before the next command counts. Level(world,
 * level) enters a level with every tutorial marked shown, so no help page gets in the way.
 */
using System.Linq;
using PaperPlaneTools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played through the example.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void LaunchShowsTheIntroOnceThenTheMainMenu() {
        // Starting from 0 makes the later check of 60 show that booting set the frame rate, not a
        // leftover value.
        Application.targetFrameRate = 0;
        Assert.Contains("Scene: Intro", Launch());
        Assert.Equal(60, Application.targetFrameRate);
        // No key is saved between the two launches, so the first boot must record the intro
        // itself; other tests save didShowIntro to skip it.
        var second = Launch();
        Assert.Contains("Scene: MainMenu", second);
        Assert.DoesNotContain("Intro", second);
    }

    [Fact]
    public void MainMenuPanelsShowAndHide() {
        Save("didShowIntro");
        Launch();
        Assert.Contains("Sound: click", Do("click options"));
        // Visible reads the panel Animator's isVisible bool, so these checks follow the flag the
        // animator is driven by, not whether the object exists; both panels share the one overlay.
        Assert.True(Visible("options panel") && Visible("overlay"));
        Assert.Contains("Sound: beep", Do("click close options"));
        Assert.False(Visible("options panel") || Visible("overlay"));
        Do("click help");
        Assert.True(Visible("help panel") && Visible("overlay"));
        Do("click close help");
        Assert.False(Visible("help panel") || Visible("overlay"));
    }

    [Fact]
    public void SoundSettingsAreSavedAndKeptAfterARestart() {
        Save("didShowIntro");
        Launch();
        Do("click effects on", "click music on");
        // The default of 1 means a read of 0 can only come from a saved value; clicking a button
        // named "on" switches that setting off.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayEffects", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayMusic", 1));
        Assert.Null(Find("effects on"));
        Assert.DoesNotContain("Sound:", Do("click help"));
        // Launching again without an engine restart checks that the buttons are rebuilt from
        // PlayerPrefs: the "off" variants exist and the "on" ones are gone, and clicks stay
        // silent.
        Launch();
        Assert.NotNull(Find("effects off"));
        Assert.NotNull(Find("music off"));
        Assert.Null(Find("music on"));
        Assert.DoesNotContain("Sound:", Do("click help"));
        Do("click effects off");
        Assert.Contains("Sound: click", Do("click help"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayEffects", 0));
    }

    [Fact]
    public void ResetAllDataForgetsEverySavedKey() {
        Save("didShowIntro", "LevelComplete:1:1", "DidShowFirstHelp");
        Launch();
        // Effects are switched off before the reset so the later checks show that the sound
        // setting was forgotten as well.
        Do("click effects on", "click reset");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelComplete:1:1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("DidShowFirstHelp", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayEffects", 1));
        // didShowIntro was among the erased keys, so the next boot plays the intro, and its menu
        // click sounding shows effects are back on.
        Assert.Contains("Scene: Intro", Launch());
        Assert.Contains("Sound: click", Do("click menu"));
    }

    [Fact]
    public void BackOnTheMainMenuAsksBeforeQuitting() {
        Save("didShowIntro");
        Launch();
        Do("back");
        Assert.NotNull(Alert.shown);
        Do("alert Keep Playing");
        Assert.Null(Alert.shown);
        Assert.False(Application.quitRequested);
        Do("back");
        // Run is called directly to check its result: it gives false for the Quit choice, and only
        // then is a quit requested.
        Assert.False(Program.Run("alert Quit"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuRoutesLoadTheirScenes() {
        Save("didShowIntro");
        Launch();
        Assert.Contains("Scene: AstroEarth", Do("click AstroEarth"));
        // Each planet button records its number in the shared GameState: 1 for AstroEarth, 2 for
        // Greenicus.
        Assert.Equal(1, GameState.Instance.currentPlanet);
        Assert.Contains("Scene: MainMenu", Do("back"));
        Assert.Contains("Scene: Greenicus", Do("click Greenicus"));
        Assert.Equal(2, GameState.Instance.currentPlanet);
        Do("back");
        Assert.Contains("Scene: Options", Do("click settings"));
        // After going back and opening settings, currentPlanet reads 1 again, so planet 2 is not
        // kept there.
        Assert.Equal(1, GameState.Instance.currentPlanet);
        Assert.Contains("Scene: GDCMenu", Do("click gdc"));
        Assert.Contains("Scene: MainMenu", Do("click menu"));
        Assert.Contains("Scene: Credits", Do("click credits"));
        Assert.Contains("Scene: Levels", Do("click menu", "click play"));
        Assert.Contains("Scene: MainMenu", Do("click menu"));
        // One Back press loads the main menu once, and the main menu does not take it as its own.
        var back = Do("click play", "back");
        Assert.Single(back.Split('\n'), line => line.StartsWith("Scene: MainMenu"));
        Assert.Null(Alert.shown);
    }

    [Fact]
    public void LevelsLoadThroughTheLoaders() {
        // LevelComplete:planet:level keys mark levels complete; in the picker a completed level
        // opens the one after it, as 2:2 opens 2-3 below.
        Save("didShowIntro", "LevelComplete:1:1", "LevelComplete:1:2", "LevelComplete:2:2");
        Launch();
        // Level 1-1 goes through the intro scene first, and its play button then loads AT 1.
        Assert.Contains("Scene: Intro", Do("click play", "click level 1-1"));
        Assert.Contains("Scene: AT 1", Do("click play"));
        Assert.Contains("Scene: Levels", Do("click levels"));
        Assert.Contains("Scene: AT 2", Do("click level 1-2"));
        Assert.Contains("Scene: AT 3", Do("click next"));
        Assert.Equal(3, GameState.Instance.currentLevel);
        Assert.Contains("Scene: AT 3", Do("click restart"));
        Do("click levels");
        // Picker numbers map to scene names with 15 levels a planet: 2-3 gives AT 18, that is 15 ×
        // (2 − 1) + 3.
        Assert.Contains("Scene: AT 18", Do("click level 2-3"));
        Assert.Equal(2, GameState.Instance.currentPlanet);
    }

    [Fact]
    public void LevelPickerShowsProgressAndFlipsPages() {
        Save("didShowIntro", "LevelComplete:1:1");
        Launch();
        Do("click play");
        // A completed level's number is drawn dark brown, an open but unfinished one white, and a
        // locked one hides its number behind a padlock on a rock faded to alpha 0.4.
        Assert.Equal(new Color(25 / 255f, 15 / 255f, 13 / 255f, 1f), Get<LevelLock>("level 1-1").text.GetComponent<TextMeshProUGUI>().color);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), Get<LevelLock>("level 1-2").text.GetComponent<TextMeshProUGUI>().color);
        Assert.True(Get<Button>("level 2-1").interactable);
        var locked = Get<LevelLock>("level 1-3");
        Assert.True(locked.padlock.activeSelf);
        Assert.False(locked.text.activeSelf || locked.button.interactable);
        Assert.Equal(0.4f, locked.rock.color.a);
        Assert.Contains("locked", Do("click level 1-3"));

        // Swiping left turns to the second page: its dot goes to full alpha, the first dims to
        // 0.3, and only the "less" arrow remains.
        Do("swipe left");
        Assert.Equal(0.3f, Get<Image>("page1").color.a);
        Assert.Equal(1f, Get<Image>("page2").color.a);
        Assert.True(Find("less") != null && Find("more") == null);

        // The AstroEarth screen has its own pager; right after the swipe a level click loads
        // nothing, and half a second later the same click loads AT 2.
        Do("back", "click AstroEarth", "swipe right");
        Assert.Equal(1f, Get<Image>("page1").color.a);
        Assert.DoesNotContain("Scene:", Do("click level 2"));
        Assert.Contains("Scene: AT 2", Do("wait 0.5", "click level 2"));
    }

    [Fact]
    public void LevelLabelsNameThePlanetAndLevel() {
        Save("LevelComplete:2:2");
        Level(2, 3);
        // The label keeps a space before the dash only; on planet 2 the object named blue is
        // absent and both green labels show the level number.
        Assert.Equal("2 -3", Get<TextMeshProUGUI>("level number").text);
        Assert.Equal("AT 18", Get<TextMeshPro>("level text").text);
        Assert.Null(Find("blue"));
        Assert.Equal("3", Get<TextMeshProUGUI>("green text").text);
        Assert.Equal("3", Get<TextMeshProUGUI>("green text bg").text);
    }

    [Fact]
    public void TappedAnimalsBoardAndLeaveTheCraft() {
        Level(1, 4);
        Assert.Contains("Sound: powerup", Do("tap Monkey"));
        Assert.Contains(Animal("Monkey"), Transport.passengers);
        // Boarding the Monkey shows the rockets and swaps which end takes taps: Destination's
        // collider on, Start's off.
        Assert.NotNull(Find("Rockets"));
        Assert.True(Get<BoxCollider>("Destination").enabled);
        Assert.False(Get<BoxCollider>("Start").enabled);
        Do("tap Dog");
        // Two passengers fill the craft, so the third tap is refused with a message and the Cat
        // stays listed at the start station.
        Assert.Contains("Transport is full", Do("tap Cat"));
        Assert.Contains(Animal("Cat"), ATFacade.Instance.startLocation.passengers);
        // Each wait lets a boarding or leaving finish before the next tap; the Dog's second tap
        // takes it back to the start.
        Do("wait 2", "tap Dog", "wait 2");
        Assert.Contains(Animal("Dog"), ATFacade.Instance.startLocation.passengers);
        // Once the Monkey leaves, the rockets disappear and Destination stops taking taps.
        Assert.Contains("Sound: powerdown", Do("tap Monkey"));
        Assert.Null(Find("Rockets"));
        Assert.False(Get<BoxCollider>("Destination").enabled);
    }

    [Fact]
    public void TheCraftFliesOnlyWithAPilotAndEveryoneSeated() {
        Level(1, 4);
        var start = ATFacade.Instance.startLocation;
        Do("tap Cat", "wait 2", "swipe up", "wait 2");
        Assert.Equal(start, Transport.attachedStation);
        // Without a wait after the tap the Monkey is not yet seated, so this swipe leaves the
        // craft at the start.
        Do("tap Monkey", "swipe up", "wait 2");
        Assert.Equal(start, Transport.attachedStation);
        var trip = Do("swipe up", "wait 2");
        Assert.Contains("Camera shakes", trip);
        Assert.Contains("Sound: dock", trip);
        Assert.Equal(ATFacade.Instance.destination, Transport.attachedStation);
        // From the destination a right swipe goes nowhere, while a left swipe flies to the
        // outpost.
        Do("swipe right", "wait 2");
        Assert.Equal(ATFacade.Instance.destination, Transport.attachedStation);
        Do("swipe left", "wait 2");
        Assert.Equal(ATFacade.Instance.outpost, Transport.attachedStation);
        Do("tap Start", "wait 2");
        Assert.Equal(start, Transport.attachedStation);
        // Called directly with these arguments, the move is already done when it returns, with no
        // wait.
        Transport.TransportToStation(ATFacade.Instance.destination, 1f, false);
        Assert.Equal(ATFacade.Instance.destination, Transport.attachedStation);
    }

    [Fact]
    public void ALeftFightStopsTheTripHalfwayAndBringsTheCraftBack() {
        Level(1, 4);
        // Taking Monkey and Dog leaves Cat and Mouse together at the start, a pair that RuleTests
        // shows in conflict.
        Do("tap Monkey", "tap Dog", "wait 2", "swipe up", "wait 1");
        Assert.Null(Transport.attachedStation);
        // One second into the trip the craft is between stations near y 0, halfway from the start
        // at y −2.5.
        Assert.Equal(0f, Transport.Position.y, 1);
        Do("wait 2");
        Assert.Equal(ATFacade.Instance.startLocation, Transport.attachedStation);
        Assert.Equal(-2.5f, Transport.Position.y, 3);
    }

    [Fact]
    public void TheLowestPriorityConflictIsAnimated() {
        Level(1, 4);
        // Dog, Cat and Mouse stay behind, which holds two conflicts, yet only the Cat and Mouse
        // one is played as anger and sound; no wait is needed after the swipe.
        var output = Do("tap Monkey", "wait 2", "swipe up");
        Assert.Equal("Angry", Get<Animator>("Mouse").state);
        Assert.Equal("Angry", Get<Animator>("Cat").state);
        Assert.NotEqual("Angry", Get<Animator>("Dog").state);
        Assert.Contains("Sound: MouseAngry", output);
    }

    [Fact]
    public void AllAnimalsAtTheDestinationWinTheLevel() {
        Level(1, 4);
        // Solution ends with every animal unloaded at the destination, which wins the level.
        Assert.Contains("Sound: yay", Do(Solution));
        Assert.True(GameState.Instance.IsLevelComplete(1, 4));
        Assert.True(Visible("gameover panel", "isGameOver"));
        // Winning also updates the saved totals: one finished game and a positive play time.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGamesFinished", 0));
        Assert.True(PlayerPrefs.GetFloat("TotalTime", 0f) > 0f);
        Assert.Null(Find("pause"));
        // The card after a win opens the next level, AT 5 after 1-4.
        Assert.Contains("Scene: AT 5", Do("tap gameover card"));
    }

    [Fact]
    public void BackPausesAndResumes() {
        Level(1, 4);
        Do("click pause");
        Assert.True(Visible("pause panel"));
        Assert.Null(Find("pause"));
        Assert.Null(Find("help"));
        // While paused a tap boards nobody.
        Do("tap Monkey");
        Assert.Empty(Transport.passengers);
        Do("back");
        Assert.False(Visible("pause panel"));
        Assert.NotNull(Find("help"));
        Do("tap Monkey");
        Assert.NotEmpty(Transport.passengers);
        // In play, Back pauses as well, and EasyTouch input is then switched off.
        Do("back");
        Assert.True(Visible("pause panel"));
        Assert.False(EasyTouch.instance.enable);
    }

    [Fact]
    public void TheHelpTabletOpensItsPageOnceAndBrowsesSeenPages() {
        Open(1, 5, "DidShowTutorial0", "DidShowTutorial1", "DidShowTutorial2");
        var pages = Get<RectTransform>("pages");
        Assert.True(Visible("help panel"));
        // Level 1-5 opens its own page at once: page 3 sits at 3 × (−1155, −140) = (−3465, −420),
        // and that page is saved as shown.
        Assert.Equal(new Vector2(-3465f, -420f), pages.anchoredPosition);
        Assert.Equal(1, PlayerPrefs.GetInt("DidShowTutorial3", 0));
        Do("click ok", "click help");
        Assert.Equal(new Vector2(0f, 0f), pages.anchoredPosition);
        Assert.Null(Find("left"));
        // The second right click comes while the first slide is still running and is ignored, so
        // the pages move one step only.
        Do("click right", "click right", "wait 0.3");
        Assert.Equal(new Vector2(-1155f, -140f), pages.anchoredPosition);
        Assert.NotNull(Find("left"));
        Do("click right", "wait 0.3", "click right", "wait 0.3");
        // Browsing stops at the last page seen, page 3 here, so the right arrow goes.
        Assert.Null(Find("right"));
        Do("click left", "wait 0.3");
        Assert.Equal(new Vector2(-2310f, -280f), pages.anchoredPosition);
        Assert.NotNull(Find("right"));
        // DidShowTutorial3 is already saved, so a restart does not open the tablet again.
        Do("click ok", "click pause", "click restart");
        Assert.False(Visible("help panel"));
    }

    [Fact]
    public void FirstLevelHintsLeadThroughTheFirstTrip() {
        Launch();
        Do("click play", "click ok", "tap rule card");
        Assert.Null(Find("rule card"));
        // The first hint points at the Monkey, placed exactly on its position.
        Assert.Equal(Animal("Monkey").Position, Find("pilot hint").transform.position);
        Do("tap Monkey");
        Assert.Null(Find("pilot hint"));
        Assert.NotNull(Find("transport hint"));
        // While the hints lead, only the upward swipe moves the craft: swiping down and tapping
        // Destination leave it at the start.
        Do("tap Cat", "wait 2", "swipe down", "tap Destination", "wait 2");
        Assert.Equal(ATFacade.Instance.startLocation, Transport.attachedStation);
        Do("swipe up");
        Assert.Null(Find("transport hint"));
        Do("wait 2");
        Assert.NotNull(Find("pilot hint"));
        Do("tap Monkey");
        Assert.Null(Find("pilot hint"));
        Assert.Equal(1, PlayerPrefs.GetInt("DidShowThirdHelp", 0));
        // With the third hint recorded, the Monkey can take the craft back down to the start.
        Do("tap Monkey", "wait 2", "swipe down", "wait 2");
        Assert.Equal(ATFacade.Instance.startLocation, Transport.attachedStation);
    }

    [Fact]
    public void GameEventsPlayTheirSoundsThroughOneKeptSoundManager() {
        Level(1, 4);
        Assert.Single(Object.FindObjectsOfType<ATsSoundManager>());
        var output = Do("tap Monkey", "tap Cat", "wait 2", "swipe up", "wait 2");
        // Substring(7) drops the "Sound: " prefix; only the Monkey's boarding plays powerup, while
        // the Cat's gives just its tap sound.
        var sounds = output.Split('\n').Where(line => line.StartsWith("Sound: ")).Select(line => line.Trim().Substring(7));
        Assert.Equal(new[] {"MonkeyTap", "powerup", "CatTap", "vroom", "dock"}, sounds);
    }

    [Fact]
    public void SceneryIsSortedAndScattered() {
        Level(1, 4);
        var monkey = Get<SpriteRenderer>("Monkey sprite");
        Assert.Equal("Characters", monkey.sortingLayerName);
        // Order follows (1080 − n) × 10: 9400 while waiting, 7900 once seated, so boarding draws
        // the sprite further back.
        Assert.Equal((1080 - 140) * 10, monkey.sortingOrder);
        Do("tap Monkey", "wait 2");
        Assert.Equal((1080 - 290) * 10, monkey.sortingOrder);
        // The scatter is random, so only ranges are checked.
        Assert.InRange(Find("rock").transform.localScale.x, 0.85f, 1.25f);
        Assert.InRange(Find("satellite").transform.position.y, -4f, 4f);
        Assert.InRange(Get<Animator>("sun").speed, 0.25f, 1f);
        Assert.Null(Find("bounds"));
    }

    [Fact]
    public void TappingTheTestAnimatorLogsItsStateAndJumps() {
        Level(1, 4);
        var hash = Get<Animator>("critter").GetCurrentAnimatorStateInfo(0).nameHash;
        var output = Do("tap critter");
        // The old state hash is printed on a line of its own before the jump, and the state
        // afterwards differs.
        Assert.Contains(hash + "\n", output);
        Assert.Contains("critter plays Jump", output);
        Assert.NotEqual(hash, Get<Animator>("critter").GetCurrentAnimatorStateInfo(0).nameHash);
    }
}
