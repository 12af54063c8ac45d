/*
 * A level-up notice that shows the level number and, when one is given, runs a callback from
 * onClose.
 */
using System;

public class MenuLevelUp : Menu{
	private Action onCloseAction;
	public MenuLevelUp ()
	{

	}
	public void Init(uint level,  Action onCloseAction){
		this.onCloseAction = onCloseAction;
		SetText("txt-level",level.ToString());
	}
	public void Init(uint level){
		Init(level,null);
	}

	protected override void onClose ()  
	{
		if(onCloseAction != null)
			onCloseAction.Invoke();
	}
}
