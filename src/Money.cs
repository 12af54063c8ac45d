/*
 * Holds three integer currency amounts. Add returns a new Money with each field summed, and More
 * tells whether this amount ranks above another.
 */
using UnityEngine;


[System.Serializable]
public class Money{
	
	public int ingame;
	public int real;
	public int special;
	public Money(){
		
	}
	
	public Money Add(Money money){
		return new Money{ingame=this.ingame+money.ingame,real=this.real+money.real,special=this.special+money.special};
	}
	public bool More(Money money){
		// The three currencies are packed into one long with real weighted highest.
		long c = this.real*100000000000L + this.special*1000000L + this.ingame;
		long c1 = money.real*100000000000L + money.special*1000000L + money.ingame;
		// The comparison is strictly greater, so equal amounts return false. For example, real 0,
		// special 2 and ingame 5 give a key of 2000005.
		if(c>c1)
			return true;
		return false;
	}
	
	public string ToString(){
		return "Money[ ingame="+ingame+" real="+real+" special="+special+"]";
	}
}
