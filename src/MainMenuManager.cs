/*
 * Runs the title-screen menu: it loads saved profile summaries into text meshes, slides one
 * placeholder object between vertical positions to show the intro, main, account, chapter and
 * settings menus, and turns mouse clicks into menu changes, profile selection, profile deletion
 * and scene loads. Start caches colliders and fills the checkpoint button arrays before any click
 * is handled. Update then casts a ray from guiCamera on each mouse release and tests it against
 * individual colliders. Menu changes always go through the ChangeMenu coroutine, which waits a
 * quarter second before moving the placeholder and setting the static flags that the back button
 * reads. Profile data is read from and written to the ProfileManager singleton, and deletion goes
 * through the AccountsManager singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour 
{
	//Camera effects
	public RaycastHit 						hit;
	/// <summary>
	/// Every button test in Update builds its ray from this camera, so the menus must be rendered
	/// by it for clicks to register.
	/// </summary>
	public Camera							guiCamera;
	/// <summary>
	/// Fades in once in Start and fades out before the five scene loads for checkpoint indices 0 to
	/// 4.
	/// </summary>
	public FadeEffects						FadeScreenWhite;

	//User Display Settings
	[Header("TK2D Text Account User 01")]
	public tk2dTextMesh						user01_chapterTextMesh;
	public tk2dTextMesh						user01_checkPointNameTextMesh;
	public tk2dTextMesh						user01_playTimeTextMesh;
	[Header("TK2D Text Account User 02")]
	public tk2dTextMesh						user02_chapterTextMesh;
	public tk2dTextMesh						user02_checkPointNameTextMesh;
	public tk2dTextMesh						user02_playTimeTextMesh;
	[Header("TK2D Text Account User 03")]
	public tk2dTextMesh						user03_chapterTextMesh;
	public tk2dTextMesh						user03_checkPointNameTextMesh;
	public tk2dTextMesh						user03_playTimeTextMesh;

	/// <summary>
	/// Seconds of real time the intro is shown before the main menu is requested; the main menu
	/// actually appears about introTimer + 0.5 s after Start, because ChangeMenu waits 0.25 s both
	/// before scheduling this wait and before acting on "MainMenu".
	/// </summary>
	public float introTimer;
	public static bool hasIntroFinished = false;

	//main windows
	[Header("Windows Menu")]
	public GameObject mainMenuPlaceHolder;
		public GameObject settingsMenu;
		/// <summary>
		/// Its x scale doubles as the prompt's visibility state: below 0.1 the account buttons
		/// accept clicks, above 0.3 the yes/no buttons do, and in between neither group responds
		/// while the scale animation is under way.
		/// </summary>
		public GameObject deleteProfilePrompt;
	//Main Menu buttons
	[Header("Buttons")]
	public GameObject settingsButton;
		private Collider settingsButtonCollider;
	public GameObject startButton;
		private Collider startButtonCollider;
	/// <summary>
	/// Update and ChangeMenu address indices 0, 1 and 2 directly, so this array needs at least
	/// three entries, one per profile.
	/// </summary>
	public GameObject[] accountButton;                                     
		private Collider[] accountButtonCollider;
	//chapter
	public GameObject chapterMainPlaceHolder;
	/// <summary>
	/// The inspector sets the length; Start overwrites the entries from the chapter holders and
	/// Update branches on indices up to 34, so at least 35 slots are expected.
	/// </summary>
	public GameObject[] checkPointButton;									
		private Collider[] checkPointButtonCollider;
	/// <summary>
	/// Entry i becomes the first child of checkPointButton[i]; whether that child is active decides
	/// if the checkpoint counts as locked, so this array must be at least as long as
	/// checkPointButton.
	/// </summary>
	public GameObject[] checkPointButtonLocked;

    public GameObject deleteProfile1Button;
    public GameObject deleteProfile2Button;
    public GameObject deleteProfile3Button;
    private Collider deleteProfile1Collider;
    private Collider deleteProfile2Collider;
    private Collider deleteProfile3Collider;

    public GameObject yesDeleteButton;
    /// <summary>
    /// The yes and no overlays are switched on by a mouse press on their button and switched off
    /// again by the next release, which is also when the prompt is told to hide.
    /// </summary>
    public GameObject yesPromptOverlay;
    public GameObject noDeleteButton;
    public GameObject noPromptOverlay;

    // Settings menu columns
    public GameObject backButton;
		private Collider backButtonCollider;
	public GameObject horizontalBar;
	public float xValue;

	//Credits menu buttons
	public GameObject faceBookButton;
		private Collider faceBookButtonCollider;
	public GameObject youTubeButton;
		private Collider youTubeButtonCollider;
	//end of Credit menu button

	//Sound effect for the scene
	[Header("Sound Clips")]
	public AudioClip startButtonSound;
	public AudioClip accountButtonSound;
	public AudioClip chapterButtonSound;
	public AudioClip settingsButtonSound;
	public AudioClip genericButtonSound;
	public AudioClip backButtonSound;
	public AudioClip lockedButtonSound;

	//Ambience sound for the scene
	[Header("Ambience")]
	public AudioClip mainMenuAmbience;

	//Music for the scene
	[Header("Music Clips")]
	public AudioClip mainMenuMusic;

	//transition
	public static bool audioSwitch;
	public static bool musicSwitch;

	//Conditionals for the menus;
	public static bool isMainMenuActive;
	/// <summary>
	/// Exactly one of these four flags is set true by each ChangeMenu case, and the back button
	/// picks its destination from them. Being static, they keep their values across scene loads
	/// until the next ChangeMenu call resets them.
	/// </summary>
	public static bool isAccountMenuActive;
	public static bool isChapterMenuActive;
	public static bool isSettingsMenuActive;
	/// <summary>
	/// Holds 1, 2 or 3 after a delete-profile button is clicked; it starts at 0, and a yes press
	/// while it is still 0 deletes nothing but still reloads and redisplays the profiles.
	/// </summary>
	private int profileToDelete;

    /// <summary>
    /// Order matters here: profile text is shown first, then the active profile is cleared, audio
    /// starts and the intro menu is requested; the collider caching below finishes in the same
    /// frame, before the first Update runs.
    /// </summary>
    void Start()
	{
		//Display the correct ID and CheckPoint from the Save Files at the start of the Menu.
		DisplayUserValues();

		// No profile is selected until one of the account buttons is clicked in Update.
		ProfileManager.instance.userAccount = ProfileManager.UserAccount.Null;
		
		//Flash the screen.
		StartCoroutine(FadeScreenWhite.FadeSprite(FadeEffects.FadeType.FadeIn));

		//Set up our buttons.
		backButton.SetActive(false);
		horizontalBar.SetActive(false);

		// Both calls go to the SoundManager singleton, which must already exist when this scene
		// starts.
		SoundManager.instance.PlayMusic(mainMenuMusic);
		SoundManager.instance.PlayAmbience(mainMenuAmbience);
		// The intro case runs only after the coroutine's 0.25 s wait, so the placeholder stays
		// where the scene placed it for that long.
		StartCoroutine(ChangeMenu("IntroMenu"));

		// These arrays are sized from the inspector-assigned button arrays; the checkpoint entries
		// themselves are replaced below.
		accountButtonCollider = new Collider[accountButton.Length];
		checkPointButtonCollider = new Collider[checkPointButton.Length];
		startButtonCollider = startButton.GetComponent<Collider>();

		for (int i = 0; i < accountButton.Length; i++) 
		{
			accountButtonCollider[i] = accountButton[i].GetComponent<Collider>();

		}
		//Get all the chapters

		GameObject Chapter0Holder = GameObject.Find ("Chapter0Holder");
		// GameObject.Find only returns active objects, so all seven holders must be active under
		// these exact names when Start runs, or the loops below fail on a null reference.
		GameObject Chapter1Holder = GameObject.Find ("Chapter1Holder");
		GameObject Chapter2Holder = GameObject.Find ("Chapter2Holder");
		GameObject Chapter3Holder = GameObject.Find ("Chapter3Holder");
		GameObject Chapter4Holder = GameObject.Find ("Chapter4Holder");
		GameObject Chapter5Holder = GameObject.Find ("Chapter5Holder");
		GameObject Chapter6Holder = GameObject.Find ("Chapter6Holder");

		//Get all the checkpoiint buttons
		//There are 35 checkpoints in total.

		for(int i = 0 ; i < Chapter0Holder.transform.childCount ; i++)
		{
			// Holder k writes its children to indices 5k to 5k+4, so chapter 2's third child lands
			// at index 12. Each holder is expected to have at most five children; a sixth would be
			// overwritten by the next holder, or fall outside a 35-slot array for the last one.
			checkPointButton [i] = Chapter0Holder.transform.GetChild (i).gameObject ;

		}
		for(int i = 0 ; i < Chapter1Holder.transform.childCount ; i++)
		{
			checkPointButton [i+5] = Chapter1Holder.transform.GetChild (i).gameObject ;

		}

		for(int i = 0 ; i < Chapter2Holder.transform.childCount ; i++)
		{
			checkPointButton [i+10] = Chapter2Holder.transform.GetChild (i).gameObject ;

		}

		for(int i = 0 ; i < Chapter3Holder.transform.childCount ; i++)
		{
			checkPointButton [i+15] = Chapter3Holder.transform.GetChild (i).gameObject ;

		}

		for(int i = 0 ; i < Chapter4Holder.transform.childCount ; i++)
		{
			checkPointButton [i+20] = Chapter4Holder.transform.GetChild (i).gameObject ;

		}

		for(int i = 0 ; i < Chapter5Holder.transform.childCount ; i++)
		{
			checkPointButton [i+25] = Chapter5Holder.transform.GetChild (i).gameObject ;

		}

		for(int i = 0 ; i < Chapter6Holder.transform.childCount ; i++)
		{
			checkPointButton [i+30] = Chapter6Holder.transform.GetChild (i).gameObject ;

		}

		//initialise the buttons
		for (int i = 0; i < checkPointButton.Length; i++) 
		{
			// Cached once so Update can test each checkpoint with a single Raycast call instead of
			// looking up components on every click.
			checkPointButtonCollider[i] = checkPointButton [i].GetComponent<Collider> ();
		}

		for (int i = 0; i < checkPointButton.Length; i++) 
		{
			// The lock overlay must be the first child of every checkpoint button;
			// UnlockCheckPoints toggles it and Update reads its active state.
			checkPointButtonLocked [i] = checkPointButton [i].transform.GetChild (0).gameObject;
		}


		// Every cached collider below is tested unconditionally on each mouse release, so none of
		// these button fields may be left unassigned in the inspector.
		settingsButtonCollider = settingsButton.GetComponent<Collider>();
		faceBookButtonCollider = faceBookButton.GetComponent<Collider> ();
		youTubeButtonCollider = youTubeButton.GetComponent<Collider> ();

		backButtonCollider = backButton.GetComponent<Collider> ();

		deleteProfile1Collider = deleteProfile1Button.GetComponent<Collider> ();
		deleteProfile2Collider = deleteProfile2Button.GetComponent<Collider> ();
		deleteProfile3Collider = deleteProfile3Button.GetComponent<Collider> ();
	}

	/// <summary>
	/// Mouse releases drive every button except the yes/no confirmation, which reacts on the press.
	/// Each button is tested separately with its own collider and a 100-unit ray, so several
	/// handlers can run on one click if their colliders overlap along the ray.
	/// </summary>
	void Update()
	{
		//If mouse button was clicked
		if(Input.GetMouseButtonUp(0))
		{
			// A new ray is built per release from the current mouse position through the GUI
			// camera.
			Ray raycast = guiCamera.ScreenPointToRay(Input.mousePosition);

			//This is for when the user clicks START.
			if(startButtonCollider.Raycast(raycast, out hit, 100))
			{
				// The start button's collider is disabled right after the press and is re-enabled
				// only when ChangeMenu shows the main menu again.
				SoundManager.instance.PlaySound(startButtonSound);
				startButton.GetComponent<Animator>().SetTrigger("ButtonPress");
				startButtonCollider.enabled = false;
			
				StartCoroutine(ChangeMenu("AccountMenu"));
			}

				//This is for when the user clicks ACCOUNT.
			if(deleteProfilePrompt.transform.localScale.x < 0.1f)
			{
				//Account 01
				if(accountButtonCollider[0].Raycast(raycast, out hit, 100))
				{
					//Assign the values for the profile manager.
					ProfileManager.instance.userAccount = ProfileManager.UserAccount.Account01;
					// Account clicks are read only while the delete prompt's x scale is below 0.1.
					// Selecting a profile copies that profile's stored play time, chapter,
					// checkpoint and scene fields into the ProfileManager's current-profile
					// fields, which later scenes can read.
					ProfileManager.instance.totalPlayTime = ProfileManager.instance.user01_playTime;
					ProfileManager.instance.chapterNumber = ProfileManager.instance.user01_chapterNum;
					ProfileManager.instance.chapterName = ProfileManager.instance.user01_chapterName;
					ProfileManager.instance.checkPointName = ProfileManager.instance.user01_checkPointName;
					ProfileManager.instance.sceneName = ProfileManager.instance.user01_sceneName;
					ProfileManager.instance.sceneNumber = ProfileManager.instance.user01_sceneNum;
				
					SoundManager.instance.PlaySound(accountButtonSound);
					accountButtonCollider[0].GetComponent<Animator>().SetTrigger("ButtonPress");
					// All three account colliders are turned off together so a second account
					// cannot be picked while the menu is moving; only the AccountMenu case of
					// ChangeMenu turns them back on.
					accountButtonCollider[0].enabled = false;
					accountButtonCollider[1].enabled = false;
					accountButtonCollider[2].enabled = false;
    
					StartCoroutine(ChangeMenu("ChapterMenu"));

					// The lock overlays are updated at once, while the chapter menu itself moves
					// into place 0.25 s later.
					UnlockCheckPoints(1);
				}
				//Account 02
				if(accountButtonCollider[1].Raycast(raycast, out hit, 100))
				{
					//Assign the values for the profile manager.
					ProfileManager.instance.userAccount = ProfileManager.UserAccount.Account02;
					ProfileManager.instance.totalPlayTime = ProfileManager.instance.user02_playTime;
					ProfileManager.instance.chapterNumber = ProfileManager.instance.user02_chapterNum;
					ProfileManager.instance.chapterName = ProfileManager.instance.user02_chapterName;
					ProfileManager.instance.checkPointName = ProfileManager.instance.user02_checkPointName;
					ProfileManager.instance.sceneName = ProfileManager.instance.user02_sceneName;
					ProfileManager.instance.sceneNumber = ProfileManager.instance.user02_sceneNum;
				
					SoundManager.instance.PlaySound(accountButtonSound);
					accountButtonCollider[1].GetComponent<Animator>().SetTrigger("ButtonPress");
					accountButtonCollider[0].enabled = false;
					accountButtonCollider[1].enabled = false;
					accountButtonCollider[2].enabled = false;

					StartCoroutine(ChangeMenu("ChapterMenu"));

					UnlockCheckPoints(2);
				}
				//Account 03
				if(accountButtonCollider[2].Raycast(raycast, out hit, 100))
				{
					//Assign the values for the profile manager.
					ProfileManager.instance.userAccount = ProfileManager.UserAccount.Account03;
					ProfileManager.instance.totalPlayTime = ProfileManager.instance.user03_playTime;
					ProfileManager.instance.chapterNumber = ProfileManager.instance.user03_chapterNum;
					ProfileManager.instance.chapterName = ProfileManager.instance.user03_chapterName;
					ProfileManager.instance.checkPointName = ProfileManager.instance.user03_checkPointName;
					ProfileManager.instance.sceneName = ProfileManager.instance.user03_sceneName;
					ProfileManager.instance.sceneNumber = ProfileManager.instance.user03_sceneNum;
                
					SoundManager.instance.PlaySound(accountButtonSound);
					accountButtonCollider[2].GetComponent<Animator>().SetTrigger("ButtonPress");
					accountButtonCollider[0].enabled = false;
					accountButtonCollider[1].enabled = false;
					accountButtonCollider[2].enabled = false;
					StartCoroutine(ChangeMenu("ChapterMenu"));

					UnlockCheckPoints(3);
				}
			}
			//This is for when the user clicks BACK.
			if(backButtonCollider.Raycast(raycast, out hit, 100))
			{
				//Go to the previous scene (page)
				SoundManager.instance.PlaySound(backButtonSound);
				backButton.GetComponent<Animator>().SetTrigger("ButtonPress");
				// The back collider is turned off here and turned on again by whichever menu
				// ChangeMenu shows next, since every case except intro and main re-enables it.
				backButtonCollider.enabled = false;
				//Account
				if(isAccountMenuActive)
				{
					// ChangeMenu changes the flags only after its delay, and exactly one flag is
					// true at a time, so only one of these three branches starts a menu change per
					// click. For example, back from the chapter menu goes to the account menu,
					// which re-enables the account buttons.
					StartCoroutine(ChangeMenu("MainMenu"));
				}
				//Chapter
				if(isChapterMenuActive)
				{
					StartCoroutine(ChangeMenu("AccountMenu"));
				}
				//Settings
				if(isSettingsMenuActive)
				{
					StartCoroutine(ChangeMenu("MainMenu"));
				}
			}
				//This is for when the user clicks CHAPTER 01 - 04 CheckPoints.
             
                for(int i = 0 ; i < checkPointButton.Length ; i ++)
                {
                    //HARDCODED
                        if(checkPointButtonCollider[i].Raycast(raycast, out hit, 100))
                        {
                            // The chapter sound and press animation play on every checkpoint hit,
                            // locked or not, so a locked press plays both the chapter sound and
                            // the locked sound.
                            SoundManager.instance.PlaySound(chapterButtonSound);
                            checkPointButton[i].GetComponent<Animator>().SetTrigger("ButtonPress");
                
                            // Logs the checkpoint index to the Unity console on every hit.
                            Debug.Log("CHECKPOINT " + i);
                
                       
                    // Each index maps to one fixed scene name; a checkpoint loads only when its
                    // lock overlay, the button's first child, is inactive in the hierarchy.
                    if(i == 0)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
						{
								StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "00_CutSceneManager"));
								// The white fade-out runs alongside the 3.5 s wait before the
								// load, but only for indices 0 to 4.
								StartCoroutine(FadeScreenWhite.FadeSprite(FadeEffects.FadeType.FadeOut));
                        }
                    }


                    if(i == 1)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
								StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Chapter0_02_KampungDurian"));
								StartCoroutine(FadeScreenWhite.FadeSprite(FadeEffects.FadeType.FadeOut));
                        }
                    }
                
                    if(i == 2)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
								StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Chapter0_04_HideAndSeek"));
								StartCoroutine(FadeScreenWhite.FadeSprite(FadeEffects.FadeType.FadeOut));
                        }
                    }
                
                    if(i == 3)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
								StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Chapter0_05_GeeseChase"));
								StartCoroutine(FadeScreenWhite.FadeSprite(FadeEffects.FadeType.FadeOut));
                        }
                    }

                    if(i == 4)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
								StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Chapter0_06_RemboCatch"));
								StartCoroutine(FadeScreenWhite.FadeSprite(FadeEffects.FadeType.FadeOut));
                        }
                    }
                

                    if(i == 5)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
                            // From index 5 onward the scene loads after the same delay, with no
                            // fade started here.
                            StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_Building_Part1"));
                        }
                    }
                    if(i == 6)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
                            StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_Building_Part2"));
                        }
                    }

                    if(i == 7)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
                            StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_FireKeys_Part1"));
                        }
                    }

                    if(i == 8)
                    {
                        if(checkPointButtonLocked[i].activeInHierarchy)
                        {
                            SoundManager.instance.PlaySound(lockedButtonSound);
                        }
                        else
                        {
                            StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_FireKeys_Part2"));
                        }
				}
				
                if(i == 9)
                {
                    if(checkPointButtonLocked[i].activeInHierarchy)
                    {
                        SoundManager.instance.PlaySound(lockedButtonSound);
                    }
                    else
                    {
                        StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayOne_Part1"));
                    }
                }

                    if(i == 10)
                    {
                     if (checkPointButtonLocked[i].activeInHierarchy)
                     {
                         SoundManager.instance.PlaySound(lockedButtonSound);
                     }
                     else
                     {
                         StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayOne_Part2"));
                     }
                }


                if (i == 11)
                    {
                     if (checkPointButtonLocked[i].activeInHierarchy)
                     {
                         SoundManager.instance.PlaySound(lockedButtonSound);
                     }
                     else
                     {
                         StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayOne_Part3"));
                     }
                }

                if (i == 12)
                    {
                     if (checkPointButtonLocked[i].activeInHierarchy)
                     {
                         SoundManager.instance.PlaySound(lockedButtonSound);
                     }
                     else
                     {
                         StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayOne_Part4"));
                     }
				}
				
                
                    if(i == 13)
                    {
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayOne_Part5"));
					}
				}

				if (i == 14)
					{
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayOne_Part6"));
					}
				}
				
                
                    if(i == 15)
                    {
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayTwo_Part1"));
					}
				}

				if (i == 16)
					{
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayTwo_Part2"));
					}
				}

				if (i == 17)
					{
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayTwo_Part3"));
					}
				}

				if (i == 18)
					{
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayTwo_Part4"));
					}
				}
				
                    if(i == 19)
                    {
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayTwo_Part5"));
					}
				}

				if (i == 20)
					{
					if (checkPointButtonLocked[i].activeInHierarchy)
					{
						SoundManager.instance.PlaySound(lockedButtonSound);
					}
					else
					{
						StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayTwo_Part6"));
					}
				}
				
                
                    if(i == 21)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayThree_Part1"));
				}
				}
				
                    if(i == 22)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayThree_Part2"));
				}
			        	}
                
                    if(i == 23)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayThree_Part3"));
				}
				}

                    if (i == 24)
					{
						if (checkPointButtonLocked[i].activeInHierarchy)
						{
							SoundManager.instance.PlaySound(lockedButtonSound);
						}
						else
						{
							StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayThree_Part4"));
						}
				}

                    if(i == 25)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayThree_Part5"));
				}
				}

				if (i == 26)
					{
						if (checkPointButtonLocked[i].activeInHierarchy)
						{
							SoundManager.instance.PlaySound(lockedButtonSound);
						}
						else
						{
							StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_DayThree_Part6"));
						}
				}
				
                
                    if(i == 27)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_WindKey_Part1"));
				}
				}
				
                    if(i == 28)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_WindKey_Part2"));
				}
				}

                    if(i == 29)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Tiger_ElevatorCutscene"));
				}
				}

                    if(i == 30)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Boss_Room_Cutscene"));
				}
				}

                    if (i == 31)
                    {
						if (checkPointButtonLocked[i].activeInHierarchy)
						{
							SoundManager.instance.PlaySound(lockedButtonSound);
						}
						else
						{
							StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Boss_Gauntlet_Cutscene_Part1"));
						}
				}

                    if(i == 32)
                    {
				if (checkPointButtonLocked[i].activeInHierarchy)
				{
					SoundManager.instance.PlaySound(lockedButtonSound);
				}
				else
				{
					StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Boss_Gauntlet_Cutscene_Part2"));
				}
				}

                    if(i == 33)
                    {
						if (checkPointButtonLocked[i].activeInHierarchy)
						{
							SoundManager.instance.PlaySound(lockedButtonSound);
						}
						else
						{
							StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Boss_Grab_Cutscene"));
						}
				}

                    if(i == 34)
                    {
						if (checkPointButtonLocked[i].activeInHierarchy)
						{
							SoundManager.instance.PlaySound(lockedButtonSound);
						}
						else
						{
							// Index 34 is the highest one handled; a button at a higher index
							// would play its sound and animation but load nothing.
							StartCoroutine(PlaySoundBeforeLoadScene(chapterButtonSound, "Reverse"));
						}
				}
			}
                }

			//This is for when the user clicks SETTINGS.
			if(settingsButtonCollider.Raycast(raycast, out hit, 100))
			{
				// Settings is reached only from this button, and its collider stays off until
				// ChangeMenu shows the main menu again.
				SoundManager.instance.PlaySound(settingsButtonSound);
				settingsButton.GetComponent<Animator>().SetTrigger("ButtonPress");
				settingsButtonCollider.enabled = false;

				StartCoroutine(ChangeMenu("SettingsMenu"));
			}

			//This is for when the user clicks FACEBOOK.
			if(faceBookButtonCollider.Raycast(raycast, out hit, 100))
			{
				// The Facebook and YouTube buttons only give sound and animation feedback; nothing
				// else happens on these clicks.
				SoundManager.instance.PlaySound(genericButtonSound);
				faceBookButton.GetComponent<Animator>().SetTrigger("ButtonPress");
			}

			//This is for when the user clicks YOUTUBE.
			if(youTubeButtonCollider.Raycast(raycast, out hit, 100))
			{
                SoundManager.instance.PlaySound(genericButtonSound);
				youTubeButton.GetComponent<Animator>().SetTrigger("ButtonPress");
			}

            // The delete buttons are not gated by the prompt's scale, so clicking another one
            // while the prompt is open retriggers showPrompt and changes the recorded profile
            // number.
            if (deleteProfile1Collider.Raycast(raycast, out hit, 100))
            {
                deleteProfilePrompt.GetComponent<Animator>().SetTrigger("showPrompt");
                profileToDelete = 1;
            }
			if (deleteProfile2Collider.Raycast (raycast, out hit, 100)) 
			{
				deleteProfilePrompt.GetComponent<Animator> ().SetTrigger ("showPrompt");
				profileToDelete = 2;
            }
			if (deleteProfile3Collider.Raycast (raycast, out hit, 100)) 
			{
				deleteProfilePrompt.GetComponent<Animator> ().SetTrigger ("showPrompt");
				profileToDelete = 3;
            }

			// The overlay was switched on by the press handled further down in an earlier frame;
			// on release it is cleared and the prompt hidden, so a confirm or cancel takes one
			// full click.
			if (deleteProfilePrompt.transform.localScale.x > 0.3f) 
			{
				if (yesPromptOverlay.activeInHierarchy) 
				{
					yesPromptOverlay.SetActive (false);
					deleteProfilePrompt.GetComponent<Animator> ().SetTrigger ("hidePrompt");
				}
				if (noPromptOverlay.activeInHierarchy) 
				{
					noPromptOverlay.SetActive (false);
					deleteProfilePrompt.GetComponent<Animator> ().SetTrigger ("hidePrompt");
				}
			}

		}
		// Confirmation runs on the press rather than the release, so the overlay is already
		// visible when the release branch above hides the prompt.
		if (Input.GetMouseButtonDown (0)) {
			Ray raycast = guiCamera.ScreenPointToRay (Input.mousePosition);
			if (deleteProfilePrompt.transform.localScale.x > 0.3f) 
			{
				// Each yes button lookup fetches its collider again on every press, unlike the
				// buttons cached in Start.
				if (yesDeleteButton.GetComponent<Collider> ().Raycast (raycast, out hit, 100)) 
				{
					yesPromptOverlay.SetActive (true);
                    // Only the values 1 to 3 delete anything; any other value skips deletion.
                    switch (profileToDelete) {
					case 1:
						AccountsManager.instance.deleteProfile (1);
						break;
					case 2:
						AccountsManager.instance.deleteProfile (2);
						break;
					case 3:
						AccountsManager.instance.deleteProfile (3);
						break;
					}
					// The saved values are re-read and then redrawn in that order, so the text
					// meshes show the profile list as it is after the deletion.
					ProfileManager.instance.ReadUserValues ();
					DisplayUserValues ();
				} else if (noDeleteButton.GetComponent<Collider> ().Raycast (raycast, out hit, 100)) {
					// Cancel only shows the overlay; the release handler above then hides the
					// prompt without changing any profile.
					noPromptOverlay.SetActive (true);
				}
			}
		}
	}


	//Functions

	public IEnumerator ChangeMenu(string menuName)
	{
		//Keep track of which menu is active.
		yield return new WaitForSecondsRealtime(0.25f);
	    // The 0.25 s wait uses real time, so it is unaffected by Time.timeScale. Each menu is
	    // placed by moving the single placeholder vertically in steps of 15 units: intro -15, main
	    // 0, account 15, chapter 30, settings 45.
	    switch (menuName)
		{
		        case "IntroMenu":
			//Move all the menus (except the intro) off the camera view.
	        	mainMenuPlaceHolder.transform.position = new Vector3(0,-15,0);
		  		// The intro case sets none of the four flags, so a back click during the intro
		  		// matches no branch.
		  		backButton.SetActive (false);
			//Wait for the logo, TK2D and the misc stuff to slide in before showing the menu.
		 		StartCoroutine(WaitBeforeShowingMenu(introTimer));
        	break;
		    case "MainMenu":
				// This is the only case that re-enables the start and settings colliders after
				// they were disabled by their own clicks.
				isMainMenuActive = true;
				isAccountMenuActive = false;
				isChapterMenuActive = false;
				isSettingsMenuActive = false;
		    //Enable the colliders that we need for the main menu.
			    	startButtonCollider.enabled = true;
			//Move the menu back to normal.
				mainMenuPlaceHolder.transform.position = new Vector3(0, 0, 0);
				backButton.SetActive (false);
				// The bar is hidden in Start and first shown here, after the intro delay.
				horizontalBar.SetActive (true);

				settingsButtonCollider.enabled = true;
		    break;
		    case "AccountMenu":
				    // This is the only place the three account colliders are turned back on, so
				    // returning to this menu is what makes the profiles selectable again.
				    isMainMenuActive = false;
				    isAccountMenuActive = true;
				    isChapterMenuActive = false;
				    isSettingsMenuActive = false;
			//Enable the colliders.
				    accountButtonCollider[0].enabled = true;
				    accountButtonCollider[1].enabled = true;
				    accountButtonCollider[2].enabled = true;
			//Move the menu.
				mainMenuPlaceHolder.transform.position = new Vector3(0, 15, 0);
				backButton.SetActive (true);
				backButtonCollider.enabled = true;
			break;
		    case "ChapterMenu":
			    // The chapter menu re-enables only the back button; the checkpoint colliders are
			    // never toggled here and respond wherever the ray can reach them.
			    isMainMenuActive = false;
                isAccountMenuActive = false;
                isChapterMenuActive = true;
                isSettingsMenuActive = false;
			//Move the menu.
				mainMenuPlaceHolder.transform.position = new Vector3(0, 30, 0);
				backButton.SetActive (true);
				backButtonCollider.enabled = true;
			break;
		    case "SettingsMenu":
				isMainMenuActive = false;
				isAccountMenuActive = false;
				isChapterMenuActive = false;
				isSettingsMenuActive = true;
			//Move the menu.
		        	mainMenuPlaceHolder.transform.position = new Vector3(0, 45, 0);
				backButton.SetActive (true);
				backButtonCollider.enabled = true;
			break;
		}
	}
	
	public IEnumerator ChangeChapter(int chapterNum)
	{
		yield return new WaitForSeconds (0.25f);

	}

	/// <summary>
	/// Plays the clip, asks Unity to release unreferenced assets, then waits 3.5 s of real time
	/// before replacing the current scene; the wait is fixed and does not depend on the clip's
	/// length.
	/// </summary>
	public IEnumerator PlaySoundBeforeLoadScene(AudioClip clip, string sceneName)
	{
		SoundManager.instance.PlaySound (clip);
			
			// UnloadUnusedAssets runs asynchronously and is not awaited; the load below happens
			// after the fixed delay regardless.
			Resources.UnloadUnusedAssets();
		yield return new WaitForSecondsRealtime (3.5f);
		// The name must match a scene included in the build settings for the load to succeed.
		SceneManager.LoadScene (sceneName);
    }

	/// <summary>
	/// Plays the clip and waits for its length in real seconds, so a 1.2 s clip ends the coroutine
	/// after 1.2 s.
	/// </summary>
	public IEnumerator PlaySoundBeforeChangingMenu(AudioClip clip, string menuName)
	{
		SoundManager.instance.PlaySound (clip);
		yield return new WaitForSecondsRealtime (clip.length);
	}

	/// <summary>
	/// Used only by the intro case, which chains back into ChangeMenu("MainMenu") once the intro
	/// time has passed.
	/// </summary>
	public IEnumerator WaitBeforeShowingMenu(float time)
	{
		yield return new WaitForSecondsRealtime(time);
		StartCoroutine(ChangeMenu("MainMenu"));
	}

	//display the user values in the account creation part of the menu, 
	public void DisplayUserValues()
	{
		// Fills the nine text meshes from the ProfileManager's three stored profiles. It is called
		// at Start and again after each deletion, so the text always matches the last read of the
		// saved values.
		user01_chapterTextMesh.text = ProfileManager.instance.user01_chapterName;
		user02_chapterTextMesh.text = ProfileManager.instance.user02_chapterName;
		user03_chapterTextMesh.text = ProfileManager.instance.user03_chapterName;


		user01_checkPointNameTextMesh.text = ProfileManager.instance.user01_checkPointName;
		user02_checkPointNameTextMesh.text = ProfileManager.instance.user02_checkPointName;
		user03_checkPointNameTextMesh.text = ProfileManager.instance.user03_checkPointName;

		//Truncate the Seconds from the playtime
		int user01hr = Mathf.FloorToInt (ProfileManager.instance.user01_playTime / 3600F);
		// Play time is read in seconds. Minutes are counted in total and reduced with % 60 only
		// when formatting, and seconds are what remains after the whole minutes; for 3725 s this
		// gives 1 h, 62 min, 5 s, shown as 01:02:05.
		int user01min = Mathf.FloorToInt (ProfileManager.instance.user01_playTime / 60F);
		int user01sec = Mathf.FloorToInt (ProfileManager.instance.user01_playTime - (user01min * 60));
		 int user02hr = Mathf.FloorToInt (ProfileManager.instance.user02_playTime / 3600F);
		 int user02min = Mathf.FloorToInt (ProfileManager.instance.user02_playTime / 60F);
		 int user02sec = Mathf.FloorToInt (ProfileManager.instance.user02_playTime - (user02min * 60));
		int user03hr = Mathf.FloorToInt (ProfileManager.instance.user03_playTime / 3600F);
		int user03min = Mathf.FloorToInt (ProfileManager.instance.user03_playTime / 60F);
		int user03sec = Mathf.FloorToInt (ProfileManager.instance.user03_playTime - (user03min * 60));

		// The "00" format pads to two digits but does not cut, so 100 hours or more shows three
		// hour digits.
		user01_playTimeTextMesh.text = string.Format("{0:00}:{1:00}:{2:00}", user01hr, user01min % 60, user01sec);
		user02_playTimeTextMesh.text = string.Format("{0:00}:{1:00}:{2:00}", user02hr, user02min % 60, user02sec);
		user03_playTimeTextMesh.text = string.Format("{0:00}:{1:00}:{2:00}", user03hr, user03min % 60, user03sec);


		// Commit is called after the text assignments so the changed strings are applied to the
		// text meshes.
		user01_chapterTextMesh.Commit ();
		user01_checkPointNameTextMesh.Commit ();
		user01_playTimeTextMesh.Commit ();

		user02_chapterTextMesh.Commit ();
		user02_checkPointNameTextMesh.Commit ();
		user02_playTimeTextMesh.Commit ();

		user03_chapterTextMesh.Commit ();
		user03_checkPointNameTextMesh.Commit ();
		user03_playTimeTextMesh.Commit ();
	}

	//Unlock the checkpoints based on the user profiles.
	public void UnlockCheckPoints(int user)
	{

		// Only users 1 to 3 are handled; any other value leaves every lock overlay as it was.
		switch (user) 
		{
		case 1:
			// The loop starts at index 1, so the first checkpoint's lock overlay is never changed
			// here and keeps its state from the scene.
			for (int i = 1; i < checkPointButtonLocked.Length; i++) 
			{
				// A checkpoint is unlocked when its index is at most the profile's highest scene
				// number; with a value of 3, indices 1 to 3 are unlocked and index 4 onward is
				// locked.
				if (i <= ProfileManager.instance.user01_highestSceneNum) 
				{
					checkPointButtonLocked [i].SetActive (false);
				} else 
				{
					checkPointButtonLocked [i].SetActive (true);
				}
			}
			break;
		case 2:
			for (int i = 1; i < checkPointButtonLocked.Length; i++) 
			{
				if (i <= ProfileManager.instance.user02_highestSceneNum) 
				{
					checkPointButtonLocked [i].SetActive (false);
				} else 
				{
					checkPointButtonLocked [i].SetActive (true);
				}
			}
			break;
		case 3:
			for (int i = 1; i < checkPointButtonLocked.Length; i++) 
			{
				if (i <= ProfileManager.instance.user03_highestSceneNum) 
				{
					checkPointButtonLocked [i].SetActive (false);
				} else 
				{
					checkPointButtonLocked [i].SetActive (true);
				}
			}
			break;
		}
	}
}
