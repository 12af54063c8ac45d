/*
 * While the banner is on, asks BANNER to relayout on each new orientation, ignoring face-up,
 * face-down and unknown readings.
 */
using UnityEngine;

public class BannerController : MonoBehaviour {
	
	DeviceOrientation orient;
	
	// Update is called once per frame
	void Update () {
		if ( BANNER.isOn() ) {
			var o = Input.deviceOrientation;
			if ( o != orient && o != DeviceOrientation.FaceDown && o != DeviceOrientation.FaceUp && o != DeviceOrientation.Unknown ) {
				BANNER.UpdateOrientation();
				orient = o;
			}
		}
	}
}
