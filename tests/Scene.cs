/*
 * Test helpers that build a scene's objects (the player, trigger boxes, a fading square, the title
 * and the dialogue GUI), all through MainMenuScene.Make. Scene.New resets the engine and points
 * the persistent data path at an empty folder, so no test finds another test's save. Engine, Input
 * and that path are static and shared, so the assembly attribute runs tests one at a time.
 * DialogueUI builds the dialogue objects, and its Fill hands them to a dialogue script by
 * reflection.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the objects a scene would hold, on a fresh engine and a fresh save folder.
public static class Scene
{
    public static void New()
    {
        Engine.Reset();
        // A new GUID in "N" form (32 hex digits, no hyphens) makes each call's folder unique under
        // the temp directory.
        string folder = Path.Combine(Path.GetTempPath(), "upinipin-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Application.persistentDataPath = folder;
    }

    public static GameObject Make(string name, Transform parent = null, Vector3 position = default) =>
        MainMenuScene.Make(name, parent, position);

    // An object the scene holds switched off.
    public static GameObject Hidden(string name)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new() =>
        Make(name, parent, position).AddComponent<T>();

    // The square that fades the screen, starting opaque.
    public static FadeEffects Fade()
    {
        FadeEffects fade = Add<FadeEffects>("FadeSquare");
        // The fading script gets its own object as the square it works on, and the sprite is added
        // to that same object.
        fade.squareSprite = fade.gameObject;
        fade.gameObject.AddComponent<tk2dSprite>();
        return fade;
    }

    public static AlphaGUI Title()
    {
        // Both fields are set in one tuple assignment: the sprite is a new tk2dSprite on the
        // title's own object, and the speed is 2.
        AlphaGUI title = Add<AlphaGUI>("TitleGUI");
        (title.sTitleSprite, title.fSpeed) = (title.gameObject.AddComponent<tk2dSprite>(), 2);
        return title;
    }
}

// The player: tagged "Player", moved and acting through PlayerController.
public static class Player
{
    public static PlayerController Make(Vector3 position)
    {
        GameObject player = Scene.Make("Player", null, position);
        // The tag lets scripts that look for the player find it, and the BoxCollider gives it a
        // body that trigger boxes can meet.
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        return player.AddComponent<PlayerController>();
    }

    public static void Walk(float x, float z, float seconds)
    {
        Input.SetAxis("Horizontal", x);
        Input.SetAxis("Vertical", z);
        Engine.Play(seconds);
        // The axes go back to 0 afterwards, so later Engine.Play calls don't keep the player
        // moving.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    // Holds the action button, then lets it go.
    public static void Press()
    {
        Input.SetButton("Action", true);
        // The button is held for one 0.04 s stretch and released for another, so the scripts see
        // it both down and up.
        Engine.Play(0.04f);
        Input.SetButton("Action", false);
        Engine.Play(0.04f);
    }
}

// A trigger box, tagged as its script checks.
public static class Trigger
{
    public static T Make<T>(string tag, Vector3 position, float size = 4) where T : Component, new()
    {
        GameObject trigger = Scene.Make(tag, null, position);
        // The object is both named and tagged after the tag.
        trigger.tag = tag;
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // With the default size of 4, the trigger is a 4×4×4 cube centred on the position.
        box.size = Vector3.one * size;
        return trigger.AddComponent<T>();
    }
}

// The dialogue box's GUI: its camera and button, the face camera, the texts and the controller images.
public class DialogueUI
{
    public Camera gui, face;
    public GameObject button, blackSquare, pause, hint;
    public GameObject[] controls = new GameObject[4];
    public Animator box;
    public Animator[] characters = new Animator[2];
    public Transform[] facePlaces = new Transform[2];
    public tk2dTextMesh text, name;

    public DialogueUI()
    {
        gui = Scene.Add<Camera>("GUICamera", null, new Vector3(1000, 0, -10));
        // The button is made under the GUI camera's transform and tagged, and it has a 4×2×1
        // collider, so TapButton can hit it through that camera.
        button = Scene.Make("DailogButton", gui.transform, new Vector3(0, 0, 10));
        button.tag = "DailogButton";
        button.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
        blackSquare = Scene.Hidden("BlackSquare");
        pause = Scene.Make("PauseButton");
        hint = Scene.Make("HintButton");
        for (int i = 0; i < 4; i++) controls[i] = Scene.Add<UnityEngine.UI.Image>("Control" + i).gameObject;
        box = Scene.Add<Animator>("DailogBox");
        text = Scene.Add<tk2dTextMesh>("InfoText");
        name = Scene.Add<tk2dTextMesh>("NameText");
        face = Scene.Add<Camera>("FaceCamera");
        for (int i = 0; i < 2; i++)
        {
            characters[i] = Scene.Add<Animator>("Character" + i);
            // The two face places are set apart: FacePlace0 at (50,0,0) and FacePlace1 at
            // (50,1,0).
            facePlaces[i] = Scene.Make("FacePlace" + i, null, new Vector3(50, i, 0)).transform;
        }
    }

    /// <summary>
    /// This is true only when all four controller images are enabled.
    /// </summary>
    public bool ControlsShown => controls.All(c => c.GetComponent<UnityEngine.UI.Image>().enabled);

    // Sets the fields that dailogTrigger and dailogWithoutTrigger share, as the scene would: Kak Ros, then Upin.
    public void Fill(MonoBehaviour dialogue, string[] malay, string[] english)
    {
        Set(dialogue, "cCamGUI", gui);
        Set(dialogue, "dialogueBlackSquare", blackSquare);
        Set(dialogue, "pauseButton", pause);
        Set(dialogue, "hintButton", hint);
        Set(dialogue, "aDailogBox", box);
        Set(dialogue, "aCharacter", characters);
        Set(dialogue, "sAnimTrigger", new[] { "Talk", "Talk" });
        Set(dialogue, "sInfoTextBM", malay);
        Set(dialogue, "sInfoTextEnglish", english);
        Set(dialogue, "tk2dInfoText", text);
        Set(dialogue, "sNameText", new[] { "Kak Ros", "Upin" });
        Set(dialogue, "tk2dNameText", name);
        // Each entry is a one-bit mask built from the layer index that NameToLayer returns.
        Set(dialogue, "lmFaceMask", new LayerMask[] { 1 << LayerMask.NameToLayer("renderKakRos"), 1 << LayerMask.NameToLayer("renderUpin") });
        Set(dialogue, "cFaceCamera", face);
        Set(dialogue, "tFaceCamera", facePlaces);
        Set(dialogue, "goController", controls);
        Set(dialogue, "dialogueSound", new AudioClip("Dialogue", 0.2f));
    }

    /// <summary>
    /// GetField(string) finds only public fields and returns null for an unknown name, so a
    /// misspelled field name throws NullReferenceException here.
    /// </summary>
    public static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    public void TapButton() => MainMenuScene.Tap(gui, button);
}
