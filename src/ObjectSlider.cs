/*
 * Steps through slide prefabs named slideName plus a number from 1 to slideCount, loaded from
 * Resources, replacing the current instance at each step. Playback goes up to the last slide and
 * back down to 1 (or jumps to 1 without frontAndBack). Each slide shows for slideDelay and the
 * last for slideLastDelay, and without loop playback stops on reaching slide 1. When idle,
 * autoPlay restarts playback after autoPlayDelay.
 */
using UnityEngine;

public class ObjectSlider : TouchObject
{
	public string slideName = "none";
	public int slideCount = 1;
	public string startMessage;
	public float slideDelay = 0.5f;
	public float slideLastDelay = 1f;
	public bool switchOnTap;
	public bool autoPlay;
	public bool frontAndBack = true;
	public bool loop;
	public float autoPlayDelay;
	public bool randomStartSlide;

	private GameObject slide;
	private int slideNum = 1;
	private float dTime;
	private bool isPlay;
	private int dir = 1;
	
	void Start ()
	{
		if (transform.childCount > 0)
		{
			slide = transform.GetChild (0).gameObject;
		}

		
		if (slide)
		{
			deleteSlide(slide);
		}
		
		if (randomStartSlide)
		{
			// Random.Range with int bounds leaves out the upper one, so this picks 1 through
			// slideCount.
			slideNum = Mathf.Min(slideCount, Random.Range(1, slideCount+1));
		}
		
		slide = getSlide(slideNum);
	}
	
	protected override void CatchMessage (string message)
	{
		if (message != null && message.Length > 0)
		{
			if (message == startMessage)
			{
				startPlay();
				playAudio();
				if (onTapMessage != null && onTapMessage.Length > 0)
				{
					SendMessage(onTapMessage);
				}
			}
		}
	}
	
	private void startPlay()
	{
		dir = 1;
		isPlay = true;
		dTime = 0;
		if (slide != null && !randomStartSlide)
		{
			slideNum = 1;
		}
	}

	protected override void onTapAction ()
	{
		if (!switchOnTap)
		{
			if (!loop)
			{
				if (!isPlay)
				{
					startPlay();				
				}				
			}
			else
			{
				// With loop a tap pauses or resumes instead of restarting.
				isPlay = !isPlay;
			}			
		}
		else
		{
			// switchOnTap steps one slide per tap and keeps automatic playback off.
			updateSlide();
			isPlay = false;
		}
	}

	protected override void Update_This ()
	{
		if (isPlay)
		{
			dTime += Time.deltaTime;
			if (isTime(dTime))
			{
				updateSlide();
				dTime = 0f;
			}			
		}
		else
		{
			checkAutoPlay();
		}
	}

	private void checkAutoPlay()
	{
		if (autoPlay)
		{
			dTime += Time.deltaTime;
			if (dTime >= autoPlayDelay)
			{
				isPlay = true;
				slideNum = 1;
				dir = 1;
			}
		}
	}
	
	private bool isTime(float dt)
	{
		bool ret = false;
		if (slideNum == slideCount && dt >= slideLastDelay)
		{
			ret = true;
		}
		if (slideNum != slideCount && dt >= slideDelay)
		{
			ret = true;
		}
		return ret;
	}
	
	private void updateSlide()
	{
		// Example with slideCount 3 and frontAndBack: 1, 2, 3 (dir turns to -1), 2, 1 (dir turns
		// to 1, and playback stops unless loop). Without frontAndBack the step after 3 goes
		// straight to 1, giving 1, 2, 3, 1.
		slideNum += dir;
		if (!frontAndBack && dir < 0)
		{
			slideNum = 1;
			dir = 1;
		}
		if (slideNum >= slideCount && dir > 0)
		{
			dir *= -1;
		}
		if (slideNum <= 1 && dir < 0)
		{
			dir = 1;
		}
		if (slideNum <= 1 && !loop)
		{
			isPlay = false;
		}
		
		GameObject slideNew = getSlide(slideNum);
		if (slide != null)
		{
			deleteSlide (slide);
		}
		slide = slideNew;
	}
	
	private GameObject getSlide (int n)
	{
		GameObject ret = null;
		string name = slideName + n.ToString();
		GameObject obj = Resources.Load(name) as GameObject;
		if (obj != null)
		{
			ret = Instantiate(obj, transform.position, transform.rotation) as GameObject;
			ret.transform.parent = transform;
		}
		return ret;
	}
	
	private void deleteSlide (GameObject obj)
	{
		// DestroyImmediate removes the old slide at once rather than at the end of the frame.
		DestroyImmediate(obj);
	}
}
