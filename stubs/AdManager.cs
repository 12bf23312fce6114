// Stand-in for the ad service's component on the menu's adManager object: no ads are served here.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public void ShowInterstitial()
	{
		Engine.Print("ad: interstitial");
	}
}
