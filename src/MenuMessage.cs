/// <summary>
/// A message dialog that fills its title, info and value texts from Init's three strings.
/// </summary>
public class MenuMessage : Menu{

	
	public MenuMessage ()
	{
	}
	public void Init ( string title, string message, string strValue ){
		SetText("txt-title",title);
		SetText("txt-info",message);
		SetText("txt-value",strValue);
	}
}
