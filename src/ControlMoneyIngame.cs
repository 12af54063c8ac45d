/*
 * Shows the account's in-game money, prefixed with "~" when useCoin is set, and on tap opens the
 * purchase menu with a title in the player's language.
 */
using UnityEngine;

public class ControlMoneyIngame : ControlTextClass {
    public bool useCoin;

    protected override void onTapAction() {
        StringLocalized S = new StringLocalized();
        S.ru = "ПОЛУЧИТЬ МОНЕТЫ";
        S.en = "GET COINS";

        PUBLIC.OpenMenuIAP( S.getString() );
    }

    protected override string getValue() {
        string S = ACCOUNT.getMoney().ingame.ToString();

        if ( this.useCoin ) {
            S = "~" + S;
        }

        return S;

    }

}
