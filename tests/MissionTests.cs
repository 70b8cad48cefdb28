/*
 * Plays mission mechanics: reading the map, police noticing the reader, StartSubtitle's scripted
 * dialogue with each level's ending, and the car's boarding, driving, parking, breakdown and
 * pedestrian hits. Dialogue tests reach the SubtitleCOL trigger by moving the player, then advance
 * lines with TypeAll. Progress and Music read the map bar fill and the GameManager clip name
 * afresh on every use. CarScripts lists the car's behaviours so the tests can see which are
 * enabled in and out of the car.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Play
{
    const string Controls = "UIElementsCanvas/PlayerControls";
    static float Progress => C<Image>("UIElementsCanvas/MapProgress").fillAmount;
    static string Music => C<AudioSource>("UIElementsCanvas/GameManager").clip.name;

    [Fact]
    public void J11_Reading_the_map_fills_the_bar_keeps_progress_and_wins_when_full()
    {
        Level(3);
        Manage("ReadMap true");
        Assert.True(Active("Map"));
        Assert.True(C<Animator>("Shadow_Player").GetBool("ReadMap"));
        Assert.True(C<Image>("UIElementsCanvas/MapProgress").enabled);
        Assert.Equal("Reading Map", Music);
        // Ten seconds of reading fill about half the bar, so a full bar takes about 20 s of
        // reading.
        Do("wait 10");
        Assert.InRange(Progress, 0.49f, 0.51f);
        // Five seconds away from the map leave the fill unchanged, so progress is kept between
        // reading sessions.
        Manage("ReadMap false");
        Do("wait 5");
        Assert.False(Active("Map"));
        Assert.Equal("Normal Ambience", Music);
        Assert.InRange(Progress, 0.49f, 0.51f);
        Manage("ReadMap true");
        // Resuming from half, the map is not learned at 9.9 s and is full at 10.1 s, about 20 s of
        // reading in total.
        Do("wait 9.9");
        Assert.DoesNotContain("Map learned", Log);
        Do("wait 0.2");
        Assert.Equal(1f, Progress);
        Assert.Contains("Map learned", Log);
        Assert.Contains("ShowInterstitial(4)", Log);
    }

    [Fact]
    public void J11_Police_in_a_detection_area_while_the_map_is_read_raise_the_alarm_once_and_end_the_game()
    {
        Level(3);
        Manage("ReleaseEnemies true");
        Do("wait 0.1");
        Assert.DoesNotContain("Suspicious", Log);
        Manage("ReadMap true");
        Do("wait 0.1");
        Assert.Equal("Alarm", Music);
        Assert.Equal("PlayerDestination", C<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>("PatrolPolice").target.name);
        Assert.Contains("ShowInterstitial(5)", Log);
        Do("wait 1");
        // A second later there is still exactly one suspicious-activity line, so detection reports
        // once.
        Assert.Single(Log.Split('\n').Where(l => l.StartsWith("Suspicious activity detected")));
    }

    const string Line = "UIElementsCanvas/Subtitle/SubtitleText";

    /// <summary>
    /// Presses Play once per requested line, first waiting in one-second steps until that line's
    /// Next button is shown.
    /// </summary>
    void TypeAll(int lines)
    {
        for (int i = 0; i < lines; i++)
        {
            while (!Active("UIElementsCanvas/Subtitle/Next")) Do("wait 1");
            Do("call SubtitleCOL StartSubtitle.Play");
        }
    }

    [Fact]
    public void J12_Dialogue_types_each_line_then_runs_the_level_ending_and_closes()
    {
        Level(2);
        Do("move Shadow_Player 20 1 20", "wait 0.04");
        Assert.False(C<MeshRenderer>("SubtitleCOL/Capsule").enabled);
        Assert.True(Active("UIElementsCanvas/Subtitle"));
        Assert.False(Active(Controls) || Active("UIElementsCanvas/PauseBtn") || Active("UIElementsCanvas/MiniMap"));
        Assert.True(C<Animator>("Commissioner").GetBool("Start") && C<Animator>("Informer").GetBool("Start"));
        Assert.Equal("D", Text(Line));
        Assert.Equal(90f, G("Informer").transform.eulerAngles.y, 1);
        Assert.False(Active("UIElementsCanvas/Subtitle/Next"));
        // The first line is fully typed 4.6 s later, and only then does Next appear.
        Do("wait 4.6");
        Assert.Equal("Diego: Is this Antonio?", Text(Line));
        Assert.True(Active("UIElementsCanvas/Subtitle/Next"));
        Do("call SubtitleCOL StartSubtitle.Play");
        Assert.Equal("A", Text(Line));
        // Five more presses, six lines in all, end the dialogue: the subtitle closes, the controls
        // and pickups return, and the objective follows 1.1 s later.
        TypeAll(5);
        Assert.False(Active("UIElementsCanvas/Subtitle"));
        Assert.True(Active(Controls) && Active("PickUps"));
        Do("wait 1.1");
        Assert.Equal("Get inside Antonio's car!!", Objective);
        Assert.False(Active("SubtitleCOL"));
    }

    [Theory]
    [InlineData(1, 13, "Objective Completed! ", true)]
    [InlineData(3, 6, "Take the ladder to the top of the building.!", false)]
    [InlineData(4, 6, "Takeout the construction worker in the Back Alley!!", false)]
    [InlineData(10, 6, "Objective Completed! ", true)]
    public void J12_Each_level_has_its_dialogue_ending(int level, int lines, string objective, bool wins)
    {
        Level(level);
        Do("move Shadow_Player 20 1 20", "wait 0.04");
        // lines is the number of Play presses each level's dialogue takes before its ending runs.
        TypeAll(lines);
        Do("wait 1.1");
        Assert.Equal(objective, Objective);
        Assert.Equal(wins, Log.Contains("ShowInterstitial(4)"));
        // Only level 3 ends by showing the exit, and only level 4 ends by showing the enemies.
        Assert.Equal(level == 3, Active("ExitPoint"));
        Assert.Equal(level == 4, Active("Enemies"));
    }

    [Fact]
    public void J12_A_dialogue_continued_after_a_story_event_plays_its_new_range_then_shows_the_exit()
    {
        Level(6);
        Do("move Shadow_Player 20 1 20", "wait 0.04");
        TypeAll(8);
        // After eight lines the trigger collider is off until the story call below turns it back
        // on.
        Assert.False(C<BoxCollider>("SubtitleCOL").enabled);
        // The player is moved out first so that moving back in is a fresh entry into the
        // re-enabled trigger, now with the informer as Person_1.
        Do("call SubtitleCOL StartSubtitle.AfterPickUpVase_Level3 2 3", "move Shadow_Player 0 1 0", "wait 0.04");
        Assert.True(C<BoxCollider>("SubtitleCOL").enabled);
        Assert.Equal("Informer", C<StartSubtitle>("SubtitleCOL").Person_1.name);
        Do("move Shadow_Player 20 1 20", "wait 0.04");
        Do("wait 2");
        Assert.Equal("Subtitle 3", Text(Line));
        // One press shows the next line of the range with the exit still hidden; the press after
        // it ends the range, shows the exit and closes the subtitle.
        TypeAll(1);
        Assert.Equal("S", Text(Line));
        Assert.False(Active("ExitPoint"));
        TypeAll(1);
        Assert.True(Active("ExitPoint"));
        Assert.False(Active("UIElementsCanvas/Subtitle"));

        Level(6);
        // PickUpSword_Level4 opens the subtitle at once, with no trigger entry, and one press ends
        // it.
        Do("call SubtitleCOL StartSubtitle.PickUpSword_Level4 4 4");
        Assert.True(Active("UIElementsCanvas/Subtitle"));
        Assert.Equal("S", Text(Line));
        TypeAll(1);
        Assert.True(Active("ExitPoint"));
    }

    [Fact]
    public void J12_After_the_level_8_kill_the_dialogue_end_restores_the_player()
    {
        Level(9);
        Do("call SubtitleCOL StartSubtitle.AfterKillEnemy_Level8 0 0", "move Shadow_Player 20 1 20", "wait 0.04");
        TypeAll(1);
        // Ending this range brings PlayerAssassin back and marks level 8 as ended, while the
        // subtitle object stays active with its background image off.
        Assert.True(Active("PlayerAssassin"));
        Assert.True(C<GameManager>("UIElementsCanvas/GameManager").Level8IsEnded);
        Assert.True(Active("UIElementsCanvas/Subtitle"));
        Assert.False(C<Image>("UIElementsCanvas/Subtitle/BG").enabled);
    }

    [Fact]
    public void J13_The_car_takes_the_player_drives_while_accelerating_and_lets_the_player_out_at_parking()
    {
        Level(1);
        Do("move Shadow_Player 30 1 -31.5", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/Car Btn"));
        Manage("EnterCar");
        Do("wait 1.1");
        Assert.False(Active("Shadow_Player") || Active("3rdPersonCamera") || Active(Controls));
        Assert.True(Active("Car Camera") && Active("Car Manager") && Active("UIElementsCanvas/CarControls"));
        Assert.True(CarScripts.All(s => s.enabled));
        Assert.Equal(RigidbodyConstraints.None, C<Rigidbody>("ToonCar").constraints);
        Assert.Equal("ToonCar", C<MapCanvasController>("UIElementsCanvas/MiniMap").playerTransform.name);
        Assert.True(C<MapMarker>("ParkingTrigger").isActive);
        Do("wait 1");
        Assert.Equal("Reach the commissioners location marked on the map", Objective);

        Do("call UIElementsCanvas/CarControls/Accelerate Accelerate.SetButtonDown", "wait 2");
        // Two seconds of accelerating give 11 to 13 along z, and two seconds after release 5 to 7,
        // so the car slows rather than stops.
        Assert.InRange(C<Rigidbody>("ToonCar").velocity.z, 11f, 13f);
        Do("call UIElementsCanvas/CarControls/Accelerate Accelerate.SetButtonUp", "wait 2");
        Assert.InRange(C<Rigidbody>("ToonCar").velocity.z, 5f, 7f);
        Do("move ToonCar 30 1 0", "wait 0.04");
        Assert.True(Active("UIElementsCanvas/Car Btn"));
        Do("wait 3");
        Manage("EnterCar");
        Do("wait 1.1");
        Assert.True(Active("Shadow_Player") && Active(Controls));
        // Leaving puts the player exactly one unit along x and half a unit up from the car's
        // position.
        Assert.Equal(G("ToonCar").transform.position + new Vector3(1, 0.5f, 0), G("Shadow_Player").transform.position);
        // Out of the car only CarHandler and MapMarker stay on, in component order, and the
        // rigidbody is frozen.
        Assert.Equal(new[] { "CarHandler", "MapMarker" }, CarScripts.Where(s => s.enabled).Select(s => s.GetType().Name));
        Assert.Equal(RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition, C<Rigidbody>("ToonCar").constraints);
        Do("wait 1");
        Assert.Equal("Use the Ladder to reach to the top of the windmill Marked on the map!", Objective);
        Assert.True(C<MapMarker>("SubtitleCOL").isActive);
    }

    static MonoBehaviour[] CarScripts => G("ToonCar").GetComponents<MonoBehaviour>();

    [Theory]
    [InlineData(5, "Car Broke Down, Reach Antonio's candyShop on foot.")]
    [InlineData(3, "Car Broke Down Again!, Reach Antonio's Location on foot. It is not so far.")]
    public void J13_The_engine_trigger_breaks_the_car_down(int level, string message)
    {
        Level(level);
        Manage("EnterCar");
        Do("wait 1.1", "call UIElementsCanvas/CarControls/Accelerate Accelerate.SetButtonDown", "move ToonCar 30 1 28", "wait 2");
        // Driving into the engine trigger at (30, 1, 28) must leave z velocity at 0.01 within
        // three decimal places, with the stop clip, smoke and a level-specific message.
        Assert.Equal(0.01f, C<Rigidbody>("ToonCar").velocity.z, 3);
        Assert.Equal("Car Stop", C<EVP.VehicleAudio>("ToonCar").engine.audioSource.clip.name);
        Assert.True(Active("ToonCar/Smoke"));
        Assert.Equal(message, Objective);
    }

    [Fact]
    public void J13_The_moving_car_kills_a_pedestrian_and_panics_those_near()
    {
        Level(1);
        Manage("EnterCar");
        // Placed near the pedestrians, the car causes nothing until it moves; 1.5 s of
        // accelerating ends the game.
        Do("wait 1.1", "move ToonCar -40 1 36", "wait 0.04");
        Assert.DoesNotContain("ShowInterstitial(5)", Log);
        Do("call UIElementsCanvas/CarControls/Accelerate Accelerate.SetButtonDown", "wait 1.5");
        Assert.Contains("ShowInterstitial(5)", Log);
        Assert.True(C<Animator>("Pedestrian1").GetBool("Die"));
        // The hit pedestrian loses its NPCPedestrian component, and the one nearby walks at 1.3.
        Assert.Null(C<NPCPedestrian>("Pedestrian1"));
        Assert.Equal(1.3f, C<UnityEngine.AI.NavMeshAgent>("Pedestrian2").speed);
    }
}
