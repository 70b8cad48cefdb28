/*
 * Tests of the enemies in the game scenes: the patrolling police, the lion and the native that
 * share EnemyScript, and the boss car with its boss. Each test starts from Level or Load. Manage
 * turns on enemies or missions. Do drives the run with command strings: moving objects, calling
 * methods and waiting in seconds. The tests then read animator flags, health, objectives,
 * component presence and entries in Log. Several tests call Level again partway through to start
 * from a fresh scene. The static ManageScene.GrappleAttack outlives a scene reload, so a test that
 * sets it true clears it again.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Invector;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Read afresh on each use. It names whatever the PatrolPolice AI is walking toward at that
    /// moment, or is null while it has no target.
    /// </summary>
    static Transform Target => C<AICharacterControl>("PatrolPolice").target;
    static Animator Police => C<Animator>("PatrolPolice");

    /// <summary>
    /// One blow: the Fist object is active for 0.04 seconds and is then switched off. A fist left
    /// on would keep touching its target, so it is turned off before the next punch.
    /// </summary>
    void Punch(string at)
    {
        Do("move Shadow_Player " + at, "call Shadow_Player/Fist GameObject.SetActive true", "wait 0.04", "call Shadow_Player/Fist GameObject.SetActive false");
    }

    [Fact]
    public void J16_Police_patrol_then_chase_and_attack_the_player_they_see()
    {
        Level(3);
        Manage("ReleaseEnemies true");
        // After 1 second the police has no target yet. By 5.1 seconds it has picked a patrol
        // point, and 2 seconds later it has left its start at 0 1 -40.
        Do("wait 1");
        Assert.Null(Target);
        Do("wait 4.1");
        Assert.StartsWith("PatrolPoint", Target.name);
        Do("wait 2");
        Assert.NotEqual(new Vector3(0, 1, -40), G("PatrolPolice").transform.position);

        Level(3);
        Manage("ReleaseEnemies true");
        // The police starts at 0 1 -40, as the knockout test asserts. Here -30.6 puts the player
        // 9.4 away and logs that the player is away. At -34 the player is 6 away, and the player
        // becomes the target.
        Do("move Shadow_Player 0 1 -30.6", "wait 0.1");
        Assert.Contains("Player is Away", Log);
        Assert.Null(Target);
        Do("move Shadow_Player 0 1 -34", "wait 0.1");
        Assert.Equal("Player", Target.name);
        Assert.DoesNotContain("ShowInterstitial(5)", Log);
        Assert.False(Police.GetBool("Attack"));
        // Attack is still off right after the player is seen and is on 5 seconds later. After a
        // further 12 seconds the player is still the target.
        Do("wait 5");
        Assert.True(Police.GetBool("Attack"));
        Do("wait 12");
        Assert.Equal("Player", Target.name);

        Level(3);
        // Unity destroys at the end of a frame. The 0.02 wait, one step, lets the removal of
        // EnemyAI finish before EnemyHealth is added. The test then expects Attack to turn on
        // without EnemyAI.
        Object.Destroy(C<EnemyAI>("Enemies/PatrolPolice"));
        Do("wait 0.02");
        G("Enemies/PatrolPolice").AddComponent<EnemyHealth>();
        Manage("ReleaseEnemies true");
        Do("move Shadow_Player 0 1 -34", "wait 5");
        Assert.True(Police.GetBool("Attack"));
    }

    [Fact]
    public void J16_In_level_1_being_seen_ends_the_game_and_a_grapple_or_a_dead_player_stops_the_attack()
    {
        Level(1);
        Manage("ReleaseEnemies true");
        Do("move Shadow_Player 0 1 -34", "wait 0.1");
        // In level 1 this log entry appears within 0.1 seconds of being seen. In level 3, the same
        // sighting does not produce it in the first chase test.
        Assert.Contains("ShowInterstitial(5)", Log);

        Level(3);
        Manage("ReleaseEnemies true");
        Do("move Shadow_Player 0 1 -34", "wait 0.1");
        // The attack stays off while GrappleAttack is true or the player's health is 0. It comes
        // back within 0.1 seconds once health is 10.
        ManageScene.GrappleAttack = true;
        Do("wait 5");
        Assert.False(Police.GetBool("Attack"));
        ManageScene.GrappleAttack = false;
        C<vCharacter>("Shadow_Player/Player").currentHealth = 0;
        Do("wait 1");
        Assert.False(Police.GetBool("Attack"));
        C<vCharacter>("Shadow_Player/Player").currentHealth = 10;
        Do("wait 0.1");
        Assert.True(Police.GetBool("Attack"));
    }

    [Fact]
    public void J16_Four_punches_kill_the_police_which_is_removed_with_its_children_left()
    {
        Level(3);
        Manage("ReleaseEnemies true");
        Punch("0 1 -41.5");
        // One punch leaves 75, and three more reach 0, so each punch takes 25. Punch,
        // KnockOutTrigger and the fifth punch are all checked after death. The fifth punch leaves
        // health at 0 rather than below it.
        Assert.Equal(75, C<EnemyAI>("PatrolPolice").currentHealth);
        Assert.True(Police.GetBool("GetHit"));
        Assert.False(Police.GetBool("Die"));
        Punch("0 1 -41.5");
        Punch("0 1 -41.5");
        Punch("0 1 -41.5");
        Assert.Equal(0, C<EnemyAI>("PatrolPolice").currentHealth);
        Assert.True(Police.GetBool("Die"));
        Assert.Null(C<vObjectDamage>("PatrolPolice/Punch"));
        Assert.Throws<System.ArgumentException>(() => G("PatrolPolice/KnockOutTrigger"));
        Punch("0 1 -41.5");
        Assert.Equal(0, C<EnemyAI>("PatrolPolice").currentHealth);
        Do("wait 3");
        // The police itself is gone 3 seconds after death, and AgentView is expected to be active
        // again.
        Assert.Throws<System.ArgumentException>(() => G("PatrolPolice"));
        Assert.True(Active("AgentView"));
    }

    [Fact]
    public void J17_The_stealth_knockout_freezes_the_police_removes_its_threat_and_restores_its_radius()
    {
        Level(3);
        Manage("ReleaseEnemies true");
        // The player stands 1.6 behind the police. EnablePunch is called by hand so that the
        // KnockOut control shows before the grapple starts.
        Do("move Shadow_Player 0 1 -41.6", "wait 0.04", "call PatrolPolice EnemyAI.EnablePunch");
        Assert.True(Active("UIElementsCanvas/PlayerControls/KnockOut"));
        Manage("GrappleKnockOut");
        Assert.True(ManageScene.GrappleAttack);
        Assert.Equal(0f, C<v_AIController>("PatrolPolice").fieldOfView);
        Assert.True(C<Animator>("Shadow_Player").GetBool("StealthGrapple"));
        Assert.Equal(0f, C<CapsuleCollider>("PatrolPolice").radius);
        // Yaw is compared to one decimal place.
        Assert.Equal(0f, G("Shadow_Player").transform.eulerAngles.y, 1);
        Do("wait 0.1");
        // Within 0.1 seconds AgentView is gone while the police stays frozen at its start. By 0.2
        // seconds the grapple has ended and the threat parts are removed.
        Assert.Throws<System.ArgumentException>(() => G("PatrolPolice/AgentView"));
        Assert.Equal(new Vector3(0, 1, -40), G("PatrolPolice").transform.position);
        Do("wait 0.1");
        Assert.False(ManageScene.GrappleAttack);
        Assert.Throws<System.ArgumentException>(() => G("PatrolPolice/KnockOutTrigger"));
        Assert.Null(C<vObjectDamage>("PatrolPolice/Punch"));
        Assert.True(Police.GetBool("KnockOut"));
        Assert.False(Police.GetBool("Grounded"));
        Do("wait 3.5");
        // After 3.5 more seconds the capsule, set to radius 0 by the knockout, is back to 0.25.
        Assert.Equal(0.25f, C<CapsuleCollider>("PatrolPolice").radius);
    }

    [Fact]
    public void J18_The_lion_chases_hits_a_living_target_dies_and_drops_meat_when_hit_again()
    {
        Level(2);
        var lion = C<Animator>("Lion");
        // Moving the player from z -29 to -31 at x 40 crosses the distance at which the lion
        // starts running.
        Do("move Shadow_Player 40 1 -29", "wait 0.2");
        Assert.False(lion.GetBool("Running"));
        Do("move Shadow_Player 40 1 -31", "wait 0.2");
        Assert.True(lion.GetBool("Running"));
        Do("wait 7");
        Assert.True(lion.GetBool("Hitting"));
        C<vCharacter>("Shadow_Player").currentHealth = 0;
        Do("wait 0.1");
        Assert.False(lion.GetBool("Hitting"));

        var enemy = C<EnemyScript>("Lion");
        enemy.damage = 60;
        Do("call Lion EnemyScript.ReceiveDamage");
        // With damage set to 60, the bar's expected 0.4 matches 60 taken from a full 100. The
        // second call of 60 then kills the lion.
        Assert.Equal(0.4f, C<Image>("Lion/HealthBarC/Health").fillAmount, 3);
        Assert.False(enemy.Died);
        Do("call Lion EnemyScript.ReceiveDamage");
        Assert.True(enemy.Died && lion.GetBool("Die"));
        Assert.Contains("ShowInterstitial(4)", Log);
        // About 3 seconds after death the agent and animator are gone but the collider stays. The
        // next hit is what spawns the meat and removes the lion.
        Do("wait 3.1");
        Assert.Null(C<NavMeshAgent>("Lion"));
        Assert.Null(C<Animator>("Lion"));
        Assert.NotNull(C<CapsuleCollider>("Lion"));
        Do("call Lion EnemyScript.ReceiveDamage", "wait 0.02");
        Assert.True(Active("LionMeat(Clone)"));
        Assert.Throws<System.ArgumentException>(() => G("Lion"));
    }

    [Fact]
    public void J18_A_punch_hurts_the_animal_and_a_native_keeps_its_body_and_hits_closer()
    {
        Level(3);
        // Renaming the lion to Native selects the native behaviour. This test also reuses the lion
        // in level 3.
        Do("move Lion 0 1 -10", "call Lion GameObject.set_name Native");
        var native = C<Animator>("Native");
        Punch("0 1 -11.5");
        Assert.Equal(75f, C<EnemyScript>("Native").health);
        // The second punch is aimed 2.5 higher, at the health bar, which only gets a collider
        // here. The expected 50 means a hit on that child counts against the native's health.
        G("Native/HealthBarC").AddComponent<BoxCollider>();
        Punch("0 3.5 -11.5");
        Assert.Equal(50f, C<EnemyScript>("Native").health);
        Do("move Native 0 1 -34", "move Shadow_Player 0 1 0", "wait 0.2");
        Assert.True(native.GetBool("Running"));
        // At 2 from the player the native runs but does not hit. At 1.5 it hits, which is closer
        // than the name's "hits closer" implies for the lion.
        Do("move Native 0 1 -2", "wait 0.06");
        Assert.False(native.GetBool("Hitting"));
        Do("move Native 0 1 -1.5", "wait 0.1");
        Assert.True(native.GetBool("Hitting"));
        C<EnemyScript>("Native").damage = 100;
        // Two hits of 100 leave the native active, with no meat and no ShowInterstitial(4), unlike
        // the lion.
        Do("call Native EnemyScript.ReceiveDamage", "call Native EnemyScript.ReceiveDamage", "wait 0.02");
        Assert.True(Active("Native"));
        Assert.Equal(0, Count("LionMeat(Clone)"));
        Assert.DoesNotContain("ShowInterstitial(4)", Log);
    }

    [Fact]
    public void J19_The_boss_car_waits_hidden_in_level_7_too()
    {
        Load("level7");
        Do("wait 0.04");
        Assert.False(Active("BossCar"));
    }

    [Fact]
    public void J19_The_boss_car_drives_to_its_target_and_releases_the_boss_who_escapes()
    {
        Level(2);
        Assert.False(Active("BossCar"));
        Manage("StartLevelMission 0");
        Do("wait 0.04");
        Assert.True(Active("BossCar"));
        Assert.False(Active("BossCar/MafiaBoss"));
        Assert.False(C<MapMarker>("BossCar").isActive);
        // The times add up from the mission start. The truck reaches -60 1 60 near 9.9 seconds and
        // its marker turns on near 11.1. The model stops and the boss appears near 15.1, and the
        // boss walks with the new objective near 16.1.
        Do("wait 9.9");
        Assert.Equal(new Vector3(-60, 1, 60), G("BossCar").transform.position);
        Do("wait 1.2");
        Assert.True(C<MapMarker>("BossCar").isActive);
        Assert.Equal("Thug is driving the truck, He'll stop near the farm.", Objective);
        Do("wait 4");
        Assert.True(C<Animator>("BossCar/Model").stopped);
        Assert.True(Active("BossCar/MafiaBoss"));
        Do("wait 1");
        Assert.Equal("Take out the Thug before he gets away.", Objective);
        Assert.True(C<Animator>("BossCar/MafiaBoss").GetBool("IsWalking"));
        Assert.DoesNotContain("ShowInterstitial(5)", Log);
        // After 45 more seconds the boss has escaped and ShowInterstitial(5) is logged. In level 2
        // the building is not blown up, in contrast with level 14.
        Do("wait 45");
        Assert.Contains("ShowInterstitial(5)", Log);
        Assert.False(Active("DestroyedBuilding"));
    }

    [Fact]
    public void J19_In_level_14_the_boss_runs_and_blows_up_the_building()
    {
        Level(14);
        Manage("StartLevelMission 0");
        // At 16 seconds the boss is running at speed 1.5. By 31 seconds the building is swapped
        // for its destroyed version, with explosion, smoke and fire clones.
        Do("wait 16");
        Assert.Equal("Take out the Boss before he gets away.", Objective);
        Assert.Equal(1.5f, C<NavMeshAgent>("BossCar/MafiaBoss").speed);
        Do("wait 15");
        Assert.True(Active("DestroyedBuilding") && Active("Explosion(Clone)") && Active("BossSmoke(Clone)") && Active("Fire(Clone)"));
        Assert.False(Active("Building"));
        Assert.Contains("ShowInterstitial(5)", Log);
        Assert.DoesNotContain("ShowInterstitial(4)", Log);
    }

    [Fact]
    public void J19_Killing_the_boss_wins_also_while_it_runs()
    {
        Level(14);
        Manage("StartLevelMission 0");
        // 60 damage alone does not log ShowInterstitial(4). Another 40 makes 100, and after one
        // step the boss is dead and has lost its agent.
        Do("wait 16", "call BossCar/MafiaBoss NPC_Boss.ApplyDamage 60");
        Assert.DoesNotContain("ShowInterstitial(4)", Log);
        Do("call BossCar/MafiaBoss NPC_Boss.ApplyDamage 40", "wait 0.02");
        Assert.True(C<Animator>("BossCar/MafiaBoss").GetBool("Die"));
        Assert.Null(C<NavMeshAgent>("BossCar/MafiaBoss"));
        Assert.Contains("ShowInterstitial(4)", Log);
    }
}
