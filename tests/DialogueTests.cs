/*
 * xUnit tests that play the dialogue scripts through Engine.Play in 0.02 s frames. They cover
 * trigger dialogue opened with the action button, scripted dialogue the scene opens, speech
 * bubbles, Opah's bubble with the story book, the room clean-up behind a fade, a blocked path and
 * object info signs. Each test starts with NewScene, then builds its triggers and the DialogueUI
 * fixture by hand and drives them with Player.Walk, Player.Press and ui.TapButton.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogueTests
{
    static readonly string[] Malay = { "Upin, tolong kemas bilik.", "Baik, Kak Ros!" };
    static readonly string[] English = { "Upin, please tidy the room.", "Okay, Kak Ros!" };

    /// <summary>
    /// Clears the scene and resets the static language and triggerObjects.isClose, which would
    /// otherwise carry over between tests. It puts the player at x -6, out of reach of triggers at
    /// the origin.
    /// </summary>
    static DialogueUI NewScene(Language language)
    {
        Scene.New();
        LanguageManager.language = language;
        triggerObjects.isClose = false;
        Scene.Add<SoundManager>("SoundManager");
        Player.Make(new Vector3(-6, 0, 0));
        return new DialogueUI();
    }

    [Fact]
    public void TriggerDialogueOpensOnActionPagesAndCloses()
    {
        DialogueUI ui = NewScene(Language.English);
        dailogTrigger dialogue = Trigger.Make<dailogTrigger>("TriggerKakRos", Vector3.zero);
        dialogue.sTriggerName = "TriggerKakRos";
        ui.Fill(dialogue, Malay, English);
        triggerObjects board = Trigger.Make<triggerObjects>("NoticeBoard", new Vector3(10, 0, 0));
        (board.aInfoGui, board.isObjectInfo) = (Scene.Add<Animator>("BoardInfoGUI"), true);
        // Five frames for Awake and Start; a press from x -6 must not open the dialogue.
        Engine.Play(0.1f);
        Player.Press();
        Assert.False(dialogue.isBoxOutNow);

        // Walking right for 0.4 s brings the player into the trigger at the origin.
        Player.Walk(1, 0, 0.4f);
        Player.Press();
        Assert.Contains("DailogBoxOpen", ui.box.triggers);
        Assert.False(ui.ControlsShown || ui.pause.activeSelf || ui.hint.activeSelf);
        Assert.True(ui.blackSquare.activeSelf);
        // Right after opening only part of the first line is shown, so the line is typed out over
        // the following frames.
        Assert.True(ui.text.text.Length > 0 && ui.text.text.Length < English[0].Length);
        Engine.Play(1);
        // A second later the line is whole, and the face camera frames the speaker: Kak Ros at
        // size 20, Upin at 14, each at its own facePlaces height.
        Assert.Equal((English[0], "Kak Ros", 20f), (ui.text.text, ui.name.text, ui.face.orthographicSize));
        Assert.Equal(1 << LayerMask.NameToLayer("renderKakRos"), ui.face.cullingMask);
        Assert.Equal(ui.facePlaces[0].position.y, ui.face.transform.position.y);

        ui.TapButton();
        Engine.Play(1);
        Assert.Equal((English[1], "Upin", 14f), (ui.text.text, ui.name.text, ui.face.orthographicSize));
        Assert.Equal(ui.facePlaces[1].position.y, ui.face.transform.position.y);

        // A tap on the last page closes the box at once, with no frame played, and clears text and
        // name, returns the controls and switches the trigger's object off.
        ui.TapButton();
        Assert.Equal("DailogBoxClose", ui.box.triggers.Last());
        Assert.Equal(("", ""), (ui.text.text, ui.name.text));
        Assert.True(ui.ControlsShown && ui.pause.activeSelf && ui.hint.activeSelf);
        Assert.False(ui.blackSquare.activeSelf || dialogue.gameObject.activeSelf);

        // The next info sign opens on the first visit.
        Player.Walk(1, 0, 1);
        // The board at x 10 is reached during the extra second of walking, and its info opens
        // once, on entering.
        Assert.Equal(new[] { "infoOpen" }, board.aInfoGui.triggers);
    }

    [Fact]
    public void ScriptedDialogueOpensWhenTheSceneAsksPagesAndCloses()
    {
        DialogueUI ui = NewScene(Language.Malay);
        dailogWithoutTrigger dialogue = Scene.Add<dailogWithoutTrigger>("Dialogue");
        ui.Fill(dialogue, Malay, English);
        dialogue.isInfoOut = true;
        // With isInfoOut set but isBoxOut not, a tap shows nothing; the box opens only after the
        // scene sets isBoxOut.
        Engine.Play(0.1f);
        ui.TapButton();
        Assert.Equal("", ui.text.text);

        dialogue.isBoxOut = true;
        Engine.Play(1);
        Assert.Contains("DailogBoxOpen", ui.box.triggers);
        Assert.Equal((Malay[0], "Kak Ros"), (ui.text.text, ui.name.text));
        Assert.False(ui.ControlsShown);
        ui.TapButton();
        Engine.Play(1);
        Assert.Equal((Malay[1], "Upin"), (ui.text.text, ui.name.text));
        // isInfoOut stays set while pages remain and is cleared only as the last page closes.
        Assert.True(dialogue.isInfoOut);

        ui.TapButton();
        Assert.Equal("DailogBoxClose", ui.box.triggers.Last());
        Assert.False(dialogue.isInfoOut || dialogue.gameObject.activeSelf);
        Assert.True(ui.ControlsShown && ui.pause.activeSelf);
    }

    /// <summary>
    /// Sets fields by name through DialogueUI.Set, so one helper serves any script with fields of
    /// these names. The text mesh and controls are the shared UI's.
    /// </summary>
    static T Bubble<T>(DialogueUI ui, string tag, string[] malay, string[] english) where T : MonoBehaviour, new()
    {
        T bubble = Trigger.Make<T>(tag, Vector3.zero);
        DialogueUI.Set(bubble, "sTriggerName", tag);
        DialogueUI.Set(bubble, "aDailogBubble", Scene.Add<Animator>("DailogBubble"));
        DialogueUI.Set(bubble, "sInfoTextBM", malay);
        DialogueUI.Set(bubble, "sInfoTextEnglish", english);
        DialogueUI.Set(bubble, "tk2dInfoText", ui.text);
        DialogueUI.Set(bubble, "goController", ui.controls);
        return bubble;
    }

    [Fact]
    public void BubbleShowsTheNextLineOnEachActionInEitherLanguageThenCloses()
    {
        DialogueUI ui = NewScene(Language.Malay);
        dailogTriggerBubble bubble = Bubble<dailogTriggerBubble>(ui, "TriggerBubble", Malay, English);
        Engine.Play(0.1f);
        Player.Walk(1, 0, 0.4f);
        // Entering the trigger already puts the first line into the text, before any press.
        Assert.Equal(Malay[0], ui.text.text);

        Player.Press();
        Assert.Equal("DailogBubbleOpen", bubble.aDailogBubble.triggers.Single());
        // Opening disables the controls' Image components rather than their objects.
        Assert.False(ui.controls[0].GetComponent<UnityEngine.UI.Image>().enabled);
        Player.Press();
        Assert.Equal(Malay[1], ui.text.text);
        // Changing language while a line is shown redraws it in English within two frames, with no
        // press.
        LanguageManager.language = Language.English;
        Engine.Play(0.04f);
        Assert.Equal(English[1], ui.text.text);

        Player.Press();
        Assert.Equal("DailogBubbleClose", bubble.aDailogBubble.triggers.Last());
        Assert.True(ui.controls[0].GetComponent<UnityEngine.UI.Image>().enabled);
        // Thirty frames after closing, the text is back on the first line, and the next press
        // opens the bubble from the start.
        Engine.Play(0.6f);
        Assert.Equal(English[0], ui.text.text);
        Player.Press();
        Assert.Equal("DailogBubbleOpen", bubble.aDailogBubble.triggers.Last());
    }

    [Fact]
    public void OpahsBubbleShowsTheStoryBookAfterItsLastLine()
    {
        DialogueUI ui = NewScene(Language.Malay);
        SpecialItemManager items = Scene.Add<SpecialItemManager>("SpecialItemManager");
        items.storyBookWindow = Scene.Hidden("StoryBookWindow");
        dialogueTriggerOpah opah = Bubble<dialogueTriggerOpah>(ui, "TriggerOpah", Malay, English);
        Engine.Play(0.1f);
        Player.Walk(1, 0, 0.4f);

        Player.Press();
        Assert.True(opah.aDailogBubble.gameObject.activeSelf);
        Assert.Equal(Malay[0], ui.text.text);
        Player.Press();
        Assert.Equal(Malay[1], ui.text.text);
        // The book stays hidden while lines remain. The press after the last line closes the
        // bubble and shows storyBookWindow.
        Assert.False(items.storyBookWindow.activeSelf);
        Player.Press();
        Assert.False(opah.aDailogBubble.gameObject.activeSelf);
        Assert.True(items.storyBookWindow.activeSelf);
    }

    [Fact]
    public void CleaningUpTheRoomSwapsItBehindTheFade()
    {
        DialogueUI ui = NewScene(Language.Malay);
        Chapter0RumahOpahManager room = Scene.Add<Chapter0RumahOpahManager>("RumahOpahManager");
        room.messyRoom = Scene.Make("MessyRoom");
        room.cleanedRoom = Scene.Hidden("CleanedRoom");
        room.triggerSpecialItem = Scene.Hidden("TriggerSpecialItem");
        room.triggerKakRosDialogue02 = Scene.Hidden("TriggerKakRosDialogue02");
        tk2dSprite black = Scene.Add<tk2dSprite>("FadeBlack");
        // The square starts clear so the fade to black can be timed from alpha 0.
        black.color = new Color(0, 0, 0, 0);
        FadeEffects fade = black.gameObject.AddComponent<FadeEffects>();
        fade.squareSprite = black.gameObject;

        triggerCleanUpRoom cleanUp = Trigger.Make<triggerCleanUpRoom>("TriggerCleanUp", Vector3.zero);
        cleanUp.animDialogueBubble = Scene.Add<Animator>("DialogueBubble");
        cleanUp.dialogueSentenceBM = new[] { Malay[0] };
        cleanUp.dialogueSentenceEnglish = new[] { English[0] };
        cleanUp.dialogueText = ui.text;
        UnityEngine.UI.Image[] images = ui.controls.Select(c => c.GetComponent<UnityEngine.UI.Image>()).ToArray();
        (cleanUp.joystickBg, cleanUp.mobileJoystick, cleanUp.jumpButton, cleanUp.actionButton) = (images[0], images[1], images[2], images[3]);
        (cleanUp.pauseButton, cleanUp.hintButton) = (ui.pause, ui.hint);
        cleanUp.fadeEffectBlack = fade;
        cleanUp.cleaningUpSound = new AudioClip("CleaningUp", 2);
        cleanUp.secretFoundJingle = new AudioClip("SecretFound", 3);
        Engine.Play(0.1f);
        Player.Walk(1, 0, 0.4f);

        Player.Press();
        Assert.Contains("DailogBubbleOpen", cleanUp.animDialogueBubble.triggers);
        Player.Press();
        // The press past the only line closes the bubble, plays the cleaning sound and hides the
        // controls before the fade.
        Assert.Equal("DailogBubbleClose", cleanUp.animDialogueBubble.triggers.Last());
        Assert.Equal("CleaningUp", SoundManager.instance.soundSource.clip.name);
        Assert.False(ui.ControlsShown || ui.pause.activeSelf);
        // At the default fFadeSpeed of 1, a fade from 0 to 1 takes 50 frames, so it is full within
        // 1.5 s while the messy room is still up.
        Engine.Play(1.5f);
        Assert.Equal(1, black.color.a);
        Assert.True(room.messyRoom.activeSelf);

        // Half a second later the rooms have been swapped behind the black, the hidden triggers
        // shown, the jingle played and the controls returned.
        Engine.Play(0.5f);
        Assert.False(room.messyRoom.activeSelf);
        Assert.True(room.cleanedRoom.activeSelf && room.triggerSpecialItem.activeSelf && room.triggerKakRosDialogue02.activeSelf);
        Assert.Equal("SecretFound", SoundManager.instance.jingleSource.clip.name);
        Assert.True(ui.ControlsShown);
        Engine.Play(1.1f);
        // The fade back to clear, another 50 frames at speed 1, is done within these 55.
        Assert.Equal(0, black.color.a);
    }

    [Fact]
    public void BlockedPathShowsItsDialogueWhileThePlayerIsThere()
    {
        DialogueUI ui = NewScene(Language.English);
        dailogWithoutTrigger dialogue = Scene.Add<dailogWithoutTrigger>("BlockDialogue");
        ui.Fill(dialogue, Malay, English);
        dialogue.gameObject.SetActive(false);
        triggerBlock block = Trigger.Make<triggerBlock>("TriggerBlock", Vector3.zero);
        block.sTriggerName = "TriggerBlock";
        block.goDailogBox = dialogue.gameObject;
        Engine.Play(0.1f);

        Player.Walk(1, 0, 0.4f);
        // Entering the block switches on its inactive dialogue object, and after a second its
        // first line is whole.
        Engine.Play(1);
        Assert.True(dialogue.gameObject.activeSelf && dialogue.isBoxOutNow);
        Assert.Equal(English[0], ui.text.text);

        // Walking back out switches the dialogue off and clears block.isInfoOut within the walk
        // itself.
        Player.Walk(-1, 0, 0.4f);
        Assert.False(dialogue.gameObject.activeSelf || block.isInfoOut);
    }

    [Fact]
    public void ObjectInfoStaysOpenUntilADialogueOpensOrThePlayerLeaves()
    {
        DialogueUI ui = NewScene(Language.Malay);
        dailogTriggerBubble bubble = Bubble<dailogTriggerBubble>(ui, "TriggerSign", Malay, English);
        // The sign and the bubble share one object, so entering triggers both. The info opens on
        // entering and closes when the press opens the dialogue.
        triggerObjects sign = bubble.gameObject.AddComponent<triggerObjects>();
        sign.aInfoGui = Scene.Add<Animator>("InfoGUI");
        sign.isObjectInfo = true;
        Engine.Play(0.1f);

        Player.Walk(1, 0, 0.4f);
        Assert.Equal(new[] { "infoOpen" }, sign.aInfoGui.triggers);
        Player.Press();
        Assert.Equal(new[] { "infoOpen", "infoClose" }, sign.aInfoGui.triggers);

        // Leaving keeps infoClose as the last trigger and leaves the shared isClose flag false.
        Player.Walk(-1, 0, 0.4f);
        Assert.Equal("infoClose", sign.aInfoGui.triggers.Last());
        Assert.False(triggerObjects.isClose);
    }
}
