/*
 * Supplies the account level, which comes from total stars, as this control's text.
 */
using UnityEngine;

public class ControlLevel : ControlTextClass {
	
	protected override string getValue() {
		return ""+ACCOUNT.GetLevel();
	}
}
