/*
 * Checks the menu scenes: Menu's splash handing over to submenu, and submenu's splash, loading and
 * main menu stages. It also covers moves between main menu and level selection, the Fading
 * overlay, and which level buttons open. Calls on MainMenuSceneManager, LevelSelection and Fading
 * go through command strings, and results come from activity, the scene name and the captured log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void J1_Splash_fills_the_screen_keeps_one_Global_and_opens_the_submenu()
    {
        Load("Menu");
        Do("wait 0.1");
        Assert.Equal("(x:0, y:0, width:1280, height:720)", C<GUITexture>("Splash").pixelInset.ToString());
        Do("wait 1.8");
        // The scene is still Menu at 1.9 s and submenu at 2.1 s, which brackets the switch.
        Assert.Equal("Menu", Scene);
        Do("wait 0.2");
        Assert.Equal("submenu", Scene);
        // Exactly one Global(Clone) root must exist, here and again after returning to Menu, so
        // reloading Menu adds no second copy.
        Assert.Equal(1, Count("Global(Clone)"));
        Do("call LevelSelection LevelSelection.Play", "wait 0.1");
        Assert.Equal("level1", Scene);
        Manage("MainMenu");
        Do("wait 0.1");
        Assert.Equal("Menu", Scene);
        Do("wait 0.1");
        Assert.Equal(1, Count("Global(Clone)"));
    }

    [Fact]
    public void J2_Main_menu_shows_splash_then_loading_then_menu_and_moves_between_them()
    {
        Load("submenu");
        Do("wait 0.1");
        Assert.True(Active("Splash"));
        Assert.False(Active("Loading") || Active("MainMenu") || Active("LevelSelectionPanel"));
        Do("wait 4.5");
        Assert.Contains("ShowInterstitial(0)", Log);
        Do("wait 7.5");
        Assert.True(Active("Loading"));
        Assert.False(Active("Splash"));
        Assert.Contains("ShowBanner(8)", Log);
        Do("wait 11");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("Loading"));

        Do("call SceneManager MainMenuSceneManager.LevelSelection", "wait 1.1");
        Assert.Contains("ShowInterstitial(1)", Log);
        Assert.True(Active("Loading"));
        Do("wait 6.1");
        Assert.True(Active("LevelSelectionPanel"));
        Assert.False(Active("MainMenu") || Active("Loading"));
        Do("call LevelSelection LevelSelection.MainMenu", "wait 1.1");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("LevelSelectionPanel"));

        Do("call SceneManager MainMenuSceneManager.PrivacyPolicy", "call SceneManager MainMenuSceneManager.MoreApp", "call SceneManager MainMenuSceneManager.RateUs");
        // Each of the three calls writes one OpenURL line, so three lines with that prefix are
        // expected.
        Assert.Equal(3, Log.Split('\n').Count(l => l.StartsWith("OpenURL: ")));
    }

    [Fact]
    public void J2_Fade_moves_the_overlay_by_fadeSpeed_a_second_toward_the_direction()
    {
        Load("submenu");
        var fade = C<Fading>("Fade");
        Do("wait 1.2");
        Assert.Equal(0f, (float)Field(fade, "alpha"));
        Do("call Fade Fading.BeginFade 1");
        Assert.Contains("= 1", Log);
        // Alpha rises from 0 at one unit a second: 0.5 s gives about 0.5, inside 0.45 to 0.55. At
        // 1.5 s it would reach 1.5, which is held at 1.
        Do("wait 0.5");
        Assert.InRange((float)Field(fade, "alpha"), 0.45f, 0.55f);
        Do("wait 1");
        Assert.Equal(1f, (float)Field(fade, "alpha"));
    }

    [Fact]
    public void J3_Level_selection_opens_unlocked_levels_only_and_plays_the_touched_one()
    {
        // The unlock key is set in beforeLoad so it is in PlayerPrefs before the scene starts;
        // level 1 opens without one and level 2 stays locked.
        Load("submenu", () => PlayerPrefs.SetInt("UnlockLevel3", 1));
        Do("wait 0.1");
        Assert.True(C<Button>("LevelSelectionPanel/Level1").interactable);
        Assert.False(C<Button>("LevelSelectionPanel/Level2").interactable);
        Assert.True(C<Button>("LevelSelectionPanel/Level3").interactable);

        Do("call LevelSelection LevelSelection.touch 2");
        Assert.True(G("LevelSelectionPanel/LockedText").activeSelf);
        Assert.False(G("LevelSelectionPanel/Play").activeSelf);
        Do("call LevelSelection LevelSelection.touch 3");
        Assert.False(G("LevelSelectionPanel/LockedText").activeSelf);
        Assert.True(G("LevelSelectionPanel/Play").activeSelf);

        Do("call LevelSelection LevelSelection.Play");
        Assert.Contains("ShowInterstitial(2)", Log);
        Assert.Contains("HideBanner()", Log);
        Do("wait 0.02");
        Assert.Equal("level3", Scene);
    }
}
