/*
 * Holds a flat bonus plus a rate: val 5 and rate 0.1 on base 100 give 15; getSumm adds both parts.
 */
using UnityEngine;

public class AddValue {
	public float	val;
	public float	rate;
	
	public AddValue() {
	}
	
	public float getAddValue( float baseVal ) {
		return val + (baseVal * rate);
	}
	
	public AddValue getSumm( AddValue v ) {
		if (v==null) return this;
		AddValue res = new AddValue();
		res.val = this.val + v.val;
		res.rate = this.rate + v.rate;
		return res;
	}
	
	public string ToString() {
		return "AddValue[val=" + val + ", rate=" + rate + "]";
	}
}
