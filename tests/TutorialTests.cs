/*
 * Plays through the in-game tutorial: aim, boom and super damage guides follow one another as the
 * player shoots, each setting its GuidePref flag once done, and a congratulation view comes last.
 * build assembles a playing scene with the guide controller and everything it switches on and off.
 * shoot makes one press-drag-release shot and waits for it to land. Outside the playing scene, or
 * with another weapon active, the guide destroys itself.
 */
using UnityEngine;
using Xunit;
using static GuidePref;

public class TutorialTests : GameTest
{
    GamePlayGuideController guide;
    Transform view;
    GameObject aim, boom, super, items, spawner, congratulation, panel;

    // The playing scene; the super damage view's close button at (100, 100), 50 x 50.
    void build(bool inScene = true)
    {
        // The scene is loaded first, so the objects made below belong to it.
        if (inScene)
            UnityEngine.SceneManagement.SceneManager.LoadScene("PlayingScene");
        var root = new GameObject("Scene");
        // Kept inactive so the controllers start only after every reference is wired.
        root.SetActive(false);
        child(root, "Console").AddComponent<DragConsoleController>();
        child(root, "Playing").AddComponent<PlayingSceneController>();
        (items = child(root, "Items")).AddComponent<ItemSpawnController>();
        spawner = child(root, "Spawner");
        // The spawner's starting place, which the boom guide later restores.
        spawner.transform.localPosition = new Vector3(1, 2, 0);
        spawner.AddComponent<AutomaticSpawnController>();
        child(spawner, "Stickman").AddComponent<AutomaticStickmanController>();
        congratulation = child(root, "Congratulation", false);
        var guides = child(child(root, "Guide"), "Guides");
        guide = guides.transform.parent.gameObject.AddComponent<GamePlayGuideController>();
        guide.itemPanelButton = child(root, "ItemButton").AddComponent<ItemPanelButton>();
        guide.itemPanelButton.itemPanel = (panel = child(root, "ItemPanel", false)).transform;
        guide.aimGuide = (aim = child(guides, "Aim", false)).AddComponent<AimingGuideController>();
        guide.boomGuide = (boom = child(guides, "Boom", false)).AddComponent<BoomGuideController>();
        var superGuide = guide.superDamageGuide = (super = child(guides, "Super", false)).AddComponent<SuperDamageGuideController>();
        view = superGuide.superDamageGuideView = child(super, "View", false).transform;
        var close = child(view.gameObject, "Close");
        // The close button is centred at (100, 100), the point the later click hits.
        rect(close, 100, 100, 50, 50);
        superGuide.closeTouch = close.AddComponent<RectTransformTouch>();
        guide.congratulationView = congratulation.transform;
        root.SetActive(true);
        Host.run(0.5f);
    }

    static void shoot()
    {
        // A drag from (500, 500) to (600, 550) fires one shot, and 1.5 s lets it finish.
        Host.press(500, 500);
        Host.release(600, 550);
        Host.run(1.5f);
    }

    static void setFlags()
    {
        isAimGuideShow.setValue(true);
        isBoomGuideShow.setValue(true);
        isSuperDamageGuideShow.setValue(true);
    }

    [Fact]
    public void startGuideResetsTheGuidesAndLoadsThePlayingScene()
    {
        setFlags();
        isStartGuideShow.setValue(true);
        // Weapon 3 is made active first, so the reset to weapon 0 can be seen.
        WeaponPref.weaponInfo[3].setActive();
        var menu = new GameObject("Menu");
        menu.AddComponent<GuideButton>().startGuide();
        Assert.True(isStartGuideShow.getValue() && GamePref.isLeftHand.getValue());
        Assert.False(isAimGuideShow.getValue() || isBoomGuideShow.getValue() || isSuperDamageGuideShow.getValue());
        Assert.Equal(0, WeaponPref.getCurrentActiveWeapon().identify);
        // startGuide destroys the button's own object.
        Assert.False(menu);
        Assert.Equal("PlayingScene", new GameObject("x").scene.name);
    }

    [Fact]
    public void theGuidesFollowEachOtherOnTheShots()
    {
        build();
        // The first tap shows the aim guide without completing it.
        Host.click(500, 500);
        Assert.True(aim.activeSelf);
        Assert.False(boom.activeSelf || super.activeSelf || isAimGuideShow.getValue());
        shoot();
        Assert.True(isAimGuideShow.getValue() && boom.activeSelf);
        Assert.False(aim.activeSelf);
        // The spawner is moved away so the test can see it put back at (1, 2, 0) when the boom
        // guide completes.
        spawner.transform.localPosition = new Vector3(9, 9, 0);
        shoot();
        Assert.True(isBoomGuideShow.getValue() && panel.activeSelf && super.activeSelf);
        Assert.False(boom.activeSelf || items.activeSelf);
        var automatic = spawner.GetComponent<AutomaticSpawnController>();
        // After the boom guide the spawner is in guide mode and its stickman is gone.
        Assert.True(automatic.forGuide);
        Assert.Equal(new Vector3(1, 2, 0), spawner.transform.localPosition);
        Assert.Null(spawner.GetComponentInChildren<AutomaticStickmanController>());
        shoot();
        // The close button hides the super damage view; the flag is set only by the shot that
        // follows.
        Host.click(100, 100);
        Host.run(1.5f);
        Assert.False(view.gameObject.activeSelf || isSuperDamageGuideShow.getValue());
        shoot();
        Assert.True(isSuperDamageGuideShow.getValue() && items.activeSelf && congratulation.activeSelf);
        // Finishing turns guide mode off and hides the guide.
        Assert.False(automatic.forGuide || guide.gameObject.activeSelf);
    }

    [Fact]
    public void noGuideShowsOnceAllAreDone()
    {
        setFlags();
        build();
        Assert.False(guide.gameObject.activeSelf || congratulation.activeSelf || panel.activeSelf);
        Assert.False(aim.activeSelf || boom.activeSelf || super.activeSelf);
    }

    [Fact]
    public void theGuideLoadsThePlayingSceneWithWeapon0()
    {
        // Built outside the playing scene, the guide destroys itself and that scene is loaded.
        build(false);
        Assert.False(guide);
        Assert.Equal("PlayingScene", new GameObject("x").scene.name);
        // With weapon 3 active the guide is removed even in the playing scene, and weapon 0 is
        // active afterwards.
        WeaponPref.weaponInfo[3].setActive();
        build();
        Assert.False(guide);
        Assert.Equal(0, WeaponPref.getCurrentActiveWeapon().identify);
    }
}
