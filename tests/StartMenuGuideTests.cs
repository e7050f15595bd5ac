/*
 * Checks the start menu guide. A pointing view over the play button shows until the player taps
 * inside the button. That tap sets the start-guide flag, logs completion and hides the guide, and
 * with the flag already set the guide stays hidden.
 */
using UnityEngine;
using Xunit;

public class StartMenuGuideTests : GameTest
{
    // The start menu as the example builds it: the play button at (540, 600), 300 x 120.
    PlayButtonGuideController buildStartMenu()
    {
        var playButton = new GameObject("PlayButton");
        // Centred at (540, 600), the button spans x 390 to 690 and y 540 to 660.
        rect(playButton, 540, 600, 300, 120);
        var startMenu = new GameObject("StartMenuGuide");
        // Kept inactive until every reference is set, so the controllers start with all of them
        // assigned.
        startMenu.SetActive(false);
        var guideObject = child(startMenu, "PlayButtonGuide", false);
        var guide = guideObject.AddComponent<PlayButtonGuideController>();
        guide.playTouchGuideButton = playButton.AddComponent<RectTransformTouch>();
        guide.playTouchGuideView = child(guideObject, "View", false).transform;
        startMenu.AddComponent<StartMenuGuideController>().playButtonGuide = guide;
        startMenu.SetActive(true);
        Host.run(0.5f);
        return guide;
    }

    [Fact]
    public void aClickOnThePlayButtonCompletesTheGuide()
    {
        var guide = buildStartMenu();
        Assert.True(guide.playTouchGuideView.gameObject.activeInHierarchy);
        // The point (600, 650) lies inside the button.
        Host.click(600, 650);
        Host.run(0.5f);
        Assert.True(GuidePref.isStartGuideShow.getValue());
        Assert.Contains("Completed start guide", logs);
        Assert.False(guide.gameObject.activeInHierarchy);
    }

    [Fact]
    public void aClickOutsideThePlayButtonDoesNot()
    {
        var guide = buildStartMenu();
        // y 700 is above the button's top edge at 660.
        Host.click(540, 700);
        Host.run(0.5f);
        Assert.False(GuidePref.isStartGuideShow.getValue());
        Assert.True(guide.playTouchGuideView.gameObject.activeInHierarchy);
    }

    [Fact]
    public void aShownGuideIsNotShownAgain()
    {
        GuidePref.isStartGuideShow.setValue(true);
        var guide = buildStartMenu();
        Assert.False(guide.playTouchGuideView.gameObject.activeInHierarchy);
        // The guide's parent, the start menu object, is switched off as well.
        Assert.False(guide.transform.parent.gameObject.activeSelf);
    }
}
