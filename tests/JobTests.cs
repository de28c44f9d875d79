// One test for each job of the game (menu M1-M7, levels L1-L9, plane P1-P2, wheel S1, leash B1,
// cut-scene C1), then the branches they rest on. Each test starts from a fresh scene 0 built by the
// example and drives it with the example's commands.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor below resets the shared engine
/// before every test. Tests run one at a time because the engine's state is static. Static fields
/// of the game's scripts are not cleared by Engine.Reset, so tests either set them or compare
/// against their value on entry.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Collects everything printed, including the advert stubs, print and PlayOneShot, for the
	/// Contains checks.
	/// </summary>
	private readonly StringWriter console = new StringWriter();

	public JobTests()
	{
		Console.SetOut(console);
		// Only Connection sets a proxy; clearing it here keeps one test's proxy out of the next
		// test.
		Environment.SetEnvironmentVariable("http_proxy", null);
		Host.Start();
	}

	private static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Run(line);
		}
	}

	/// <summary>
	/// Named finds inactive objects as well as active ones, so Active can report false.
	/// </summary>
	private static bool Active(string name) => Host.Named(name).activeSelf;

	private static string Text(string name) => Host.Named(name).GetComponent<Text>().text;

	/// <summary>
	/// Returns the first component of type T on the named object: a script, or an Image, Text,
	/// Rigidbody or Animator.
	/// </summary>
	private static T Script<T>(string name) => Host.Named(name).GetComponent<T>();

	/// <summary>Loads scene n at the end of one frame; its scripts start in the next.</summary>
	private static void Open(int level)
	{
		// LoadLevel only records the level. The single frame of "wait 0.017" loads it at the
		// frame's end, so the new scripts' Start runs in the following frame. This is why most
		// tests wait once more after Open.
		Application.LoadLevel(level);
		Run("wait 0.017");
	}

	/// <summary>Answers every request with 200, as a proxy on this machine's loopback.</summary>
	private sealed class Connection : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system choose a free port, which is read back through LocalEndpoint.
		/// </summary>
		private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

		public Connection()
		{
			listener.Start();
			// WWW reads http_proxy when it is constructed, so the proxy must be set before the
			// scene's scripts start their download.
			Environment.SetEnvironmentVariable("http_proxy", "http://" + listener.LocalEndpoint);
			// Serves one connection at a time until Dispose stops the listener, which makes the
			// pending accept fail and ends the loop.
			Task.Run(async () =>
			{
				while (true)
				{
					using TcpClient client = await listener.AcceptTcpClientAsync();
					NetworkStream stream = client.GetStream();
					// Reads at least one byte of the request without parsing it; false makes the
					// read return at end of stream instead of throwing. The fixed answer is an
					// empty 200 that closes the connection.
					await stream.ReadAtLeastAsync(new byte[8192], 1, false);
					await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
				}
			});
		}

		public void Dispose()
		{
			listener.Stop();
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}

	[Fact]
	public void M1_MenuOpensFromSavedState()
	{
		// This first frame runs the menu's Start with nothing saved.
		Run("wait 0.017");
		Assert.DoesNotContain(true, new[] { "loadingImage", "settingDg", "helpDg", "quitDg", "levelSelectionDg", "soundOn" }.Select(Active));
		Assert.True(Active("soundOff"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Range(2, 9) covers 2 to 10, so with nothing saved all nine lockButtons must be shown.
		Assert.True(Enumerable.Range(2, 9).All(n => Active("lockButton" + n)));
		PlayerPrefs.SetInt("volume", 1);
		PlayerPrefs.SetInt("levelComplete", 4);
		PlayerPrefs.SetString("mode", "buttons");
		// Open, unlike Host.Start, keeps PlayerPrefs, so the menu rebuilt here reads the values
		// just saved.
		Open(0);
		Run("wait 0.017");
		Assert.True(Active("soundOn"));
		Assert.Equal(1f, AudioListener.volume);
		// levelComplete 4 hides lockButton2 to lockButton4 and leaves lockButton5 to lockButton10
		// shown.
		Assert.Equal(new[] { false, false, false, true, true, true, true, true, true }, Enumerable.Range(2, 9).Select(n => Active("lockButton" + n)));
		Assert.Equal(Color.green, Script<Image>("buttonsBtn").color);
		Assert.Equal(Color.white, Script<Image>("steeringBtn").color);
		Assert.Equal(Color.white, Script<Image>("tiltBtn").color);
	}

	[Fact]
	public void M2_DialogsAndEscape()
	{
		Run("wait 0.017", "click playButton");
		Assert.True(Active("levelSelectionDg"));
		Run("click settingButton");
		Assert.True(Active("settingDg"));
		Assert.False(Active("levelSelectionDg"));
		// The first Escape closes the settings dialog without opening quitDg. Escape with no
		// dialog open shows quitDg, and the next Escape closes it.
		Run("key Escape");
		Assert.False(Active("settingDg") || Active("quitDg"));
		Run("key Escape");
		Assert.True(Active("quitDg"));
		Run("key Escape");
		Assert.False(Active("quitDg"));
		Run("click helpButton");
		Assert.True(Active("helpDg"));
		Run("key Escape");
		Assert.False(Active("helpDg") || Active("quitDg"));
		Run("click yesButton");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void M3_SoundButtonsMuteAndUnmute()
	{
		Run("wait 0.017", "click soundOffButton");
		Assert.Equal((1f, 1, true, false), (AudioListener.volume, PlayerPrefs.GetInt("volume"), Active("soundOn"), Active("soundOff")));
		Run("click soundOnButton");
		Assert.Equal((0f, 0, false, true), (AudioListener.volume, PlayerPrefs.GetInt("volume"), Active("soundOn"), Active("soundOff")));
	}

	[Theory]
	[InlineData("steering", true, false)]
	[InlineData("buttons", false, true)]
	[InlineData("tilt", false, false)]
	public void M4_ControlModeIsSavedHighlightedAndUsedByLevels(string mode, bool steering, bool buttons)
	{
		// The extra word reaches the menu method as its string argument. The level built by
		// Open(2) then reads the saved mode in its Start.
		Run("wait 0.017", "click modeButton " + mode);
		Assert.Equal(mode, PlayerPrefs.GetString("mode"));
		foreach (string button in new[] { "steering", "buttons", "tilt" })
		{
			Assert.Equal(button == mode ? Color.green : Color.white, Script<Image>(button + "Btn").color);
		}
		Open(2);
		Run("wait 0.017");
		Assert.Equal((steering, buttons), (Active("steeringControls"), Active("buttonControls")));
	}

	[Fact]
	public void M5_LevelButtonsLoadTheirScene()
	{
		for (int level = 1; level <= 10; level++)
		{
			Open(0);
			// Level n's button asks for scene n + 1. Right after the click the game is still in
			// scene 0, showing loadingImage, and the load follows one frame later.
			Run("wait 0.017", $"click level{level}_Button");
			Assert.True(Active("loadingImage"));
			Assert.Equal((level + 1, 0), (menuController.levelToLoad, Application.loadedLevel));
			Run("wait 0.017");
			Assert.Equal(level + 1, Application.loadedLevel);
		}
		Assert.Contains("AdsManager.HideBanner", console.ToString());
		Assert.Contains("AdsManager.HideAdmobInterstitial", console.ToString());
	}

	[Fact]
	public void M6_MoreGamesOpensTheStorePage()
	{
		Run("wait 0.017", "click moreButton");
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", console.ToString());
	}

	[Fact]
	public void M7_MenuAdvertWaitWithoutConnection()
	{
		Run("wait 0.1");
		Assert.False(Active("adWait"));
		// Without the loopback proxy, the adWait overlay stays hidden; after 32 s the game is
		// still in scene 0 and no advert has been called.
		Run("wait 32");
		Assert.Equal(0, Application.loadedLevel);
		Assert.DoesNotContain("call_Vast3D", console.ToString());
	}

	[Fact]
	public void M7_MenuAdvertWaitWithConnection()
	{
		using Connection connection = new Connection();
		// With every request answered 200, adWait is shown by 0.5 s, the advert call comes before
		// 1.1 s, and the counter then reads 30.
		Run("wait 0.5");
		Assert.True(Active("adWait"));
		Assert.DoesNotContain("call_Vast3D", console.ToString());
		Run("wait 0.6");
		Assert.Contains("CallAdManager.call_Vast3D", console.ToString());
		Assert.Equal("30", Text("waitCounterText"));
		// The counter drops by one each second: 30 at 1.1 s, 20 at 11.1 s.
		Run("wait 10");
		Assert.Equal("20", Text("waitCounterText"));
		// References are taken now because leaving for scene 1 clears Engine.Objects, after which
		// Named would no longer find these objects.
		Text counter = Script<Text>("waitCounterText");
		GameObject overlay = Host.Named("adWait");
		// At 30.9 s the game is still in scene 0. By 31.1 s the counter has reached 0, the overlay
		// is hidden and scene 1 has loaded.
		Run("wait 19.8");
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal("0", counter.text);
		Assert.False(overlay.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void L1_LevelStartsThenSwitchesToThePlane()
	{
		// These static flags are set true first, to show that the level's Start clears them.
		myPlayController.isRaceBtn = myPlayController.isGameOver = true;
		Open(2);
		Run("wait 0.017");
		Assert.Equal(("60", "3"), (Text("timerText"), Text("noOfCarsText")));
		Assert.DoesNotContain(true, new[] { "gameOverDg", "levelCompleteDg", "pauseDg", "airPlane", "instruction", "levelCompBtn" }.Select(Active));
		Assert.True(Active("playercar") && Active("Flight"));
		Assert.False(myPlayController.isRaceBtn || myPlayController.isGameOver || myPlayController.isLevelComplete);
		// About one second into the level, the car is swapped for the plane.
		Run("wait 1.05");
		Assert.True(Active("airPlane"));
		Assert.False(Active("playercar") || Active("levelCompBtn"));
		// Scene 1 is the scene that levels leave for; there, levelCompBtn appears by 1.1 s.
		Open(1);
		Run("wait 1.1");
		Assert.True(Active("levelCompBtn"));
		Assert.False(Active("instruction"));
	}

	[Fact]
	public void L2_TimeUpWithCarsLeftIsGameOverThenRestart()
	{
		Open(2);
		// "set" runs before the level's first frame, so Start already counts down from 2: the
		// timer shows "1" after 1.1 s, and the game is over by 2.2 s.
		Run("set levelTime 2", "wait 1.1");
		Assert.Equal("1", Text("timerText"));
		Assert.False(Active("gameOverDg"));
		Run("wait 1.1");
		Assert.True(Active("gameOverDg") && Active("adWaitImage"));
		GameObject before = Host.Named("playController");
		// Five seconds after game over, scene 2 reloads with a new playController object.
		Run("wait 5");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(before, Host.Named("playController"));
	}

	[Fact]
	public void L2_GameOverOnceTheAdvertCountsAsLoadedLeavesForScene1()
	{
		Open(2);
		// Game over at 40 s comes after the advert has counted as loaded, so the level leaves for
		// scene 1 instead of restarting: still scene 2 at 39.9 s, scene 1 by 40.1 s.
		Run("set levelTime 40", "wait 39.9");
		Assert.Equal(2, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void L3_AllCarsDestroyedCompletesTheLevel()
	{
		int levelToLoad = menuController.levelToLoad;
		Open(3);
		// With no cars to destroy, scene 3 completes within 0.1 s: it saves levelComplete 3,
		// raises levelToLoad by one and shows adWaitImage, then leaves for scene 1 within the next
		// second.
		Run("set carToBeDestroy 0", "wait 0.1");
		Assert.True(myPlayController.isLevelComplete);
		Assert.False(myPlayController.isGameOver);
		Assert.Equal(3, PlayerPrefs.GetInt("levelComplete"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(levelToLoad + 1, menuController.levelToLoad);
		Assert.True(Active("adWaitImage"));
		Run("wait 1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void L3_CompleteOnceTheAdvertCountsAsLoadedLeavesAtOnce()
	{
		// A saved levelComplete above this scene is not lowered when the scene is completed.
		PlayerPrefs.SetInt("levelComplete", 9);
		Open(4);
		// 31.1 s lets the advert count as loaded. no_of_cars 0 then completes the level and leaves
		// for scene 1 within one frame.
		Run("wait 31.1");
		int levelToLoad = menuController.levelToLoad;
		Run("set no_of_cars 0", "wait 0.017");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(levelToLoad + 1, menuController.levelToLoad);
		Assert.Equal(9, PlayerPrefs.GetInt("levelComplete"));
	}

	[Fact]
	public void L4_FinishLineCompletesTheLevel()
	{
		Open(2);
		// Touching Base does not complete the level; touching finish does, and scene 1 follows
		// within 0.6 s.
		Run("wait 0.5", "touch playercar Base enter");
		Assert.False(myPlayController.isLevelComplete);
		Run("touch playercar finish enter");
		Assert.True(myPlayController.isLevelComplete);
		Run("wait 0.6");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void L5_PauseStopsTimeAndTheButtonsLeave()
	{
		Open(2);
		// Escape pauses at timeScale 0 with the timer at "59". Three paused seconds of frames
		// leave it there, because deltaTime is 0.
		Run("wait 1.1", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("pauseDg"));
		Assert.False(Active("controllerDg"));
		Run("wait 3");
		Assert.Equal("59", Text("timerText"));
		Run("key Escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("pauseDg"));
		Assert.True(Active("controllerDg"));
		// One resumed second takes the timer to "58" before the pause button stops time again.
		Run("wait 1", "click pauseButton");
		Assert.Equal(("58", 0f), (Text("timerText"), Time.timeScale));
		Assert.True(Active("pauseDg"));
		Run("click resumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("pauseDg"));
		// nextButtonMethod goes from scene 2 to scene 3, restartButton reloads scene 3 with a new
		// playController, and homeButton returns to scene 0.
		Run("click nextButtonMethod", "wait 0.017");
		Assert.Equal(3, Application.loadedLevel);
		GameObject before = Host.Named("playController");
		Run("click restartButton", "wait 0.017");
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotSame(before, Host.Named("playController"));
		Run("click homeButton", "wait 0.017");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void L6_TouchDrivingButtonsSetTheSharedFlags()
	{
		Open(2);
		Run("wait 0.017");
		// Each Down click sets its static flag and the matching Up click clears it. The flags are
		// read by reflection with no instance.
		foreach ((string down, string up, string flag) in new[] { ("raceBtnDown", "raceBtnUp", "isRaceBtn"), ("brakeBtnDown", "brakeBtnUp", "isBrakeBtn"), ("reverseBtnDown", "reverseBtnUp", "isReverseBtn"), ("leftSteerBtnDown", "leftSteerBtnUp", "isLeftBtn"), ("rightSteerDown", "rightSteerBtnUp", "isRightBtn") })
		{
			Run("click " + down);
			Assert.True((bool)typeof(myPlayController).GetField(flag).GetValue(null));
			Run("click " + up);
			Assert.False((bool)typeof(myPlayController).GetField(flag).GetValue(null));
		}
	}

	[Fact]
	public void L7_ChangeModeSwapsCarAndPlane()
	{
		Open(2);
		Run("wait 0.017");
		Transform car = Host.Named("playercar").transform, plane = Host.Named("airPlane").transform;
		// Placed after Start has run, so the swap reads this position and heading.
		car.position = new Vector3(1f, 2f, 3f);
		car.eulerAngles = new Vector3(0f, 90f, 0f);
		// The plane appears at (1, 2.627, 3.53), 0.627 above the car and 0.53 further on z, with
		// heading 90. The offset stays on z and is not turned by the car's heading.
		Run("click changeMode");
		Assert.Equal(1f, plane.position.x);
		Assert.Equal(2.627f, plane.position.y, 4);
		Assert.Equal(3.53f, plane.position.z, 4);
		Assert.Equal(90f, plane.eulerAngles.y);
		Assert.True(Active("airPlane"));
		Assert.False(Active("playercar") || Active("fire"));
		// The car comes back at the plane's position with y lowered by 0.627 and z by 0.55, giving
		// y 2 and z 2.98.
		Run("click changeMode");
		Assert.Equal(2f, car.position.y, 4);
		Assert.Equal(2.98f, car.position.z, 4);
		Assert.True(Active("playercar") && Active("fire"));
		Assert.False(Active("airPlane"));
	}

	[Fact]
	public void L8_LevelAdvertWaitWithoutConnection()
	{
		Open(2);
		Run("wait 0.1");
		// Without the proxy, the level's advert overlay does not show.
		Assert.False(Active("adWaitImage"));
	}

	[Fact]
	public void L8_LevelAdvertWaitWithConnection()
	{
		using Connection connection = new Connection();
		Open(2);
		// The overlay shows by 2.9 s into the scene and the advert call follows by 3.1 s. The
		// counter reads "0" by 31.1 s, but the overlay stays until about 33.2 s.
		Run("wait 2.9");
		Assert.True(Active("adWaitImage"));
		Assert.DoesNotContain("call_Vast3D", console.ToString());
		Run("wait 0.2");
		Assert.Contains("CallAdManager.call_Vast3D", console.ToString());
		Run("wait 28");
		Assert.Equal("0", Text("waitCounterText"));
		Assert.True(Active("adWaitImage"));
		Run("wait 2.1");
		Assert.False(Active("adWaitImage"));
	}

	[Fact]
	public void L9_CarGunFiresAtTheMuzzleWithinTheFireRate()
	{
		Open(2);
		Run("wait 0.1");
		// Set after Start, so the bullet takes this heading.
		Host.Named("playercar").transform.eulerAngles = new Vector3(0f, 90f, 0f);
		// Two presses one frame apart give a single bullet, because of the fire rate. The bullet
		// appears at the muzzle (0, 0.5, 1), facing y 90.
		Run("key LeftControl", "key LeftControl");
		GameObject bullet = Assert.Single(Engine.Objects, o => o.name == "bullet(Clone)");
		Assert.Equal(new Vector3(0f, 0.5f, 1f), bullet.transform.position);
		Assert.Equal(90f, bullet.transform.eulerAngles.y, 3);
		Assert.Contains("playercar plays fireSound", console.ToString());
		// After 0.5 s, both the key and the fire button shoot again, for three bullets in all.
		Run("wait 0.5", "key LeftControl", "click fire");
		Assert.Equal(3, Engine.Objects.Count(o => o.name == "bullet(Clone)"));
	}

	[Fact]
	public void P1_PlaneSpeedForceAndLift()
	{
		Open(2);
		// By 1.5 s the plane has replaced the car.
		Run("wait 1.5");
		planeControl plane = Script<planeControl>("airPlane");
		Rigidbody body = Script<Rigidbody>("airPlane");
		float speed = plane.speed;
		Run("wait 1");
		Assert.Equal(speed, plane.speed);
		// Two seconds of race_pressed raise the speed by about 10.5. force.z follows the speed,
		// and force.y is 2.
		Run("click race_pressed", "wait 2", "click race_released");
		Assert.Equal(speed + 10.5f, plane.speed, 0.6f);
		Assert.Equal(plane.speed, body.force.z, 0.5f);
		Assert.Equal(2f, body.force.y);
		// Half a second of LeftAlt takes back about 5 of that speed. A second of Space raises it
		// again, and the plane then moves forward on z.
		Run("hold LeftAlt", "wait 0.5", "release LeftAlt");
		Assert.Equal(speed + 5.5f, plane.speed, 1.1f);
		Run("hold Space", "wait 1", "release Space");
		Assert.True(plane.speed > speed + 10f);
		Assert.True(body.velocity.z > 0f);
		// M fires exactly one missile.
		Run("key M");
		Assert.Single(Engine.Objects, o => o.name == "missile(Clone)");
	}

	[Fact]
	public void P1_SpeedLimitsAndTakeOffThreshold()
	{
		Open(2);
		Run("wait 1.5");
		planeControl plane = Script<planeControl>("airPlane");
		Rigidbody body = Script<Rigidbody>("airPlane");
		// With speedincrease 0, the speed stays where it is set, so each row checks one frame: 100
		// is cut to 60 with lift 12, -5 is raised to 0 with lift 2, exactly 30 gives no lift, 31
		// gives 12 and 29 gives 2.
		plane.speedincrease = 0f;
		foreach ((float set, float kept, float lift) in new[] { (100f, 60f, 12f), (-5f, 0f, 2f), (30f, 30f, 0f), (31f, 31f, 12f), (29f, 29f, 2f) })
		{
			plane.speed = set;
			Run("wait 0.017");
			Assert.Equal((kept, lift), (plane.speed, body.force.y));
		}
	}

	[Fact]
	public void P2_PlaneAttitudeOnTheGroundAndInTheAir()
	{
		Open(2);
		// On the ground, up_pressed gives x torque 7.5. After leaving finish, the plane instead
		// gets 20 times the frame time.
		Run("wait 2", "click up_pressed", "wait 0.017");
		Rigidbody body = Script<Rigidbody>("airPlane");
		Assert.Equal(7.5f, body.torque.x);
		Run("touch airPlane finish exit", "wait 0.017");
		Assert.Equal(20f * Host.FrameTime, body.torque.x, 4);
		Run("click up_released", "click down_pressed", "wait 0.017");
		Assert.Equal(-20f * Host.FrameTime, body.torque.x, 4);
		Run("click down_released", "click left_pressed", "wait 0.017");
		// left gives positive z torque; right gives none, to six digits.
		Assert.True(body.torque.z > 0f);
		Run("click left_released", "click right_pressed", "wait 0.017");
		Assert.Equal(0f, body.torque.z, 6);
		// Tilt (0.5, 0.2) while staying on Base gives x torque 2 and turns the heading to 0.5
		// degrees.
		Run("click right_released", "tilt 0.5 0.2", "touch airPlane Base stay", "wait 0.017");
		Assert.Equal(2f, body.torque.x, 4);
		Assert.Equal(0.5f, body.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void S1_SteeringWheelTurnsClampsAndReturns()
	{
		Open(2);
		// A press at (142.5, 231.1) dragged to (242.5, 131.1) turns the wheel to 0.45. The stub's
		// matrix keeps the sine of its turn in m[4], so 1 means the wheel was drawn turned 90
		// degrees, and 0 afterwards means GUI.matrix holds no turn.
		Run("wait 0.017", "mouse down 142.5 231.1", "mouse move 242.5 131.1", "wait 0.034");
		Assert.Equal(0.45f, SteeringWheel.returningvalue, 3);
		Assert.Equal(1f, GUI.drawnWith.m[4], 3);
		Assert.Equal(0f, GUI.matrix.m[4]);
		// The held value stays 0.45 while the pointer moves to (150, 140).
		Run("mouse move 150 140", "wait 1");
		Assert.Equal(0.45f, SteeringWheel.returningvalue, 3);
		// After release, the value drifts back: between 0.15 and 0.3 after 0.25 s, and 0 a second
		// later.
		Run("mouse up 150 140", "wait 0.25");
		Assert.InRange(SteeringWheel.returningvalue, 0.15f, 0.3f);
		Run("wait 1");
		Assert.Equal(0f, SteeringWheel.returningvalue);
		// With maximumAngle 45, the same drag gives the clamped value 1.
		Run("set maximumAngle 45", "mouse down 142.5 231.1", "mouse move 242.5 131.1", "wait 0.034");
		Assert.Equal(1f, SteeringWheel.returningvalue);
		// A press at (600, 600) does not take hold of the wheel, so the drag leaves it at 0.
		Run("mouse up 0 0", "wait 2", "mouse down 600 600", "mouse move 242.5 131.1", "wait 0.034");
		Assert.Equal(0f, SteeringWheel.returningvalue);
	}

	[Fact]
	public void B1_LeavingBaseForTwoSecondsEndsTheGame()
	{
		Open(2);
		// Coming back to Base within 1.5 s cancels the game over, and leaving finish starts
		// nothing. Leaving Base ends the game after 2 s: not at 1.9 s, but by 2.1 s.
		Run("wait 0.017", "touch leash Base exit", "wait 1.5", "touch leash Base stay", "wait 3");
		Assert.False(Active("GameOverReason"));
		Open(2);
		Run("wait 0.017", "touch leash finish exit", "wait 3");
		Assert.False(Active("GameOverReason"));
		Run("touch leash Base exit", "wait 1.9");
		Assert.False(Active("GameOverReason"));
		Run("wait 0.2");
		Assert.True(Active("GameOverReason"));
	}

	[Theory]
	[InlineData(2, 180f)]
	[InlineData(1, 270f)]
	[InlineData(4, 90f)]
	[InlineData(11, 0f)]
	public void C1_CutSceneMovesOpensTheDoorAndTurnsByScene(int level, float facing)
	{
		// The cut-scene object is at x 2 after 1 s. The door is at 120 by 3.98 s, the Animator's
		// "set" comes just after, and the final heading depends on the scene: 180, 270, 90 or 0
		// for scenes 2, 1, 4 and 11.
		Open(level);
		Run("wait 1");
		Assert.Equal(2f, Host.Named("cutScene").transform.position.x, 3);
		Run("wait 2.98");
		Assert.Equal(120f, Host.Named("door").transform.eulerAngles.y);
		Assert.Empty(Script<Animator>("cutScene").values);
		Run("wait 0.05");
		Assert.True(Script<Animator>("cutScene").values["set"]);
		Assert.Equal(facing, Host.Named("cutScene").transform.eulerAngles.y);
	}
}
