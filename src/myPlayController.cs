/*
 * Runs one level: a countdown timer, pause, the saved control layout and switching the player
 * between car and airplane. The level ends through the static isGameOver and isLevelComplete
 * flags, which myCar and dec also set. Start resets the static state, starts the once-a-second dec
 * timer and an ad countdown like the menu's. Update polls the flags every frame and, on the first
 * frame an ending is seen, either loads scene 1 or shows the ad wait overlay. The static button
 * flags hold the pressed state of the on-screen driving buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class myPlayController : MonoBehaviour
{
	public GameObject steeringControls;

	public GameObject buttonControls;

	public static bool isRaceBtn;

	public static bool isBrakeBtn;

	public static bool isReverseBtn;

	public static bool isLeftBtn;

	public static bool isRightBtn;

	public GameObject pauseDg;

	public GameObject controllerDg;

	public GameObject levelCompleteDg;

	private bool isPause;

	public int levelTime;

	public Text timerText;

	/// <summary>
	/// Guard cleared when an ending is handled or the game is paused, so the ending work in Update
	/// runs once.
	/// </summary>
	private bool firstTimeAd;

	public GameObject gameOverDg;

	public GameObject playercar;

	public GameObject airPlane;

	private bool isCar;

	public static bool isLevelComplete;

	public static bool isGameOver;

	public static int no_of_cars;

	public int carToBeDestroy;

	public Text noOfCarsText;

	private GameObject flight;

	public GameObject levelCompBtn;

	private GameObject instruction;

	private bool stopInst;

	private GameObject fire;

	public CallAdManager adManager;

	public GameObject adWaitImage;

	public Text waitCounterText;

	/// <summary>
	/// Set once waitCounterM has counted down from 30; after that an ending loads scene 1 at once
	/// instead of showing the ad overlay.
	/// </summary>
	private bool isAdLoaded;

	private int waitCounter = 30;

	private IEnumerator checkInternetConnection()
	{
		WWW www = new WWW("http://connectivity.example/wp-content/uploads/2013/11/tile-map-3.png");
		yield return www;
		if (www.error != null)
		{
			this.adWaitImage.SetActive(false);
		}
		else
		{
			base.StartCoroutine("startLoadingAd");
		}
	}

	/// <summary>
	/// While the count is running, a completed level also sends the game to scene 1 with time
	/// stopped.
	/// </summary>
	private void waitCounterM()
	{
		this.waitCounterText.text = string.Empty + this.waitCounter;
		if (this.waitCounter > 0)
		{
			this.waitCounter--;
			if (myPlayController.isLevelComplete)
			{
				Application.LoadLevel(1);
				Time.timeScale = 0f;
			}
		}
		else
		{
			this.isAdLoaded = true;
		}
	}

	private IEnumerator startLoadingAd()
	{
		yield return new WaitForSeconds(3f);
		this.adManager.call_Vast3D();
		yield return new WaitForSeconds(30f);
		this.adWaitImage.SetActive(false);
	}

	private void Start()
	{
		base.InvokeRepeating("waitCounterM", 1f, 1f);
		base.StartCoroutine("checkInternetConnection");
		// isCar starts true below, so this call a second later swaps the car for the airplane.
		base.Invoke("changeMode", 1f);
		// A previous scene may have left time stopped, by pausing or by loading scene 1 with
		// timeScale 0.
		Time.timeScale = 1f;
		// GameObject.Find only sees active objects, so these are looked up before instruction is
		// deactivated below.
		this.flight = GameObject.Find("Flight");
		this.instruction = GameObject.Find("instruction");
		this.fire = GameObject.Find("fire");
		this.flight.SetActive(true);
		this.instruction.SetActive(false);
		this.levelCompBtn.SetActive(false);
		// Static fields outlive scene loads, so they are reset for each level.
		myPlayController.no_of_cars = this.carToBeDestroy;
		myPlayController.isLevelComplete = false;
		myPlayController.isGameOver = false;
		this.playercar.SetActive(true);
		this.airPlane.SetActive(false);
		this.isCar = true;
		this.gameOverDg.SetActive(false);
		this.firstTimeAd = true;
		base.InvokeRepeating("dec", 1f, 1f);
		this.levelCompleteDg.SetActive(false);
		this.isPause = false;
		this.controllerDg.SetActive(true);
		// With no matching saved mode, no branch runs and both layouts keep their scene state.
		if (PlayerPrefs.GetString("mode") == "steering")
		{
			this.steeringControls.SetActive(true);
			this.buttonControls.SetActive(false);
		}
		if (PlayerPrefs.GetString("mode") == "buttons")
		{
			this.steeringControls.SetActive(false);
			this.buttonControls.SetActive(true);
		}
		if (PlayerPrefs.GetString("mode") == "tilt")
		{
			this.steeringControls.SetActive(false);
			this.buttonControls.SetActive(false);
		}
		myPlayController.isRaceBtn = false;
		myPlayController.isBrakeBtn = false;
		myPlayController.isReverseBtn = false;
		myPlayController.isLeftBtn = false;
		myPlayController.isRightBtn = false;
	}

	private void restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	private void Update()
	{
		if (myPlayController.isGameOver && this.firstTimeAd)
		{
			base.CancelInvoke("dec");
			this.gameOverDg.SetActive(true);
			this.firstTimeAd = false;
			if (this.isAdLoaded)
			{
				Time.timeScale = 0f;
				Application.LoadLevel(1);
			}
			else
			{
				Time.timeScale = 1f;
				this.adWaitImage.SetActive(true);
			}
			// Reloads this scene after five seconds unless scene 1 has already been loaded.
			base.Invoke("restart", 5f);
		}
		this.timerText.text = string.Empty + this.levelTime;
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.isPause = !this.isPause;
			// Pausing also clears firstTimeAd, and resumeButton sets it back unless the level has
			// ended.
			if (this.isPause && this.firstTimeAd)
			{
				this.controllerDg.SetActive(false);
				this.pauseDg.SetActive(true);
				this.firstTimeAd = false;
				Time.timeScale = 0f;
			}
			else
			{
				this.resumeButton();
			}
		}
		this.noOfCarsText.text = string.Empty + myPlayController.no_of_cars;
		// This stays true on every frame after the win, so the save repeats, but levelToLoad rises
		// only on the first frame while firstTimeAd is still set. Winning scene 5 with 3 saved
		// stores 5.
		if (myPlayController.no_of_cars <= 0)
		{
			myPlayController.isLevelComplete = true;
			// Keeps the highest won scene's build index; the menu unlocks buttons from it.
			PlayerPrefs.SetInt("levelComplete", Mathf.Max(PlayerPrefs.GetInt("levelComplete", 0), Application.loadedLevel));
			base.CancelInvoke("dec");
			if (this.isAdLoaded)
			{
				Application.LoadLevel(1);
			}
			if (this.firstTimeAd)
			{
				menuController.levelToLoad++;
			}
			if (!this.isAdLoaded)
			{
				Time.timeScale = 1f;
				this.adWaitImage.SetActive(true);
			}
			this.firstTimeAd = false;
		}
	}

	public void changeMode()
	{
		if (Application.loadedLevel == 1)
		{
			this.instruction.SetActive(false);
			this.levelCompBtn.SetActive(true);
		}
		this.isCar = !this.isCar;
		if (this.isCar)
		{
			// The car goes 0.627 lower in y and 0.55 lower in z than the airplane, with its
			// rotation; the reverse switch puts the airplane 0.627 higher and 0.53 further in z.
			// The fire object shows only in car mode.
			this.playercar.transform.position = new Vector3(this.airPlane.transform.position.x, this.airPlane.transform.position.y - 0.627f, this.airPlane.transform.position.z - 0.55f);
			this.playercar.transform.eulerAngles = new Vector3(this.airPlane.transform.eulerAngles.x, this.airPlane.transform.eulerAngles.y, this.airPlane.transform.eulerAngles.z);
			this.airPlane.SetActive(false);
			this.playercar.SetActive(true);
			this.fire.SetActive(true);
		}
		else
		{
			this.fire.SetActive(false);
			this.airPlane.transform.position = new Vector3(this.playercar.transform.position.x, this.playercar.transform.position.y + 0.627f, this.playercar.transform.position.z + 0.53f);
			this.airPlane.transform.eulerAngles = new Vector3(this.playercar.transform.eulerAngles.x, this.playercar.transform.eulerAngles.y, this.playercar.transform.eulerAngles.z);
			this.playercar.SetActive(false);
			this.airPlane.SetActive(true);
		}
	}

	private void FixedUpdate()
	{
	}

	public void raceBtnUp()
	{
		myPlayController.isRaceBtn = false;
	}

	public void raceBtnDown()
	{
		myPlayController.isRaceBtn = true;
	}

	public void reverseBtnUp()
	{
		myPlayController.isReverseBtn = false;
	}

	public void reverseBtnDown()
	{
		myPlayController.isReverseBtn = true;
	}

	public void brakeBtnUp()
	{
		myPlayController.isBrakeBtn = false;
	}

	public void brakeBtnDown()
	{
		myPlayController.isBrakeBtn = true;
	}

	public void leftSteerBtnUp()
	{
		myPlayController.isLeftBtn = false;
	}

	public void leftSteerBtnDown()
	{
		myPlayController.isLeftBtn = true;
	}

	public void rightSteerBtnUp()
	{
		myPlayController.isRightBtn = false;
	}

	public void rightSteerDown()
	{
		myPlayController.isRightBtn = true;
	}

	public void pauseButton()
	{
		Time.timeScale = 0f;
		this.isPause = true;
		this.controllerDg.SetActive(false);
		this.pauseDg.SetActive(true);
	}

	public void homeButton()
	{
		Application.LoadLevel(0);
	}

	public void restartButton()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public void resumeButton()
	{
		Time.timeScale = 1f;
		// Restores the guard only if neither ending has happened, so resuming after an ending does
		// not rerun it.
		this.firstTimeAd = !myPlayController.isGameOver && !myPlayController.isLevelComplete;
		this.controllerDg.SetActive(true);
		this.pauseDg.SetActive(false);
		this.isPause = false;
	}

	public void nextButtonMethod()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	/// <summary>
	/// Called each second: a levelTime of 60 reaches 0 on the 60th call. Then the level is lost if
	/// cars remain and won otherwise; calls continue until Update cancels them.
	/// </summary>
	private void dec()
	{
		this.levelTime--;
		if (this.levelTime <= 0)
		{
			if (myPlayController.no_of_cars > 0)
			{
				myPlayController.isGameOver = true;
			}
			else
			{
				myPlayController.isLevelComplete = true;
			}
		}
	}
}
