/*
 * Checks switching between the on-foot player and the sniper, plus each level's sniper objective
 * and music, the zoom slider, and the revolver. The Sensitivity and Music properties look their
 * components up again on every read, so values taken after a switch come from the live scene.
 * Manage triggers game actions by name. The checks around it compare which objects are active,
 * their positions, and counters such as AudioSource plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Invector;
using Xunit;

public class SniperTests : Play
{
    /// <summary>
    /// The touch pad's X sensitivity reads 1 while the sniper is active and 3 on foot.
    /// </summary>
    static float Sensitivity => C<TouchPad>("UIElementsCanvas/CameraMove").Xsensitivity;
    static AudioSource Music => C<AudioSource>("UIElementsCanvas/GameManager");

    [Fact]
    public void J14_Switching_to_the_sniper_and_back_swaps_player_cameras_and_controls()
    {
        Level(2);
        Do("move Shadow_Player 3 1 4");
        // The play count is saved so the check at the end of this phase can prove that switching
        // players does not restart the music.
        int plays = Music.plays;
        Manage("SwitchPlayer");
        // The sniper takes the player's position raised by 1 on y: (3,1,4) becomes (3,2,4).
        // Switching back keeps the sniper's position unchanged: (7,2,8) stays (7,2,8).
        Assert.Equal(new Vector3(3, 2, 4), G("Sniper").transform.position);
        Assert.Equal(1f, Sensitivity);
        Assert.False(Active("Shadow_Player") || Active("3rdPersonCamera") || Active("UIElementsCanvas/PlayerControls"));
        Assert.True(Active("Sniper") && Active("AS_ActionCamera") && Active("UIElementsCanvas/SniperControls"));
        Assert.Equal("FPSmain", C<MapCanvasController>("UIElementsCanvas/MiniMap").playerTransform.name);
        // Ammo is 0 at 0.9 s and 5 at 1.1 s, so the magazine fills about one second after the
        // switch, when the objective also appears.
        Do("wait 0.9");
        Assert.Equal(0, C<GunHanddle>("Sniper").Ammo);
        Do("wait 0.2");
        Assert.Equal(5, C<GunHanddle>("Sniper").Ammo);
        Assert.Equal("Wait for the Thug to arrive.", Objective);
        Assert.Equal(plays, Music.plays);

        Do("move Sniper 7 2 8");
        Manage("SwitchPlayer");
        Assert.Equal(new Vector3(7, 2, 8), G("Shadow_Player").transform.position);
        Assert.Equal(3f, Sensitivity);
        Assert.True(Active("Shadow_Player") && Active("UIElementsCanvas/PlayerControls"));
        Assert.False(Active("Sniper") || Active("AS_ActionCamera") || Active("UIElementsCanvas/SniperControls"));
    }

    /// <summary>
    /// Each row gives a level, the exact objective text and the music clip name. Row 18's message
    /// ends with a space, and that space must match too.
    /// </summary>
    [Theory]
    [InlineData(4, "Boss can be seen from the front window, Take him out.", "Normal Ambience")]
    [InlineData(19, "Wait for the Boss!", "Normal Ambience")]
    [InlineData(14, "Wait for the terrorist", "Action Ambience")]
    [InlineData(18, "Boss is sitting on the street bench, Take him out! ", "Action Ambience")]
    public void J14_Each_level_gives_its_sniper_message_and_music(int level, string message, string music)
    {
        Level(level);
        Manage("SwitchPlayer");
        // The 1.1 s wait passes the same one-second point at which the first test sees ammo and
        // the objective arrive.
        Do("wait 1.1");
        Assert.Equal(message, Objective);
        Assert.Equal(music, Music.clip.name);
    }

    [Fact]
    public void J14_The_zoom_slider_zooms_by_the_steps_moved_and_win_closes_it()
    {
        Level(6);
        Manage("SwitchPlayer");
        Manage("ShowZoomSlider");
        Assert.True(Active("UIElementsCanvas/SniperControls/zoomSlider"));
        // The slider value is applied only through zoomValueChange. Moving it 0→3 and then 3→1
        // leaves zoomLevel equal to the slider value each time.
        Do("call UIElementsCanvas/SniperControls/zoomSlider Slider.set_value 3");
        Manage("zoomValueChange 0");
        Assert.Equal(3, C<FPSController>("Sniper").zoomLevel);
        Do("call UIElementsCanvas/SniperControls/zoomSlider Slider.set_value 1");
        Manage("zoomValueChange 0");
        Assert.Equal(1, C<FPSController>("Sniper").zoomLevel);
        // Zoom is switched on here so the win check can show that gameWin turns it off again.
        Do("call Sniper GunHanddle.Zoom");

        Manage("gameWin");
        // About 3 s after the win, the slider is hidden, zoom is cleared and the action camera is
        // paused.
        Do("wait 3.1");
        Assert.False(Active("UIElementsCanvas/SniperControls/zoomSlider"));
        Assert.False(C<GunHanddle>("Sniper").zoomed);
        Assert.True(C<AS_ActionCamera>("AS_ActionCamera").paused);
    }

    [Fact]
    public void J15_The_revolver_turns_to_the_nearest_living_police_shoots_it_and_panics_pedestrians()
    {
        Level(3);
        Do("call Shadow_Player CustomWeaponController.EnableRevolver true");
        Assert.True(Active("Shadow_Player/Revolver") && Active("UIElementsCanvas/PlayerControls/ShootBtn"));
        Manage("ReleaseEnemies true");
        // Pedestrian2 is placed about 5 units from the shot. Pedestrian1 is left where it was, and
        // the speeds checked below show it did not panic.
        Do("move Shadow_Player 6 1 -40", "move Pedestrian2 8 1 -45", "wait 0.04");
        Do("call Shadow_Player CustomWeaponController.revolverFire");
        // Yaw 270 means the player has turned to face negative x before firing.
        Assert.Equal(270f, G("Shadow_Player").transform.eulerAngles.y, 1);
        Assert.Equal(0f, C<v_AIController>("PatrolPolice").currentHealth);
        Assert.True(Active("BloodSplash(Clone)"));
        Assert.True(Active("Shadow_Player/Revolver/MuzzleFlash"));
        // The AudioSource play count is used as a shot counter: 1 here, 2 after the second shot.
        Assert.Equal(1, C<AudioSource>("Shadow_Player/Revolver").plays);
        // 1.3 is the panic run speed and 0.5 the normal walk speed, matching the pedestrian test
        // in WorldTests.
        Assert.Equal(1.3f, C<UnityEngine.AI.NavMeshAgent>("Pedestrian2").speed);
        Assert.Equal(0.5f, C<UnityEngine.AI.NavMeshAgent>("Pedestrian1").speed);
        // The muzzle flash turns off within 0.12 s, and the blood splash is gone by about 0.92 s.
        Do("wait 0.12");
        Assert.False(Active("Shadow_Player/Revolver/MuzzleFlash"));
        Do("wait 0.8");
        Assert.Equal(0, Count("BloodSplash(Clone)"));

        // The police is already dead, so the second shot still turns the player and plays the
        // sound but spawns no BloodSplash.
        Do("move Shadow_Player 6 1 -30", "call Shadow_Player CustomWeaponController.revolverFire");
        Assert.Equal(270f, G("Shadow_Player").transform.eulerAngles.y, 1);
        Assert.Equal(2, C<AudioSource>("Shadow_Player/Revolver").plays);
        Assert.Equal(0, Count("BloodSplash(Clone)"));
        Do("call Shadow_Player CustomWeaponController.EnableRevolver false");
        Assert.False(Active("Shadow_Player/Revolver") || Active("UIElementsCanvas/PlayerControls/ShootBtn"));
    }
}
