/*
 * Fades the renderer material's alpha between alphaFrom and alphaTo. The field da holds the signed
 * fade rate: Play, fadeUp and an idle tap make it positive, fadeDown makes it negative and Stop
 * sets it to zero. Update_This steps alpha every frame. It reverses at alphaTo when frontAndBack
 * is set and at alphaFrom when isLoop is set; otherwise it stops and sends onFinishMessage.
 */
using UnityEngine;

public class ObjectAnimatorFade : ObjectAnimatorClass {
	public float fadeTime = 1.0f;
	public float alphaFrom;
	public float alphaTo = 1.0f;
	public bool playOnAwake;
	
	private float fadeSpeed = 1.0f;
	private float da;
	private bool pause;
	void Awake () {

	}
	void Start () {
		setAlpha(this.alphaFrom);
		if(this.playOnAwake){
				activateOnTap();
		}
	}
	
	protected override void Update_This () {
		if(!pause && da!=0){
			Color color = renderer.material.color;
			// Alpha moves by da/fadeTime per second and is clamped to the range, so fadeSpeed 1
			// and fadeTime 2 take alpha from 0 to 1 in 2 seconds.
			color.a = Mathf.Min(alphaTo,Mathf.Max(alphaFrom,(color.a + da * Time.deltaTime/fadeTime)));	
			renderer.material.color = color;
			// The clamp above makes these exact equality checks reachable.
			if(color.a==alphaTo && da>0){
				if(frontAndBack){
					da = -da;
				}else{
					da = 0;
					if(onFinishMessage!=null && onFinishMessage.Length>0)
						SendMessage(onFinishMessage);
				}
			}
			if(color.a==alphaFrom && da<0){
				if(isLoop){
					if(onLoopMessage!=null && onLoopMessage.Length>0)
						SendMessage(onLoopMessage);
					da = -da;
				}else{
					if(onFinishMessage!=null && onFinishMessage.Length>0)
						SendMessage(onFinishMessage);
					da=0;
				}
			}
		}
	}

	public void fadeDown() {
		da = -fadeSpeed;
	}
	
	public void fadeUp(){
		da = fadeSpeed;
	}

	public void setAlpha(float a){
		Color color = renderer.material.color;
		color.a = a;
		renderer.material.color = color;
	}
	public float getAlpha(){
		Color color = renderer.material.color;
		return color.a;
	}
	
	
	
	public override void Play(){
		da = fadeSpeed;
	}
	public override void Stop(){
		da = 0;
	}
	public override void Pause(){
		pause = true;
	}
	public override void UnPause(){
		pause = false;
	}
	
	public override float getLength(){
		return fadeTime;
	}
	
	public override float getSpeed(){
		return fadeSpeed;
	}
	
	public override void setSpeed( float speed ){
		fadeSpeed = speed;
	}
	protected override void onTapAction(){
		// A tap only starts a fade when none is running.
		if(da==0)
			da = fadeSpeed;
	}
	
	
}
