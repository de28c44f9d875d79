/*
 * Defines Alignment as None plus four corners and top or bottom middle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AirpushSDKManager;
namespace HWRcomponent{
	public enum Alignment
	{
		None,
		LeftTop,
		RightTop,
		LeftBot,
		RightBot,
		MiddleTop,
		MiddleBot,
	}
}
