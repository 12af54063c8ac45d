/*
 * Keeps the camera orthographic with half-height 384 times the height-to-width ratio, so the view
 * is always 768 units wide. For example, a 768x1024 screen gives size 512. It is rechecked every
 * frame to follow resolution changes.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
class Camera2D : MonoBehaviour {
	
	public static int targetWidth = 768;
	public static int targetHeight = 1024;
	
	void Awake() {
		camera.orthographic = true;
		SetUniform();
	}
 
	void Update() {
		SetUniform();
	}
	
	private float getTargetScreenWidth() { // ширина экрана в виртуальных пикселах
		return targetWidth;
	}
	private float getTargetScreenHeight() { // высота экрана в виртуальных пикселах
		return targetHeight;
	}
 
	private void SetUniform() {
		var orthographicSize = getViewSize();
		if (orthographicSize != camera.orthographicSize) {
			camera.orthographicSize = orthographicSize;
		}
	}
 
	public float getViewSize() {
		var aspectRatio = ((float) Screen.height) / ((float) Screen.width);
		return 384f * aspectRatio;
	}
}
