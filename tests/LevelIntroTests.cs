/*
 * Follows level1 from load to play: the loading panel with hints, and the briefing typed onto a
 * text a little at a time. It then covers the Play button that moves between briefing lines and
 * the switch to the in-game controls and first objective.
 */
using UnityEngine;
using Xunit;

public class LevelIntroTests : Play
{
    const string Briefing = "UIElementsCanvas/InstructionsPanel/Text";

    [Fact]
    public void J4_Level_intro_shows_hints_then_types_each_briefing_line_then_starts_play()
    {
        Load("level1");
        Do("wait 0.2");
        Assert.True(Active("UIElementsCanvas/LoadingPanel"));
        Assert.StartsWith(" Hints: ", Text("UIElementsCanvas/LoadingPanel/Hints"));
        foreach (var hidden in new[] { "UIElementsCanvas/PauseBtn", "ExitPoint", "PickUps", "Enemies", "Sniper", "Car Camera", "UIElementsCanvas/PlayerControls", "UIElementsCanvas/CarControls" })
            Assert.False(Active(hidden), hidden);
        // The unlock key for the loaded level is already stored within the first 0.2 s.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel1"));

        Do("wait 24.9");
        Assert.False(Active("UIElementsCanvas/LoadingPanel"));
        Assert.True(Active("UIElementsCanvas/InstructionsPanel"));
        // Two more characters after 0.4 s fixes the typing rate the later waits rely on.
        int typed = Text(Briefing).Length;
        Do("wait 0.4");
        Assert.Equal(typed + 2, Text(Briefing).Length);
        Assert.False(Active("UIElementsCanvas/InstructionsPanel/Play"));
        Do("wait 14");
        Assert.Equal("Just Got a call from Commissioner for some classisified sniping work ", Text(Briefing));
        Assert.True(Active("UIElementsCanvas/InstructionsPanel/Play"));

        Manage("Play");
        Do("wait 0.6");
        Assert.False(Active("UIElementsCanvas/InstructionsPanel/Play"));
        // After Play the next line starts again from its first letter.
        Assert.Equal("H", Text(Briefing));
        Do("wait 11");
        Assert.Equal("He is waiting outside the city area near the farms.", Text(Briefing));
        Manage("Play");
        Do("wait 2.1");
        Assert.False(Active("UIElementsCanvas/InstructionsPanel"));
        Assert.True(Active("UIElementsCanvas/PauseBtn"));
        Assert.True(Active("UIElementsCanvas/PlayerControls"));
        Assert.Equal("Get inside your car Parked in front of the door.!", Objective);
    }
}
