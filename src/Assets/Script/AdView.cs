/*
 * Sets the ad SDK's publisher id at start and forwards log text to its native view.
 */
using UnityEngine;

using Gree.AdSdk;

public class AdView : MonoBehaviour {

void Start ()
{
	_log( "AdView.Start" );
	Gree.AdSdk.AdViewNative.Instance.SetPublisherId("YOUR_PUBLISHER_ID");
}
	
public void _log(string s)
{
	AdViewNative.Instance.Log( s );
}

}
