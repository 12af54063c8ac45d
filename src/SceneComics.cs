using UnityEngine;
using System;

/// <summary>
/// The comics scene's script: when the last slide sends COMICS-FINISH, the action ROOT set runs once.
/// </summary>
public class SceneComics : ObjBase {
	public static Action onFinishAction = null;

	private bool finished = false;

	/// <summary>
	/// The action runs from Update, not inside the broadcast, since it deletes this scene.
	/// </summary>
	void Update() {
		if (finished && onFinishAction != null) {
			Action action = onFinishAction;
			onFinishAction = null;
			action();
		}
	}

	protected override void CatchMessage(string message) {
		if (message == "COMICS-FINISH") {
			finished = true;
		}
	}
}
