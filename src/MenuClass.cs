/*
 * Helpers shared by menus for wiring buttons, pictures, texts and prices onto child objects found
 * by name through ObjBase's deep search. When the named object is not found, the methods do
 * nothing, so a layout can leave elements out. Texts and prices may match several objects with the
 * same name, and all of them are updated.
 */
using System;
using UnityEngine;

public class MenuClass : ObjBase {

    /// <summary>
    /// Makes a child tappable by ensuring it has a BoxCollider and a TouchObject. A null action
    /// hides the button instead of clearing its handler.
    /// </summary>
    protected void SetButton(string buttonName, Action action) {
        GameObject btn = findWithNameDeep(buttonName);
        if (btn != null) {
            if (btn.collider == null) {
                btn.AddComponent<BoxCollider>();
            }
            TouchObject touch = btn.GetComponent<TouchObject>();
            if (touch == null) {
                touch = btn.AddComponent<TouchObject>();
            }
            if (action != null) {
                touch.onTapActionExtern = action;
            
                btn.SetActive(true);
            } else {
                btn.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Prefers ObjectButtonSimple and falls back to ObjectButtonSprite only when it is absent,
    /// using state 1 for on and 0 for off. Unlike MenuArenaPause.SetButtonStart, it never updates
    /// both.
    /// </summary>
    protected void SetButton(string buttonName, bool state) {
        GameObject btn = findWithNameDeep(buttonName);
        if (btn != null) {
            ObjectButtonSimple buttonSimple = btn.GetComponent<ObjectButtonSimple>();
            if (buttonSimple != null) {
                buttonSimple.SetOn(state);
            } else {
                ObjectButtonSprite buttonSprite = btn.GetComponent<ObjectButtonSprite>();
                if (buttonSprite != null) {
                    if (state) {
                        buttonSprite.setState(1);
                    } else {
                        buttonSprite.setState(0);
                    }
                }
            }
        }
    }
    
	protected void SetButton(string buttonName, string message) {
		SetButton(gameObject, buttonName, message);
	}
	
	/// <summary>
	/// Here a tap sends a message rather than calling an action, and the button's visibility is
	/// left unchanged.
	/// </summary>
	protected void SetButton(GameObject objParent, string buttonName, string message) {
        GameObject btn = findWithNameDeep(objParent, buttonName);
        if (btn != null) {
            TouchObject touch = btn.GetComponent<TouchObject>();
            if (touch == null) {
                touch = btn.AddComponent<TouchObject>();
            }
            touch.onTapMessage = message;
            
            if (btn.collider == null) {
                btn.AddComponent<BoxCollider>();
            }
        }
	}
	
	/// <summary>
	/// The object found must carry a SpriteTextureMap2D.
	/// </summary>
	protected void SetPicture(GameObject objParent, string objName, string picName) {
        GameObject pictureObj = findWithNameDeep(objParent, objName);
        if (pictureObj != null) {
            SpriteTextureMap2D picture = pictureObj.GetComponent<SpriteTextureMap2D>();
            picture.setPictureName(picName);
        }
	}
	
	protected void SetPicture(string objName, string picName) {
		SetPicture(gameObject, objName, picName);
	}

	protected void SetText(String objName, String str) {
		SetText(gameObject, objName, str);
	}

	/// <summary>
	/// A null string, or an object without ObjectText, hides that object; otherwise the object is
	/// shown, filled and redrawn.
	/// </summary>
	protected void SetText(GameObject objParent, String objName, String str) {
        GameObject[] textObjs = findWithNameDeepSet(objParent, objName);
        if (textObjs != null) {
            foreach(GameObject textObj in textObjs) {
                ObjectText text = textObj.GetComponent<ObjectText>();
                if (str != null && text != null) {
                	textObj.SetActive(true);
                    text.setTextAll(str);
                    text.redraw();
                } else {
                    textObj.SetActive(false);
                }
            }
        }
	}

	/// <summary>
	/// This overload also applies a font type. It never hides or shows objects, and it expects each
	/// one to carry ObjectText.
	/// </summary>
	protected void SetText(GameObject objParent, String objName, String str, FONT.FontType fontType) {
        GameObject[] textObjs = findWithNameDeepSet(objParent, objName);
        if (textObjs != null) {
            foreach(GameObject textObj in textObjs) {
                ObjectText text = textObj.GetComponent<ObjectText>();
                text.setTextAll(str);
                text.setFontType(fontType);
                text.redraw();
            }
        }
	}
	
    protected void SetPrice(String objName, Money price) {
        GameObject[] priceObjs = findWithNameDeepSet(objName);
        if (priceObjs != null) {
            foreach(GameObject obj in priceObjs) {
                if (price != null) {
                    // Shows the largest of the three amounts and picks a matching coin icon,
                    // checking special last so it wins ties. With real 0, ingame 50 and special 0,
                    // it shows 50 with coin-ingame; with all three at zero, it shows 0 with
                    // icon-mushrom.
                    int curent = Mathf.Max(price.real, price.ingame, price.special);
                    SetText(obj, "txt-cost", curent.ToString());
                    String coin = "coin-ingame.png";
                    if (curent == price.real) {
                        coin = "coin-real.png";
                    }
                    if (curent == price.special) {
                        coin = "icon-mushrom.png";
                    }
                    SetPicture(obj, "coin", coin);
                } else {
                    // A null price hides every matching price object.
                    obj.SetActive(false);
                }
            }
        }
    }

}
