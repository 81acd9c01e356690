/*
 * Builds the main menu in code: a Managers object, an orthographic GUI camera, a holder whose four
 * pages sit 15 units apart down the y axis, buttons with colliders and animators, a fade screen
 * and a hidden delete prompt, then hands them all to a MainMenuManager through its fields. Built
 * outside a frame, nothing wakes in the constructor; on the first played frame Awake runs in the
 * order components were added, so the managers wake before the menu. Tap turns an object's world
 * position into a screen click through the camera and plays the two frames that click lasts.
 */
using UnityEngine;

// The objects of the main menu scene, built and set as its scene file would hold them.
public class MainMenuScene
{
    public MainMenuManager menu;
    public Camera guiCamera;
    public GameObject startButton, settingsButton, backButton, faceBookButton, youTubeButton;
    /// <summary>
    /// One entry per profile slot, index 0 for the first; the delete buttons line up with them by
    /// index.
    /// </summary>
    public GameObject[] accountButton = new GameObject[3];
    public GameObject[] deleteProfileButton = new GameObject[3];
    public GameObject deleteProfilePrompt, yesDeleteButton, noDeleteButton;
    public tk2dSprite fadeSprite;

    public MainMenuScene()
    {
        // The managers: the save file is read before the profiles are.
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AccountsManager>();
        managers.AddComponent<ProfileManager>();
        managers.AddComponent<SoundManager>();

        // Placed at z −10 facing the pages at z 0; with orthographicSize 10 it shows 20 units from
        // bottom to top, which Tap's mapping depends on.
        guiCamera = Make("GUICamera", null, new Vector3(0, 0, -10)).AddComponent<Camera>();
        guiCamera.orthographicSize = 10;

        // The pages: ChangeMenu moves the holder to bring each before the camera.
        GameObject holder = Make("mainMenuPlaceHolder", null, Vector3.zero);
        Transform mainPage = Make("MainMenu", holder.transform, Vector3.zero).transform;
        Transform accountPage = Make("AccountMenu", holder.transform, new Vector3(0, -15, 0)).transform;
        Transform chapterPage = Make("ChapterMenu", holder.transform, new Vector3(0, -30, 0)).transform;
        GameObject settingsPage = Make("SettingsMenu", holder.transform, new Vector3(0, -45, 0));

        startButton = Button("StartButton", mainPage, 0, -2);
        settingsButton = Button("SettingsButton", mainPage, 0, -5);
        backButton = Button("BackButton", null, -14, 8);
        faceBookButton = Button("FaceBookButton", settingsPage.transform, -4, 0);
        youTubeButton = Button("YouTubeButton", settingsPage.transform, 4, 0);

        // Three texts per profile, stored at i × 3 + j and added as children in that order: j = 0
        // chapter, 1 checkpoint name, 2 play time, as wired below, so profile 2's play time is
        // texts[5].
        tk2dTextMesh[] texts = new tk2dTextMesh[9];
        for (int i = 0; i < 3; i++)
        {
            // Rows at y 5, 0 and −5 for i = 0, 1, 2, with each delete button on the same row at x
            // 8.
            accountButton[i] = Button("Account0" + (i + 1), accountPage, -3, 5 - 5 * i);
            deleteProfileButton[i] = Button("DeleteProfile" + (i + 1), accountPage, 8, 5 - 5 * i);
            for (int j = 0; j < 3; j++) texts[i * 3 + j] = Make("Text", accountButton[i].transform, Vector3.zero).AddComponent<tk2dTextMesh>();
        }

        // Seven chapters of five checkpoints, each with its lock first; the first checkpoint is never locked.
        for (int c = 0; c < 7; c++)
        {
            // Chapter rows run from y 6 down to −6 in steps of 2; the five checkpoints of a row
            // sit at x −8, −4, 0, 4 and 8.
            Transform chapter = Make("Chapter" + c + "Holder", chapterPage, new Vector3(0, 6 - 2 * c, 0)).transform;
            // Each lock is a child of its checkpoint button, so 34 of the 35 locks start active.
            for (int k = 0; k < 5; k++)
                Make("Lock", Button("CheckPoint" + c + "_" + k, chapter, -8 + 4 * k, 0).transform, Vector3.zero).SetActive(c + k > 0);
        }

        // A child of the camera, one unit in front of it, so it moves with the camera.
        GameObject fade = Make("FadeScreenWhite", guiCamera.transform, new Vector3(0, 0, 1));
        fadeSprite = fade.AddComponent<tk2dSprite>();
        FadeEffects fadeEffects = fade.AddComponent<FadeEffects>();
        fadeEffects.squareSprite = fade;

        // The delete prompt is shrunk to nothing until its animation shows it.
        deleteProfilePrompt = Make("DeleteProfilePrompt", null, new Vector3(0, 0, -1));
        deleteProfilePrompt.AddComponent<Animator>();
        deleteProfilePrompt.transform.localScale = Vector3.zero;
        yesDeleteButton = Button("YesButton", deleteProfilePrompt.transform, -3, -2);
        noDeleteButton = Button("NoButton", deleteProfilePrompt.transform, 3, -2);

        // Added after the managers, so on the first frame its Awake comes after theirs.
        menu = Make("MainMenuManager", null, Vector3.zero).AddComponent<MainMenuManager>();
        menu.guiCamera = guiCamera;
        menu.FadeScreenWhite = fadeEffects;
        menu.user01_chapterTextMesh = texts[0];
        menu.user01_checkPointNameTextMesh = texts[1];
        menu.user01_playTimeTextMesh = texts[2];
        menu.user02_chapterTextMesh = texts[3];
        menu.user02_checkPointNameTextMesh = texts[4];
        menu.user02_playTimeTextMesh = texts[5];
        menu.user03_chapterTextMesh = texts[6];
        menu.user03_checkPointNameTextMesh = texts[7];
        menu.user03_playTimeTextMesh = texts[8];
        // Program waits introTimer + 1 seconds before reading which menu is shown.
        menu.introTimer = 2;
        menu.mainMenuPlaceHolder = holder;
        menu.settingsMenu = settingsPage;
        menu.deleteProfilePrompt = deleteProfilePrompt;
        menu.settingsButton = settingsButton;
        menu.startButton = startButton;
        menu.accountButton = accountButton;
        // Sized for 7 chapters × 5 checkpoints.
        menu.checkPointButton = new GameObject[35];
        menu.checkPointButtonLocked = new GameObject[35];
        menu.deleteProfile1Button = deleteProfileButton[0];
        menu.deleteProfile2Button = deleteProfileButton[1];
        menu.deleteProfile3Button = deleteProfileButton[2];
        menu.yesDeleteButton = yesDeleteButton;
        menu.noDeleteButton = noDeleteButton;
        menu.yesPromptOverlay = Overlay("YesOverlay", yesDeleteButton);
        menu.noPromptOverlay = Overlay("NoOverlay", noDeleteButton);
        menu.backButton = backButton;
        menu.horizontalBar = Make("HorizontalBar", mainPage, new Vector3(0, -8, 0));
        menu.faceBookButton = faceBookButton;
        menu.youTubeButton = youTubeButton;
        // The second argument is the clip's length in seconds.
        menu.startButtonSound = new AudioClip("StartButton", 0.5f);
        menu.accountButtonSound = new AudioClip("AccountButton", 0.5f);
        menu.chapterButtonSound = new AudioClip("ChapterButton", 0.5f);
        menu.settingsButtonSound = new AudioClip("SettingsButton", 0.5f);
        menu.genericButtonSound = new AudioClip("GenericButton", 0.5f);
        menu.backButtonSound = new AudioClip("BackButton", 0.5f);
        menu.lockedButtonSound = new AudioClip("LockedButton", 0.5f);
        menu.mainMenuAmbience = new AudioClip("MainMenuAmbience", 60);
        menu.mainMenuMusic = new AudioClip("MainMenuMusic", 120);
    }

