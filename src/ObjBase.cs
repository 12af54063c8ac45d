/*
 * Base MonoBehaviour for game objects. It lazily creates one ROOT object carrying the ROOT
 * component and routes string messages through it. It keeps a shared list of recently started
 * clips so the same clip name can't restart within 0.25 seconds. It also offers child lookup by
 * name, point hit tests, digit grouping and recursive deletion that destroys mesh data too.
 */
using System.Collections.Generic;


using System.Collections;
using UnityEngine;

public class ObjBase : MonoBehaviour {
	/// <summary>
	/// ROOT is shared by every ObjBase; when it is null, the first static send creates it through
	/// initROOT.
	/// </summary>
	public static GameObject ROOT;
	private bool free=false;
	protected bool frozen = false;
	/// <summary>
	/// Because mute is static, it silences playAudio on every ObjBase at once.
	/// </summary>
	public static bool mute=false;
	
	public static void initROOT(){
		if(ROOT==null){
			ROOT = new GameObject("ROOT");
			ROOT.AddComponent<ROOT>();
		}
	}
	
	/// <summary>
	/// Null or empty messages are dropped. Otherwise ROOT is created if needed and passes the
	/// message down, whereas SendMessageUp hands it to ROOT's MessageManager.
	/// </summary>
	public static void SendMessageDown(string message){
		if(message!=null && message.Length>0){
			if(ROOT==null)
				initROOT();
			ROOT root = ROOT.GetComponent<ROOT>();
			root.SendMessageDown(message);
		}
	}
	
	public static void SendMessageUp(string message){
		if(message!=null && message.Length>0){
			if(ROOT==null)
				initROOT();
			ROOT root = ROOT.GetComponent<ROOT>();
			root.MessageManager(message);
		}
	}
	
	
	
	
	
	class AudioData{
		public AudioClip clip;
		public float startTime;
	}
	/// <summary>
	/// Holds clips started within the last 0.25 seconds. It is null when there are none and is
	/// pruned by CheckAudioList before each lookup.
	/// </summary>
	static AudioData[] audioList = null;
	private static void CheckAudioList(){
		if(audioList!=null){
			ArrayList a = new ArrayList();
			foreach(AudioData ad in audioList){
				// Older entries are dropped, so a clip started at time 10.0 is kept until 10.25. A
				// list left with no entries becomes null, not a zero-length array.
				if(Time.time-ad.startTime<=0.25)
					a.Add(ad);
			}
			if(a.Count>0){
				audioList = new AudioData[a.Count];
				for(int i=0;i<a.Count;i++)
					audioList[i] = (AudioData) a[i];
			}else{
				audioList = null;
			}
		}
	}
	private static bool HasAudio(AudioClip clip){
		CheckAudioList();
		if(audioList!=null && clip != null){
			foreach(AudioData ad in audioList){
				// Clips match by name, so two different clips with the same name count as one.
				if(ad.clip!=null && ad.clip.name==clip.name)
					return true;
			}
		}
		return false;
	}
	private static void AddAudio(AudioClip clip){
		AudioData ad = new AudioData{clip=clip,startTime=Time.time};
		if(audioList==null){
			audioList = new AudioData[1]{ad};
		}else{
			AudioData[] tempList = new AudioData[audioList.Length+1];
			audioList.CopyTo(tempList,0);
			tempList[tempList.Length-1] = ad;
			audioList = tempList;
		}
	}
	
	private bool isFree(){
		return free;
	}

	protected void flip( ){
		transform.RotateAround(Vector3.up,Mathf.PI);
		Debug.Log("flip "+name+" "+transform.rotation);
		flip(this.gameObject);
	}

	protected void flip( GameObject obj ){
		Debug.Log(obj.name+" FLIPED!");
		// Only the local z scale is negated, so flipping twice restores the object.
		Vector3 scale = obj.transform.localScale;
		obj.transform.localScale = new Vector3(scale.x,scale.y,-scale.z);
	}
	
