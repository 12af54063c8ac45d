/*
 * Displays the account's real-money balance as text.
 */
using UnityEngine;

public class ControlMoneyReal : ControlTextClass {

    protected override string getValue() {
        return ACCOUNT.getMoney().real.ToString();
    }

}
