/*
 * A plain record for one queued account event: its id, display text and value.
 */
using UnityEngine;

public class AccountEvent {
	
	public string	id;
	public string	message;
	public float	val;
	
	public AccountEvent() {
	}
}
