/*
 * Draws an on-screen steering wheel with immediate-mode GUI and turns pointer drags on it into a
 * steering value. Update grabs the wheel when a press lands inside its rectangle, adds the change
 * in pointer angle each frame while it is held, and clamps the result to ±maximumAngle. Once
 * released, the wheel eases back to zero. OnGUI draws the texture rotated by the current angle,
 * and GetAngle scales that angle to -1..1 for the static returningvalue.
 */
using System;
using UnityEngine;

namespace EVP
{
	public class SteeringWheel : MonoBehaviour
	{
		public Texture2D wheelTexture;

		public float maximumAngle = 200f;

		public Vector2 deltaPivot = Vector2.zero;

		public float wheelFreeSpeed = 200f;

		private float wheelAngle;

		private bool wheelBeingHeld;

		private Rect wheelPosition;

		private Vector2 wheelCenter;

		private float wheelTempAngle;

		/// <summary>
		/// Update sets this before it changes the angle, so the value lags the wheel by one frame.
		/// </summary>
		public static float returningvalue;

		private void Start()
		{
			this.wheelBeingHeld = false;
			// The wheel is a square at the left edge, 62% down the screen, with side (width +
			// height) / 7 in integer math: at 1920 x 1080 that is 3000 / 7 = 428 pixels.
			this.wheelPosition = new Rect(Screen.width * 0f, Screen.height * 0.62f, (Screen.width + Screen.height) / 7, (Screen.width + Screen.height) / 7);
			// GUI rectangles measure y from the top, but Input.mousePosition measures it from the
			// bottom, so the center is flipped: at height 1080, y = 1080 - 669.6 - 214 = 196.4.
			this.wheelCenter = new Vector2(this.wheelPosition.x + this.wheelPosition.width * 0.5f, Screen.height - this.wheelPosition.y - this.wheelPosition.height * 0.5f);
			this.wheelAngle = 0f;
		}

		public float GetAngle()
		{
			return this.wheelAngle / this.maximumAngle;
		}

		private void OnGUI()
		{
			Matrix4x4 matrix = GUI.matrix;
			GUIUtility.RotateAroundPivot(this.wheelAngle, this.wheelPosition.center + this.deltaPivot);
			GUI.DrawTexture(this.wheelPosition, this.wheelTexture);
			GUI.matrix = matrix;
		}

		private void Update()
		{
			SteeringWheel.returningvalue = this.GetAngle();
			if (this.wheelBeingHeld)
			{
				Vector2 pointer = Input.mousePosition;
				// Vector2.Angle is unsigned (0 to 180 degrees from straight up), so the side of
				// the center decides which way the change turns the wheel.
				float pointerAngle = Vector2.Angle(Vector2.up, pointer - this.wheelCenter);
				// Moves within 20 pixels of the center don't turn the wheel, but wheelTempAngle is
				// still updated below.
				if (Vector2.Distance(pointer, this.wheelCenter) > 20f)
				{
					if (pointer.x > this.wheelCenter.x)
					{
						this.wheelAngle += pointerAngle - this.wheelTempAngle;
					}
					else
					{
						this.wheelAngle -= pointerAngle - this.wheelTempAngle;
					}
				}
				if (this.wheelAngle > this.maximumAngle)
				{
					this.wheelAngle = this.maximumAngle;
				}
				else if (this.wheelAngle < -this.maximumAngle)
				{
					this.wheelAngle = -this.maximumAngle;
				}
				this.wheelTempAngle = pointerAngle;
				if (Input.GetMouseButtonUp(0))
				{
					this.wheelBeingHeld = false;
				}
			}
			else
			{
				if (Input.GetMouseButtonDown(0) && this.wheelPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					Vector2 pointer = Input.mousePosition;
					this.wheelBeingHeld = true;
					this.wheelTempAngle = Vector2.Angle(Vector2.up, pointer - this.wheelCenter);
				}
				if (!Mathf.Approximately(0f, this.wheelAngle))
				{
					float step = this.wheelFreeSpeed * Time.deltaTime;
					// Snaps to zero instead of overshooting: with wheelFreeSpeed 200 and a 0.02 s
					// frame the step is 4 degrees, so 10 becomes 6 and 3 becomes 0.
					if (Mathf.Abs(step) > Mathf.Abs(this.wheelAngle))
					{
						this.wheelAngle = 0f;
					}
					else if (this.wheelAngle > 0f)
					{
						this.wheelAngle -= step;
					}
					else
					{
						this.wheelAngle += step;
					}
				}
			}
		}
	}
}
