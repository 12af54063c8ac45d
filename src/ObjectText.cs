/*
 * Builds a text mesh as a child through FONT.getText and keeps it matched to the settings. redraw
 * picks the Russian or default string by PUBLIC.Language(), replaces the previous child, and
 * scales it by this object's accumulated scale. The setter methods only store values. init and the
 * properties redraw at once; the properties first clear children with immediate destruction.
 * ToRedraw defers a redraw to the next Update.
 */
using UnityEngine;

public class ObjectText : ObjBase{
	[SerializeField]string text="text";
	[SerializeField]string textRus="text russian";
	[SerializeField]int size=30;
	[SerializeField]FONT.FontType fontType;
	[SerializeField]FONT.Align align;
	[SerializeField]FONT.VAlign valign=FONT.VAlign.TOP;
	GameObject textObject;
	Rect textSize;
	bool toRedraw;

	void Awake(){
		// Children left from earlier builds are removed before the first redraw.
		deleteChilds(gameObject);
		redraw();
	}
	public void init(int size, FONT.FontType fontType, FONT.Align align, StringLocalized text){
		setSize(size);
		setFontType(fontType);
		setAlign(align);
		setText(text);
		redraw();
	}
	public void init(int size, FONT.FontType fontType, FONT.Align align, string text){
		setSize(size);
		setFontType(fontType);
		setAlign(align);
		setTextAll(text);
		redraw();
	}
	public void setAlpha(float a){
		if (textObject != null){
			for(int i=0; i<textObject.transform.GetChildCount(); i++){
				GameObject obj = textObject.transform.GetChild(i).gameObject;
				if (obj != null){
					SpriteTextureMap2D map = obj.GetComponent<SpriteTextureMap2D>();
					if (map != null){
						map.setAlpha(a);
					}else{
						Debug.Log (obj.name+" has no SpriteTextureMap2D");
					}
				}
			}
		}
	}
	/// <summary>
	/// Recurses up the parents, multiplying local scales; a local scale of 2 under a parent of 0.5
	/// gives 1.
	/// </summary>
	Vector3 globalScale(GameObject obj){
		if (obj != null){
			Vector3 scale = obj.transform.localScale;
			Vector3 prScale = Vector3.one;
			if (obj.transform.parent != null && obj.transform.parent.gameObject != null){
				prScale = globalScale(obj.transform.parent.gameObject);
			}
			return new Vector3(scale.x * prScale.x, scale.y * prScale.y, scale.z * prScale.z);
		}else{
			return Vector3.one;
		}
	}
	public void redraw(){
		string newText=text;
		if (PUBLIC.Language() == "RUSSIAN"){
			newText = textRus;
		}
		if (textObject != null){
			Delete(textObject);
		}
		textObject = FONT.getText(size, fontType, align, valign, newText, out textSize);
		textObject.transform.parent = transform;
		textObject.transform.position = transform.position;
		textObject.transform.rotation = transform.rotation;
		// textObject is now a child, so its local scale is multiplied by this object's accumulated
		// scale.
		Vector3 prScale = globalScale(transform.gameObject);
		Vector3 myScale = textObject.transform.localScale;
		textObject.transform.localScale = new Vector3(prScale.x * myScale.x, prScale.y * myScale.y, prScale.z * myScale.z);
	}
	public void setTextAll(string txt){
		text = txt;
		textRus = txt;
	}
	public void setText(string text, string textRus){
		this.text = text;
		this.textRus = textRus;
	}
	public void setText(StringLocalized strLoc){
		text = strLoc.en;
		textRus = strLoc.ru;
	}
	public void setText_Rus(string textR){
		textRus = textR;
	}
	public void setFontType(FONT.FontType type){
		fontType = type;
	}
	public void setAlign(FONT.Align align){
		this.align = align;
	}
	public void setVAlign(FONT.VAlign valign){
		this.valign = valign;
	}
	public void setSize(int fontSize){
		size = fontSize;
	}
	public FONT.FontType FontType{
		get{return fontType;}
		// DestroyImmediate also works outside play mode. Setting textObject to null stops redraw
		// from deleting it a second time.
		set{if (value != fontType){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setFontType(value);
				redraw();
			}}
	}
	public FONT.Align FontAlign{
		get{return align;}
		set{if (value != align){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setAlign(value);
				redraw();
		}}
	}
	public FONT.VAlign FontVAlign{
		get{return valign;}
		set{if (value != valign){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setVAlign(value);
				redraw();
		}}
	}
	public int FontSize{
		get{return size;}
		set{if (value != size){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setSize(value);
				redraw();
			}}
	}
	public string Text{
		get{return text;}
		set{if (value != text){
				deleteChildsInEdit(gameObject);
				textObject=null;
				setText(value, textRus);
				redraw();
			}}
	}
	public string TextRus{
		get{return textRus;}
		set{if (value != textRus){
			// Russian text is shown only in Russian, so the children are rebuilt only then; in
			// other languages the value is just stored.
			if (PUBLIC.Language()=="RUSSIAN"){
				deleteChildsInEdit(gameObject);
				textObject=null;
			}
				setText_Rus(value);
			if (PUBLIC.Language()=="RUSSIAN"){
				redraw();
			}
			}}
	}
	public string getText(){
		return text;
	}
	public Rect getTextSize(){
		return textSize;
	}
	/// <summary>
	/// Destroys children depth-first, then clears and destroys the object's shared mesh before
	/// destroying the object itself.
	/// </summary>
	static void deleteInEdit(GameObject gameObj){
		for(int i=gameObj.transform.GetChildCount()-1; i>=0; i--){
			GameObject obj = gameObj.transform.GetChild(i).gameObject;
			deleteInEdit(obj);
		}
		MeshFilter mesh = gameObj.GetComponent<MeshFilter>();
		if (mesh != null && mesh.sharedMesh != null){
			mesh.sharedMesh.Clear();
			DestroyImmediate(mesh.sharedMesh);
		}
		DestroyImmediate(gameObj);
		if (mesh != null){
			DestroyImmediate(mesh);
		}
	}
	static void deleteChildsInEdit(GameObject obj){
		// Counting down keeps the indices still to visit valid as children are destroyed.
		for(int i=obj.transform.GetChildCount()-1; i>=0; i--){
			deleteInEdit(obj.transform.GetChild(i).gameObject);
		}
	}
	static void deleteChilds(GameObject obj){
		for(int i=0; i<obj.transform.GetChildCount(); i++){
			Delete (obj.transform.GetChild(i).gameObject);
		}
	}
	public void ToRedraw(){
		toRedraw = true;
	}
	void Update(){
		// However many ToRedraw calls arrive, there is one redraw per frame.
		if (toRedraw){
			redraw();
			toRedraw = false;
		}
	}
}
