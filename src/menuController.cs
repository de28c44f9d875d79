/*
 * Runs the main menu. Button handlers open dialogs and set flags, and Escape backs out of them.
 * The menu saves the volume and control mode to PlayerPrefs and hides level lock buttons according
 * to the saved levelComplete. Start also starts two ad pieces at once: a one-second countdown
 * shown on the ad wait overlay, and a connectivity check. If the check succeeds, it shows the
 * overlay and runs AdShow, which requests an ad and later loads scene 1. Level buttons hide ads
 * and load that level's scene directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class menuController : MonoBehaviour
{
	public GameObject loadingImage;

	public GameObject settingDg;

	public GameObject helpDg;

	public GameObject quitDg;

	public GameObject soundOn;

	public GameObject soundOff;

	public GameObject steeringBtn;

	public GameObject buttonsBtn;

	public GameObject tiltBtn;

	public GameObject levelSelectionDg;

	public GameObject lockButton2;

	public GameObject lockButton3;

	public GameObject lockButton4;

	public GameObject lockButton5;

	public GameObject lockButton6;

	public GameObject lockButton7;

	public GameObject lockButton8;

	public GameObject lockButton9;

	public GameObject lockButton10;

	/// <summary>
	/// These flags record which dialog is open, so Escape knows whether to close it or toggle the
	/// quit dialog.
	/// </summary>
	private bool isQuit;

	private bool isHelp;

	private bool isSetting;

	private bool isLevelSelection;

	public CallAdManager adManager;

	/// <summary>
	/// Build index of the chosen level's scene; myPlayController increments it once when a level is
	/// won.
	/// </summary>
	public static int levelToLoad;

	public GameObject adWait;

	public Text waitCounterText;

	/// <summary>
	/// Seconds shown on the ad wait overlay.
	/// </summary>
	private int waitCounter = 30;

	/// <summary>
	/// Downloads a fixed image only to learn whether a connection exists. On failure the overlay
	/// stays hidden; on success it is shown and AdShow runs.
	/// </summary>
	private IEnumerator checkInternetConnection()
	{
		WWW www = new WWW("http://connectivity.example/wp-content/uploads/2013/11/tile-map-3.png");
		yield return www;
		if (www.error != null)
		{
			print("No Connection");
			this.adWait.SetActive(false);
		}
		else
		{
			print(" Connection");
			this.adWait.SetActive(true);
			base.StartCoroutine("AdShow");
		}
	}

	/// <summary>
	/// Runs every second: it shows the count and then decrements it. The 31st tick shows 0 and
	/// hides the overlay.
	/// </summary>
	private void waitCounterM()
	{
		this.waitCounterText.text = string.Empty + this.waitCounter;
		if (this.waitCounter > 0)
		{
			this.waitCounter--;
		}
		else
		{
			this.adWait.SetActive(false);
		}
	}

	/// <summary>
	/// Waits a second and asks adManager for an ad. Thirty seconds later it hides the overlay and
	/// loads scene 1.
	/// </summary>
	private IEnumerator AdShow()
	{
		yield return new WaitForSeconds(1f);
		this.adManager.call_Vast3D();
		yield return new WaitForSeconds(30f);
		this.adWait.SetActive(false);
		Application.LoadLevel(1);
	}

	private void Start()
	{
		base.InvokeRepeating("waitCounterM", 1f, 1f);
		// The coroutine pauses at its first yield, so the overlay hidden on the next line only
		// reappears once the download succeeds.
		base.StartCoroutine("checkInternetConnection");
		this.adWait.SetActive(false);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this.isLevelSelection = false;
		this.gotoMainPage();
		this.greenColor();
		// Without a saved value GetInt returns 0, so sound starts muted.
		if (PlayerPrefs.GetInt("volume") == 1)
		{
			AudioListener.volume = 1f;
			this.soundOn.SetActive(true);
			this.soundOff.SetActive(false);
		}
		if (PlayerPrefs.GetInt("volume") == 0)
		{
			AudioListener.volume = 0f;
			this.soundOn.SetActive(false);
			this.soundOff.SetActive(true);
		}
		// levelComplete holds the build index of the highest won scene, and level n lives in scene
		// n + 1. Winning level 3 (scene 4) stores 4 and hides lockButton2 to lockButton4, which
		// opens level 4.
		if (PlayerPrefs.GetInt("levelComplete", 0) > 1)
		{
			this.lockButton2.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 2)
		{
			this.lockButton3.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 3)
		{
			this.lockButton4.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 4)
		{
			this.lockButton5.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 5)
		{
			this.lockButton6.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 6)
		{
			this.lockButton7.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 7)
		{
			this.lockButton8.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 8)
		{
			this.lockButton9.SetActive(false);
		}
		if (PlayerPrefs.GetInt("levelComplete", 0) > 9)
		{
			this.lockButton10.SetActive(false);
		}
	}

	private void Update()
	{
		// Escape first closes any open dialog. On the bare main page it opens the quit dialog, and
		// a second press closes it.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.isHelp || this.isSetting || this.isLevelSelection)
			{
				this.gotoMainPage();
			}
			else
			{
				this.isQuit = !this.isQuit;
				if (this.isQuit)
				{
					this.quitDg.SetActive(true);
				}
				else
				{
					this.gotoMainPage();
				}
			}
		}
	}

	public void playButton()
	{
		this.isLevelSelection = true;
		this.levelSelectionDg.SetActive(true);
	}

	public void settingButton()
	{
		this.isSetting = true;
		this.settingDg.SetActive(true);
		this.levelSelectionDg.SetActive(false);
	}

	public void helpButton()
	{
		this.isHelp = true;
		this.helpDg.SetActive(true);
	}

	public void moreButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	/// <summary>
	/// Paints the button of the saved mode green and the other two white; any other saved value
	/// leaves the colors as they are.
	/// </summary>
	private void greenColor()
	{
		if (PlayerPrefs.GetString("mode") == "buttons")
		{
			this.buttonsBtn.GetComponent<Image>().color = Color.green;
			this.steeringBtn.GetComponent<Image>().color = Color.white;
			this.tiltBtn.GetComponent<Image>().color = Color.white;
		}
		if (PlayerPrefs.GetString("mode") == "tilt")
		{
			this.tiltBtn.GetComponent<Image>().color = Color.green;
			this.steeringBtn.GetComponent<Image>().color = Color.white;
			this.buttonsBtn.GetComponent<Image>().color = Color.white;
		}
		if (PlayerPrefs.GetString("mode") == "steering")
		{
			this.steeringBtn.GetComponent<Image>().color = Color.green;
			this.buttonsBtn.GetComponent<Image>().color = Color.white;
			this.tiltBtn.GetComponent<Image>().color = Color.white;
		}
	}

	/// <summary>
	/// The steering, buttons and tilt buttons of the settings dialog: saves the control mode that a
	/// level reads, and highlights it.
	/// </summary>
	public void modeButton(string mode)
	{
		PlayerPrefs.SetString("mode", mode);
		this.greenColor();
	}

	/// <summary>
	/// Pressed while the sound-on icon shows, so it mutes, saves 0 for later scenes and swaps the
	/// icons; soundOffButton does the reverse.
	/// </summary>
	public void soundOnButton()
	{
		AudioListener.volume = 0f;
		PlayerPrefs.SetInt("volume", 0);
		this.soundOn.SetActive(false);
		this.soundOff.SetActive(true);
	}

	public void soundOffButton()
	{
		AudioListener.volume = 1f;
		PlayerPrefs.SetInt("volume", 1);
		this.soundOn.SetActive(true);
		this.soundOff.SetActive(false);
	}

	public void yesButton()
	{
		Application.Quit();
	}

	/// <summary>
	/// Returns to the bare main page: hides every dialog and the loading image, clears all four
	/// flags and redraws the sound icons from the saved volume.
	/// </summary>
	public void gotoMainPage()
	{
		this.loadingImage.SetActive(false);
		this.settingDg.SetActive(false);
		this.levelSelectionDg.SetActive(false);
		this.helpDg.SetActive(false);
		this.quitDg.SetActive(false);
		this.isQuit = false;
		this.isHelp = false;
		this.isSetting = false;
		this.isLevelSelection = false;
		// Defaults to 0, as in Start, so a fresh install shows sound as off.
		PlayerPrefs.GetInt("volume", 0);
		if (PlayerPrefs.GetInt("volume", 0) == 0)
		{
			this.soundOn.SetActive(false);
			this.soundOff.SetActive(true);
		}
		if (PlayerPrefs.GetInt("volume", 0) == 1)
		{
			this.soundOn.SetActive(true);
			this.soundOff.SetActive(false);
		}
	}

	/// <summary>
	/// Each level button hides the banner and interstitial ads, records the target scene in
	/// levelToLoad and loads it; level n loads scene n + 1.
	/// </summary>
	public void level1_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 2;
		Application.LoadLevel(2);
		this.loadingImage.SetActive(true);
	}

	public void level2_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 3;
		Application.LoadLevel(3);
		this.loadingImage.SetActive(true);
	}

	public void level3_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 4;
		Application.LoadLevel(4);
		this.loadingImage.SetActive(true);
	}

	public void level4_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 5;
		Application.LoadLevel(5);
		this.loadingImage.SetActive(true);
	}

	public void level5_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 6;
		Application.LoadLevel(6);
		this.loadingImage.SetActive(true);
	}

	public void level6_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 7;
		Application.LoadLevel(7);
		this.loadingImage.SetActive(true);
	}

	public void level7_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 8;
		Application.LoadLevel(8);
		this.loadingImage.SetActive(true);
	}

	public void level8_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 9;
		Application.LoadLevel(9);
		this.loadingImage.SetActive(true);
	}

	public void level9_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 10;
		Application.LoadLevel(10);
		this.loadingImage.SetActive(true);
	}

	public void level10_Button()
	{
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
		menuController.levelToLoad = 11;
		Application.LoadLevel(11);
		this.loadingImage.SetActive(true);
	}
}
