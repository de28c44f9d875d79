// Stand-ins for the advert SDKs' managers: no advert is shown; each call is printed.
using UnityEngine;

public class AdsManager
{
	private static readonly AdsManager shared = new AdsManager();

	public static AdsManager SharedObject() => shared;

	public void HideBanner() => MonoBehaviour.print("AdsManager.HideBanner");

	public void HideAdmobInterstitial() => MonoBehaviour.print("AdsManager.HideAdmobInterstitial");
}

public class CallAdManager : MonoBehaviour
{
	public void call_Vast3D() => print("CallAdManager.call_Vast3D");
}
