// Headless stand-in for Unity's MonoBehaviour: the base of scripts, whose Awake/Start/Update/... the engine calls by name.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
	}
}
