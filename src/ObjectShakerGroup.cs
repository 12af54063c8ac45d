/*
 * In Awake, gives every child an ObjectShaker with its own random angle and shake time from the
 * min-max ranges plus the group's shared flags, all started by one message. That message is
 * messageToStart or, if none, onTapMessage, which is named from this object's instance ID when
 * empty. Start sends onTapMessage when startOnAwake is set.
 */
using UnityEngine;

public class ObjectShakerGroup : TouchObject {
	
	public string messageToStart;
	public float dir;
	public bool startOnAwake;
	public bool loop;
	public bool linear;
	public bool half;

	public float angleMin = 40f;
	public float angleMax = 50f;
	public float shakeTimeMin = 1f;
	public float shakeTimeMax = 2f;
	public float shakeNum = 1f;

	/*
	 * start
	 * 
	 */
	
	void Awake () {
		for (int i=0; i<transform.GetChildCount(); i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			obj.AddComponent<ObjectShaker>();
			ObjectShaker os = obj.GetComponent<ObjectShaker>();

			if (messageToStart != null && messageToStart.Length > 0)
			{
				os.messageToStart = messageToStart;
			}
			else
			{
				if (onTapMessage == null || onTapMessage.Length == 0)
				{
					onTapMessage = "OBJECT-SHAKER-" + gameObject.GetInstanceID() + "-CLICK";
				}
				os.messageToStart = onTapMessage;
			}

			os.angleMax = Random.Range (angleMin, angleMax);
			os.shakeTime = Random.Range (shakeTimeMin, shakeTimeMax);
			os.shakeNum = shakeNum;

			if (dir == 0f)
			{
				// dir 0 gives each child its own random direction of -1 or 1.
				os.dir = -1f + 2f*Mathf.Round(Random.Range(0f, 1f));
			}
			else
			{
				os.dir = dir;
			}

			os.startOnAwake = startOnAwake; 
			os.loop = loop;
			os.linear = linear;
			os.half = half;
		}
	}

	void Start ()
	{
		if (startOnAwake)
		{
			SendMessage(onTapMessage);
		}
	}

}
