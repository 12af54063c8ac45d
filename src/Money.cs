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
		// The three currencies are packed into one float with real weighted highest. Float
		// precision is about 7 digits, so small ingame differences vanish once real or special are
		// non-zero.
		float c = this.real*1E11f + this.special*1E6f + this.ingame;
		float c1 = money.real*1E11f + money.special*1E6f + money.ingame;
		if(c>c1)
			return true;
		return false;
	}
	
	public string ToString(){
		return "Money[ ingame="+ingame+" real="+real+" special="+special+"]";
	}
}
