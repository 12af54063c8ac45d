/*
 * Popup for buying a chosen weapon in bulk with in-game money. Init looks up the weapon and its
 * shop cost. Open pauses the game, resets the count, attaches the add, decrease and buy handlers
 * once, and shows the object. Close unpauses and only hides it, so the same instance can be
 * reopened.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MenuBuyWeapong : MenuClass {
    protected ArrayList messagesToClose = new ArrayList();
    
    private TouchObject touchAdd;
    private TouchObject touchDec;
    private TouchObject touchBuy;
    
    private ObjectText[] txtMoneyList;

    /// <summary>
    /// Quantity to buy, kept at 1 or more; the total price is cost.ingame times this value.
    /// </summary>
    protected int count = 1;
    private RecordWeapong recordWeapong;
    protected Money cost;
    
    /// <summary>
    /// Time of the previous add or decrease tap, used to detect rapid repeated taps.
    /// </summary>
    private float lastTapTime;

    void Start () {
        GameObject buttton_exit = findWithNameDeep("button-close");
        if (buttton_exit != null) {
            TouchObject touch = buttton_exit.GetComponent<TouchObject>();
            if (touch != null) {
                messagesToClose.Add(touch.onTapMessage);
            }
        }
    }
    
    public void Init(String weapong_id) {
        recordWeapong = WEAPONGS.GetRecordWeapong(weapong_id);
        cost = SHOP.GetLotItem(recordWeapong.id).cost;
        
        // Open runs before Redraw so the count is reset to 1 before the cost is shown.
        Open();
        Redraw();
    }
    
    protected void Open() {
        GAME.pauseCount++;
        
        count = 1;
        
        // Handlers are attached only on the first Open; later opens reuse them.
        if (touchAdd == null) {
            touchAdd = findWithNameDeep("button-add").AddComponent<TouchObject>();
            touchAdd.onTapActionExtern = OnAdd;
        }
        if (touchDec == null) {
            touchDec = findWithNameDeep("button-dec").AddComponent<TouchObject>();
            touchDec.onTapActionExtern = OnDec;
        }
        if (touchBuy == null) {
            touchBuy = findWithNameDeep("button-buy").AddComponent<TouchObject>();
            touchBuy.onTapActionExtern = OnBuy;
        }
        
        gameObject.SetActive(true);
    }
    
    protected void Close() {
        GAME.pauseCount = Mathf.Max(0, GAME.pauseCount - 1);
        
        gameObject.SetActive(false);
    }
    
    protected void Redraw() {
        RedrawMoney();
        RedrawCost();
        SetText("txt-title", recordWeapong.getName());
        SetText("txt-description", recordWeapong.getDescription());
    }
    
    protected void RedrawMoney() {
        // The txt-money objects are found once and cached, and every copy shows the account's
        // in-game money.
        if (txtMoneyList == null) {
            GameObject[] objMoneyList = findWithNameDeepSet("txt-money");
            if (objMoneyList != null) {
                txtMoneyList = new ObjectText[objMoneyList.Length];
            
                for (int i = 0; i < objMoneyList.Length; i++) {
                    txtMoneyList[i] = objMoneyList[i].GetComponent<ObjectText>();
                }
            }
        }
        
        Money money = ACCOUNT.getMoney();
        
        if (txtMoneyList != null) {
            foreach(ObjectText txtMoney in txtMoneyList) {
                txtMoney.setTextAll("~" + money.ingame.ToString());
                txtMoney.redraw();
            }
        }
    }
    
    protected void RedrawCost() {
        SetText("txt-cost", "~" + (cost.ingame * count).ToString());
        SetText("txt-count", count.ToString());
    }
    
    protected void OnAdd() {
        // Fast tapping speeds up above 10. At count 11, a tap within 0.2 s of the previous one
        // gives 21, while a slower tap gives 12.
        if (count > 10 && (Time.time - lastTapTime) < 0.2f) {
            count += 10;
        } else {
            count ++;
        }
        
        lastTapTime = Time.time;
        
        RedrawCost();
    }
    
    protected void OnDec() {
        int coefficient = 1;
        // Decrease uses a wider 0.3 s window and never goes below 1: at count 15, a fast tap gives
        // max(1, 5) = 5.
        if (count > 10 && (Time.time - lastTapTime) < 0.3f) {
            coefficient = 10;
        }
        count = Mathf.Max(1, count - coefficient);
        
        lastTapTime = Time.time;
        
        RedrawCost();
    }
    
    protected void OnBuy() {
        // If the total is affordable, the weapons are added, the money is deducted and the account
        // is saved before reporting and closing. Otherwise the in-app purchase menu opens and this
        // popup stays open.
        if (ACCOUNT.getMoney().ingame >= cost.ingame * count) {
            ACCOUNT.AddWeapongCount(recordWeapong.id, count);
            ACCOUNT.DecMoney(new Money() { ingame = cost.ingame * count });
            
            ACCOUNT.Save();
            
            flurrySendWeapongState();
            
            Close();
        } else {
            PUBLIC.OpenMenuIAP();
        }
    }
    
    private void flurrySendWeapongState() {
    	Dictionary<String, String> eventParams = new Dictionary<String, String>();
    	Weapong[] list = ACCOUNT.GetWeapongList();
		foreach(Weapong w in list) {
			if (w != null && w.count > 0) {
				uint weapongCount = w.count;
				if (weapongCount > 10) {
					// Counts above 10 are reported rounded down to a multiple of ten by integer
					// division: 37 gives 3, then 30.
					weapongCount = (uint)(Mathf.RoundToInt(weapongCount / 10) * 10);
				}
				eventParams.Add(w.id, weapongCount.ToString());
			}
		}
		
		FLURRY.sendEvent("buyWeapon", eventParams);
	}

    protected override void CatchMessage(string message) {
        bool find = false;
        for (int i = 0; i < messagesToClose.Count; i++) {
            if (message == (string)messagesToClose[i]) {
                find = true;
            }
        }
    
        // Unlike Menu, a close message only hides this popup, which leaves it ready for the next
        // Init.
        if (find) {
            Close();
        }
        
        // After a purchase or any other account change, the cached money texts are refreshed.
        if (message == "MESSAGE_ACCOUNT_CHANGED") {
            RedrawMoney();
        }
    }
}
