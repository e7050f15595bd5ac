/*
 * Checks the rate-me popup. The fifth showRateMe call opens it on the canvas with the higher
 * sorting order. Its later, rate and never buttons decide whether it opens again, and rating pays
 * 500 coins.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RateMeTests : GameTest
{
    GameObject upper;

    // The upper canvas first, a lower one after it, and a coin view.
    Text buildMenu()
    {
        upper = new GameObject("Upper");
        // Sorting order 3 beats the order 1 of the Lower canvas, which is created second.
        upper.AddComponent<Canvas>().sortingOrder = 3;
        new GameObject("Lower").AddComponent<Canvas>().sortingOrder = 1;
        var coin = child(upper, "Coin");
        coin.AddComponent<CoinController>();
        return coin.AddComponent<Text>();
    }

    // Asks n times to show the popup; the popup on screen, if any.
    RateMeController show(int n = 5)
    {
        for (int i = 0; i < n; i++)
            RateMeController.showRateMe();
        Host.frame();
        return Object.FindObjectOfType<RateMeController>();
    }

    [Fact]
    public void theFifthCallOpensThePopupOnTheUpperCanvasUntilRated()
    {
        buildMenu();
        Assert.Null(show(4));
        var rateMe = show(1);
        Assert.Same(upper.transform, rateMe.transform.parent);
        // later() restarts the count, so four more calls stay below the threshold.
        rateMe.later();
        Assert.Null(show(4));
        RateMeController.setRated();
        Assert.Null(show(1));
    }

    [Fact]
    public void theButtonsRateLaterOrNever()
    {
        var coinText = buildMenu();
        show().later();
        Assert.Null(show(4));
        show(1).rate();
        Assert.Contains(logs, l => l.StartsWith("OpenURL https://play.google.com/store/apps/details?id="));
        Assert.Equal(500, GamePref.getCoin());
        // The coin text is still changing at 0.3 s and has settled on 500 by 0.8 s.
        Host.run(0.3f);
        Assert.NotEqual("500", coinText.text);
        Host.run(0.5f);
        Assert.Equal("500", coinText.text);
        Assert.Null(show());
        // Clearing prefs wipes the rated state, so the popup can open again and never() is tested
        // on its own.
        PlayerPrefs.DeleteAll();
        show().never();
        Assert.Null(show());
    }

    [Fact]
    public void moreGamesOpensTheDeveloperPage()
    {
        GlobalFunction.moreGameButton();
        Assert.Contains(logs, l => l.StartsWith("OpenURL https://play.google.com/store/apps/dev?id="));
    }
}
