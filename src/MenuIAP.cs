/*
 * Handles the real-money purchase of in-game money. A "BUY-IAP-N" message maps N of 1, 3, 5 or 10
 * to a product id and stores it in iap_id. When DARKNESS.DarknessOn calls back, onIAP starts the
 * purchase. The later complete or fail message goes through DarknessOff and either credits the
 * money or shows an error. Either way the menu ends up marked toKill.
 */
using UnityEngine;

public class MenuIAP :Menu{
	private string iap_id;
	public MenuIAP ()
	{
	}
	public void Init ( string title ){
		SetText("txt-title",title);
	}
		
	private void onIAP(){
		Debug.Log(">>>>>>>> MenuIAP.onIAP: iap_id="+iap_id);
		// When IAB is not available the failure is handled at once. onIAPFailed sets toKill first,
		// so this menu's own CatchMessage_This ignores the MESSAGE_IAP_BUYFAIL sent next.
		if(IAB.Available())
			IAB.Purchase(iap_id);
		else
		{
			onIAPFailed();
			PUBLIC.SendMessageDown("MESSAGE_IAP_BUYFAIL");
		}
	}
	private void onTapjoyOfferWall(){
		Debug.Log(">>>>>>>> MenuIAP.onTapjoyOfferWall");
		TapJoy.ShowOffers();
		this.toKill=true;
	}

	private void onIAPSuccess(){
		int count = 0;
		// An iap_id outside the four cases leaves count at 0, so no money is added.
		switch(iap_id)
		{
		case "ru.daldaza.zombierise.1":
			count = IAP.MONEY_ID1.ingame;
			break;
		case "ru.daldaza.zombierise.3":
			count = IAP.MONEY_ID3.ingame;
			break;
		case "ru.daldaza.zombierise.5":
			count = IAP.MONEY_ID5.ingame;
			break;
		case "ru.daldaza.zombierise.10":
			count = IAP.MONEY_ID10.ingame;
			break;
		}
		ACCOUNT.AddMoney(new Money{ingame=count});
		PUBLIC.OutMessage(new StringLocalized{ru="ПОЗДРАВЛЯЕМ",en="CONGRATULATIONS"}.getString(),RecordLocalization.getStringLoc("ADD-MONEY").getString(),"~"+count.ToString());
		this.toKill = true;
	}
	
	private void onIAPFailed(){
		PUBLIC.OutMessage(new StringLocalized{ru="ОШИБКА!",en="ERROR!"}.getString(),RecordLocalization.getStringLoc("IAP-FAIL").getString(),null);
		this.toKill = true;
	}
	protected override void CatchMessage_This (string message)
	{
		// Once toKill is set the menu reacts to no further messages, so only one purchase runs per
		// menu.
		if(!this.toKill){
			if(message.Contains("BUY-IAP-"))
			{
				string id = null;
				int count=-1;
				// Only the part after the prefix is parsed, so "BUY-IAP-5" gives 5. A non-number,
				// or any value other than 1, 3, 5 or 10, leaves id null and nothing is bought.
				string sc = message.Replace("BUY-IAP-",string.Empty);
				if(int.TryParse(sc,out count)){
					switch(count){
					case 1:
						id = "ru.daldaza.zombierise.1";
						break;
					case 3:
						id = "ru.daldaza.zombierise.3";
						break;
					case 5:
						id = "ru.daldaza.zombierise.5";
						break;
					case 10:
						id = "ru.daldaza.zombierise.10";
						break;
					}
					
				}
				if(id!=null){
					iap_id = id;
					DARKNESS.DarknessOn(onIAP);
				}
			}
			if (message == "MESSAGE_IAP_BUYCOMPLETE") {
				DARKNESS.DarknessOff(onIAPSuccess);
			}
			if (message == "MESSAGE_IAP_BUYFAIL") {
				DARKNESS.DarknessOff(onIAPFailed);
			}
			
			if(message == "TAPJOY-OFFERWALL"){
				onTapjoyOfferWall();
			}
		}
	}
}
