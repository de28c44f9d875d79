// The example: plays the Unity host's part for the game's scripts. It builds each scene's objects as
// the scene would (blank placeholders for art and sound), runs frames on the engine stand-in and
// passes typed commands, one a line, to the scripts. See the README for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// One frame in seconds. "wait" divides its seconds by this, so "wait 1" runs 60 frames and
	/// "wait 0.017" runs one.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	public static void Main()
	{
		Start();
		string line;
		// Stops at the end of input, or once a script calls Application.Quit, which sets
		// Engine.Quit.
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>Registers the scene hook and opens scene 0 with nothing saved.</summary>
	public static void Start()
	{
		// Set before Engine.Reset, because Reset loads scene 0 and Engine.Load calls this hook on
		// every load, including the loads that scripts request with Application.LoadLevel.
		Engine.SceneBuilder = level =>
		{
			if (level == 0)
			{
				Menu();
			}
			else
			{
				Level(level);
			}
		};
		Engine.Reset();
	}

	private static void Menu()
	{
		menuController menu = Script<menuController>("menu");
		// The three mode buttons are the objects that Script made from the menu's GameObject
		// fields. Each gets an Image so that the chosen mode can be coloured.
		foreach (GameObject button in new[] { menu.steeringBtn, menu.buttonsBtn, menu.tiltBtn })
		{
			button.AddComponent<Image>();
		}
	}

	/// <summary>Scenes 1 to 11: scene 1 is the one the game leaves for, 2 to 11 are levels 1 to 10.</summary>
	private static void Level(int level)
	{
		// Script has already made an object for each GameObject, Transform and Text field of the
		// controller, so playercar, airPlane and pauseDg exist before the lines below add
		// components to them.
		myPlayController play = Script<myPlayController>("playController");
		play.levelTime = 60;
		play.carToBeDestroy = 3;
		// Left inactive so the level starts unpaused; the pause test expects pauseDg to stay
		// hidden until Escape or the pause button.
		play.pauseDg.SetActive(false);
		Add("Flight");
		Add("instruction");
		Add("fire");
		// The bullet test expects each bullet at this position, (0, 0.5, 1).
		Add("muzzle").transform.position = new Vector3(0f, 0.5f, 1f);
		myCar car = play.playercar.AddComponent<myCar>();
		// The stub's PlayOneShot prints through this source, which the tests see as "playercar
		// plays fireSound".
		play.playercar.AddComponent<AudioSource>();
		car.bullet = new GameObject("bullet");
		car.fireSound = new AudioClip { name = "fireSound" };
		planeControl plane = play.airPlane.AddComponent<planeControl>();
		plane.Obj = play.airPlane.AddComponent<Rigidbody>();
		plane.missile = new GameObject("missile").AddComponent<Rigidbody>();
		plane.missilePosition = Add("missilePosition").transform;
		// The plane tests depend on these values: speed is kept between Minspeed 0 and Maxspeed
		// 60, and force.y is lift 12 above takeoffspeed 30, minlift 2 below it, and 0 at exactly
		// 30.
		plane.speedincrease = 0.5f;
		plane.speeddecrease = 1f;
		plane.Maxspeed = 60;
		plane.Minspeed = 0;
		plane.takeoffspeed = 30;
		plane.lift = 12;
		plane.minlift = 2;
		plane.zrotForce = 100;
		plane.rotupForce = 10;
		Add("steeringWheel").AddComponent<SteeringWheel>().wheelTexture = new Texture2D { name = "wheel" };
		Script<test>("leash");
		myTest cutScene = Script<myTest>("cutScene");
		// With speed 2, the cut-scene test finds this object at x 2 after one second, on its way
		// to the target at x 10.
		cutScene.speed = 2;
		cutScene.target.position = new Vector3(10f, 0f, 0f);
		// The Animator records SetBool calls, which the cut-scene test reads as values["set"].
		cutScene.gameObject.AddComponent<Animator>();
		Add("door");
		// finish and Base carry a Collider so that the "touch" command passes a real collider to
		// the trigger methods.
		Add("finish").AddComponent<Collider>();
		Add("Base").AddComponent<Collider>();
	}

	/// <summary>
	/// new GameObject does not enter the scene by itself. Only objects in Engine.Objects get frames
	/// and are found by Find, Named and Show.
	/// </summary>
	private static GameObject Add(string name)
	{
		GameObject added = new GameObject(name);
		Engine.Objects.Add(added);
		return added;
	}

	/// <summary>An object holding a script, and an object for each scene object that its public fields name.</summary>
	private static T Script<T>(string name) where T : MonoBehaviour
	{
		T script = Add(name).AddComponent<T>();
		// Each field object is named after its field. If two scripts have a field of the same
		// name, they get two objects, and Named returns the one added first. Fields of other types
		// keep their default value.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(script, Add(field.Name));
			}
			else if (field.FieldType == typeof(Transform))
			{
				field.SetValue(script, Add(field.Name).transform);
			}
			else if (field.FieldType == typeof(Text) || field.FieldType == typeof(CallAdManager))
			{
				// AddComponent(Type) is used because the component type is only known at run time.
				field.SetValue(script, Add(field.Name).AddComponent(field.FieldType));
			}
		}
		return script;
	}

	/// <summary>The scene's object of that name, active or not.</summary>
	public static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

	public static void Run(string line)
	{
		// Repeated spaces count as one. A blank line gives no words, so FirstOrDefault returns
		// null and the line is ignored.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Parses the second word as a KeyCode by name, e.g. "Escape" or "M". An unknown name or a
		// missing word throws, and the catch below prints the error.
		KeyCode Key() => Enum.Parse<KeyCode>(word[1]);
		try
		{
			switch (word.FirstOrDefault())
			{
				case null:
					break;
				case "wait":
					// Rounds to whole frames: 1.05 / (1/60) gives 63 frames, and 0.017 gives 1.
					// Frames still run under timeScale 0, but Engine.Frame scales deltaTime, so
					// game time stands still.
					for (int frames = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / FrameTime); frames > 0 && !Engine.Quit; frames--)
					{
						Engine.Frame(FrameTime);
					}
					break;
				// The key is down and held for exactly one frame. Engine.Frame clears the down set
				// at the end of that frame, and the key then leaves held without entering up.
				case "key":
					Run("hold " + Key());
					Engine.Frame(FrameTime);
					Input.held.Remove(Key());
					break;
				case "hold":
					// down lasts only until the end of the next frame; held stays until "release".
					Input.down.Add(Key());
					Input.held.Add(Key());
					break;
				case "release":
					Input.held.Remove(Key());
					Input.up.Add(Key());
					break;
				case "click":
					// Takes the first script, in scene order, that has a public method of that
					// name. A third word is passed as the method's single string argument, as in
					// "click modeButton tilt".
					MonoBehaviour clicked = Engine.Scripts().FirstOrDefault(s => s.GetType().GetMethod(word[1]) != null);
					if (clicked == null)
					{
						Console.WriteLine("no script has " + word[1]);
						break;
					}
					clicked.GetType().GetMethod(word[1]).Invoke(clicked, word.Length > 2 ? new object[] { word[2] } : null);
					break;
				case "mouse":
					// Sets the pointer in screen pixels. "move" runs no frame, while "down" and
					// "up" set their flag for exactly one frame, after which Engine.Frame clears
					// it.
					Input.mousePosition = new Vector3(float.Parse(word[2], CultureInfo.InvariantCulture), float.Parse(word[3], CultureInfo.InvariantCulture), 0f);
					if (word[1] != "move")
					{
						Input.mouseDown = word[1] == "down";
						Input.mouseUp = word[1] == "up";
						Engine.Frame(FrameTime);
					}
					break;
				case "tilt":
					// The tilt (x, y, 0) stays for all later frames; no frame runs.
					Input.acceleration = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), 0f);
					break;
				case "touch":
					// Calls OnTriggerEnter, OnTriggerStay or OnTriggerExit (the third word with
					// its first letter capitalised) on each script of the toucher, private methods
					// included. The touched object's first Collider is passed, which is null if it
					// has none.
					GameObject toucher = Named(word[1]), touched = Named(word[2]);
					if (toucher == null || touched == null || !toucher.activeSelf)
					{
						Console.WriteLine($"no active {word[1]} or no {word[2]} in the scene");
						break;
					}
					// The component list is copied, so a handler may change the object's
					// components while the loop runs.
					foreach (MonoBehaviour script in toucher.components.OfType<MonoBehaviour>().ToList())
					{
						Engine.Call(script, "OnTrigger" + char.ToUpper(word[3][0]) + word[3].Substring(1), touched.GetComponent<Collider>());
					}
					break;
				case "set":
					FieldInfo field = null;
					// The assignment inside the lambda keeps the field of the script that matched.
					// In "set levelTime 2", "2" is converted to the field's type with the
					// invariant culture.
					MonoBehaviour owner = Engine.Scripts().FirstOrDefault(s => (field = s.GetType().GetField(word[1])) != null);
					if (owner == null)
					{
						Console.WriteLine("no script has " + word[1]);
						break;
					}
					field.SetValue(owner, Convert.ChangeType(word[2], field.FieldType, CultureInfo.InvariantCulture));
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception failure) when (!(failure is TargetInvocationException))
		{
			// Bad numbers, missing words and parse failures are printed here. Exceptions thrown
			// inside an invoked method arrive as TargetInvocationException, are not caught, and
			// leave Run.
			Console.WriteLine($"cannot run \"{line}\": {failure.Message}");
		}
	}

	private static void Show()
	{
		// Scripts are gathered while the objects are listed, and are printed after the last object
		// line.
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach (GameObject shown in Engine.Objects)
		{
			List<string> parts = new List<string> { shown.name, shown.activeSelf ? "active" : "inactive" };
			// A zero position or rotation is left out to keep lines short.
			if (shown.transform.position.magnitude > 0f)
			{
				parts.Add("position " + shown.transform.position);
			}
			if (shown.transform.eulerAngles.magnitude > 0f)
			{
				parts.Add("rotation " + shown.transform.eulerAngles);
			}
			foreach (Component component in shown.components)
			{
				switch (component)
				{
					case Text text:
						parts.Add($"text \"{text.text}\"");
						break;
					case Image image:
						parts.Add("color " + image.color);
						break;
					case Rigidbody body:
						parts.Add($"velocity {body.velocity} force {body.force} torque {body.torque}");
						break;
					case Animator animator:
						parts.Add("animator " + string.Join(" ", animator.values.Select(v => v.Key + "=" + v.Value)));
						break;
					case MonoBehaviour script:
						scripts.Add(script);
						break;
				}
			}
			Console.WriteLine(string.Join(", ", parts));
		}
		foreach (MonoBehaviour script in scripts)
		{
			// Lists only public fields declared on the script's own type, statics included, and
			// only primitives and strings, so object references are not printed.
			IEnumerable<FieldInfo> fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
				.Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string));
			Console.WriteLine($"{script.GetType().Name} on {script.gameObject.name}: " + string.Join(", ", fields.Select(f => f.Name + "=" + f.GetValue(script))));
		}
		// Ends with the engine-wide values: level, game time, time scale, volume and the saved
		// preferences.
		Console.WriteLine($"loadedLevel={Application.loadedLevel}, time={Time.time:0.###}, timeScale={Time.timeScale}, volume={AudioListener.volume}, PlayerPrefs: "
			+ string.Join(", ", PlayerPrefs.values.Select(v => v.Key + "=" + v.Value)));
	}
}
