/*
 * Drives levels through ManageScene and GameManager calls to check pausing and resuming, scene
 * changes, winning and losing, detection, exit triggers and objective texts. Each test starts from
 * Level, which leaves the level in play. It then issues calls as command strings and advances time
 * with waits. Results are read from object activity, Time.timeScale, the objective text and the
 * captured console log, where a ShowInterstitial line shows that a call got that far.
 */
using UnityEngine;
using Xunit;

public class GameFlowTests : Play
{
    const string Controls = "UIElementsCanvas/PlayerControls";

    [Fact]
    public void J5_Pause_waits_for_its_fade_then_stops_time_and_resume_brings_the_controls_back()
    {
        Level(2);
        Manage("pause");
        Assert.Contains("ShowInterstitial(3)", Log);
        // A Resume sent before the wait must not cancel the pause: 2.1 s later the resume menu is
        // up and timeScale is 0.
        Manage("Resume");
        Do("wait 2.1");
        Assert.True(Active("UIElementsCanvas/ResumeMenu"));
        Assert.False(Active("UIElementsCanvas/PauseBtn") || Active(Controls));
        Assert.Equal(0f, Time.timeScale);
        Manage("Resume");
        Do("wait 2.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active(Controls) && Active("UIElementsCanvas/PauseBtn"));
        Assert.False(Active("UIElementsCanvas/ResumeMenu"));

        Manage("Restart");
        Do("wait 0.1");
        Assert.Equal("level2", Scene);
        Assert.True(Active("UIElementsCanvas/LoadingPanel"));
        Manage("NextLevel");
        Do("wait 0.02");
        Assert.Equal("level3", Scene);
        // Time.timeScale is global and survives scene loads, so it is set to 0 here to prove that
        // MainMenu restores 1 within the call itself.
        Time.timeScale = 0;
        Manage("MainMenu");
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.02");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void J5_Pause_hides_the_controls_of_the_mode_in_use()
    {
        Level(4);
        // Switching to the sniper first checks two things: pause hides the controls of the mode in
        // use, and it sets the action camera's paused flag.
        Manage("SwitchPlayer");
        Manage("pause");
        Do("wait 2.1");
        Assert.False(Active("UIElementsCanvas/SniperControls"));
        Assert.True(C<AS_ActionCamera>("AS_ActionCamera").paused);
        Manage("Resume");
        Do("wait 2.1");
        Assert.True(Active("UIElementsCanvas/SniperControls"));
        Assert.False(C<AS_ActionCamera>("AS_ActionCamera").paused);

        Manage("SwitchPlayer");
        Manage("EnterCar");
        Do("wait 1.1");
        Assert.True(Active("UIElementsCanvas/CarControls"));
        Manage("pause");
        Do("wait 2.1");
        Assert.False(Active("UIElementsCanvas/CarControls") || Active("UIElementsCanvas/Car Btn"));
        Assert.False(Active(Controls));
    }

    [Fact]
    public void J6_Win_shows_the_objective_then_the_win_panel_and_blocks_game_over()
    {
        Level(3);
        // gameOver right after gameWin must be ignored: the (4) line is logged and the (5) line is
        // not.
        Manage("gameWin");
        Manage("gameOver");
        Assert.Contains("ShowInterstitial(4)", Log);
        Assert.DoesNotContain("ShowInterstitial(5)", Log);
        // At 1.1 s the objective has changed but the panel is not up yet; at 3.1 s the panel shows
        // Next, not Complete, for level 3.
        Do("wait 1.1");
        Assert.Equal("Objective Completed! ", Objective);
        Assert.False(Active("UIElementsCanvas/WinPanel"));
        Do("wait 2");
        Assert.True(Active("UIElementsCanvas/WinPanel/Next"));
        Assert.False(Active("UIElementsCanvas/WinPanel/Complete"));
        Assert.False(Active(Controls) || Active("UIElementsCanvas/GameOverPanel"));
        Assert.Equal(1f, Time.timeScale);
        // The clock still runs when the panel appears and stops within the next second.
        Do("wait 1");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void J6_Game_over_blocks_a_later_win_and_the_last_level_shows_Complete()
    {
        Level(20);
        Do("call UIElementsCanvas/GameManager GameManager.PlayerDie");
        Manage("gameWin");
        Do("wait 4.1");
        Assert.Contains("ShowInterstitial(5)", Log);
        Assert.DoesNotContain("ShowInterstitial(4)", Log);
        Assert.True(Active("UIElementsCanvas/GameOverPanel"));
        Assert.False(Active("UIElementsCanvas/WinPanel"));

        // Log still holds lines from the first load, so this half checks only the panel, which for
        // level 20 shows Complete.
        Level(20);
        Manage("gameWin");
        Do("wait 3.1");
        Assert.True(Active("UIElementsCanvas/WinPanel/Complete"));
        Assert.False(Active("UIElementsCanvas/WinPanel/Next"));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(19, true)]
    [InlineData(3, false)]
    public void J6_A_kill_wins_only_the_listed_levels(int level, bool wins)
    {
        Level(level);
        // One EnemyDie sets the counter to 1 on every level tried; only some levels go on to the
        // (4) line.
        Do("call UIElementsCanvas/GameManager GameManager.EnemyDie");
        Assert.Equal(1, C<GameManager>("UIElementsCanvas/GameManager").enemyDie);
        Assert.Equal(wins, Log.Contains("ShowInterstitial(4)"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(4, true)]
    [InlineData(2, false)]
    public void J6_Detection_sounds_the_alarm_and_ends_levels_1_and_4(int level, bool over)
    {
        Level(level);
        Do("call UIElementsCanvas/GameManager GameManager.DetectedByEnemy");
        // The clip becomes Alarm in each row, while the (5) line appears only for levels 1 and 4.
        Assert.Equal("Alarm", C<AudioSource>("UIElementsCanvas/GameManager").clip.name);
        Assert.Equal(over, Log.Contains("ShowInterstitial(5)"));
    }

    [Fact]
    public void J6_The_player_entering_the_exit_or_the_complete_collider_wins()
    {
        Level(5);
        Manage("ShowExitPoint true");
        // The short wait after a move lets the trigger react before the checks.
        Do("move Shadow_Player 50 1 0", "wait 0.04");
        Assert.Contains("Triggering with Shadow_Player", Log);
        Assert.Contains("ShowInterstitial(4)", Log);

        Level(5);
        Do("move Shadow_Player 50 1 10", "wait 0.04");
        Assert.Contains("ShowInterstitial(4)", Log);
    }

    [Fact]
    public void J7_Objective_shows_a_second_later_and_the_exit_gives_each_level_its_directions()
    {
        Level(3);
        // The objective is absent at 0.9 s and present at 1.1 s, pinning its delay between the
        // two.
        Do("call UIElementsCanvas/GameManager GameManager.Instruction_2 \"Find the ladder\"", "wait 0.9");
        Assert.NotEqual("Find the ladder", Objective);
        Do("wait 0.2");
        Assert.Equal("Find the ladder", Objective);
        Assert.True(C<UnityEngine.UI.Image>("UIElementsCanvas/Instruction").enabled);

        // The exit text differs by level, as level 6 shows below; hiding the exit takes effect at
        // once.
        Manage("ShowExitPoint true");
        Do("wait 1.1");
        Assert.True(Active("ExitPoint"));
        Assert.Equal("Take the ladder to the top of the building.!", Objective);

        Level(6);
        Manage("ShowExitPoint true");
        Do("wait 1.1");
        Assert.Equal("Go to the Point Marked on the Map!", Objective);
        Manage("ShowExitPoint false");
        Assert.False(Active("ExitPoint"));
    }

    [Fact]
    public void J7_The_player_entering_the_enemies_trigger_releases_the_police()
    {
        Level(6);
        Manage("ShowExitPoint true");
        // Entering this spot in level 6 must empty Enemies, show PatrolPolice, hide the exit and
        // set a new objective.
        Do("move Shadow_Player -20 1 -20", "wait 1.1");
        Assert.True(Active("PatrolPolice"));
        Assert.Equal(0, G("Enemies").transform.childCount);
        Assert.False(Active("ExitPoint"));
        Assert.Equal("Kill the police officer!", Objective);
    }
}
