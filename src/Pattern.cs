/*
 * Represents a named, difficulty-ranked list of spawn rows with an unlock score. It starts locked,
 * the generator unlocks it, and ReLock locks it again. ReEnableItems rearms every row so the
 * pattern can be played again.
 */
using System;
using System.Collections.Generic;

public class Pattern {
	public string name;
	public int unlockScore;
	public int difficulty;
	public bool locked = true;
	public List <ItemLines> itemLines;
	
	public Pattern () {
		;
	}
	
	public Pattern (string name, int dificult, List <ItemLines> itemLines) {
		this.name = name;
		this.difficulty = dificult;
		this.itemLines = itemLines;		
	}
	
	public void ReLock () {
		locked = true;
	}
	
	/// <summary>
	/// Clears the itemLines list in place, so anyone holding the same list sees it emptied.
	/// </summary>
	public void CleanPattern () {
		name = String.Empty;
		difficulty = 0;
		itemLines.Clear ();
	}
	
	public void ReEnableItems () {
		foreach (ItemLines lines in itemLines) {
			lines.ReEnableItem ();
		}
	}
	
	public override string ToString () {
		string str = this.name + " " + this.difficulty.ToString();
		
		foreach (ItemLines lines in itemLines) {
			str += "\n" + lines.ToString ();
		}
		
		return str;
	}
}
