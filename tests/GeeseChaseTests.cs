/*
 * Drives the geese-chase level and the player's heart system through whole play-throughs.
 * NewPlayer builds a player with three hearts and tagged damage, heal and zero triggers. NewChase
 * adds the chase manager, Ipin, the start and end triggers, one goose and its waypoints. It then
 * plays the intro and asserts on it before handing the manager back. The tests walk the player
 * along +z into triggers placed on that line and check the hearts, the goose's speed, the animator
 * triggers, the sounds and the scene loads that follow.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GeeseChaseTests
{
    /// <summary>
    /// Set by NewPlayer, so every test gets a new player and heart component.
    /// </summary>
    PlayerController player;
    PlayerHealth health;

    static Transform Place(string name, float x, float z) => Scene.Make(name, null, new Vector3(x, 0, z)).transform;

    // The player with three hearts, and the damage, heal and zero triggers their tags name.
    void NewPlayer()
    {
        Scene.New();
        Scene.Add<SoundManager>("SoundManager");
        player = Player.Make(Vector3.zero);
        player.gameObject.AddComponent<Animator>();
        health = player.gameObject.AddComponent<PlayerHealth>();
        health.sTriggerName = new[] { "Damage", "Heal", "Zero" };
        // There are three heart icons but four heart animators; the assertions read the last
        // animator, aHearts[3].
        health.goHeart = Enumerable.Range(1, 3).Select(i => Scene.Make("Heart" + i)).ToArray();
        health.aHearts = Enumerable.Range(0, 4).Select(i => Scene.Add<Animator>("HeartAnim" + i)).ToArray();
        health.aUpin = player.GetComponent<Animator>();
        health.iHeartAmount = 3;
        health.playerHitSound = new AudioClip("PlayerHit", 0.3f);
        // The camera starts at (0, 0, -20), so any x or y away from zero shows the hit shake ran.
        health.tCamera = Place("WorldCamera", 0, -20);
        health.fAmountShake = 1;
    }

    Scene04Manager NewChase()
    {
        NewPlayer();
        DialogueUI ui = new DialogueUI();
        Scene04Manager manager = Scene.Add<Scene04Manager>("Scene04Manager");
        (manager.goJoystickBG, manager.goMobileJoystick, manager.goJumpButton, manager.goActionbutton) = (ui.controls[0], ui.controls[1], ui.controls[2], ui.controls[3]);
        (manager.pauseButton, manager.sPlayerHealth, manager.tCharacterUpin, manager.tCamera) = (ui.pause, health, player.transform, health.tCamera);
        (manager.sFadeEffects, manager.sAlphaGUI) = (Scene.Fade(), Scene.Title());
        manager.goGeneralTutorial = Scene.Make("GeneralTutorial");
        manager.sTutorial = Scene.Add<Tutorial>("Tutorial");
        manager.sTutorial.goPage = new[] { Scene.Make("Page") };
        manager.sThirdPersonCamera = health.tCamera.gameObject.AddComponent<ThirdPersonCamera_Bandicoot>();
        manager.sThirdPersonCamera.target = player.transform;
        manager.sLoadLevelWithoutTrigger = Scene.Add<LoadLevelWithoutTrigger>("LoadQuestLevel");
        manager.sLoadLevelWithoutTrigger.sSceneName = "Chapter0_05_GeeseChase";
        manager.goLoadQuesLevel = manager.sLoadLevelWithoutTrigger.gameObject;
        // The quest loader starts inactive. The out-of-hearts test relies on it still being
        // inactive on the frame the last heart goes.
        manager.goLoadQuesLevel.SetActive(false);

        // Ipin runs ahead from the start trigger; the end trigger only wins.
        GameObject ipin = Place("Ipin", 3, 8).gameObject;
        ipin.AddComponent<BoxCollider>();
        Animator ipinAnimator = ipin.AddComponent<Animator>();
        manager.tCharacterIpin = ipin.transform;
        Transform[] ipinWaypoints = { Place("IpinWaypoint0", 3, 30), Place("IpinWaypoint1", 3, 80) };
        StartEndAngsa[] triggers = new StartEndAngsa[2];
        for (int i = 0; i < 2; i++)
        {
            // The start trigger sits at z 5 and the end trigger at z 40, both on the player's +z
            // path. Ipin's waypoints lie further on, at z 30 and 80.
            triggers[i] = Trigger.Make<StartEndAngsa>(i == 0 ? "StartTrigger" : "EndTrigger", new Vector3(0, 0, i == 0 ? 5 : 40));
            triggers[i].sTriggerName = new[] { "StartTrigger", "EndTrigger" };
            // Only the end trigger has isNotStart set.
            triggers[i].isNotStart = i == 1;
            (triggers[i].aIpin, triggers[i].tNpcIpin, triggers[i].goNpcIpin) = (ipinAnimator, ipin.transform, ipin);
            (triggers[i].goParticle, triggers[i].tWaypoint) = (Scene.Make("Particle" + i), ipinWaypoints);
            (triggers[i].fSpeedCurrent, triggers[i].fRotateSpeed) = (12, 10);
        }
        (manager.sStartEnd, manager.goStartPosition, manager.goEndPosition) = (triggers[0], triggers[0].gameObject, triggers[1].gameObject);

        // A goose with its waypoints, and a jump on the way.
        AngsaChase goose = Scene.Add<AngsaChase>("Angsa", null, new Vector3(50, 0, -50));
        goose.tag = "Angsa";
        goose.gameObject.AddComponent<Animator>();
        goose.gameObject.AddComponent<BoxCollider>();
        goose.wayPointHolder = Scene.Make("AngsaWaypoints");
        // The goose waypoints lie at x 50, z 0, 50 and 100, under one holder. The goose starts at
        // z -50, so it crosses the jump trigger at z -25 before reaching the first waypoint.
        for (int i = 0; i < 3; i++) Place("AngsaWaypoint" + i, 50, 50 * i).SetParent(goose.wayPointHolder.transform);
        (goose.tSmokeJump, goose.goSmokeJump) = (goose.transform, Scene.Make("SmokeJump"));
        (goose.fSpeedUp, goose.fSpeedNormal, goose.fRotateSpeed) = (20, 10, 10);
        Trigger.Make<BoxCollider>("TriggerJump", new Vector3(50, 0, -25));
        manager.sAngsaChase = new[] { goose };

        (manager.barnDoorLeft, manager.barnDoorRight) = (Scene.Add<Animator>("BarnDoorLeft").gameObject, Scene.Add<Animator>("BarnDoorRight").gameObject);
        (manager.tPositionUpin, manager.tPositionIpin, manager.tPositionCamera) = (Place("WinUpin", -100, 0), Place("WinIpin", -102, 0), Place("WinCamera", -101, -10));
        (manager.goStageClear, manager.goTapAnywhere) = (Scene.Hidden("StageClear"), Scene.Hidden("TapAnywhere"));
        manager.angsaChaseMusic = new AudioClip("AngsaChase", 60);
        manager.winningJingle = new AudioClip("Winning", 3);
        manager.barnDoorSound = new AudioClip("BarnDoor", 1);
        manager.geeseStuckAmbience = new AudioClip("GeeseStuck", 30);
        manager.geeseRunAmbience = new AudioClip("GeeseRun", 30);

        // Fade in, title, the tutorial's one page, then the controls and hearts.
        Engine.Play(0.02f);
        Assert.Equal(("AngsaChase", "GeeseStuck"), (SoundManager.instance.musicSource.clip.name, SoundManager.instance.ambienceSource.clip.name));
        Assert.False(ui.ControlsShown || health.goHeart[0].activeSelf || ui.pause.activeSelf);
        // The 2.2 s covers the fade and the title. The click turns the tutorial's single page, and
        // the next 1.2 s brings up the controls.
        Engine.Play(2.2f);
        Input.Click(Vector3.zero);
        Engine.Play(1.2f);
        Assert.False(manager.goGeneralTutorial.activeSelf);
        Assert.True(ui.ControlsShown && health.goHeart[0].activeSelf && ui.pause.activeSelf);
        return manager;
    }

    [Fact]
    public void ReachingTheEndAfterTheStartWinsTheChase()
    {
        Scene04Manager manager = NewChase();
        AngsaChase goose = manager.sAngsaChase[0];
        // A 0.3 s walk along +z reaches the start trigger at z 5. This sets off Ipin's run, the
        // barn doors and the goose.
        Player.Walk(0, 1, 0.3f);
        Engine.Play(0.04f);
        Assert.Contains("RunScared", manager.tCharacterIpin.GetComponent<Animator>().triggers);
        Assert.Contains("OpenDoor", manager.barnDoorLeft.GetComponent<Animator>().triggers);
        Assert.True(goose.isGameStart);
        Assert.Equal(("BarnDoor", "GeeseRun"), (SoundManager.instance.soundSource.clip.name, SoundManager.instance.ambienceSource.clip.name));

        Engine.Play(0.5f);
        Assert.True(manager.tCharacterIpin.position.z > 8);
        Assert.Equal(new[] { "AngsaJump" }, goose.GetComponent<Animator>().triggers);
        Engine.Play(1.5f);
        // Two seconds after the start, the goose is heading for its third waypoint.
        Assert.Same(goose.tWaypoint[2], goose.tCurrentWaypoint);

        // Two hits on the way: the geese speed up.
        Trigger.Make<BoxCollider>("Damage", new Vector3(0, 0, 10), 2);
        Trigger.Make<BoxCollider>("Damage", new Vector3(0, 0, 25), 2);
        Player.Walk(0, 1, 1.2f);
        // Here each lost heart adds 10 to the goose's speed: 130 at two hearts and 140 at one.
        Assert.Equal((2, 130f), (health.iHeart, goose.fSpeedCurrent));
        Player.Walk(0, 1, 1.6f);
        Assert.Equal((1, 140f), (health.iHeart, goose.fSpeedCurrent));

        // The last walk reaches the end trigger at z 40, which stops the goose and hides the
        // hearts.
        Player.Walk(0, 1, 1);
        Engine.Play(0.1f);
        Assert.False(goose.isGameStart || health.goHeart[0].activeSelf);
        // One fade out at its own pace, not a new one each frame.
        Engine.Play(0.4f);
        Assert.Equal(6, manager.iSceneSwitch);
        Engine.Play(1.1f);
        Assert.Equal("Winning", SoundManager.instance.jingleSource.clip.name);
        Assert.False(SoundManager.instance.ambienceSource.isPlaying || manager.sThirdPersonCamera.enabled);
        // On the win, the player and Ipin are moved to the win spots at x -100 and -102.
        Assert.Equal((-100f, -102f), (player.transform.position.x, manager.tCharacterIpin.position.x));
        Assert.Equal("WinPose", player.GetComponent<Animator>().triggers.Last());
        Engine.Play(2.5f);
        Assert.True(manager.goStageClear.activeSelf && manager.goTapAnywhere.activeSelf);
        // The stage-clear screens are up and the fade square is fully clear again.
        Assert.Equal(0, manager.sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void OutOfHeartsTheGeeseStopAndTheQuestLevelReloads()
    {
        Scene04Manager manager = NewChase();
        // The zero trigger at z 12 ends the chase outright, even though the player still has all
        // three hearts.
        Trigger.Make<BoxCollider>("Zero", new Vector3(0, 0, 12), 2);
        Player.Walk(0, 1, 1.1f);
        Assert.True(health.isHeartZero);
        Assert.False(manager.sAngsaChase[0].isGameStart || manager.goLoadQuesLevel.activeSelf);
        Engine.Play(0.8f);
        // The level is not yet loaded 0.8 s after losing; it loads within the next 0.3 s.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Play(0.3f);
        Assert.Equal("Chapter0_05_GeeseChase", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HeartsAreTakenByDamageGivenByHealingAndEmptiedByTheZeroTrigger()
    {
        NewPlayer();
        // Along the player's path lie damage at z 3, heal at z 7 and zero at z 11.
        Trigger.Make<BoxCollider>("Damage", new Vector3(0, 0, 3), 2);
        Trigger.Make<BoxCollider>("Heal", new Vector3(0, 0, 7), 2);
        Trigger.Make<BoxCollider>("Zero", new Vector3(0, 0, 11), 2);
        Engine.Play(0.04f);
        Assert.False(health.goHeart[0].activeSelf);
        // The hearts stay hidden until isShow is set.
        health.isShow = true;

        Player.Walk(0, 1, 0.3f);
        // On the frame of the hit, the sound, the HeartDamage trigger and the shake have already
        // happened, but the count still reads 3. It reads 2 only after a further 0.2 s.
        Assert.Equal((3, "PlayerHit"), (health.iHeart, SoundManager.instance.soundSource.clip.name));
        Assert.Equal(new[] { "HeartDamage" }, health.aHearts[3].triggers);
        Assert.True(health.tCamera.position.x != 0 || health.tCamera.position.y != 0);
        Player.Walk(0, 1, 0.2f);
        Assert.Equal(2, health.iHeart);
        Assert.True(health.goHeart[2].activeSelf);

        Player.Walk(0, 1, 0.4f);
        Assert.Equal(3, health.iHeart);
        // The heal restores the count to 3, sets isHeartFull and plays HeartHeal on the same
        // animator.
        Assert.Equal(new[] { "HeartDamage", "HeartHeal" }, health.aHearts[3].triggers);
        Assert.True(health.isHeartFull);

        // The zero trigger empties all hearts at once. It also disables the controller, plays
        // FallDown and leaves HeartDamage as the last trigger on every heart animator.
        Player.Walk(0, 1, 0.4f);
        Assert.Equal(0, health.iHeart);
        Assert.True(health.isHeartZero);
        Assert.False(player.enabled);
        Assert.Equal("FallDown", health.aUpin.triggers.Last());
        Assert.All(health.aHearts, a => Assert.Equal("HeartDamage", a.triggers.Last()));
    }
}
