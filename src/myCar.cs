/*
 * Player car script. It applies the saved volume and fires a bullet from the object named "muzzle"
 * when Left Control is pressed at least fireRate seconds after the last key shot. It sets
 * myPlayController.isLevelComplete on entering a trigger named "finish".
 */
using System;
using UnityEngine;

public class myCar : MonoBehaviour
{
	public GameObject bullet;

	public AudioClip fireSound;

	private AudioSource audio;

	private bool isAd;

	private float nextFire;

	public float fireRate = 0.5f;

	private void Start()
	{
		if (PlayerPrefs.GetInt("volume") == 1)
		{
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
		this.audio = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.LeftControl) && Time.time > this.nextFire)
		{
			// With fireRate 0.5, a shot at 3.0 s blocks presses until after 3.5 s.
			this.nextFire = Time.time + this.fireRate;
			this.fire();
		}
	}

	/// <summary>
	/// Has no cooldown of its own; only the key path in Update checks nextFire.
	/// </summary>
	public void fire()
	{
		if (base.gameObject != null)
		{
			UnityEngine.Object.Instantiate(this.bullet, GameObject.Find("muzzle").transform.position, base.transform.rotation);
		}
		this.audio.PlayOneShot(this.fireSound, 1f);
	}

	private void OnTriggerStay(Collider other)
	{
	}

	private void OnCollisionEnter(Collision other)
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "finish")
		{
			myPlayController.isLevelComplete = true;
		}
	}

	private void levelFail()
	{
		if (this.isAd)
		{
			myPlayController.isGameOver = true;
			this.isAd = false;
		}
	}
}
