/*
 * Runs one level of a driving game: it reads the level number and vehicle texture from
 * PlayerPrefs, opens the objective dialog with time frozen, and fills the objective panel with
 * that level's stunts. Each physics step drains the red bar while the static fuel flag is set, and
 * loads GameOverScene with "LevelComplete" once coinScore reaches the level's target. Each frame
 * it reads static counters on TriggerCheck to move the highlighted stunt image along a per-level
 * chain, ticking child markers under levelNoManagerObj. When the bar empties it either fails the
 * level or offers one rewarded-video revive, guarded by a chained one-second countdown; a fail
 * stores "GameFail" and loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {
    /// <summary>
    /// Stays 0 until the watch-video button is pressed, then 1; with 1, checkHealthBarValue fails
    /// at once on the next empty bar, so a scene load allows one revive.
    /// </summary>
    int watchVideoPressed;
    public Image[] objectiveImage;
    public Sprite stunt1ObjeciveImage, stunt2ObjeciveImage, stunt3ObjeciveImage, stunt4ObjeciveImage, stunt5ObjeciveImage, stunt6ObjeciveImage, stunt7ObjeciveImage, stunt8ObjeciveImage, stunt9ObjeciveImage;
    public Text coinCollectionText;
    public Text coinTextonObjectiveDialog;
    public int coinScore;
    public Texture[] mainTexture;
    public Renderer carBodyrender;
    bool rewardedVideoLoaded, rewardedVideoCompleted;
    /// <summary>
    /// Coin targets checked by FixedUpdate, one per LevelID 1 to 10.
    /// </summary>
    private  static int coinsLevel1 = 22, coinsLevel2 = 13, coinsLevel3 = 15, coinsLevel4 = 12, coinsLevel5 = 20, coinsLevel6 = 15, coinsLevel7 = 20, coinsLevel8 = 19, coinsLevel9 = 22, coinsLevel10 = 22;
    /// <summary>
    /// The same targets in level order, read at index LevelID - 1 only by showCoinTextonDialog;
    /// FixedUpdate reads the static fields, so an Inspector edit to this array changes only the
    /// dialog text.
    /// </summary>
    public int[] coinsCount = { coinsLevel1, coinsLevel2, coinsLevel3, coinsLevel4, coinsLevel5, coinsLevel6, coinsLevel7, coinsLevel8, coinsLevel9, coinsLevel10 };
    public GameObject pauseGameDialogueBg, gameObjectiveDialog, okBtn, playContinueBtn, rewardedVideoDialog, watchVideoBtn;
    public Text rewardedVideoTime;
    public LevelNoManager levelNoManagerObj;
    public static bool stuntPerformed;

	/// <summary>
	/// -1 means the stunt is not part of this level; initilizeValuesPerLevel sets the level's
	/// stunts to 1 and UpdatePanel tests for &gt; 0.
	/// </summary>
	int stunt1 = -1, stunt2 = -1, stunt3 = -1, stunt4 = -1, stunt5 = -1, stunt6 = -1, stunt7 = -1, stunt8 = -1, stunt9 = -1;
	/// <summary>
	/// Per-level drain multiplier chosen in Start; a LevelID outside 1 to 10 keeps 0.03.
	/// </summary>
	float speed = 0.03f;
	/// <summary>
	/// Drain per second is decreaseAmount * speed: level 1 gives 0.2 * 0.05 = 0.01, so a full bar
	/// lasts 100 seconds of game time; level 6 gives 0.006, about 167 seconds.
	/// </summary>
	float decreaseAmount = 0.2f;

	public AudioClip clickSound;
	private AudioSource audiosource;

	/// <summary>
	/// Static, so it keeps its value across scene loads; Start clears it so the bar stays still
	/// until FuelBarValueTrue is called.
	/// </summary>
	public static  bool isFuelBarValueEnabled;

	public GameObject stunt1Image,stunt2Image, stunt3Image, stunt4Image,
	stunt5Image, stunt6Image, stunt7Image, stunt8Image, stunt9Image;

	int rewardedCount;
	private int LevelID;
    public GameObject redHealthBar;

    // Use this for initialization
    void Start ()
    {
		watchVideoPressed = 0;
		// GetInt returns 0 for a missing key, so ads run unless the remove-ads pref has been set
		// to a non-zero value.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.hideBanner ();
            MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

        }
		// The objective dialog opens with okBtn hidden, leaving playContinueBtn as the way out;
		// that handler restores time scale 1.
		gameObjectiveDialog.SetActive (true);
		okBtn.SetActive (false);
		pauseGameDialogueBg.SetActive (false);
		rewardedVideoDialog.SetActive (false);

        isFuelBarValueEnabled = false;

		// A missing "VehicleTexture" key gives index 0; the stored value must be inside
		// mainTexture's bounds.
		carBodyrender.material.mainTexture = mainTexture [PlayerPrefs.GetInt ("VehicleTexture")];
		audiosource = Camera.main.GetComponent<AudioSource> ();

		// All nine images are hidden first so only the one chosen for the level below is visible.
		stunt1Image.SetActive (false);
		stunt2Image.SetActive (false);
		stunt3Image.SetActive (false);
		stunt4Image.SetActive (false);
		stunt5Image.SetActive (false);
		stunt6Image.SetActive (false);
		stunt7Image.SetActive (false);
		stunt8Image.SetActive (false);
		stunt9Image.SetActive (false);

		LevelID = PlayerPrefs.GetInt ("LevelID");
		pauseGameDialogueBg.SetActive (false);
		coinScore = 0;
		rewardedCount = 0;
		SetCountText ();
		// Freezes play behind the objective dialog; only a scale of exactly 1 is replaced.
		if (Time.timeScale == 1f) {
			Time.timeScale = 0f;
		}
		// Each level shows its first stunt image and sets the drain speed; a LevelID outside 1 to
		// 10 shows none.
		if (LevelID == 1) {
			stunt1Image.SetActive (true);
			speed = 0.05f;
		}
		if (LevelID == 2) {
			stunt2Image.SetActive (true);
			speed = 0.05f;
		}
		if (LevelID == 3) {
			stunt4Image.SetActive (true);
			speed = 0.04f;
		}
		if (LevelID == 4) {
			stunt3Image.SetActive (true);
			speed = 0.04f;
		}
		if (LevelID == 5) {
			stunt1Image.SetActive (true);
			speed = 0.04f;
		}
		if (LevelID == 6) {
			stunt2Image.SetActive (true);
			speed = 0.03f;
		}
		if (LevelID == 7) {
			stunt7Image.SetActive (true);
			speed = 0.03f;
		}
		if (LevelID == 8) {
			stunt1Image.SetActive (true);
			speed = 0.03f;
		}
		if (LevelID == 9) {
			stunt6Image.SetActive (true);
			speed = 0.03f;
		}
		if (LevelID == 10) {
			stunt1Image.SetActive (true);
			speed = 0.03f;
		}
		// LevelID must be read before these calls, and the stunt flags must be set before
		// UpdatePanel reads them.
		initilizeValuesPerLevel ();
		UpdatePanel ();
		showCoinTextonDialog ();
	}

	public void FuelBarValueTrue() {
		isFuelBarValueEnabled = true;
	}

	public void FuelBarValueFalse() {
		isFuelBarValueEnabled = false;
	}

	/// <summary>
	/// Unity skips FixedUpdate while Time.timeScale is 0, so the bar neither drains nor is coin
	/// completion checked while a dialog has frozen time.
	/// </summary>
	void FixedUpdate() {
        if (isFuelBarValueEnabled)
        {
            decreaseHealthBar();
        }

        // Reads LevelID from PlayerPrefs every step instead of the cached field; for example, on
        // level 4 the twelfth coin triggers the load.
        if (PlayerPrefs.GetInt("LevelID") == 1 && coinScore >= coinsLevel1) {
			PlayerPrefs.SetString ("GameOver", "LevelComplete");
			Application.LoadLevel ("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 2 && coinScore >= coinsLevel2) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 3 && coinScore >= coinsLevel3) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 4 && coinScore >= coinsLevel4) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 5 && coinScore >= coinsLevel5) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 6 && coinScore >= coinsLevel6) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 7 && coinScore >= coinsLevel7) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 8 && coinScore >= coinsLevel8) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID")== 9 && coinScore >= coinsLevel9) {          
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}
		if(PlayerPrefs.GetInt("LevelID") == 10 && coinScore >= coinsLevel10) {
			PlayerPrefs.SetString("GameOver", "LevelComplete");
			Application.LoadLevel("GameOverScene");
		}

	}
	// Update is called once per frame
	void Update ()
    {
		// Update still runs while time is frozen, so these logs and the stunt checks below
		// continue during dialogs.
		Debug.Log (coinScore);
		Debug.Log ("level1stunt6" + TriggerCheck.level1stunt6);
		Debug.Log (PlayerPrefs.GetInt ("LevelID"));
		Debug.Log (LevelID);

		// level 1
		if (LevelID == 1) {
			// Blocks run top to bottom each frame and re-test every counter, so the last matching
			// block decides what is visible; with level1stunt1 at 13 and level1stunt6 at 5,
			// stunt6Image is shown and hidden in the same frame, leaving stunt8Image up. Most
			// tests use ==, so they match only while the counter holds that exact value; this one
			// uses >=.
			if (TriggerCheck.level1stunt1 >= 13) {
				stunt6Image.SetActive (true);
				// Child n of the level's levelNo entry is switched on as stunt n of the chain is
				// completed; child 0 is never touched here.
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
				stunt1Image.SetActive (false);
			}

			if (TriggerCheck.level1stunt6 == 5) {
				Debug.Log ("I am in level1stunt6 ifcondition");
				stunt8Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
				stunt6Image.SetActive (false);

			}
			if (TriggerCheck.level1stunt8 == 4) {
				stunt8Image.SetActive (false);
			}
		}


		// level 2 

		if (LevelID == 2) {
			// Level 2 chain: stunt2 (2) to stunt3 (4) to stunt5 (7), each counter at its target
			// value hiding one image and showing the next.
			if (TriggerCheck.level2stunt2 == 2) {
				stunt2Image.SetActive (false);
				stunt3Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
			}
			if (TriggerCheck.level2stunt3 == 4) {
				stunt3Image.SetActive (false);
				stunt5Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
			}
			if (TriggerCheck.level2stunt5 == 7) {
				stunt5Image.SetActive (false);
			}
		}


		// level 3

		if (LevelID == 3) {
			// Level 3 chain: stunt4 (1), stunt7 (9), stunt8 (5).
			if (TriggerCheck.level3stunt4 == 1) {
				stunt4Image.SetActive (false);
				stunt7Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
			}
			if (TriggerCheck.level3stunt7 == 9) {
				stunt7Image.SetActive (false);
				stunt8Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
			}
			if (TriggerCheck.level3stunt8 == 5) {
				stunt8Image.SetActive (false);
			}
		}


		// level 4

		if (LevelID == 4) {
			if (TriggerCheck.level4stunt3 == 5) {
				stunt3Image.SetActive (false);
				stunt5Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
			}
			if (TriggerCheck.level4stunt5 == 7) {
				stunt5Image.SetActive (false);
			}
		}


		// Level 5
		if (LevelID == 5) {
			// Level 5 chain, with three markers: stunt1 (10), stunt4 (2), stunt6 (4), then stunt8
			// (4) hides the last image.
			if (TriggerCheck.level5stunt1 == 10) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
				stunt1Image.SetActive (false);
				stunt4Image.SetActive (true);
			}
			if (TriggerCheck.level5stunt4 == 2) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
				stunt4Image.SetActive (false);
				stunt6Image.SetActive (true);
			}
			if (TriggerCheck.level5stunt6 == 4) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (3).gameObject.SetActive (true);
				stunt6Image.SetActive (false);
				stunt8Image.SetActive (true);
			}
			if (TriggerCheck.level5stunt8 == 4) {
				stunt8Image.SetActive (false);
			}
		}

		// level 6

		if (LevelID == 6) {
			if (TriggerCheck.level6stunt2 == 2) {
				stunt2Image.SetActive (false);
				stunt3Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
			}
			if (TriggerCheck.level6stunt3 == 5) {
				stunt3Image.SetActive (false);
				stunt4Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
			}
			if (TriggerCheck.level6stunt4 == 2) {
				stunt4Image.SetActive (false);
				stunt5Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (3).gameObject.SetActive (true);
			}
			if (TriggerCheck.level6stunt5 == 6) {
				stunt5Image.SetActive (false);
			}
		}


		// level 7

		if (LevelID == 7) {
			// Level 7 runs stunt7, stunt9, then stunt8, so the order differs from the stunt
			// numbers.
			if (TriggerCheck.level7stunt7 == 8) {
				stunt7Image.SetActive (false);
				stunt9Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
			}
			if (TriggerCheck.level7stunt9 == 8) {
				stunt9Image.SetActive (false);
				stunt8Image.SetActive (true);
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
			}
			if (TriggerCheck.level7stunt8 == 4) {
				stunt8Image.SetActive (false);
			}
		}


		// level 8

		if (LevelID == 8) {
			// Level 8 ends on stunt3 after stunt5, again not in numeric order.
			if (TriggerCheck.level8stunt1 == 8) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
				stunt1Image.SetActive (false);
				stunt4Image.SetActive (true);
			}
			if (TriggerCheck.level8stunt4 == 2) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
				stunt4Image.SetActive (false);
				stunt5Image.SetActive (true);
			}
			if (TriggerCheck.level8stunt5 == 5) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (3).gameObject.SetActive (true);
				stunt5Image.SetActive (false);
				stunt3Image.SetActive (true);
			}
			if (TriggerCheck.level8stunt3 == 4) {
				stunt3Image.SetActive (false);
			}
		}


		// level 9

		if (LevelID == 9) {
			// Re-shown every frame, so stunt6Image stays visible except in frames where the
			// level9stunt6 block below hides it.
			stunt6Image.SetActive (true);
			if (TriggerCheck.level9stunt6 == 5) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
				stunt6Image.SetActive (false);
				stunt7Image.SetActive (true);
			}
			if (TriggerCheck.level9stunt7 == 7) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
				stunt7Image.SetActive (false);
				stunt8Image.SetActive (true);
			}
			if (TriggerCheck.level9stunt8 == 4) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (3).gameObject.SetActive (true);
				stunt8Image.SetActive (false);
				stunt9Image.SetActive (true);
			}
			if (TriggerCheck.level9stunt9 == 6) {
				stunt9Image.SetActive (false);
			}
		}

		// level 10

		if (LevelID == 10) {
			// Level 10 has the longest chain, six steps ticking children 1 to 6, ending with
			// stunt9 at 3.
			if (TriggerCheck.level10stunt1 == 6) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (1).gameObject.SetActive (true);
				stunt1Image.SetActive (false);
				stunt2Image.SetActive (true);
			}
			if (TriggerCheck.level10stunt2 == 3) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (2).gameObject.SetActive (true);
				stunt2Image.SetActive (false);
				stunt3Image.SetActive (true);
			}
			if (TriggerCheck.level10stunt3 == 3) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (3).gameObject.SetActive (true);
				stunt3Image.SetActive (false);
				stunt4Image.SetActive (true);
			}
			if (TriggerCheck.level10stunt4 == 1) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (4).gameObject.SetActive (true);
				stunt4Image.SetActive (false);
				stunt5Image.SetActive (true);
			}
			if (TriggerCheck.level10stunt5 == 3) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (5).gameObject.SetActive (true);
				stunt5Image.SetActive (false);
				stunt8Image.SetActive (true);
			}
			if (TriggerCheck.level10stunt8 == 3) {
				levelNoManagerObj.levelNo [LevelID - 1].transform.GetChild (6).gameObject.SetActive (true);
				stunt8Image.SetActive (false);
				stunt9Image.SetActive (true);
			}
			if (TriggerCheck.level10stunt9 == 3) {
				stunt9Image.SetActive (false);
			}
		}
	}
	public void SetCountText ()
	{
		// Called only from Start in this class, so on load it shows "Coins: 0".
		coinCollectionText.text = "Coins: " + coinScore.ToString();
	}

	/// <summary>
	/// ////////// DIALOGUES ON BTN CLICKS
	/// </summary>
	 
	public void puaseBtnOnClick ()
	{
		audiosource.PlayOneShot(clickSound);
		pauseGameDialogueBg.SetActive(true);
		// Freezing time here also stops FixedUpdate, so the bar and the coin check pause with the
		// game.
		Time.timeScale = 0f;
	}

	public void resumeBtnOnClick()
	{
		audiosource.PlayOneShot(clickSound);
		pauseGameDialogueBg.SetActive(false);
		Time.timeScale = 1f;
	}

	public void restartBtnOnClick ()
	{
		audiosource.PlayOneShot(clickSound);
		pauseGameDialogueBg.SetActive(false);
		// Reloads the current scene, which runs Start again and resets coinScore and the dialogs.
		Application.LoadLevel(Application.loadedLevel);
		if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)== 0){
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
	}
	public void mainMenuBtnOnClick ()
	{
		audiosource.PlayOneShot(clickSound);
		Application.LoadLevel ("MainMenuScene");
			if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)== 0){
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			}
	}
	public void helpBtnOnClick ()
	{
		audiosource.PlayOneShot(clickSound);
		// Reopens the objective dialog with okBtn instead of playContinueBtn, so
		// OkBtnOnClickToHideHelpDialgue is the way out.
		gameObjectiveDialog.SetActive(true);
		okBtn.SetActive(true);
		playContinueBtn.SetActive (false);
		Time.timeScale = 0f;
	}

	public void playBtnContinueOnCliCk()
	{
		audiosource.PlayOneShot(clickSound);
		Time.timeScale = 1f;
		gameObjectiveDialog.SetActive(false);
	}

	public void OkBtnOnClickToHideHelpDialgue()
	{
		audiosource.PlayOneShot(clickSound);
		okBtn.SetActive (false);
		gameObjectiveDialog.SetActive(false);
		Time.timeScale = 1f;
	}

	void showCoinTextonDialog() {
		// Loops over LevelID 1 to coinsCount.Length; LevelID 3 gives coinsCount[2] = 15, so
		// "Collect 15 Coins & Complete All Stunts". A LevelID outside that range leaves the text
		// unchanged.
		for (int i = 1; i <= coinsCount.Length; i++) {
			if (LevelID ==i) {
				coinTextonObjectiveDialog.text = "Collect " + coinsCount [i - 1] + " Coins & Complete All Stunts";
			}
		}
	}
	public void initilizeValuesPerLevel()
	{
		// Sets to 1 only the flags of the level's stunts; the rest stay -1, and an unknown LevelID
		// leaves them all -1.
		switch (LevelID)
		{
		case 1:
			stunt1 = 1;
			stunt6 = 1;
			stunt8 = 1;
			break;
		case 2:
			stunt2 = 1;
			stunt3 = 1;
			stunt5 = 1;
			break;
		case 3:
			stunt4 = 1;
			stunt7 = 1;
			stunt8 = 1;
			break;
		case 4:
			stunt3 = 1;
			stunt5 = 1;
			break;
		case 5:
			stunt1 = 1;
			stunt4 = 1;
			stunt6 = 1;
			stunt8 = 1;
			break;
		case 6:
			stunt2 = 1;
			stunt3 = 1;
			stunt4 = 1;
			stunt5 = 1;
			break;
		case 7:
			stunt7 = 1;
			stunt9 = 1;
			stunt8 = 1;
			break;
		case 8:
			stunt1 = 1;
			stunt4 = 1;
			stunt5 = 1;
			stunt3 = 1;
			break;
		case 9:
			stunt6 = 1;
			stunt7 = 1;
			stunt8 = 1;
			stunt9 = 1;
			break;
		case 10:
			stunt1 = 1;
			stunt2 = 1;
			stunt3 = 1;
			stunt4 = 1;
			stunt5 = 1;
			stunt8 = 1;
			stunt9 = 1;
			break;
		}
	}
	public void UpdatePanel() {
		// i is the next free panel slot and advances only for included stunts, so included stunts
		// fill slots from 0 in stunt-number order. Level 3 (stunts 4, 7, 8) puts the sprites of 4,
		// 7 and 8 in slots 0, 1, 2. A skipped stunt disables the current free slot, which the next
		// included stunt re-enables; level 10 reaches slot 6, so objectiveImage needs at least
		// seven entries there.
		int i = 0;
		if (stunt1 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt1ObjeciveImage;
			i++;
		} else {
			// Only the Image component and its first child are turned off; the slot's GameObject
			// stays active.
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt2 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt2ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt3 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt3ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt4 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt4ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt5 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt5ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt6 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt6ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt7 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt7ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt8 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt8ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		if (stunt9 > 0) {
			objectiveImage [i].enabled = true;
			objectiveImage [i].gameObject.SetActive (true);
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [i].sprite = stunt9ObjeciveImage;
			i++;
		} else {
			objectiveImage [i].enabled = false;
			objectiveImage [i].transform.GetChild (0).gameObject.SetActive (false);
		}
	}

    public void decreaseHealthBar()
    {
        // Mathf.Clamp01 keeps the x scale between 0 and 1. Called from FixedUpdate, where
        // Time.deltaTime is the fixed step: at speed 0.05 and a 0.02 s step, each call removes 0.2
        // * 0.05 * 0.02 = 0.0002.
        redHealthBar.transform.localScale = new Vector3(Mathf.Clamp01(redHealthBar.transform.localScale.x - decreaseAmount * speed * Time.deltaTime), redHealthBar.transform.localScale.y, redHealthBar.transform.localScale.z);
        checkHealthBarValue();
    }

	//level failed

	public void checkHealthBarValue() {
		// Runs on every fixed step while the bar is at 0, so each branch below can fire repeatedly
		// until the scene changes; the countdown starts only while the video dialog is closed.
		if (redHealthBar.transform.localScale.x <= 0) {
			// After a revive has been used, an empty bar fails the level straight away.
			if (watchVideoPressed == 1) {
				rewardedVideoDialog.SetActive (false);
				PlayerPrefs.SetString ("GameOver", "GameFail");
				Application.LoadLevel (Application.loadedLevel + 1);
				Debug.Log ("vedio is already watched");
			}
			// rewardedVideoLoaded is set only by RewardedVideoLoad; until that happens an empty
			// bar fails at once through the else branch.
			if (rewardedVideoLoaded) {
				Debug.Log ("vedio Dialogue is on");
				if (watchVideoPressed == 0 && !rewardedVideoDialog.activeSelf) {
					
					rewardedVideoDialog.SetActive (true);
					// WaitForSeconds runs on scaled time, so time scale is set to 1 next,
					// otherwise the countdown would stall while a dialog has time frozen.
					StartCoroutine (counter1 (1f));
					Time.timeScale = 1f;
					Debug.Log ("vedio Dialogue is on");
                
				}
			} else {
				Debug.Log ("Go to GameOver");
				PlayerPrefs.SetString ("GameOver", "GameFail");
				Application.LoadLevel (Application.loadedLevel + 1);
			}
		}
	}

	public void RewardedVideoLoad(string adUnit) {
		// Enables the revive offer in checkHealthBarValue for the rest of the scene; nothing in
		// this class sets it back to false.
		rewardedVideoLoaded = true;

	}
	void Awake() {
		// Awake runs before Start, so the reward video is requested before the level is set up.
		MoPubAds.initializeRewardVideo (MoPubAds._HeyZappVideoRewardId);
		MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	public void RewardedVideoCompleted() {
		rewardedVideoDialog.SetActive(false);

		// Refills the bar to full; x at 1 takes it out of the empty check in checkHealthBarValue.
		redHealthBar.transform.localScale = new Vector3(1, 1, 1);
	}
	public void fail() {
	}
	public void failtoshow() {
	}

	public void watchVideoOnbtnClick()
	{
		// Setting 1 makes the running countdown keep the dialog hidden and skip its fail, and
		// makes the next empty bar fail immediately.
		watchVideoPressed = 1;
		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
		rewardedVideoDialog.SetActive (false);
		// Refills the bar as soon as the button is pressed, without waiting for
		// RewardedVideoCompleted.
		redHealthBar.transform.localScale = new Vector3(1, 1, 1);
		rewardedCount = 1;
		StopCoroutine (RewardedVideoTimer (0.9f));
	}

	/// <summary>
	/// counter1 to counter5 form a chain: each waits one second, writes the next digit and starts
	/// the next. Opened at time 0, the dialog shows 5 at 1 s, 4 at 2 s, 3 at 3 s, 2 at 4 s and 1 at
	/// 5 s.
	/// </summary>
	IEnumerator counter1(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		rewardedVideoTime.text = "5";
		StartCoroutine(counter2(1f));
		if (watchVideoPressed == 1) {
			rewardedVideoDialog.SetActive(false);
		}
	}

	IEnumerator counter2(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		rewardedVideoTime.text = "4";

		if (watchVideoPressed == 1) {
			rewardedVideoDialog.SetActive(false);
		}
		StartCoroutine(counter3(1f));
	}
	IEnumerator counter3(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		rewardedVideoTime.text = "3";

		if (watchVideoPressed == 1) {
			rewardedVideoDialog.SetActive(false);
		}
		StartCoroutine(counter4(1f));
	}
	IEnumerator counter4(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		rewardedVideoTime.text = "2";

		if (watchVideoPressed == 1) {
			rewardedVideoDialog.SetActive(false);
		}
		StartCoroutine(counter5(1f));
	}
	IEnumerator counter5(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		rewardedVideoTime.text = "1";
		if (watchVideoPressed == 1) {
			rewardedVideoDialog.SetActive(false);
		}
		// Reaching "1" without the button pressed fails the level.
		if (watchVideoPressed == 0) {
			PlayerPrefs.SetString ("GameOver", "GameFail");
			Application.LoadLevel (Application.loadedLevel + 1);

		}
		// counter5 starts itself again, so after the countdown it repeats its checks every second
		// while this object exists.
		StartCoroutine(counter5(1f));
	}
		
	IEnumerator RewardedVideoTimer(float waitTime) {
		// int.Parse throws if rewardedVideoTime holds non-numeric text. While the value is 0 or
		// more, it waits, lowers it by one and starts another instance; each instance then fails
		// the level if the value is 0 or below and the button was never pressed.
		if (int.Parse (rewardedVideoTime.text) >=0) {
			yield return new WaitForSeconds (waitTime);
			rewardedVideoTime.text = (int.Parse(rewardedVideoTime.text)-1).ToString();
			StartCoroutine(RewardedVideoTimer(1.0f));
		}

		if (int.Parse (rewardedVideoTime.text) <= 0 && watchVideoPressed == 0) {
			PlayerPrefs.SetString ("GameOver", "GameFail");
			Application.LoadLevel(Application.loadedLevel+1);
		}
		if (!rewardedVideoCompleted) {
			rewardedVideoDialog.SetActive (false);
		}

	}
}
