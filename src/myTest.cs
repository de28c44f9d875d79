/*
 * Moves this object toward target at speed units per second every frame. After 3.95 seconds it
 * turns the object named "door" to 120 degrees yaw. At 4 seconds it sets the Animator bool "set"
 * and turns itself to a yaw chosen by the loaded scene's index.
 */
using UnityEngine;

public class myTest : MonoBehaviour
{
	public int speed;

	public Transform target;

	private void Start()
	{
		base.Invoke("door", 3.95f);
		base.Invoke("secondAnim", 4f);
	}

	private void Update()
	{
		// MoveTowards stops at the target: at speed 5 and a 0.02 s frame, each step is at most 0.1
		// units.
		base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.position, this.speed * Time.deltaTime);
	}

	private void secondAnim()
	{
		base.GetComponent<Animator>().SetBool("set", true);
		if (Application.loadedLevel == 1)
		{
			base.transform.localEulerAngles = new Vector3(base.transform.eulerAngles.x, 270f, base.transform.eulerAngles.z);
		}
		// Scenes not listed in any of these checks keep their current yaw.
		if (Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7)
		{
			base.transform.localEulerAngles = new Vector3(base.transform.eulerAngles.x, 180f, base.transform.eulerAngles.z);
		}
		if (Application.loadedLevel == 4 || Application.loadedLevel == 8 || Application.loadedLevel == 9 || Application.loadedLevel == 10)
		{
			base.transform.localEulerAngles = new Vector3(base.transform.eulerAngles.x, 90f, base.transform.eulerAngles.z);
		}
	}

	private void door()
	{
		GameObject.Find("door").transform.localEulerAngles = new Vector3(GameObject.Find("door").transform.eulerAngles.x, 120f, GameObject.Find("door").transform.eulerAngles.z);
	}
}
