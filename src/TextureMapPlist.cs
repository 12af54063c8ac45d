using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// The pictures of one texture atlas, read from the plist shipped beside the texture as the
/// resource "texture-name.plist" (format 3: frames with spriteOffset, spriteSize, textureRect;
/// metadata with size). Without that file the map is empty and getItem gives null.
/// </summary>
public class TextureMapPlist {
	public Vector2 textureSize = Vector2.one;
	Dictionary<string, TextureMapItem> items = new Dictionary<string, TextureMapItem>();

	public TextureMapPlist(string textureName){
		TextAsset asset = Resources.Load(textureName + ".plist") as TextAsset;
		if (asset == null){
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		XmlNode root = doc.DocumentElement["dict"];
		XmlNode metadata = getValue(root, "metadata");
		if (metadata != null){
			textureSize = toVector(getValue(metadata, "size"));
		}
		XmlNode frames = getValue(root, "frames");
		if (frames != null){
			foreach(XmlNode node in frames.ChildNodes){
				if (node.Name == "key"){
					XmlNode frame = nextElement(node);
					TextureMapItem item = new TextureMapItem();
					item.spriteOffset = toVector(getValue(frame, "spriteOffset"));
					item.spriteSize = toVector(getValue(frame, "spriteSize"));
					float[] r = toNumbers(getValue(frame, "textureRect"));
					item.textureRect = new Rect(r[0], r[1], r[2], r[3]);
					items[node.InnerText] = item;
				}
			}
		}
	}

	public TextureMapItem getItem(string name){
		TextureMapItem item = null;
		if (name != null){
			items.TryGetValue(name, out item);
		}
		return item;
	}

	static XmlNode nextElement(XmlNode node){
		XmlNode next = node.NextSibling;
		while(next != null && next.NodeType != XmlNodeType.Element){
			next = next.NextSibling;
		}
		return next;
	}

	static XmlNode getValue(XmlNode dict, string key){
		foreach(XmlNode node in dict.ChildNodes){
			if (node.Name == "key" && node.InnerText == key){
				return nextElement(node);
			}
		}
		return null;
	}

	/// <summary>
	/// Reads the numbers of a plist string such as "{{2,4},{30,40}}" in order.
	/// </summary>
	static float[] toNumbers(XmlNode node){
		string[] parts = node.InnerText.Replace("{", "").Replace("}", "").Split(',');
		float[] numbers = new float[parts.Length];
		for(int i=0; i<parts.Length; i++){
			numbers[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
		}
		return numbers;
	}

	static Vector2 toVector(XmlNode node){
		float[] n = toNumbers(node);
		return new Vector2(n[0], n[1]);
	}
}