	protected void playAudio(AudioClip clip){
		if(clip!=null && !mute){
			Debug.Log("----- "+clip.name);
			// The AudioSource is added on first use with playOnAwake off, so it only sounds when
			// playAudio calls Play.
			if(audio==null){
				gameObject.AddComponent<AudioSource>();
				audio.playOnAwake = false;
			}
			audio.clip = clip;
			
			playAudio();
		}else{
			Debug.Log("------ no audio!");
		}
	}
	public void playAudio(){
		// Play is skipped while a clip of the same name started under 0.25 seconds ago on any
		// ObjBase. No Doppler and linear rolloff over a huge maxDistance keep the volume from
		// changing with position.
		if(audio!=null && !mute && !HasAudio(audio.clip)){
			AddAudio(audio.clip);
			audio.dopplerLevel = 0f;
			audio.rolloffMode = AudioRolloffMode.Linear;
			audio.maxDistance = 1E10f;
			audio.Play();
		}
	}

	public void SendMessage(string message){
		if(this!=null && message!=null ){
			if(message!=null && message.Length>0)
				Debug.Log(name+" send message: "+message);
			// Unity's SendMessageUpwards calls MessageManager on this object and its ancestors,
			// and a missing receiver is not an error.
			SendMessageUpwards("MessageManager",message,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public GameObject[] findWithNameDeepSet( string findName ){
		return findWithNameDeepSet(gameObject,findName);
	}
	
	public static GameObject[] findWithNameDeepSet( GameObject objParent, string findName ){
		GameObject[] objSet = null;
		ArrayList array = findWithNameDeepArray(objParent,findName);
		// When nothing matches, the result is null rather than an empty array.
		if(array!=null && array.Count>0){
			objSet = new GameObject[array.Count];
			for(int i=0;i<array.Count;i++)
				objSet[i] = (GameObject) array[i];
		}
		
		return objSet;
	}
	
	/// <summary>
	/// The search runs depth-first in child order. A matching child is collected but its own
	/// subtree is not searched, so a match nested inside another match is not returned.
	/// </summary>
	private static ArrayList findWithNameDeepArray( GameObject objParent, string findName ){
		ArrayList objArray = new ArrayList();
		for(int i=0;i<objParent.transform.childCount;i++){
			GameObject childObj = objParent.transform.GetChild(i).gameObject;
			if(childObj.name==findName){
				objArray.Add(childObj);
			}else{
				ArrayList childArray = findWithNameDeepArray(childObj,findName);
				if(childArray!=null && childArray.Count>0){
					for(int k=0;k<childArray.Count;k++)
						objArray.Add(childArray[k]);
				}
			}
		}
		return objArray;
	}
	
	public GameObject findWithNameDeep( string findName ){
		return findWithNameDeep(gameObject,findName);
	}
	public static GameObject findWithNameDeep( GameObject objParent, string findName ){
		GameObject obj = null;
		// Each child's whole subtree is searched before the next sibling, and the loop stops at
		// the first match. It returns null when nothing is found.
		for(int i=0;i<objParent.transform.childCount && obj==null;i++){
			GameObject childObj = objParent.transform.GetChild(i).gameObject;
			if(childObj.name==findName){
				obj = childObj;
			}else{
				obj = findWithNameDeep(childObj,findName);
			}
		}
		
		return obj;
	}
	/// <summary>
	/// Only direct children are checked, and because the loop never stops early, the last match
	/// wins.
	/// </summary>
	protected GameObject findWithName( string findName ){
		GameObject obj = null;
		for(int i=0;i<transform.childCount;i++){
			GameObject childObj = transform.GetChild(i).gameObject;
			if(childObj.name==findName){
				obj = childObj;
			}
		}
		
		return obj;
	}
	protected virtual void OnPause( bool pause ){
		
	}
	
	protected virtual void CatchMessage( string message ){
		
	}
	
	public void freeze(){
		frozen=true;
	}
	public void unfreeze(){
		frozen=false;
	}
	
	/// <summary>
	/// Arguments pair up as key and value. An odd count logs an error and returns null, and a
	/// repeated key makes Hashtable.Add throw.
	/// </summary>
	public static Hashtable Hash( params object[] args ){
		Hashtable hash = new Hashtable(args.Length/2);
		if(args.Length % 2!=0){
			Debug.LogError("Rotator Error: Hash requires an even number of arguments!");
			return null;
		}else{
			int i;
			for(i=0;i<(args.Length-1);i+=2){
				hash.Add(args[i], args[i+1]);
			}
			return hash;
		}
	}
	
	private static string invertString(string str){
		string s = string.Empty;
		for(int i=0;i<str.Length;i++){
			s+=str[str.Length-i-1];
		}
		return s;
	}
	
	/// <summary>
	/// The digits are reversed, a space is put before every third character starting at the first,
	/// and the result is reversed back. For example, 1234567 becomes "1 234 567 ", with a trailing
	/// space.
	/// </summary>
	public static string intToString( int n ){
		
		string s = null;
		string sn = n.ToString();
		sn = invertString(sn);
		for(int i=0;i<sn.Length;i++){
			if(i - Mathf.FloorToInt(i/3)*3 == 0)
				s+=" ";
			s+=sn[i];
		}
		s = invertString(s);
		return s;
	}
	
	public bool PointInRange( Vector3 pos ){
		
		// With a BoxCollider, only x and y are compared against half the box size around position
		// plus center. The test ignores z, rotation and scale.
		BoxCollider m_Collider = this.GetComponent<BoxCollider>();
		if(m_Collider!=null){
			Vector3 c = this.transform.position+m_Collider.center;
			if (Mathf.Abs (pos.x - c.x) <= m_Collider.size.x / 2)
			{
				if (Mathf.Abs (pos.y - c.y) <= m_Collider.size.y / 2)
				{
					return true;
				}
			}
			return false;
		}

		// Without a box, the point is projected to screen space and a ray from Camera.main must
		// hit this object's own collider first. If the ray hits nothing, the result is false.
		Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(pos));
		RaycastHit hit;
		Physics.Raycast(ray, out hit);
		if(hit.collider!=null && hit.collider.gameObject.GetInstanceID()==gameObject.GetInstanceID()){
			return true;
		}
		return false;
	}

	public void delete(){
		ObjBase.Delete(this.gameObject);
	}
	
	private static void deleteObj( GameObject gameObj ){
		// Children are destroyed first, walking backward, because DestroyImmediate removes a child
		// at once and would shift the indices of later siblings.
		for(int i=gameObj.transform.GetChildCount()-1;i>=0;i--){
			GameObject childObj = gameObj.transform.GetChild(i).gameObject;
			deleteObj(childObj);
		}
		
		MeshFilter meshFilter = gameObj.GetComponent<MeshFilter>();
		if(meshFilter!=null){
			// Both the instance mesh and the shared mesh are cleared and destroyed immediately, so
			// other objects using that shared mesh lose it as well.
			if(meshFilter.mesh!=null)
			{
				meshFilter.mesh.Clear();
				GameObject.DestroyImmediate(meshFilter.mesh);
			}
			if(meshFilter.sharedMesh!=null)
			{
				meshFilter.sharedMesh.Clear();
				GameObject.DestroyImmediate(meshFilter.sharedMesh);
			}
		}
		GameObject.DestroyImmediate(gameObj);
		if(meshFilter!=null)
		{
		 GameObject.DestroyImmediate(meshFilter);
		}
	}
	
	public static void Delete(GameObject obj){
		
		if(obj!=null){
			deleteObj(obj);
		}
	}
	
	protected void Delete(){
		Delete(gameObject);
	}
}
