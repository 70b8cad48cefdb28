/*
 * Checks pedestrians and traffic that are switched on only within range of the player, or of the
 * car while driving, along with the goat, the raft, several cameras, and the music changes.
 * Polling loops wait in 0.1 s steps up to a fixed cap, so an agent that never arrives fails the
 * following assertion instead of hanging the test. Many checks bracket a threshold, testing just
 * inside and just outside a range or time.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// The component is looked up on every call, so this returns null once the agent has been
    /// removed, as in the goat test.
    /// </summary>
    static NavMeshAgent Agent(string path) => C<NavMeshAgent>(path);

    [Fact]
    public void J20_Pedestrians_walk_between_waypoints_near_the_player_and_sleep_far_from_it()
    {
        Level(3);
        Do("wait 0.3");
        // A pedestrian far from the player has its agent, animator and body renderer all disabled.
        // Moving the player beside it turns all three back on within 0.3 s.
        Assert.False(Agent("Pedestrian1").enabled || C<Animator>("Pedestrian1").enabled || C<SkinnedMeshRenderer>("Pedestrian1/Body").enabled);
        Do("move Shadow_Player -40 1 20", "wait 0.3");
        Assert.True(Agent("Pedestrian1").enabled && C<Animator>("Pedestrian1").enabled && C<SkinnedMeshRenderer>("Pedestrian1/Body").enabled);
        Assert.Equal(0.5f, Agent("Pedestrian1").speed);
        Do("wait 0.5");
        Assert.True(C<Animator>("Pedestrian1").GetBool("IsWalking"));
        // Waits at most 250 × 0.1 s = 25 s for either waypoint to go inactive, which marks that
        // the pedestrian reached one.
        for (int i = 0; i < 250 && G("PWaypoint1").activeSelf && G("PWaypoint2").activeSelf; i++) Do("wait 0.1");
        Assert.False(G("PWaypoint1").activeSelf && G("PWaypoint2").activeSelf);

        Do("call Pedestrian1 NPCPedestrian.PanicMode");
        Assert.Equal(1.3f, Agent("Pedestrian1").speed);
        // The panic destination (-40,1,30) is the player's spot (-40,1,20) shifted by +10 on z.
        Assert.Equal(new Vector3(-40, 1, 30), Agent("Pedestrian1").destination);
        Do("wait 0.5");
        Assert.True(C<Animator>("Pedestrian1").GetBool("IsRunning"));
        Do("call Pedestrian1 NPCPedestrian.Die", "wait 0.1");
        Assert.True(C<Animator>("Pedestrian1").GetBool("Die"));
        Assert.Contains("ShowInterstitial(5)", Log);
    }

    [Fact]
    public void J20_J21_Pedestrians_and_traffic_measure_from_the_car_while_the_player_drives()
    {
        Level(3);
        Manage("EnterCar");
        // After entering the car, the range check follows the car instead of the player. Parking
        // it at the pedestrian wakes the pedestrian, and driving it to (60,1,30) puts it back to
        // sleep.
        Do("wait 1.1", "move ToonCar -40 1 20", "wait 0.3");
        Assert.True(Agent("Pedestrian1").enabled);
        Do("move ToonCar 60 1 30", "wait 0.3");
        Assert.False(Agent("Pedestrian1").enabled);
        Assert.True(Agent("TrafficCar").enabled);
        // The second EnterCar leaves the car. The car is then parked far away, so waking both
        // agents depends only on the player's position.
        Manage("EnterCar");
        Do("wait 1.1", "move ToonCar 200 1 200", "move Shadow_Player -40 1 20", "move TrafficCar -40 1 40", "wait 0.3");
        Assert.True(Agent("Pedestrian1").enabled && Agent("TrafficCar").enabled);
    }

    [Theory]
    [InlineData(3, 40)]
    [InlineData(6, 150)]
    public void J21_Traffic_drives_at_4_between_waypoints_only_near_the_player(int level, int range)
    {
        Level(level);
        // Placing the car at range ± 2 on z brackets the wake radius. For level 3 that is z 42
        // (asleep) versus 38 (awake); for level 6 it is 152 versus 148.
        Do($"move TrafficCar 0 1 {range + 2}", "wait 0.3");
        Assert.False(Agent("TrafficCar").enabled);
        Do($"move TrafficCar 0 1 {range - 2}", "wait 0.3");
        Assert.True(Agent("TrafficCar").enabled);
        // The car and player are moved together, 30 apart, which is within both ranges, so the car
        // keeps driving during the waypoint loop.
        Do("move TrafficCar 60 1 60", "move Shadow_Player 60 1 30", "wait 0.3");
        Assert.Equal(4f, Agent("TrafficCar").speed);
        for (int i = 0; i < 60 && G("CarWaypoint1").activeSelf && G("CarWaypoint2").activeSelf; i++) Do("wait 0.1");
        Assert.False(G("CarWaypoint1").activeSelf && G("CarWaypoint2").activeSelf);
    }

    [Fact]
    public void J22_The_goat_waits_walks_to_each_location_and_becomes_a_pickup_when_killed()
    {
        Load("level3");
        // The goat is still idle at 4.9 s and moving by 12.1 s.
        Do("wait 4.9");
        Assert.False(C<Animator>("Goat").GetBool("Move"));
        Do("wait 7.2");
        Assert.True(C<Animator>("Goat").GetBool("Move"));
        Assert.Equal(new Vector3(-60, 1, -50), Agent("Goat").destination);
        for (int i = 0; i < 100 && C<Animator>("Goat").GetBool("Move"); i++) Do("wait 0.1");
        // Once Move turns false, the goat must have stopped within 1.6 of its target z = -50.
        Assert.InRange(G("Goat").transform.position.z, -51.6f, -50f);
        // Waits up to 13 s for the goat to head to its next location, at z = -70.
        for (int i = 0; i < 130 && Agent("Goat").destination.z > -70; i++) Do("wait 0.1");
        Assert.True(C<Animator>("Goat").GetBool("Move"));
        Assert.Equal(new Vector3(-60, 1, -70), Agent("Goat").destination);

        // Two hits kill the goat: it is marked Dead, its NavMeshAgent is removed, and exactly one
        // ObjectPickup is added.
        Do("call Goat Goat.ReceiveDamage", "call Goat Goat.ReceiveDamage", "wait 0.02");
        Assert.True(C<Animator>("Goat").GetBool("Dead"));
        Assert.Null(Agent("Goat"));
        Assert.Single(G("Goat").GetComponents<ObjectPickup>());
    }

    [Fact]
    public void J23_The_raft_hovers_is_pushed_turned_and_pulled_under_its_height_cap()
    {
        Load("level3");
        const string Raft = "WoodRaft/Helicopter";
        Do("wait 2");
        Assert.InRange(G(Raft).transform.position.y, -0.1f, 0.1f);
        Assert.Equal(180f, G("WoodRaft/Helicopter/Propeller").transform.localRotation.eulerAngles.y, 0);
        Assert.NotEqual(Quaternion.identity, G("WoodRaft/Helicopter/Deck").transform.localRotation);
        Assert.NotEqual(Vector3.zero, G("Wave").transform.localPosition);
        Assert.Equal(Vector3.zero, C<Rigidbody>(Raft).centerOfMass);
        // The i++ and wait in the loop header run after each assertion, so the wave is sampled
        // four times over 1.2 s and must stay within ±0.5.
        for (int i = 0; i < 4; i++, Do("wait 0.3")) Assert.InRange(G("Wave").transform.localPosition.y, -0.5f, 0.5f);
        Do("axis Vertical 1", "wait 1");
        float forward = C<Rigidbody>(Raft).velocity.z;
        Assert.True(forward > 5);
        Assert.True(C<Animator>("WoodRaft/Helicopter/Center/Player").GetBool("Rafting"));
        Do("axis Vertical 0", "key s down", "wait 1", "key s up");
        // Holding s for one second must cut forward speed by more than 5. Holding d for one second
        // yaws the raft by 3–4 degrees.
        Assert.True(C<Rigidbody>(Raft).velocity.z < forward - 5);
        Do("key d down", "wait 1", "key d up");
        Assert.InRange(G(Raft).transform.eulerAngles.y, 3f, 4f);
        // Placed far above its height cap, the raft must already be moving downward faster than 1
        // a tenth of a second later.
        Do($"move {Raft} -100 200 0", "wait 0.1");
        Assert.True(C<Rigidbody>(Raft).velocity.y < -1);
        // SetupPlane resets the raft to RaftStart, at (-100,0,20) with zero velocity, and shows
        // the ring arrow.
        Do($"call {Raft} simpleHeliController.SetupPlane RaftStart RaftStart", "wait 0.5");
        Assert.Equal(new Vector3(-100, 0, 20), G(Raft).transform.position);
        Assert.Equal(Vector3.zero, C<Rigidbody>(Raft).velocity);
        Assert.True(Active("WoodRaft/RingArrow"));
        Do("axis Vertical 1", "wait 1");
        Assert.True(C<Rigidbody>(Raft).velocity.z > 5);
        // The input axis is static, so it is cleared here to keep later tests from inheriting the
        // push.
        CrossPlatformInputManager.SetAxis("Vertical", 0);
    }

    [Fact]
    public void J24_Cameras_follow_orbit_switch_and_frame_their_targets()
    {
        Level(3);
        var cam = G("3rdPersonCamera").transform;
        Do("wait 2");
        Assert.Equal(new Vector3(0, 4, -3), cam.position);
        Do("call Shadow_Player GameObject.SetActive true");
        // Tilting the player drops the following camera from y 4 into the range 2.5–3.5.
        G("Shadow_Player").transform.rotation = Quaternion.Euler(10, 0, 0);
        Do("wait 2");
        Assert.InRange(cam.position.y, 2.5f, 3.5f);
        float distance = Vector3.Distance(cam.position, new Vector3(0, 1, 0));
        // rotateAround orbits the camera, keeping its distance to (0,1,0) within two decimals
        // while moving x away from 0. refreshAround brings x back to 0.
        Do("call 3rdPersonCamera SmoothFollow.rotateAround", "wait 1");
        Assert.Equal(distance, Vector3.Distance(cam.position, new Vector3(0, 1, 0)), 2);
        Assert.NotEqual(0f, cam.position.x, 1);
        Do("call 3rdPersonCamera SmoothFollow.refreshAround", "wait 2");
        Assert.Equal(0f, cam.position.x, 1);

        // NextCamera cycles between the two views and shows the active view's name.
        Do("call CameraSwitch CameraSwitch.NextCamera");
        Assert.True(Active("ViewB") && !Active("ViewA"));
        Assert.Equal("ViewB", Text("UIElementsCanvas/CameraName"));
        Do("call CameraSwitch CameraSwitch.NextCamera");
        Assert.True(Active("ViewA") && !Active("ViewB"));

        Do("move Commissioner 10 0 10", "call SubtitleCamera SubtitleCamera.CameraMove Commissioner");
        // With the Commissioner at (10,0,10), the subtitle camera sits 2.5 above and 6.5 beyond it
        // on z and faces back at yaw 180. It is also detached from any parent.
        Assert.Equal(new Vector3(10, 2.5f, 16.5f), G("SubtitleCamera").transform.position);
        Assert.Equal(180f, G("SubtitleCamera").transform.eulerAngles.y, 1);
        Assert.Null(G("SubtitleCamera").transform.parent);

        // Clicking at (640,360) places MouseTarget, which becomes the patrol police's target, with
        // its z between -2 and 0.
        Do("click 640 360", "wait 0.02");
        Assert.Equal("MouseTarget", C<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>("Enemies/PatrolPolice").target.name);
        Assert.InRange(G("MouseTarget").transform.position.z, -2f, 0f);

        Manage("EnterCar");
        Do("wait 1.1", "call UIElementsCanvas/CarControls/Accelerate Accelerate.SetButtonDown", "wait 3");
        // After 3 s of acceleration, the car camera trails the car: its z lies between -30 and the
        // car's z.
        Assert.InRange(G("Car Camera").transform.position.z, -30f, G("ToonCar").transform.position.z);
    }

    [Fact]
    public void J25_Music_opens_by_level_and_each_switch_restarts_its_clip()
    {
        Level(1);
        var music = C<AudioSource>("UIElementsCanvas/GameManager");
        Assert.Equal("Normal Ambience", music.clip.name);
        Level(2);
        music = C<AudioSource>("UIElementsCanvas/GameManager");
        Assert.Equal("Farm Ambience", music.clip.name);
        int plays = music.plays;
        const string Audio = "call UIElementsCanvas/GameManager AudioManager.";
        // CrouchMusic and RunMusic act as toggles. Crouch takes the farm music to crouch. Run
        // while crouching changes nothing. Crouch again returns to normal. Run goes to running,
        // and run again returns to normal.
        Do(Audio + "CrouchMusic");
        Assert.Equal("Crouch Ambience", music.clip.name);
        Do(Audio + "RunMusic");
        Assert.Equal("Crouch Ambience", music.clip.name);
        Do(Audio + "CrouchMusic");
        Assert.Equal("Normal Ambience", music.clip.name);
        Do(Audio + "RunMusic");
        Assert.Equal("Running Ambience", music.clip.name);
        Do(Audio + "RunMusic");
        Assert.Equal("Normal Ambience", music.clip.name);
        // ActionMusic is called twice to show that repeating a switch still restarts the clip.
        foreach (var (call, clip) in new[] { ("AlarmMusic", "Alarm"), ("ReadingMapMusic", "Reading Map"), ("FarmMusic", "Farm Ambience"), ("ActionMusic", "Action Ambience"), ("ActionMusic", "Action Ambience") })
        {
            Do(Audio + call);
            Assert.Equal(clip, music.clip.name);
        }
        // There are ten calls but only nine restarts: the RunMusic call made while crouching left
        // the clip and play count unchanged.
        Assert.Equal(plays + 9, music.plays);
    }
}
