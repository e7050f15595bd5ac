using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh (no objects, time 0, no prefs) and keeps what the game logs.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> logs = new List<string>();
    readonly Application.LogCallback onLog;

    protected GameTest()
    {
        Host.reset();
        PlayerPrefs.DeleteAll();
        onLog = (text, stackTrace, type) => logs.Add(text);
        Application.logMessageReceived += onLog;
    }

    public void Dispose() => Application.logMessageReceived -= onLog;

    protected static GameObject child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    // A UI rectangle of the given size, centred at the given point of its parent.
    protected static RectTransform rect(GameObject go, float x, float y, float width, float height)
    {
        var rectTransform = go.AddComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(x, y);
        rectTransform.sizeDelta = new Vector2(width, height);
        return rectTransform;
    }

    // A shop package view, as the shop holds it, with its Buy button at (buyX, 100), 80 x 40.
    protected static ShopItemPackageController packageView(int id, float buyX = 0)
    {
        var root = new GameObject("Package");
        root.SetActive(false);
        var view = root.AddComponent<ShopItemPackageController>();
        view.packageID = id;
        child(root, "Title").AddComponent<Text>();
        var content = child(root, "Content");
        child(content, "Image").AddComponent<Image>();
        child(content, "Sale").AddComponent<Text>();
        var buy = child(root, "Buy");
        buy.AddComponent<Text>();
        rect(buy, buyX, 100, 80, 40);
        buy.AddComponent<ButtonLurchController>();
        root.SetActive(true);
        Host.frame();
        return view;
    }

    protected static string text(Component view, string path) => view.transform.Find(path).GetComponent<Text>().text;
}
