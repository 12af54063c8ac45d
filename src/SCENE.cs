using UnityEngine;

/// <summary>
/// The script on each scene's root: the scene ROOT deletes before loading the next one. It lives
/// under ROOT, since ROOT's messages reach only what lies below it.
/// </summary>
public class SCENE : ObjBase {
	public static SCENE currentScene = null;

	/// <summary>
	/// The scene change faded the screen dark; the new scene fades it back in as soon as it is
	/// loaded, so a message sent right after the load may darken it again.
	/// </summary>
	void Awake() {
		currentScene = this;
		initROOT();
		transform.parent = ROOT.transform;
		DARKNESS.DarknessOff(null);
	}
}
