/*
 * Displays the account's special money amount as text.
 */
using UnityEngine;

public class ControlMushroms : ControlTextClass {

    protected override string getValue() {
        return ACCOUNT.getMoney().special.ToString();
    }

}
