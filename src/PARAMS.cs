/*
 * Static tuning values for drag, enemy step time and two radii. They are not readonly, so they can
 * change at runtime.
 */
using UnityEngine;

public class PARAMS{
	public static float VIKING_RIGID_DRAG = 1.5f;
	public static float ENEMY_STEP_TIME = 0.2f;

	public static float FIGHTER_RADIUS = 25;
	public static float ACCELERATION_RADIUS = 100;
}
