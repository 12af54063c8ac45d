// Headless stand-in for Unity's FixedJoint: a Joint that keeps the connected body in place.
namespace UnityEngine
{
	public class FixedJoint : Joint
	{
	}
}
