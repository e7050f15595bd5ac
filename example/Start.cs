// The start: it does the engine's part. It builds the game's first scene (the managers and the start menu
// with its play button guide), runs frames, and turns each line "x y" of standard input into a mouse press
// and release at that screen point. It ends at the end of input.
using System;
using System.Globalization;
using UnityEngine;

new GameObject("FirebaseControl").AddComponent<FirebaseControl>();
new GameObject("AdManager").AddComponent<AdManager>();
new GameObject("PurchaseInappHandler").AddComponent<PurchaseInappHandler>();

// The play button: 300 x 120 px, centred at (540, 600) on the screen.
var playButton = new GameObject("PlayButton");
playButton.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 120);
playButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(540, 600);
var playTouch = playButton.AddComponent<RectTransformTouch>();

var startMenuGuide = new GameObject("StartMenuGuide");
startMenuGuide.SetActive(false);
var playButtonGuide = new GameObject("PlayButtonGuide");
playButtonGuide.transform.parent = startMenuGuide.transform;
playButtonGuide.SetActive(false);
var playTouchGuideView = new GameObject("PlayTouchGuideView");
playTouchGuideView.transform.parent = playButtonGuide.transform;
playTouchGuideView.SetActive(false);
var guide = playButtonGuide.AddComponent<PlayButtonGuideController>();
guide.playTouchGuideButton = playTouch;
guide.playTouchGuideView = playTouchGuideView.transform;
startMenuGuide.AddComponent<StartMenuGuideController>().playButtonGuide = guide;
startMenuGuide.SetActive(true);

Host.run(1);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] point = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (point.Length < 2)
        continue;
    Host.click(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture));
    Host.run(1);
}
