/*
 * Drives the menu scene through the Play harness, one fresh PlayerPrefs state per test. Each test
 * builds the menu and waits out the logo intro until navigation opens. It then steps the marker
 * with W and S, confirms with Space, and checks the active scene, quit state and stored prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    public MenuTests() : base("menu") { }

    /// <summary>
    /// Joins the names of the active navigator objects, so a single name means exactly one entry is
    /// marked and an empty string means none is.
    /// </summary>
    static string Marked(menuManager menu) => string.Join(",", menu.navigators.Where(n => n.activeSelf).Select(n => n.name));

    [Fact]
    public void StartResetsThePrefsAndLoadsTheLineupWhileContinueWithoutASaveDoesNothing()
    {
        PlayerPrefs.SetInt("died", 1);
        menuManager menu = MenuScene.Build();
        // The logo still shows at 1.1 s and is gone by 10.1 s, when navigation opens; continue is
        // dimmed to alpha 60/255 because no "save file" key exists.
        Run(1.1f);
        Assert.True(menu.logo.activeSelf);
        Run(9f);
        Assert.False(menu.logo.activeSelf);
        Assert.True(menu.navigationallowed);
        Assert.Equal(60 / 255f, menu.text_continue.color.a, 3);

        // W on the top entry leaves the marker on start.
        Press(KeyCode.W);
        Assert.Equal("start", Marked(menu));
        Press(KeyCode.S);
        Press(KeyCode.Space);
        // Confirming continue without a save keeps the menu for 3 s and only plays the select
        // sound.
        Run(3f);
        Assert.Equal("menu", Scene);
        Assert.Equal("continue", Marked(menu));
        Assert.True(menu.speaker_select.isPlaying);

        Press(KeyCode.W);
        Press(KeyCode.Space);
        // The load lands between 1.9 s and 2.1 s after confirming start.
        Run(1.9f);
        Assert.Equal("menu", Scene);
        Run(0.2f);
        Assert.Equal("lineup", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("first time"));
        Assert.Equal(0, PlayerPrefs.GetInt("died"));
        Assert.Equal(200f, PlayerPrefs.GetFloat("sensitivity"));
        Assert.False(PlayerPrefs.HasKey("save file"));
    }

    [Fact]
    public void ContinueWithASaveLoadsMainOnTheSavedDay()
    {
        // The save key must exist before Build for continue to show at full alpha.
        PlayerPrefs.SetInt("save file", 3);
        menuManager menu = MenuScene.Build();
        Run(10.1f);
        Assert.Equal(1f, menu.text_continue.color.a);
        Press(KeyCode.S);
        Press(KeyCode.Space);
        Run(2.1f);
        Assert.Equal("main", Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("active day"));
        Assert.Equal(0, PlayerPrefs.GetInt("first time"));
    }

    [Fact]
    public void ExitQuitsAndTheMarkerStopsAtTheLastEntry()
    {
        menuManager menu = MenuScene.Build();
        Run(10.1f);
        // Three S presses step from start through to exit.
        Press(KeyCode.S);
        Press(KeyCode.S);
        Press(KeyCode.S);
        Assert.Equal("exit", Marked(menu));
        Press(KeyCode.Space);
        Run(2.1f);
        Assert.True(Application.hasQuit);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void StartSkippingTheLineupDeletesTheSaveAndLoadsMain()
    {
        PlayerPrefs.SetInt("save file", 2);
        menuManager menu = MenuScene.Build();
        // The flag is set after Build but before navigation opens, while start is still marked.
        menu.debug_skipLineUp = true;
        Run(10.1f);
        Press(KeyCode.Space);
        Run(2.1f);
        Assert.Equal("main", Scene);
        Assert.False(PlayerPrefs.HasKey("save file"));
    }
}
