/*
 * A dialog that raises a FighterTower's maximum health. Init binds the tower, reads the price from
 * SHOP and wires the add, decrease and buy buttons. OnBuy charges in-game money for count units,
 * saves the account and closes the dialog. When funds are short it opens the IAP menu instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuHomeUpgrade : MenuBuyWeapong{
	private FighterTower home;
	private void OnBuy()
	{
		// The price scales with count. For example, cost 50 and count 3 need at least 150 in-game
		// money, and that same 150 is then deducted.
		if (ACCOUNT.getMoney().ingame >= cost.ingame*count)
		{
			home.addHealthMax(count);
			ACCOUNT.DecMoney(new Money{ingame=cost.ingame*count});
			ACCOUNT.Save();
			this.flurrySendHomeUpgrade(count);
			Close();
		}else
			PUBLIC.OutMenu("MENU-IAP");
	}
	
	private void flurrySendHomeUpgrade(int count){
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		// Above 10 the reported count is rounded down to tens, because count/10 is integer
		// division before RoundToInt: 37 gives 3 and then 30. A count of 10 or less is sent as it
		// is.
		if(count > 10)
			count = Mathf.RoundToInt(count/10)*10;
		flurryParams.Add("home upgrade", count.ToString());
		FLURRY.sendEvent("buy weapongs", flurryParams);
	}
	public MenuHomeUpgrade ()
	{
	}
	public void Init ( FighterTower home ){

		this.home = home;
		cost = SHOP.GetLotHomeGrade().cost;
		// Each call adds another TouchObject to every button, so Init is meant to run once per
		// dialog.
		this.findWithNameDeep("button-add").AddComponent<TouchObject>().onTapActionExtern = this.OnAdd;
		this.findWithNameDeep("button-dec").AddComponent<TouchObject>().onTapActionExtern = this.OnDec;
		this.findWithNameDeep("button-buy").AddComponent<TouchObject>().onTapActionExtern = this.OnBuy;
		this.Redraw();
		Debug.Log("---->>> home: "+home);
	}
	
	protected void Redraw ()
	{
		this.SetText("txt-title",RecordLocalization.getStringLoc("home-grade-title").getString());
		this.SetText("txt-description",PUBLIC.formatString(RecordLocalization.getStringLoc("home-grade-desc").getString(), 30));
		this.RedrawCost();
	}
}
