/*
 * Checks in-level prompts and crafting: trigger areas that slide in the tips or inventory panel or
 * show action buttons, the CCTV lock panel, the knockout button, pickups with their PlayerPrefs
 * counts, and making a camp or raft from wood and stone. Each test moves Shadow_Player into or out
 * of an area with a short wait, then reads activity, UI text, animator flags and PlayerPrefs.
 * Starting resource counts go in through Level's beforeLoad so they are stored before the scene
 * starts. Slid reads the InventoryPanel bool that both sliding panels' animators use.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class PromptTests : Play
{
    const string Controls = "UIElementsCanvas/PlayerControls";

    static bool Slid(string panel) => C<Animator>(panel).GetBool("InventoryPanel");

    [Fact]
    public void J8_Hints_trigger_slides_the_tips_in_with_its_text_and_closing_brings_the_controls_back()
    {
        Level(1);
        // The vertical axis is held at 1 before entering, so the check below shows that the tips
        // trigger resets it to 0.
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Do("move Shadow_Player -20 1 0", "wait 0.04");
        Assert.True(Slid("UIElementsCanvas/InGameTipsPanel"));
        Assert.Equal("Climb the ladder to reach the roof.", Text("UIElementsCanvas/InGameTipsPanel/Text"));
        Assert.False(Active(Controls));
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Vertical"));
        Manage("ShowTipsPanel false");
        Assert.False(Slid("UIElementsCanvas/InGameTipsPanel"));
        Assert.True(Active(Controls));
    }

    [Fact]
    public void J8_Inventory_trigger_shows_the_saved_counts_and_clears_the_warning()
    {
        Level(2, () => { PlayerPrefs.SetInt("Wood", 5); PlayerPrefs.SetInt("Stone", 2); });
        // A camp is tried first with only 2 stone against the 4 a camp uses, so the warning holds
        // text that entering the area must clear to a single space.
        Manage("CreateInventoryItem Camp");
        Do("move Shadow_Player -20 1 10", "wait 0.04");
        Assert.True(Slid("UIElementsCanvas/InventoryPanel"));
        Assert.Equal("5", Text("UIElementsCanvas/InventoryPanel/Items/Wood/Number"));
        Assert.Equal("2", Text("UIElementsCanvas/InventoryPanel/Items/Stone/Number"));
        Assert.Equal(" ", Text("UIElementsCanvas/InventoryPanel/InventoryWarningPanel"));
    }

    [Fact]
    public void J8_Hammer_and_sniper_buttons_show_only_while_the_player_is_inside()
    {
        Level(1);
        Assert.False(Active("UIElementsCanvas/HammerBtn"));
        // The hammer button shows only inside the area at z 20; at z -10 the sniper switch button
        // shows instead, and at the origin neither shows.
        Do("move Shadow_Player -20 1 20", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/HammerBtn"));
        Do("move Shadow_Player -20 1 -10", "wait 0.04");
        Assert.False(Active("UIElementsCanvas/HammerBtn"));
        Assert.True(Active("UIElementsCanvas/SwitchPlayerBtn"));
        Do("move Shadow_Player 0 1 0", "wait 0.04");
        Assert.False(Active("UIElementsCanvas/SwitchPlayerBtn"));
    }

    [Fact]
    public void J8_Cctv_lock_panel_hides_the_controls_and_closing_it_removes_the_camera_trigger()
    {
        Level(1);
        Do("move Shadow_Player -20 1 30", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/PanelLock"));
        Assert.False(Active(Controls));
        Do("call UIElementsCanvas/GameManager ManageScene.showPanelLock false");
        Assert.False(Active("UIElementsCanvas/PanelLock"));
        Assert.True(Active(Controls));
        // Closing the lock panel also removes CctvCamera from the active hierarchy.
        Assert.False(Active("CctvCamera"));
    }

    [Fact]
    public void J8_Knockout_button_shows_behind_the_police_and_hides_when_the_trigger_goes()
    {
        Level(1);
        Manage("ReleaseEnemies true");
        Do("move Shadow_Player 0 1 -41.6", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/PlayerControls/KnockOut"));
        Do("move Shadow_Player 0 1 -44", "wait 0.04");
        Assert.False(Active("UIElementsCanvas/PlayerControls/KnockOut"));
        Do("move Shadow_Player 0 1 -41.6", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/PlayerControls/KnockOut"));
        // Switching the trigger object off, rather than walking away, must also hide the button.
        Do("call PatrolPolice/KnockOutTrigger GameObject.SetActive false");
        Assert.False(Active("UIElementsCanvas/PlayerControls/KnockOut"));
    }

    [Fact]
    public void J9_Pickups_show_the_button_count_each_tag_and_open_the_exit_in_level_2_after_three()
    {
        Level(2, () => PlayerPrefs.SetInt("Wood", 2));
        Manage("ShowPickUps true");
        Do("move Shadow_Player -6 1 20", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/PickUpBtn"));
        // At z 15 the player is out of the item's reach and the button goes.
        Do("move Shadow_Player -6 1 15", "wait 0.04");
        Assert.False(Active("UIElementsCanvas/PickUpBtn"));
        foreach (var x in new[] { -6, -3, 0 })
        {
            Do($"move Shadow_Player {x} 1 20", "wait 0.04");
            Assert.False(Active("ExitPoint"));
            Do("call UIElementsCanvas/GameManager GameManager.CollectItem", "wait 0.02");
            Assert.False(Active("UIElementsCanvas/PickUpBtn"));
        }
        Assert.Equal(3, C<GameManager>("UIElementsCanvas/GameManager").ItemsCollected);
        // Starting from 2 wood, the three items add two wood (2 + 2 = 4), and stone ends at 1.
        Assert.Equal(4, PlayerPrefs.GetInt("Wood"));
        Assert.Equal(1, PlayerPrefs.GetInt("Stone"));
        // The collected item is gone from the hierarchy, so Find throws for its path.
        Assert.Throws<System.ArgumentException>(() => G("PickUps/Wood1"));
        Assert.True(Active("ExitPoint"));
    }

    [Fact]
    public void J9_Level_7_needs_six_items_and_meat_heals_the_player()
    {
        Level(7);
        Manage("ShowPickUps true");
        foreach (var x in new[] { -6, -3, 0, 3, 6 })
            Do($"move Shadow_Player {x} 1 20", "wait 0.04", "call UIElementsCanvas/GameManager GameManager.CollectItem", "wait 0.02");
        // Five items are not enough in level 7; the sixth, at z 30, opens the exit, and the meat
        // collected sets health to 200 and its count to 1.
        Assert.False(Active("ExitPoint"));
        Do("move Shadow_Player 6 1 30", "wait 0.04", "call UIElementsCanvas/GameManager GameManager.CollectItem", "wait 0.02");
        Assert.True(Active("ExitPoint"));
        Assert.Equal(200f, C<Invector.vCharacter>("Shadow_Player").currentHealth);
        Assert.Equal(1, PlayerPrefs.GetInt("Meat"));
    }

    [Fact]
    public void J10_Camp_spends_four_of_each_and_wins_level_2_ten_seconds_later()
    {
        Level(2, () => { PlayerPrefs.SetInt("Wood", 9); PlayerPrefs.SetInt("Stone", 8); });
        Manage("CreateInventoryItem Camp");
        Assert.Equal("Camp Created", Text("UIElementsCanvas/InventoryPanel/InventoryWarningPanel"));
        Manage("CreateInventoryItem Camp");
        // Each camp spends 4 wood and 4 stone: 9 - 4 - 4 = 1 and 8 - 4 - 4 = 0. The camp is stored
        // as the string 1.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Wood"), PlayerPrefs.GetInt("Stone")));
        Assert.Equal("1", PlayerPrefs.GetString("Camp"));
        Assert.Equal("0", Text("UIElementsCanvas/InventoryPanel/Items/Stone/Number"));
        Manage("CreateInventoryItem Camp");
        // With 1 wood and 0 stone, a third camp and a raft get the same refusal; the rope's
        // missing resources get another text.
        Assert.Equal("Collect some More Woods and stones!", Text("UIElementsCanvas/InventoryPanel/InventoryWarningPanel"));
        Manage("CreateInventoryItem Raft");
        Assert.Equal("Collect some More Woods and stones!", Text("UIElementsCanvas/InventoryPanel/InventoryWarningPanel"));
        Manage("CreateInventoryItem Rope");
        Assert.Equal("Collect some Missing Resources!", Text("UIElementsCanvas/InventoryPanel/InventoryWarningPanel"));
        Do("call UIElementsCanvas/ItemBar GameObject.SetActive true", "wait 1");
        Assert.Equal("1", Text("UIElementsCanvas/ItemBar/WoodItem/Count"));
        // The camp calls use no game time, so at 1 + 8.9 = 9.9 s after them there is no win line,
        // and by 10.1 s there is.
        Do("wait 8.9");
        Assert.DoesNotContain("ShowInterstitial(4)", Log);
        Do("wait 0.2");
        Assert.Contains("ShowInterstitial(4)", Log);
    }

    [Theory]
    [InlineData(6, "Progress further in the story to create the raft!", 20, false)]
    [InlineData(7, "Raft has already been created", 10, true)]
    [InlineData(8, "Raft has already been created", 10, false)]
    public void J10_Raft_is_refused_up_to_level_6_made_once_after_and_wins_level_7(int level, string second, int left, bool wins)
    {
        Level(level, () => { PlayerPrefs.SetInt("Wood", 20); PlayerPrefs.SetInt("Stone", 20); });
        Manage("CreateInventoryItem Raft");
        Manage("CreateInventoryItem Raft");
        // Each row starts with 20 of each. Up to level 6 both raft calls are refused and wood
        // stays 20; later levels spend 10 wood on the first and turn away the second.
        Assert.Equal(second, Text("UIElementsCanvas/InventoryPanel/InventoryWarningPanel"));
        Assert.Equal(left, PlayerPrefs.GetInt("Wood"));
        Do("wait 10.1");
        // Of the levels that make the raft, only level 7 logs the (4) line within 10.1 s.
        Assert.Equal(wins, Log.Contains("ShowInterstitial(4)"));
    }
}
