/*
 * Shows a sequence of slide prefabs loaded from Resources by the names in slideNames; Start
 * replaces the first child with slide 0. An activation comes from a tap, from startMessage or from
 * the checks in Update_This. It waits at least slideDelay and until the current slide's animation,
 * if any, has stopped. Then it either plays slide 0's animation the first time or moves to the
 * next slide, wrapping to 0 after the last.
 */
using UnityEngine;

public class ObjectSlideShow : TouchObject {

	public string startMessage;
	public string[] slideNames;
	public float slideDelay = 0.2f;
	public bool playOnAwake;
	public bool autoPlay;
	public bool loop;
	
	private GameObject slide;
	private int slideNum;
	private float lastTime;
	private bool playStarted;
	private bool firstPlay = true;
	
	void Start ()
	{
		if (transform.childCount > 0)
		{
			slide = transform.GetChild(0).gameObject;
		}
		if (slide != null)
		{
			deleteSlide (slide);
		}

		slide = getSlide(0);
	}

	private void playSlide ()
	{
		firstPlay = false;
		if (slide.animation != null)
		{
			slide.animation.Play ();
		}
		else
		{
			AnimatedSprite animatedSprite = slide.GetComponent<AnimatedSprite>();
			if (animatedSprite != null)
			{
				animatedSprite.Play ();
			}
		}
	}

	private bool hasAnimation (GameObject obj)
	{
		bool ret = false;
		// No slide, as when the first slide's prefab is missing, has no animation.
		if (obj == null) return ret;
		if (obj.animation != null)
		{
			ret = true;
		}
		else
		{
			AnimatedSprite animatedSprite = obj.GetComponent<AnimatedSprite>();
			if (animatedSprite != null)
			{
				ret = true;
			}
		}
		return ret;
	}

	/// <summary>
	/// Checks the legacy Animation first and falls back to an AnimatedSprite.
	/// </summary>
	private bool isPlaying (GameObject obj)
	{
		bool ret = false;
		if (obj == null) return ret;
		if (obj.animation != null && obj.animation.isPlaying)
		{
			ret = true;
		}
		else
		{
			AnimatedSprite animatedSprite = obj.GetComponent<AnimatedSprite>();
			if (animatedSprite != null && animatedSprite.isPlaying())
			{
				ret = true;
			}
		}
		return ret;
	}
	
	protected override void onTapAction ()
	{
		print ("onTapAction: " + hasAnimation(slide).ToString() + isPlaying(slide).ToString());
		activate();
	}

	private void activate ()
	{
		float dtime = Time.time - lastTime;
		playStarted = true;
		if (dtime >= slideDelay)
		{
			bool action = false;
			if (!hasAnimation(slide))
			{
				action = true;
			}
			// A slide with no animation can move on at once; an animated one only after it stops.
			if (hasAnimation(slide) && !isPlaying(slide))
			{
				action = true;
			}
			
			if (action)
			{
				print ("activate");
				lastTime = Time.time;
				// On the first activation an animated slide 0 is played where it stands rather
				// than skipped.
				if (firstPlay)
				{
					if (hasAnimation(slide))
					{
						playSlide();
					}
					else
					{
						updateSlide();
					}
				}
				else
				{
					updateSlide();
				}
			}
		}
	}

	protected override void Update_This ()
	{
		bool actionOn = false;
		
		if (playOnAwake && firstPlay)
		{
			actionOn = true;
		}
		
		if (playStarted && loop)
		{
			actionOn = true;
		}
		
		if (playStarted && slideNum > 0)
		{
			actionOn = true;
		}
		
		// Slides advance by themselves before the first play with playOnAwake, always once started
		// with loop, and past slide 0 once started; the last slide halts this unless autoPlay is
		// set. Example: three slides, no loop or autoPlay. A tap plays slide 0 and a second tap
		// moves to slide 1, which advances by itself to slide 2 and stops there; another tap wraps
		// to slide 0.
		if ((slideNum >= slideNames.Length-1) && !autoPlay)
		{
			actionOn = false;
		}
		
		if (actionOn)
		{
			activate ();
		}		
	}
	
	private void updateSlide()
	{
		slideNum ++;
		if (slideNum >= slideNames.Length)
		{
			slideNum = 0;
		}
			
		GameObject slideNew = getSlide(slideNum);
		// A slide whose prefab is missing is skipped and the current one stays.
		if (slideNew == null) return;
		if (slide != null)
		{
			deleteSlide (slide);
		}
		slide = slideNew;
		
		// New slides are moved up to this object's parent as its siblings, while the first slide
		// stays a child.
		slide.transform.parent = transform.parent;
		playSlide();
	}
	
	protected override void CatchMessage (string message)
	{
		if (message.Length > 0)
		{
			if (message == startMessage)
			{
				onTapAction ();
			}
		}
	}
	
	private GameObject getSlide (int n)
	{
		GameObject ret = null;
		string name = slideNames[n];
		GameObject obj = Resources.Load(name) as GameObject;
		if (obj != null)
		{
			ret = Instantiate(obj, transform.position, transform.rotation) as GameObject;
			ret.transform.parent = transform;
		}
		return ret;
	}
	
	/// <summary>
	/// Empties the slide's MeshFilter mesh, if any, before destroying it.
	/// </summary>
	private void deleteSlide (GameObject obj)
	{
		MeshFilter mf = obj.GetComponent<MeshFilter>();
		if (mf != null && mf.mesh != null)
		{
			mf.mesh.Clear();
		}
		Destroy(obj);		
	}
}
