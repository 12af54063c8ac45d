using UnityEngine;

/// <summary>
/// Base of the animators that are driven by calls: subclasses such as ObjectAnimatorFade give the
/// playing itself; here the calls do nothing.
/// </summary>
public class ObjectAnimatorClass : TouchObject {
	public bool frontAndBack;
	public bool isLoop;
	public string onFinishMessage;
	public string onLoopMessage;
	
	public virtual void Play(){
	}
	public virtual void Stop(){
	}
	public virtual void Pause(){
	}
	public virtual void UnPause(){
	}
	
	public virtual float getLength(){
		return 0;
	}
	public virtual float getSpeed(){
		return 1.0f;
	}
	public virtual void setSpeed( float speed ){
	}
}
