/*
 * Holds a Russian and an English text and picks one by language.
 */
using System;

[Serializable]
public class StringLocalized
{
	public string ru;
	public string en;

	public string getString()
	{
		// Every language other than RUSSIAN gets the English text.
		if(PUBLIC.Language()=="RUSSIAN")
			return ru;
		return en;
	}
}
