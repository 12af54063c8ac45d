using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Stores records as XML files under Application.persistentDataPath, plain or encrypted with
/// CryptoHelper.
/// </summary>
public class XMLStoreClass
{
	const string KEY = "3f6c1e9a0b7d24c85e1fa6d3907b2c4e8d5a1f3b6c9e0d27a4b8c1f5e3d6a902";

	static string FilePath(string file)
	{
		return Path.Combine(Application.persistentDataPath, file);
	}

	/// <summary>
	/// UTF-8 text without a byte order mark, as its declaration says.
	/// </summary>
	static string ToXml(object obj)
	{
		XmlSerializer serializer = new XmlSerializer(obj.GetType());
		MemoryStream stream = new MemoryStream();
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Encoding = new UTF8Encoding(false);
		settings.Indent = true;
		using (XmlWriter writer = XmlWriter.Create(stream, settings)) {
			serializer.Serialize(writer, obj);
		}
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static object FromXml(Type type, string xml)
	{
		XmlSerializer serializer = new XmlSerializer(type);
		return serializer.Deserialize(new StringReader(xml));
	}

	/// <summary>
	/// A missing or unreadable file gives null.
	/// </summary>
	public object LoadFromEncrypted(Type type, string file)
	{
		if (!File.Exists(FilePath(file))) {
			return null;
		}
		try {
			byte[] data = File.ReadAllBytes(FilePath(file));
			return FromXml(type, CryptoHelper.DecryptUTF8(data, KEY));
		} catch (Exception e) {
			Debug.Log("XMLStoreClass.LoadFromEncrypted: " + file + " not loaded: " + e.Message);
			return null;
		}
	}

	public void SaveToEncrypted(object obj, string file)
	{
		File.WriteAllBytes(FilePath(file), CryptoHelper.EncryptUTF8(ToXml(obj), KEY));
	}

	/// <summary>
	/// Returns the object the file holds. Without the file, obj is saved to it and returned; an
	/// unreadable file gives null.
	/// </summary>
	public object LoadAndSave(object obj, string file)
	{
		if (!File.Exists(FilePath(file))) {
			SaveToXml(obj, file);
			return obj;
		}
		try {
			return FromXml(obj.GetType(), File.ReadAllText(FilePath(file)));
		} catch (Exception e) {
			Debug.Log("XMLStoreClass.LoadAndSave: " + file + " not loaded: " + e.Message);
			return null;
		}
	}

	public void SaveToXml(object obj, string file)
	{
		File.WriteAllText(FilePath(file), ToXml(obj), new UTF8Encoding(false));
	}
}
