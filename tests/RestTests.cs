/*
 * Drives level3 with timed script commands and checks the scene by reading components between
 * waits. Each test loads the level first, so every wait counts from a fresh start. Checks come in
 * pairs just before and just after an expected change: for example, the cube has no Rigidbody at
 * 1.9 s and has one at 2.1 s. The first test reloads the level partway through, so the cube and
 * prisoner timings restart at zero rather than following on from the blood fade.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Xunit;

public class RestTests : Play
{
    [Fact]
    public void J26_Display_blood_cube_prisoner_and_temple_do_their_parts()
    {
        Load("level3");
        Do("wait 3");
        // The first 19 characters are exactly "Current FPS is : 50", so any text after the rate is
        // ignored.
        Assert.Equal("Current FPS is : 50", Text("UIElementsCanvas/FPSText").Substring(0, 19));
        Do("call UIElementsCanvas/Blood PlayerBlood.showBlood");
        // Right after showBlood the overlay is fully opaque. The next two checks expect a linear
        // one-second fade: alpha 0.5 at 0.5 s, within two decimals to allow for frame steps, and 0
        // at 1 s.
        Assert.Equal(1f, C<Image>("UIElementsCanvas/Blood").alpha);
        Do("wait 0.5");
        Assert.Equal(0.5f, C<Image>("UIElementsCanvas/Blood").alpha, 2);
        Do("wait 0.5");
        Assert.Equal(0f, C<Image>("UIElementsCanvas/Blood").alpha);

        // The reload restarts the clock, so the 1.9 s and 2.1 s checks measure from load time and
        // not from the end of the blood fade.
        Load("level3");
        Do("wait 1.9");
        Assert.Null(C<Rigidbody>("Cube (3)"));
        Do("wait 0.2");
        Assert.NotNull(C<Rigidbody>("Cube (3)"));
        Do("wait 1");
        // One second after the Rigidbody appears, the cube must already have fallen below y = 5.
        Assert.True(G("Cube (3)").transform.position.y < 5);
        Do("wait 9");
        // At about 13.1 s after load the cube has been removed from the scene entirely.
        Assert.Equal(0, Count("Cube (3)"));
        var prisoner = C<Animator>("Prisoner");
        // Assert.Single with a predicate passes only if exactly one of the five animator bools is
        // true: none or two both fail.
        Assert.Single(new[] { "1", "2", "3", "4", "5" }, p => prisoner.GetBool(p));

        // Sprint toggles isRunOnly, so the second call must restore the original value.
        Do("call UIElementsCanvas/GameManager ManageScene.Sprint");
        Assert.True(C<vTopDownController>("Shadow_Player").isRunOnly);
        Do("call UIElementsCanvas/GameManager ManageScene.Sprint");
        Assert.False(C<vTopDownController>("Shadow_Player").isRunOnly);
        // At 1.4 s the player is still at (0,1,0), and by 1.6 s it has jumped to the temple spot.
        // The teleport therefore happens between those two times, not immediately.
        Do("call UIElementsCanvas/GameManager ManageScene.EnterInTemple", "wait 1.4");
        Assert.Equal(new Vector3(0, 1, 0), G("Shadow_Player").transform.position);
        Do("wait 0.2");
        Assert.Equal(new Vector3(991.06f, 997.84f, 982.43f), G("Shadow_Player").transform.position);
        // A dot product above 0.99 between the player's forward vector and the unit direction to
        // Temple_Front means the player faces it within about 8 degrees, since acos 0.99 is
        // roughly 8.1°.
        Assert.True(Vector3.Dot(G("Shadow_Player").transform.forward, (G("Temple_Front").transform.position - G("Shadow_Player").transform.position).normalized) > 0.99f);
        Do("call UIElementsCanvas/GameManager ManageScene.GetOffTemple", "wait 1.6");
        Assert.Equal(new Vector3(-123.48f, -0.36f, 50.23f), G("Shadow_Player").transform.position);
        Assert.True(Vector3.Dot(G("Shadow_Player").transform.forward, (G("TempleOutside_Front").transform.position - G("Shadow_Player").transform.position).normalized) > 0.99f);
    }

    [Fact]
    public void J26_The_blade_range_finds_the_closest_police_and_a_thrown_blade_faces_it()
    {
        Load("level3");
        Do("call BladeRange BladeRange.ClosestEnemy");
        // Before the enemies are released, ClosestEnemy finds nothing and logs "= null".
        Assert.Contains("= null", Log);
        Manage("ReleaseEnemies true");
        // At the reported 50 FPS, wait 0.04 is two frames, which lets the moved range settle
        // before it is queried.
        Do("move BladeRange 10 1 -40", "wait 0.04", "call BladeRange BladeRange.ClosestEnemy");
        Assert.Contains("= PatrolPolice", Log);
        Do("move BladeRange 0 1 -20", "wait 0.04", "call BladeRange BladeRange.ClosestEnemy");
        // At z = -20 no police is found, so closeEnemyGO stays null. The next step moves the range
        // back to -30 so a target is held before the blade is thrown.
        Assert.Null(C<BladeRange>("BladeRange").closeEnemyGO);
        Do("move BladeRange 0 1 -30", "wait 0.04", "call BladeRange BladeRange.ClosestEnemy");
        Do("move Shuriken 0 1 0", "call Shuriken GameObject.SetActive true", "wait 0.04");
        // A blade activated at the origin must face yaw 180 (toward negative z) to point at the
        // held target.
        Assert.Equal(180f, G("Shuriken").transform.eulerAngles.y, 1);
        Do("wait 1");
        Assert.Equal(0, Count("Shuriken"));
        // Sending 100 damage kills the police; after 3.1 s the dead body is no longer returned as
        // the closest enemy.
        G("PatrolPolice").SendMessage("ReceiveDamage", 100);
        Do("wait 3.1", "call BladeRange BladeRange.ClosestEnemy");
        Assert.Null(C<BladeRange>("BladeRange").closeEnemyGO);
    }

    [Fact]
    public void J26_Loaders_reset_and_the_gate_and_blade_reports()
    {
        Load("level3");
        // Walking the player through these two spots must neither spawn a Blade nor record any
        // error.
        Do("move Shadow_Player -20 1 -30", "wait 0.04", "move Shadow_Player -20 1 -40", "wait 0.04");
        Assert.Equal(0, Count("Blade"));
        Assert.Empty(Host.Errors);
        Do("call SceneAndURLLoader SceneAndURLLoader.LoadURL http://example.org/");
        Assert.Contains("OpenURL: http://example.org/", Log);
        // LevelReset is what produces the single Blade counted below.
        Do("call LevelReset LevelReset.OnPointerClick", "wait 0.04");
        Assert.Equal(1, Count("Blade"));
        // Time is frozen first to show that SceneLoad sets timeScale back to 1 before the scene
        // changes. The scene name is then checked one wait later.
        Time.timeScale = 0;
        Do("call SceneAndURLLoader SceneAndURLLoader.SceneLoad submenu");
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.02");
        Assert.Equal("submenu", Scene);
    }
}
