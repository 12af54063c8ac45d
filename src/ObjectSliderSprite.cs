/*
 * Shows a numbered sequence of sprite slides as one child object, building each slide from
 * slideName plus its number and swapping it on a timer or on tap. Start removes any existing first
 * child, keeps that child's shared material for the new slides, and creates the first slide. While
 * playing, Update_This uses isTime to choose slideDelay or slideLastDelay, then updateSlide steps
 * slideNum by dir between 1 and slideCount. While stopped, checkAutoPlay can restart play. A
 * matching start message or a tap can also begin playback.
 */
using System;
using UnityEngine;

public class ObjectSliderSprite : TouchObject{
	public string slideName="none";
	public int slideCount=1;
	public string startMessage;
	public bool switchOnTap;
	public bool autoPlay;
	public float autoPlayDelay;
	public float slideDelay=0.5f;
	public float slideLastDelay=1f;
	public bool loop;
	public bool frontAndBack=true;
	public bool randomStartSlide;
	/// <summary>
	/// slideNum is 1-based, and dir is +1 or -1 to set which way updateSlide steps.
	/// </summary>
	int slideNum=1, dir=1;
	GameObject slide;
	float dTime=0;
	bool isPlay;
	Material mat;

	void Start(){
		if (transform.childCount > 0){
			slide = transform.GetChild(0).gameObject;
		}
		if (slide){
			mat = slide.renderer.sharedMaterial;
			deleteSlide(slide);
		}
		if (randomStartSlide){
			// Integer Random.Range excludes its upper bound, so this yields a value from 1 to
			// slideCount.
			slideNum = Mathf.Min(slideCount, UnityEngine.Random.Range(1,slideCount+1));
		}
		slide = getSlide(slideNum);
	}
	override protected void CatchMessage(string message){
		if (message != null && message.Length > 0){
			if (message == startMessage){
				startPlay();
				playAudio();
				if (onTapMessage != null && onTapMessage.Length > 0){
					SendMessage(onTapMessage);
				}
			}
		}
	}
	void startPlay(){
		dir=1;
		isPlay = true;
		dTime = 0;
		// Resets to slide 1 only when random start is off; the slide on screen is not rebuilt
		// here.
		if (slide != null && !randomStartSlide) slideNum = 1;
	}
	/// <summary>
	/// With switchOnTap, a tap steps one slide and stops timed play. Otherwise a tap toggles play
	/// when looping, or only starts play when not looping.
	/// </summary>
	override protected void onTapAction(){
		if (switchOnTap){
			updateSlide();
			isPlay = false;
		}else{
			if (loop){
				isPlay = !isPlay;
			}else{
				if (!isPlay){
					startPlay();
				}
			}
		}
	}
	override protected void Update_This(){
		if (isPlay){
			dTime += Time.deltaTime;
			if (isTime(dTime)){
				updateSlide();
				dTime = 0;
			}
		}else{
			checkAutoPlay();
		}
	}
	void checkAutoPlay(){
		if (autoPlay){
			dTime += Time.deltaTime;
			if (dTime >= autoPlayDelay){
				isPlay = true;
				slideNum = 1;
				dir=1;
			}
		}
	}
	bool isTime(float dt){
		bool value = false;
		// The last slide is held for slideLastDelay and the others for slideDelay; with the
		// defaults, slide 3 of 3 stays 1 s and the others stay 0.5 s.
		if (slideNum == slideCount && dt >= slideLastDelay){
			value = true;
		}
		if (slideNum != slideCount && dt >= slideDelay){
			value = true;
		}
		return value;
	}
	void updateSlide(){
		// With slideCount 3 the order is 1,2,3,2,1. Reaching 1 on the way back turns dir forward
		// and, without loop, stops play. With frontAndBack off, the first backward step jumps
		// straight to 1.
		slideNum += dir;
		if (!frontAndBack && dir<0){
			slideNum = 1;
			dir = 1;
		}
		if (slideNum >= slideCount && dir > 0){
			dir = -1;
		}
		if (slideNum <= 1 && dir < 0){
			dir = 1;
		}
		if (slideNum <= 1 && !loop){
			isPlay = false;
		}
		// The new slide is built before the old one is destroyed.
		GameObject newSlide = getSlide(slideNum);
		if (slide != null){
			deleteSlide(slide);
		}
		slide = newSlide;
	}
	GameObject getSlide(int n){
		GameObject obj = null;
		string pic = slideName+n.ToString();
		GameObject prefab = new GameObject();
		prefab.AddComponent<MeshRenderer>().sharedMaterial = mat;
		prefab.AddComponent<SpriteTextureMap2D>();
		SpriteTextureMap2D map = prefab.GetComponent<SpriteTextureMap2D>();
		map.setPictureName(pic);
		// The slide is instantiated only if the template's MeshFilter holds a mesh once the
		// picture name is set. Otherwise null is returned; the template is destroyed in both
		// cases.
		if (prefab.GetComponent<MeshFilter>().mesh != null){
			obj = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
			obj.transform.parent = this.transform;
		}
		DestroyImmediate(prefab);
		return obj;
	}
	void deleteSlide(GameObject obj){
		DestroyImmediate(obj);
	}
}
