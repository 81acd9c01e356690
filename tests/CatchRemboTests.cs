/*
 * xUnit tests that drive RemboRunAround and Scene05Manager frame by frame through Engine.Play,
 * which rounds its time to 0.02 s frames, so Play(0.1f) is five frames and Play(0.04f) two.
 * Rembo() wires Rembo to a trigger, an Animator and four waypoints round a square. The first test
 * checks his idle, alert and run triggers and the order he heads for the waypoints. The second
 * plays a whole catch, from the opening dialogue to the stage-clear screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CatchRemboTests
{
    // Rembo, his trigger tagged as RemboRunAround checks, and his waypoints round a square.
    static RemboRunAround Rembo()
    {
        // The same transform is given as his body, his trigger and the jump smoke's place.
        RemboRunAround rembo = Trigger.Make<RemboRunAround>("Rembo", new Vector3(20, 0, -10), 1);
        rembo.sTriggerName = "Rembo";
        (rembo.aNpcRembo, rembo.tNpcRembo, rembo.tTriggerRambo, rembo.tSmokeJump) = (rembo.gameObject.AddComponent<Animator>(), rembo.transform, rembo.transform, rembo.transform);
        (rembo.goSmokeJump, rembo.goSmokeWalk) = (Scene.Make("SmokeJump"), Scene.Make("SmokeWalk"));
        (rembo.fSpeedCurrent, rembo.fRotateSpeed, rembo.fWait) = (10, 10, 0.5f);
        // Rembo starts on waypoint 0 at (20, 0, -10); the others go round the square, each side 20
        // long.
        rembo.tWaypoint = new[] { (20, -10), (0, -10), (0, 10), (20, 10) }.Select(p => Scene.Make("Waypoint", null, new Vector3(p.Item1, 0, p.Item2)).transform).ToArray();
        return rembo;
    }

    [Fact]
    public void RemboAlertsThenRunsRoundHisWaypointsBackToTheFirst()
    {
        Scene.New();
        RemboRunAround rembo = Rembo();
        // Five frames with isStartRun unset: only the idle trigger is expected, set once.
        Engine.Play(0.1f);
        Assert.Equal(new[] { "RemboIdle" }, rembo.aNpcRembo.triggers);
        Assert.False(rembo.goSmokeWalk.activeSelf);

        rembo.isStartRun = true;
        Engine.Play(0.04f);
        Assert.Equal("RemboAlert", rembo.aNpcRembo.triggers.Last());
        Assert.NotNull(GameObject.Find("SmokeJump(Clone)"));
        // Thirty more frames, past the 0.5 set as fWait, after which he is expected to be running
        // with the walk smoke on.
        Engine.Play(0.6f);
        Assert.Equal("RemboRun", rembo.aNpcRembo.triggers.Last());
        Assert.True(rembo.goSmokeWalk.activeSelf);

        // Only changes of iWaypointSwitch are kept, so the list is the order of the waypoints he
        // heads for, starting with the current one.
        List<int> waypoints = new List<int> { rembo.iWaypointSwitch };
        for (int i = 0; i < 100; i++)
        {
            Engine.Play(0.1f);
            if (rembo.iWaypointSwitch != waypoints.Last()) waypoints.Add(rembo.iWaypointSwitch);
        }
        // The loop plays ten seconds. The check proves the index wraps from 3 back to 0, and
        // Take(5) ignores any later laps.
        Assert.Equal(new[] { 1, 2, 3, 0, 1 }, waypoints.Take(5));
    }

    [Fact]
    public void CatchingRemboWinsTheStage()
    {
        Scene.New();
        Scene.Add<SoundManager>("SoundManager");
        PlayerController player = Player.Make(Vector3.zero);
        player.gameObject.AddComponent<Animator>();
        DialogueUI ui = new DialogueUI();
        Scene05Manager manager = Scene.Add<Scene05Manager>("Scene05Manager");
        (manager.goJoystickBG, manager.goMobileJoystick, manager.goJumpButton, manager.goActionbutton) = (ui.controls[0], ui.controls[1], ui.controls[2], ui.controls[3]);
        (manager.pauseButton, manager.hintButton, manager.tCharacterUpin) = (ui.pause, ui.hint, player.transform);
        (manager.sFadeEffects, manager.sAlphaGUI) = (Scene.Fade(), Scene.Title());
        manager.goGeneralTutorial = Scene.Make("GeneralTutorial");
        manager.sTutorial = Scene.Add<Tutorial>("Tutorial");
        manager.sTutorial.goPage = new[] { Scene.Make("Page") };
        manager.sDailogWithoutTrigger = Scene.Add<dailogWithoutTrigger>("Dialogue00");
        ui.Fill(manager.sDailogWithoutTrigger, new[] { "Tangkap Rembo!" }, new[] { "Catch Rembo!" });
        manager.sDailogWithoutTrigger.isInfoOut = true;
        manager.goDailogWithoutTrigger00 = manager.sDailogWithoutTrigger.gameObject;
        manager.goDailogWithoutTrigger00.SetActive(false);
        manager.sRemboRunAround = Rembo();
        manager.goRembo = manager.sRemboRunAround.gameObject;
        manager.tCharacterIpin = Scene.Add<Animator>("Ipin").transform;
        (manager.tCamera, manager.goWorldCamera, manager.goWinCamera) = (Scene.Make("CameraRig").transform, Scene.Make("WorldCamera"), Scene.Hidden("WinCamera"));
        manager.tPositionUpin = Scene.Make("WinUpin", null, new Vector3(-100, 0, 0)).transform;
        (manager.tPositionIpin, manager.tPositionCamera) = (Scene.Make("WinIpin").transform, Scene.Make("WinCameraPlace").transform);
        (manager.goStageClear, manager.goTapAnywhere) = (Scene.Hidden("StageClear"), Scene.Hidden("TapAnywhere"));
        manager.remboCatchMusic = new AudioClip("RemboCatch", 60);
        manager.winningJingle = new AudioClip("Winning", 3);

        Engine.Play(0.02f);
        Assert.False(manager.goRembo.GetComponent<Collider>().enabled || ui.pause.activeSelf || ui.hint.activeSelf || ui.ControlsShown);
        Assert.Equal("RemboCatch", SoundManager.instance.musicSource.clip.name);
        Engine.Play(2.2f);
        // The click is down on the next frame and up on the one after, both inside the following
        // 110 frames.
        Input.Click(Vector3.zero);
        Engine.Play(2.2f);
        Assert.True(manager.sDailogWithoutTrigger.isBoxOutNow);
        ui.TapButton();
        Engine.Play(0.04f);
        Assert.True(ui.ControlsShown);
        Engine.Play(1.1f);
        Assert.Equal("RemboAlert", manager.sRemboRunAround.aNpcRembo.triggers.Last());
        // Counting from the tap, the collider is still off at about 4.9 s and on by about 5.1 s,
        // so these two checks bracket the moment it is switched on.
        Engine.Play(3.8f);
        Assert.False(manager.goRembo.GetComponent<Collider>().enabled);
        Engine.Play(0.2f);
        Assert.True(manager.goRembo.GetComponent<Collider>().enabled);

        // The player runs after Rembo, faster than he does, until he is caught.
        player.fSpeed = 20;
        // Each pass steers toward Rembo's current place for one 0.02 s frame. The 200 passes cap
        // the chase at 4 s, and isWin ends it early.
        for (int i = 0; i < 200 && !manager.sRemboRunAround.isWin; i++)
        {
            Vector3 way = (manager.goRembo.transform.position - player.transform.position).normalized;
            Player.Walk(way.x, way.z, 0.02f);
        }
        Assert.Equal("RemboAlert", manager.sRemboRunAround.aNpcRembo.triggers.Last());
        Engine.Play(0.6f);
        Assert.Equal("RemboIdle", manager.sRemboRunAround.aNpcRembo.triggers.Last());
        Assert.False(ui.ControlsShown);
        Engine.Play(1.1f);
        Assert.Equal(6, manager.iSceneSwitch);
        Engine.Play(1.5f);
        Assert.True(manager.goWinCamera.activeSelf);
        Assert.False(manager.goWorldCamera.activeSelf || manager.goRembo.activeSelf);
        Assert.Equal("WinPose", player.GetComponent<Animator>().triggers.Last());
        // -100 is the x of the WinUpin marker, so Upin has been moved onto it for the win shot.
        Assert.Equal(-100, player.transform.position.x);
        Assert.Equal("Winning", SoundManager.instance.jingleSource.clip.name);
        Engine.Play(2.2f);
        Assert.True(manager.goStageClear.activeSelf && manager.goTapAnywhere.activeSelf);
        // Alpha 0 is the FadeIn end of FadeEffects, so the fade square has cleared by the
        // stage-clear screen.
        Assert.Equal(0, manager.sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a);
    }
}
