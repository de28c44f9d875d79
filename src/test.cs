/*
 * Shows GameOverReason after two one-second ticks outside the trigger named "Base"; staying inside
 * cancels the count.
 */
using UnityEngine;

public class test : MonoBehaviour
{
	public GameObject GameOverReason;

	/// <summary>
	/// Never reset, so time spent outside adds up over separate exits.
	/// </summary>
	private int timer = 2;

	private void Start()
	{
		this.GameOverReason.SetActive(false);
	}

	private void Update()
	{
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Base")
		{
			base.InvokeRepeating("counter", 1f, 1f);
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name == "Base")
		{
			base.CancelInvoke("counter");
		}
	}

	private void counter()
	{
		this.timer--;
		if (this.timer <= 0)
		{
			print("Game Over Hereeeee");
			this.GameOverReason.SetActive(true);
			base.CancelInvoke("counter");
		}
	}
}
