// Headless stand-in for Unity's HingeJoint: a Joint (no swinging is simulated).
namespace UnityEngine
{
	public class HingeJoint : Joint
	{
	}
}