    // A player's tap on an object: pressed on one frame, released on the next, through the camera.
    public static void Tap(Camera camera, GameObject target)
    {
        Vector3 offset = target.transform.position - camera.transform.position;
        // halfHeight is the world distance from centre to top edge and halfWidth scales it by the
        // aspect ratio, e.g. 10 × 1600 / 900 ≈ 17.8 on a 1600 × 900 view.
        float halfHeight = camera.orthographicSize, halfWidth = halfHeight * camera.pixelWidth / camera.pixelHeight;
        // Maps −half..+half onto 0..pixels, taking the camera as unrotated: on that view an offset
        // of (0, −2) gives pixel (800, 360).
        Input.Click(new Vector3((offset.x / halfWidth + 1) * camera.pixelWidth / 2, (offset.y / halfHeight + 1) * camera.pixelHeight / 2, 0));
        // 0.04 s at the default 0.02 s frame is two frames, the click down on the first and up on
        // the second.
        Engine.Play(0.04f);
    }

    public void Tap(GameObject button) => Tap(guiCamera, button);

    /// <summary>
    /// Parents first and sets localPosition after, so the position is relative to the parent, or to
    /// the world when parent is null.
    /// </summary>
    public static GameObject Make(string name, Transform parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Button(string name, Transform parent, float x, float y)
    {
        GameObject button = Make(name, parent, new Vector3(x, y, 0));
        button.AddComponent<BoxCollider>().size = new Vector3(3, 1.5f, 1);
        button.AddComponent<Animator>();
        return button;
    }

    static GameObject Overlay(string name, GameObject button)
    {
        GameObject overlay = Make(name, button.transform, Vector3.zero);
        overlay.SetActive(false);
        return overlay;
    }
}
