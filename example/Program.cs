// The start: does the engine's part for the game's first scene, "menu". It builds the objects that
// the scene holds, runs frames on the engine stand-in in stubs/, presses the keys given as
// arguments (w, s, space) once navigation is allowed, and prints what the menu shows and what the
// game then loads.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>The menu scene's objects: the menu manager, its fade, logo, entries and speakers.</summary>
    public static menuManager Build()
    {
        var tran = new GameObject("transition").AddComponent<transition>();
        tran.viewblocker = new GameObject("view blocker").AddComponent<RawImage>();
        tran.color = new Color(0, 0, 0, 1);
        var menu = new GameObject("menu manager").AddComponent<menuManager>();
        menu.tranScript = tran;
        menu.logo = new GameObject("logo");
        menu.logo.SetActive(false);
        menu.navigators = new[] { new GameObject("start"), new GameObject("continue"), new GameObject("exit") };
        menu.speaker_music = new GameObject("music").AddComponent<AudioSource>();
        menu.speaker_select = new GameObject("select").AddComponent<AudioSource>();
        menu.speaker_move = new GameObject("move").AddComponent<AudioSource>();
        menu.text_continue = new GameObject("continue text").AddComponent<TMP_Text>();
        menu.color_opaque = new Color32(255, 255, 255, 255);
        menu.color_transparent = new Color32(255, 255, 255, 60);
        return menu;
    }
}

public static class Program
{
    const float Step = 0.02f;

    static string Shows(menuManager menu)
    {
        GameObject marked = menu.navigators.FirstOrDefault(n => n.activeSelf);
        return $"marked: {(marked == null ? "none" : marked.name)}; continue lit: {(menu.text_continue.color.a == 1 ? "yes" : "no")}";
    }

    public static int Main(string[] args)
    {
        var keys = new System.Collections.Generic.Dictionary<string, KeyCode> { ["w"] = KeyCode.W, ["s"] = KeyCode.S, ["space"] = KeyCode.Space };
        string unknown = args.FirstOrDefault(a => !keys.ContainsKey(a.ToLowerInvariant()));
        if (unknown != null)
        {
            Console.Error.WriteLine($"unknown key '{unknown}': use w, s or space");
            return 2;
        }
        string loaded = null;
        Engine.Reset("menu");
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
        menuManager menu = MenuScene.Build();
        while (!menu.navigationallowed) Engine.Frame(Step);
        Console.WriteLine("menu ready; " + Shows(menu));
        foreach (string key in args)
        {
            if (loaded != null || Application.hasQuit) break;
            KeyCode pressed = keys[key.ToLowerInvariant()];
            Input.SetKey(pressed, true);
            Engine.Frame(Step);
            Input.SetKey(pressed, false);
            Engine.Frame(Step);
            Console.WriteLine($"{key}: " + Shows(menu));
        }
        for (int n = 0; n < 250 && loaded == null && !Application.hasQuit; n++) Engine.Frame(Step);
        if (Application.hasQuit) Console.WriteLine("the game quits");
        else if (loaded == null) Console.WriteLine("still on the menu");
        else
        {
            Console.WriteLine($"loads scene \"{loaded}\"");
            foreach (string k in new[] { "first time", "active day", "died", "save file" })
                Console.WriteLine($"  {k} = {(PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k).ToString() : "(none)")}");
            Console.WriteLine($"  sensitivity = {PlayerPrefs.GetFloat("sensitivity")}");
        }
        return 0;
    }
}
