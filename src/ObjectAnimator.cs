/*
 * Plays a GameObject's legacy Animation clip in response to taps. Awake reads the clip speed once
 * as baseSpeed, applies speedRate and picks a random action sound. A tap starts the clip once the
 * delay has passed, and with frontAndBack it alternates the playing direction. Update_This replays
 * the clip playNumber times and then sends onFinishMessage. In loop mode it sends onLoopMessage at
 * each end and restarts after delayAnimation. A matching messageToStart acts like a tap when the
 * clip is idle.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectAnimator : TouchObject {
	
	public AudioClip[] audioAcionList;
	public float speedRate = 1f;
	public int playNumber = 1;
	/// <summary>
	/// This is the clip speed read on the first Awake. setRate always multiplies this value, so
	/// successive rates don't compound.
	/// </summary>
	private float baseSpeed = 1.0f;
	public string onFinishMessage;
	public string onLoopMessage;
	public string messageToStart;
	public bool playOnAwake;
	public float delayAnimation;
	public bool isLoop;
	public float onClickPause;
	public bool frontAndBack;


	/// <summary>
	/// Measures time since the last start or pause and is capped at delayAnimation by Update_This.
	/// Taps and loop restarts wait until it reaches the cap.
	/// </summary>
	private float dTime;
	private bool isPlaying = false;
	private string clipName;
	private int playCount = 0;
	private bool firstPlay=true;
	
	
	void Awake () {
		
		if(animation!=null && animation.clip!=null){
			InitAudioList();
			
			// A Reset keeps the speed read on the first Awake, before speedRate was applied to it.
			if(clipName==null)
				baseSpeed = getSpeed();
			clipName = animation.clip.name;
			setSpeed(baseSpeed*speedRate);
		}
	}
	void InitAudioList(){
		if(audioAcionList!=null && audioAcionList.Length>0){
			if(audioAction!=null && clipName==null){
				// On the first Awake the inspector clip audioAction is added to the list; then, and
				// on each Reset, one clip is picked at random.
				AudioClip[] _tempArr = new AudioClip[audioAcionList.Length+1];
				audioAcionList.CopyTo(_tempArr,0);
				_tempArr[_tempArr.Length-1] = audioAction;
				audioAcionList = _tempArr;
			}
			// The int overload of Random.Range excludes its upper bound, so every index, including
			// the added clip, can be picked.
			audioAction = audioAcionList[Random.Range(0,audioAcionList.Length)];
		}
		if(audioAction!=null){
			if(audio==null)
				gameObject.AddComponent<AudioSource>();
			audio.clip = audioAction;
		}
	}
	void Start () {
		if(animation!=null){
			if(playOnAwake){
				isPlaying = true;
			}else{
				// Without playOnAwake the clip is stopped here, so it runs only after a tap or
				// messageToStart.
				animation.Stop(clipName);
			}
		}
	}
	
	public void Reset(){
		Awake();
		Start();
	}
	
	public void startPlay(){
		animation.Play(clipName);
		isPlaying = true;
		dTime = 0;
		playCount = 0;
	}
	
	public void stopPlay(){
		animation.Stop(clipName);
		isPlaying = false;
	}
	private void pausePlay( float delay ){
		animation.Stop(clipName);
		isPlaying = false;
		// The pause lasts the longer of the two delays. With delayAnimation 1 and delay 3, dTime
		// becomes -2 and needs 3 seconds to reach 1. With delay 0.5, dTime becomes 0 and needs 1
		// second.
		dTime = Mathf.Min(0,delayAnimation-delay);
	}
	
	public float getLength(){
		AnimationState state = animation[animation.clip.name];
		
		return state.length;
	}
	public float getSpeed(){
		AnimationState state = animation[animation.clip.name];
		if(state!=null)
			return state.speed;
		return 1.0f;
	}
	public void setSpeed( float speed ){
		AnimationState state = animation[animation.clip.name];
		if(state!=null)
			state.speed = speed;
	}
	public void setRate( float rate ){
		speedRate = rate;
		setSpeed(baseSpeed*rate);
	}
	
	protected override void onTapAction(){
		// With onClickPause set, a tap on a playing clip pauses it. Any other tap is ignored while
		// the delay hasn't passed or the clip's sound is still playing.
		if(onClickPause>0 && isPlaying){
			pausePlay(onClickPause);
		}
		else if(dTime>=delayAnimation){
			if(audio==null || !audio.isPlaying){
				if(frontAndBack && !firstPlay){
					AnimationState state = animation[clipName];
					// From the second tap on, each tap flips the speed sign. When the sign turns
					// negative the clip starts at its end so it runs backward, for example speed 1
					// becomes -1 at time length.
					state.speed *=-1;
					if(state.speed<0)
						state.time = state.length;
				}
				firstPlay = false;
				startPlay();
			}
		}
	}
	protected override void Update_This () {
		dTime = Mathf.Min(dTime+Time.deltaTime,delayAnimation);
		if(isLoop){
			// When a looping clip ends, dTime restarts from 0 and the loop message goes out. The
			// clip restarts once dTime reaches delayAnimation, which happens in the same frame
			// when the delay is 0.
			if(!animation.isPlaying && isPlaying){
				dTime=0;
				SendMessage(onLoopMessage);
			}
			if(dTime>=delayAnimation && isPlaying){
				startPlay();
			}
		}else{
			if(isPlaying && !animation.isPlaying){
				// Replays go through animation.Play rather than startPlay, so playCount keeps
				// counting. With playNumber 3 the clip runs three times, then onFinishMessage is
				// sent.
				playCount++;
				if(playCount>=playNumber){
					SendMessage(onFinishMessage);
					isPlaying = false;
					playCount = 0;
				}else{
					dTime=0;
					animation.Play(clipName);
				}
			}
		}
	}

	
	protected override void CatchMessage( string message ){
		// Empty messages are ignored, and a start request has no effect while the clip is playing.
		if(message.Length>0 && message == messageToStart && !animation.isPlaying){
			activateOnTap();
		}
	}
}
