/*
 * Checks the follow scripts frame by frame. In the first test, three preset follow cameras, a
 * side-following camera and a ground shadow all track one target. In the second, a navmesh
 * companion walks to a fixed target. Each test builds a fresh scene with Scene.New, sets fields by
 * hand and advances time with Engine.Play. Positions are compared as formatted strings, and
 * rotations through SameRotation.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class FollowTests
{
    /// <summary>
    /// Two rotations count as equal when both their forward and up axes land within 0.001 of each
    /// other. This sidesteps q and -q having different components while being the same turn.
    /// </summary>
    static void SameRotation(Quaternion expected, Quaternion actual)
    {
        Vector3 a = expected * Vector3.forward, b = actual * Vector3.forward, c = expected * Vector3.up, d = actual * Vector3.up;
        Assert.True(Vector3.Distance(a, b) < 1e-3f && Vector3.Distance(c, d) < 1e-3f, $"{a} {c} but {b} {d}");
    }

    /// <summary>
    /// The size argument turns on exactly one preset flag: 85 is level 45, 70 is the mini game and
    /// 50 is inside. Any other value leaves all three off. The world camera is a child of the
    /// follow camera.
    /// </summary>
    static ThirdPersonCamera Follow(Transform target, float size)
    {
        ThirdPersonCamera follow = Scene.Add<ThirdPersonCamera>("FollowCamera");
        (follow.target, follow.fSmooth, follow.cWorldCamera) = (target, 0.5f, Scene.Add<Camera>("WorldCamera", follow.transform).gameObject);
        follow.isLevel45 = size == 85;
        follow.isMiniGame = size == 70;
        follow.isInside = size == 50;
        return follow;
    }

    [Fact]
    public void CamerasTakeTheirPresetsAndFollowTheTargetAndTheShadowStaysUnderIt()
    {
        Scene.New();
        Transform target = Scene.Make("Player", null, new Vector3(10, 0, 10)).transform;
        ThirdPersonCamera level45 = Follow(target, 85);
        ThirdPersonCamera miniGame = Follow(target, 70);
        ThirdPersonCamera inside = Follow(target, 50);
        ThirdPersonCamera_Bandicoot bandicoot = Scene.Add<ThirdPersonCamera_Bandicoot>("BandicootCamera", null, new Vector3(0, 30, -20));
        (bandicoot.target, bandicoot.fOffset, bandicoot.fSmooth, bandicoot.fRotateX) = (target, 5, 0.5f, 30);
        Shadow shadow = Scene.Add<Shadow>("Shadow");
        (shadow.tChar, shadow.tShadow) = (target, shadow.transform);
        Engine.Play(0.02f);

        // With the target at (10, 0, 10), the level-45 and inside presets sit at an offset of (90,
        // 140, -90), and the mini-game preset sits at (0, 140, -125).
        Assert.Equal(new Vector3(100, 140, -80).ToString(), level45.transform.position.ToString());
        Assert.Equal(new Vector3(10, 140, -115).ToString(), miniGame.transform.position.ToString());
        Assert.Equal(new Vector3(100, 140, -80).ToString(), inside.transform.position.ToString());
        Assert.Equal((85f, 70f, 50f), (level45.cWorldCamera.GetComponent<Camera>().orthographicSize, miniGame.cWorldCamera.GetComponent<Camera>().orthographicSize, inside.cWorldCamera.GetComponent<Camera>().orthographicSize));
        SameRotation(Quaternion.Euler(45, -45, 0), level45.cWorldCamera.transform.rotation);
        SameRotation(Quaternion.Euler(45, 0, 0), miniGame.cWorldCamera.transform.rotation);
        SameRotation(Quaternion.Euler(30, 0, 0), bandicoot.transform.rotation);
        // The side camera starts at (0, 30, -20). The asserted (7.5, 30, -5) is halfway toward
        // (15, 30, 10), which is the target's x plus fOffset 5 at the target's z, with y held at
        // 30.
        Assert.Equal(new Vector3(7.5f, 30, -5).ToString(), bandicoot.transform.position.ToString());
        // The shadow copies the target's x and z but keeps y at 1.5, even after the target rises
        // to y 4.
        Assert.Equal(new Vector3(10, 1.5f, 10).ToString(), shadow.transform.position.ToString());

        target.position = new Vector3(20, 4, 10);
        Engine.Play(0.02f);
        // With fSmooth 0.5, level 45 moves x from 100 halfway toward 110, giving 105, and keeps
        // height 140. The side camera moves x from 7.5 halfway toward 25, giving 16.25, and z from
        // -5 halfway toward 10, giving 2.5.
        Assert.Equal(new Vector3(105, 140, -80).ToString(), level45.transform.position.ToString());
        Assert.Equal(new Vector3(16.25f, 30, 2.5f).ToString(), bandicoot.transform.position.ToString());
        Assert.Equal(new Vector3(20, 1.5f, 10).ToString(), shadow.transform.position.ToString());
    }

    [Fact]
    public void CompanionWalksToItsTargetFacingItAndStopsThere()
    {
        Scene.New();
        AICharacterControl companion = Scene.Add<AICharacterControl>("Ipin");
        companion.target = Scene.Make("Upin", null, new Vector3(20, 0, 0)).transform;
        NavMeshAgent agent = companion.GetComponent<NavMeshAgent>();
        agent.stoppingDistance = 1;
        Engine.Play(0.02f);
        // On plain ground the companion drives its agent at speed 100 and acceleration 100, and it
        // already faces the target along +x.
        Assert.Equal((100f, 100f), (agent.speed, agent.acceleration));
        SameRotation(Quaternion.LookRotation(Vector3.right), companion.transform.rotation);
        Assert.True(companion.transform.position.x > 0 && companion.transform.position.x < 20);

        // On an off-mesh link, speed and acceleration drop to 40 and 80. Setting dontMoveYet then
        // overrides both to zero.
        agent.isOnOffMeshLink = true;
        Engine.Play(0.02f);
        Assert.Equal((40f, 80f), (agent.speed, agent.acceleration));
        companion.dontMoveYet = true;
        Engine.Play(0.02f);
        Assert.Equal((0f, 0f), (agent.speed, agent.acceleration));
        (agent.isOnOffMeshLink, companion.dontMoveYet) = (false, false);

        // One second is enough to come within stoppingDistance 1. The agent then stops with zero
        // velocity and still faces +x.
        Engine.Play(1);
        Assert.True(agent.isStopped);
        Assert.True(Vector3.Distance(companion.transform.position, companion.target.position) <= agent.stoppingDistance);
        Assert.Equal(Vector3.zero.ToString(), agent.velocity.ToString());
        SameRotation(Quaternion.LookRotation(Vector3.right), companion.transform.rotation);
    }
}
