/*
 * Plays the Kampung Durian scenes, where the player spots Rembo, chases him through hide-and-seek
 * waypoints and is handed to the next scene or quest level. NewScene builds the shared pieces.
 * Dialogue, Detector and Rembo add the dialogue boxes, the sphere that spots Rembo and the
 * hide-and-seek trigger. Each manager test wires its fields and then steps time, walks along +x,
 * presses the action button and taps through dialogues. It checks where the follow camera points
 * and which objects are active at each stage.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class KampungDurianTests
{
    DialogueUI ui;
    PlayerController player;
    FadeEffects fade;
    ThirdPersonCamera followCamera;
    Transform[] characterCamera;

    /// <summary>
    /// Both arrays given to ui.Fill; ReadDialogue taps once for each of the two lines.
    /// </summary>
    static readonly string[] Lines = { "Eh, itu Rembo!", "Jom kejar dia." };

    // What the Kampung Durian scenes share: the managers, the player, the fade square, the title and the follow camera.
    void NewScene()
    {
        Scene.New();
        Scene.Add<SoundManager>("SoundManager");
        Scene.Add<HintManager>("HintManager");
        player = Player.Make(Vector3.zero);
        ui = new DialogueUI();
        fade = Scene.Fade();
        // Index 0 is the player and index 1 is a point at x 10 near Rembo. The tests tell the
        // camera's two states apart by which of these followCamera.target holds.
        characterCamera = new[] { player.transform, Scene.Make("RemboCameraPoint", null, new Vector3(10, 0, 0)).transform };
        followCamera = Scene.Add<ThirdPersonCamera>("FollowCamera", null, new Vector3(0, 20, -20));
        followCamera.target = player.transform;
    }

    dailogWithoutTrigger Dialogue(string name)
    {
        dailogWithoutTrigger dialogue = Scene.Add<dailogWithoutTrigger>(name);
        ui.Fill(dialogue, Lines, Lines);
        dialogue.isInfoOut = true;
        return dialogue;
    }

    ramboDetect Detector(Vector3 position)
    {
        // The sphere sits wherever the caller puts it. At x 10, a player walking +x from the
        // origin enters it.
        ramboDetect detect = Trigger.Make<ramboDetect>("TriggerRemboSphere", position, 8);
        detect.sTriggerName = "TriggerRemboSphere";
        detect.aInfoOut = Scene.Add<Animator>("RemboInfo");
        detect.goInfoCharacter = new[] { Scene.Make("Info0"), Scene.Make("Info1"), Scene.Make("Info2") };
        detect.goController = ui.controls;
        return detect;
    }

    /// <summary>
    /// Taps once per line of Lines to close the dialogue.
    /// </summary>
    void ReadDialogue()
    {
        ui.TapButton();
        ui.TapButton();
    }

    // Rembo with his hide-and-seek trigger, his waypoints on the x axis 20 apart, and a bush at the second.
    static ramboHideSeek Rembo(int waypoints, int final)
    {
        Transform rembo = Scene.Make("Rembo").transform;
        // This trigger is tiny and parented to Rembo, so it travels with him as he runs.
        ramboHideSeek seek = Trigger.Make<ramboHideSeek>("TriggerRembo", Vector3.zero, 0.1f);
        seek.transform.SetParent(rembo);
        seek.sTriggerName = "TriggerRembo";
        (seek.tTriggerRambo, seek.tNpcRembo) = (seek.transform, rembo);
        (seek.aInfoOut, seek.aNpcRembo, seek.aBush) = (Scene.Add<Animator>("RemboInfo"), rembo.gameObject.AddComponent<Animator>(), Scene.Add<Animator>("Bush"));
        (seek.goRamboSkin, seek.goLeafExplode, seek.goSmokeWalk) = (Scene.Make("RemboSkin", rembo), Scene.Hidden("LeafExplode"), Scene.Make("SmokeWalk"));
        (seek.tSmokeJump, seek.goSmokeJump) = (rembo, Scene.Make("SmokeJump"));
        (seek.fSpeedCurrent, seek.fRotateSpeed, seek.fWait) = (20, 10, 0.5f);
        // The waypoints lie at x 0, 20, 40 and onward. final is compared with iWaypointSwitch to
        // decide when he stops running.
        seek.tWaypoint = Enumerable.Range(0, waypoints).Select(i => Scene.Make("Waypoint" + i, null, new Vector3(20 * i, 0, 0)).transform).ToArray();
        seek.iWaypointSwitchFinal = final;
        // This bush trigger lies at x 20, the second waypoint.
        Trigger.Make<BoxCollider>("TriggerRemboHide", new Vector3(20, 0, 0));
        return seek;
    }

    scene02Manager Scene02()
    {
        NewScene();
        scene02Manager manager = Scene.Add<scene02Manager>("Scene02Manager");
        (manager.pauseButton, manager.hintButton) = (ui.pause, ui.hint);
        (manager.goJoystickBG, manager.goMobileJoystick, manager.goJumpButton, manager.goActionbutton) = (ui.controls[0], ui.controls[1], ui.controls[2], ui.controls[3]);
        (manager.sFadeEffects, manager.sAlphaGUI, manager.sThirdPersonCamera, manager.tCharacterCamera) = (fade, Scene.Title(), followCamera, characterCamera);
        manager.goTitleGUI = manager.sAlphaGUI.gameObject;
        manager.sDailogWithoutTrigger = Dialogue("Dialogue00");
        manager.goDailogBox = manager.goDailog1 = manager.sDailogWithoutTrigger.gameObject;
        manager.sDailogWithoutTrigger01 = Dialogue("Dialogue01");
        manager.goDailogWithoutTrigger01 = manager.sDailogWithoutTrigger01.gameObject;
        manager.goDailogWithoutTrigger01.SetActive(false);
        manager.sRamboDetect = Detector(new Vector3(10, 0, 0));
        manager.goScene02SphereTrigger = manager.sRamboDetect.gameObject;
        // Rembo has two waypoints and final 0, and is moved to x 10 after creation; his trigger
        // follows as a child.
        manager.sRamboHideAndSeek = Rembo(2, 0);
        manager.sRamboHideAndSeek.tNpcRembo.position = new Vector3(10, 0, 0);
        manager.goScene02Trigger = manager.sRamboHideAndSeek.gameObject;
        // The hide-and-seek trigger stays hidden until Rembo's dialogue has been read.
        manager.goScene02Trigger.SetActive(false);
        manager.goTriggerDailogBubble00 = Scene.Make("Bubble00");
        (manager.goTriggerDailogBubble01, manager.goTriggerDailogBubble02, manager.goInfoGUI) = (Scene.Hidden("Bubble01"), Scene.Hidden("Bubble02"), Scene.Hidden("InfoGUI"));
        (manager.goBlockTrigger, manager.goNextScene) = (Scene.Make("BlockTrigger"), Scene.Hidden("NextScene"));
        manager.outsideMusic = new AudioClip("Outside", 60);
        return manager;
    }

    [Fact]
    public void FindingRemboAndHideAndSeekLeadToTheNextScene()
    {
        // This is a static flag, so it outlives the scene. Clearing it makes the first pass play
        // the whole opening.
        scene02Manager.isChickenDialogueFinished = false;
        scene02Manager scene = Scene02();
        Engine.Play(0.02f);
        Assert.Equal("Outside", SoundManager.instance.musicSource.clip.name);
        Assert.False(ui.pause.activeSelf || ui.hint.activeSelf || ui.ControlsShown);
        Assert.True(Chapter0CutsceneChecklist.isCutScene01Played);

        // After 1.3 s the fade is done and the title is fading. The title sprite's alpha tracks
        // cColor1's alpha.
        Engine.Play(1.3f);
        Assert.Equal(0, fade.squareSprite.GetComponent<tk2dSprite>().color.a);
        Assert.True(scene.sAlphaGUI.cColor1.a > 0);
        Assert.Equal(scene.sAlphaGUI.cColor1.a, scene.sAlphaGUI.sTitleSprite.color.a);
        Assert.False(scene.sDailogWithoutTrigger.isBoxOutNow);
        // One second later the title is gone and the first dialogue box is out.
        Engine.Play(1);
        Assert.False(scene.goTitleGUI.activeSelf);
        Assert.True(scene.sDailogWithoutTrigger.isBoxOutNow);
        ReadDialogue();
        Engine.Play(0.04f);
        Assert.True(ui.ControlsShown && ui.hint.activeSelf);
        // After the dialogue, the manager sits at switch 3 with the controls and the hint up. The
        // revisit below reaches this same switch.
        Assert.Equal(3, scene.iSceneSwitch);

        // Rembo is seen: the camera turns to him and his dialogue plays.
        Player.Walk(1, 0, 0.6f);
        Engine.Play(1.1f);
        Assert.False(scene.goScene02SphereTrigger.activeSelf);
        // Spotting Rembo hides the detector and swings the camera to his camera point.
        Assert.Same(characterCamera[1], followCamera.target);
        Engine.Play(1.1f);
        Assert.True(scene.sDailogWithoutTrigger01.isBoxOutNow);
        ReadDialogue();
        Engine.Play(0.04f);
        Assert.True(scene.goTriggerDailogBubble01.activeSelf && scene.goInfoGUI.activeSelf && scene.goScene02Trigger.activeSelf);
        Assert.False(scene.goTriggerDailogBubble00.activeSelf);
        // The hint target goes from 1 here to 2 once Rembo has been found.
        Assert.Equal(1, HintManager.instance.targetNumber);

        // Past his last waypoint Rembo stops, and the way to the next scene opens.
        Player.Walk(1, 0, 0.3f);
        Player.Press();
        Engine.Play(0.1f);
        // After the press near Rembo, the camera returns to the player and the block is lifted.
        Assert.Same(characterCamera[0], followCamera.target);
        Assert.True(scene.goTriggerDailogBubble02.activeSelf && scene.goNextScene.activeSelf);
        Assert.False(scene.goTriggerDailogBubble01.activeSelf || scene.goBlockTrigger.activeSelf);
        Assert.Equal(2, HintManager.instance.targetNumber);

        // Coming back skips the opening.
        scene = Scene02();
        Engine.Play(0.04f);
        Assert.True(ui.ControlsShown);
        Assert.Equal(3, scene.iSceneSwitch);
    }

    [Fact]
    public void EachActionNearRemboSendsHimToHisNextWaypoint()
    {
        NewScene();
        // Three waypoints at x 0, 20 and 40, with final 1. The player starts at x -4, just short
        // of Rembo at the origin.
        ramboHideSeek seek = Rembo(3, 1);
        player.transform.position = new Vector3(-4, 0, 0);
        Engine.Play(0.1f);
        Player.Walk(1, 0, 0.15f);
        // The short walk brings the player to Rembo's trigger, and his info bubble opens.
        Assert.Equal("infoOpen", seek.aInfoOut.triggers.Last());

        Player.Press();
        Assert.Equal("RemboAlert", seek.aNpcRembo.triggers.Last());
        Assert.NotNull(GameObject.Find("SmokeJump(Clone)"));
        // He waits fWait, 0.5 s, after the alert before running, so the check comes at 0.6 s.
        Engine.Play(0.6f);
        Assert.True(seek.isRun);
        Assert.Equal("RemboRun", seek.aNpcRembo.triggers.Last());
        // At speed 20, two seconds cover the 20 units to waypoint 1. There he hides in the bush,
        // which shakes, and his skin is hidden.
        Engine.Play(2);
        Assert.False(seek.isRun);
        Assert.True(Vector3.Distance(seek.tNpcRembo.position, seek.tWaypoint[1].position) < 2);
        Assert.Equal(new[] { "BushShake" }, seek.aBush.triggers);
        Assert.False(seek.goRamboSkin.activeSelf);

        // Found in the bush, he jumps out and runs past his last waypoint.
        Player.Walk(1, 0, 1.8f);
        Player.Press();
        Assert.True(seek.goRamboSkin.activeSelf && seek.goLeafExplode.activeSelf);
        Assert.False(seek.aBush.enabled);
        Engine.Play(2.5f);
        // He then runs on past final index 1 to the last waypoint at x 40 and stops.
        Assert.True(seek.iWaypointSwitch > seek.iWaypointSwitchFinal);
        Assert.False(seek.isRun);
        Assert.True(Vector3.Distance(seek.tNpcRembo.position, seek.tWaypoint[2].position) < 2);
    }

    [Fact]
    public void RemboSpottedThenTheQuestDialogueLoadsTheQuestLevel()
    {
        NewScene();
        scene02_03Manager manager = Scene.Add<scene02_03Manager>("Scene02_03Manager");
        (manager.pauseButton, manager.hintButton) = (ui.pause, ui.hint);
        (manager.goJoystickBG, manager.goMobileJoystick, manager.goJumpButton, manager.goActionbutton) = (ui.controls[0], ui.controls[1], ui.controls[2], ui.controls[3]);
        (manager.sFadeEffects, manager.sThirdPersonCamera, manager.tCharacterCamera) = (fade, followCamera, characterCamera);
        manager.sRamboDetect = Detector(new Vector3(10, 0, 0));
        manager.gTriggerFriend = manager.sRamboDetect.gameObject;
        manager.sDailogWithoutTrigger = Dialogue("Dialogue");
        manager.goDailogWithoutTrigger = manager.sDailogWithoutTrigger.gameObject;
        manager.goDailogWithoutTrigger.SetActive(false);
        manager.goInfoGUI = Scene.Hidden("InfoGUI");
        // The quest trigger at x 6 lies where the player ends up after the walk. It stays hidden
        // until the Rembo dialogue is read.
        manager.sDailogTrigger = Trigger.Make<dailogTrigger>("TriggerQuest", new Vector3(6, 0, 0));
        manager.sDailogTrigger.sTriggerName = "TriggerQuest";
        manager.sDailogTrigger.isNextMission = true;
        ui.Fill(manager.sDailogTrigger, Lines, Lines);
        manager.goQuestTrigger = manager.sDailogTrigger.gameObject;
        manager.goQuestTrigger.SetActive(false);
        manager.sLoadLevelWithoutTrigger = Scene.Add<LoadLevelWithoutTrigger>("LoadQuestLevel");
        manager.sLoadLevelWithoutTrigger.sSceneName = "Chapter0_05_GeeseChase";
        manager.goLoadQuestLevel = manager.sLoadLevelWithoutTrigger.gameObject;
        manager.goLoadQuestLevel.SetActive(false);

        Engine.Play(1.1f);
        Assert.True(ui.ControlsShown);
        Player.Walk(1, 0, 0.6f);
        Engine.Play(1);
        Assert.Same(characterCamera[1], followCamera.target);
        Assert.False(manager.gTriggerFriend.activeSelf || ui.hint.activeSelf);
        // The camera holds on Rembo for about 3.2 s before returning to the player.
        Engine.Play(3.2f);
        Assert.Same(characterCamera[0], followCamera.target);
        Engine.Play(1.1f);
        Assert.True(manager.sDailogWithoutTrigger.isBoxOutNow);
        ReadDialogue();
        Engine.Play(0.04f);
        Assert.True(manager.goInfoGUI.activeSelf && manager.goQuestTrigger.activeSelf && ui.hint.activeSelf);

        // Pressing inside the quest trigger opens its dialogue and activates the loader on the
        // same call.
        Player.Press();
        Assert.True(manager.sDailogTrigger.isBoxOutNow);
        Assert.True(manager.goLoadQuestLevel.activeSelf);
        ReadDialogue();
        // The level is not yet loaded 0.9 s after the last line; it loads within the next 0.2 s.
        Engine.Play(0.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Play(0.2f);
        Assert.Equal("Chapter0_05_GeeseChase", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialPagesTurnedByTapsThenTheControlsShow()
    {
        NewScene();
        Scene03Manager manager = Scene.Add<Scene03Manager>("Scene03Manager");
        (manager.goJoystickBG, manager.goMobileJoystick, manager.goJumpButton, manager.goActionbutton) = (ui.controls[0], ui.controls[1], ui.controls[2], ui.controls[3]);
        (manager.sFadeEffects, manager.sAlphaGUI) = (fade, Scene.Title());
        manager.goGeneralTutorial = Scene.Make("GeneralTutorial");
        manager.sTutorial = Scene.Add<Tutorial>("Tutorial", manager.goGeneralTutorial.transform);
        // All three pages start hidden. The tutorial shows the first page once the fade and title
        // are done.
        manager.sTutorial.goPage = new[] { Scene.Hidden("Page1"), Scene.Hidden("Page2"), Scene.Hidden("Page3") };

        Engine.Play(0.02f);
        Assert.False(ui.ControlsShown);
        Engine.Play(2.2f);
        Assert.Equal(0, fade.squareSprite.GetComponent<tk2dSprite>().color.a);
        Engine.Play(0.6f);
        Assert.True(manager.sTutorial.isTutorialOut && manager.sTutorial.goPage[0].activeSelf);
        // Each click advances iPage by one. The third click goes past the last page and hides
        // every page.
        for (int page = 1; page <= 3; page++)
        {
            Input.Click(Vector3.zero);
            Engine.Play(0.04f);
            Assert.Equal(page, manager.sTutorial.iPage);
        }
        Assert.True(manager.sTutorial.goPage.All(p => !p.activeSelf));
        Assert.False(ui.ControlsShown);
        // The controls appear only after a further 1.1 s, once the general tutorial is hidden.
        Engine.Play(1.1f);
        Assert.False(manager.goGeneralTutorial.activeSelf);
        Assert.True(ui.ControlsShown);
    }
}
