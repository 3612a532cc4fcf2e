/*
 * Checks the rules beneath the jobs through the same Play helpers: peace on a station for chosen
 * lists of animals, wolves built on the spot, seat order in the craft, the craft's states read
 * from printed "Enter ..." lines, the step after a planet's last level, and the wolf tutorial's
 * pages. Some tests overwrite an animal's data in place (a threat or neutralize list) to force a
 * case that the level's own animals do not give.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: peace, seats, the craft's states, the first level's limits, level
/// order and the tutorial pages.
/// </summary>
public class RuleTests : Play
{
    /// <summary>
    /// Gives the wolf an Animator, whose state a test below reads through wolf.anim, and its own
    /// fresh ATAnimalData.
    /// </summary>
    static ATAnimal Wolf(string name) {
        var go = new GameObject(name);
        go.AddComponent<Animator>();
        var wolf = go.AddComponent<ATAnimal>();
        wolf.animalType = ATAnimalType.Wolf;
        wolf.animalData = new ATAnimalData();
        return wolf;
    }

    [Fact]
    public void ThreatsAreNeutralizedAndLoneAnimalsAreSafe() {
        Level(1, 4);
        var station = ATFacade.Instance.startLocation;
        List<ATThreat> threats;
        // A lone animal is peaceful with no threats; Cat with Mouse gives one threat, Cat against
        // Mouse, and adding the Monkey calms it.
        Assert.True(station.isPeaceful(new List<ATAnimal> {Animal("Cat")}, out threats));
        Assert.Empty(threats);
        Assert.False(station.isPeaceful(new List<ATAnimal> {Animal("Mouse"), Animal("Cat")}, out threats));
        Assert.Equal(Animal("Cat"), threats.Single().threat);
        Assert.Equal(Animal("Mouse"), threats.Single().subject);
        Assert.True(station.isPeaceful(new List<ATAnimal> {Animal("Mouse"), Animal("Cat"), Animal("Monkey")}, out threats));
        // Every conflict found is returned.
        Assert.False(station.isPeaceful(new List<ATAnimal> {Animal("Dog"), Animal("Cat"), Animal("Mouse")}, out threats));
        Assert.Equal(2, threats.Count);
    }

    [Fact]
    public void WolvesAttackOnlyWhenTheyOutnumberTheOthers() {
        Level(1, 4);
        var station = ATFacade.Instance.startLocation;
        // The Dog is made to fear wolves by overwriting its ThreatList.
        Animal("Dog").animalData.ThreatList = new[] {ATAnimalType.Wolf};
        var wolves = new List<ATAnimal> {Wolf("Wolf 1"), Wolf("Wolf 2")};
        List<ATThreat> threats;
        // One wolf against the Dog and two wolves against three others stay peaceful; two wolves
        // against the Dog alone attack together, and both turn angry.
        Assert.True(station.isPeaceful(new List<ATAnimal> {wolves[0], Animal("Dog")}, out threats));
        Assert.True(station.isPeaceful(new List<ATAnimal>(wolves) {Animal("Dog"), Animal("Monkey"), Animal("Mouse")}, out threats));
        Assert.False(station.isPeaceful(new List<ATAnimal>(wolves) {Animal("Dog")}, out threats));
        Assert.Equal(wolves, threats.Single().threats);
        Assert.All(wolves, wolf => Assert.Equal("Angry", wolf.anim.state));
    }

    [Fact]
    public void SeatsFillInOrderAndRefuseFullOrRepeatedBoarding() {
        Level(1, 4);
        var seats = Transport.GetComponentsInChildren<ATPlaceholder>();
        Do("tap Dog", "tap Monkey", "wait 2");
        // Seats fill in tap order: the Dog takes seat 0, the Monkey seat 1.
        Assert.Equal(Animal("Dog"), seats[0].animal);
        Assert.Equal(Animal("Monkey"), seats[1].animal);
        // A passenger already aboard cannot board again, and a full craft refuses the Cat even
        // with the extra argument set.
        Assert.False(Transport.AddPassenger(Animal("Dog")));
        Assert.False(Transport.AddPassenger(Animal("Cat"), true));
        Do("tap Dog", "wait 2", "tap Cat", "wait 2");
        // The Dog's leaving frees seat 0, and the Cat takes it and stands at its position.
        Assert.Equal(Animal("Cat"), seats[0].animal);
        Assert.Equal(seats[0].Position, Animal("Cat").Position);
        // Removal goes by seat: a passenger without one stays listed.
        Transport.passengers.Add(Animal("Mouse"));
        Assert.False(Transport.RemovePassenger(Animal("Mouse")));
    }

    [Fact]
    public void DockingWhereTheGroupFightsSendsTheCraftBack() {
        Level(1, 4);
        Do("tap Monkey", "tap Cat", "wait 2", "swipe up", "wait 2", "tap Cat", "wait 2", "swipe down", "wait 2", "tap Dog", "wait 2");
        // After these moves the Cat waits at the destination while Monkey and Dog ride; emptying
        // the Cat's NeutralizeList makes that group fight on arrival.
        Animal("Cat").animalData.NeutralizeList = new ATAnimalType[0];
        var output = Do("swipe up", "wait 4");
        var docked = output.Substring(output.IndexOf("Enter DestDocked"));
        // The text is cut at the dock, so a trip back must print Transporting before the return to
        // StartDocked.
        Assert.True(docked.IndexOf("Enter Transporting") < docked.IndexOf("Enter StartDocked"));
        Assert.Equal(ATFacade.Instance.startLocation, Transport.attachedStation);
    }

    [Fact]
    public void AnimalsMoveOnlyWhileTheCraftIsDocked() {
        Level(1, 4);
        // During the half-second trip, taps on the Cat and on Start are ignored, so the Cat stays
        // aboard.
        Do("tap Monkey", "tap Cat", "wait 2", "swipe up", "wait 0.5", "tap Cat", "tap Start");
        Assert.Contains(Animal("Cat"), Transport.passengers);
        // A swipe up during the trip down is ignored too, and the craft ends at the start.
        Do("wait 2", "tap Destination", "swipe down", "wait 0.5", "swipe up", "wait 2");
        Assert.Equal(ATFacade.Instance.startLocation, Transport.attachedStation);
    }

    [Fact]
    public void FirstLevelHintsResumeAfterAReload() {
        Save("didShowIntro", "DidShowTutorial0", "DidShowFirstHelp");
        Launch();
        // With the first help already saved, level 1-1 reloads through the intro and still shows
        // the pilot hint after the first trip.
        Do("click play", "click level 1-1", "click play", "tap Monkey", "tap Cat", "wait 2", "swipe up", "wait 2");
        Assert.NotNull(Find("pilot hint"));
        Do("tap Monkey");
        Assert.Equal(1, PlayerPrefs.GetInt("DidShowThirdHelp", 0));
    }

    [Fact]
    public void NextAfterAPlanetsLastLevelIsTheMainMenu() {
        Level(1, 15);
        // 1-15 is planet 1's last level, so Next leads to the main menu instead of a 16th.
        Assert.Contains("Scene: MainMenu", Do("click next"));
    }

    [Fact]
    public void FinishingPlanetTwoLoadsTheGameOverSceneOnce() {
        Level(2, 15);
        Assert.Contains("Scene: GameOver", Do(Solution.Concat(new[] {"wait 1"}).ToArray()));
        Level(2, 15);
        // Winning 2-15 again in the same run does not load GameOver a second time.
        Assert.DoesNotContain("Scene: GameOver", Do(Solution.Concat(new[] {"wait 1"}).ToArray()));
    }

    [Fact]
    public void TheWolfTutorialBrowsesItsTwoPages() {
        Open(2, 1, AllTutorials.Take(4).ToArray());
        Assert.Null(Find("ok"));
        Assert.Null(Find("left"));
        Assert.Equal(1, PlayerPrefs.GetInt("DidShowTutorial5", 0));
        Do("click right", "wait 0.3");
        // The wolf tutorial's pages are 4 and 5: one step right reaches 5 × (−1155, −140) =
        // (−5775, −700), and only the last page offers ok.
        Assert.Equal(new Vector2(-5775f, -700f), Get<RectTransform>("pages").anchoredPosition);
        Assert.True(Find("ok") != null && Find("left") != null && Find("right") == null);
        Do("click left", "wait 0.3");
        Assert.True(Find("right") != null && Find("left") == null);
    }
}
