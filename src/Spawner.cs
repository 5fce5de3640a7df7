/*
 * Spawns items over time from the current pattern. Each frame adds scaled deltaTime to a clock and
 * fires at most one due row. Once every row has fired, it fetches a new pattern. Restart must run
 * before Update, because pattern is null until then. Items come from the Game's shared item pool
 * and are placed height units above each column's position.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	[HideInInspector]
	public int patternSize;
	
	public float height;
	public float timeBetweenPatterns;
	
	private GameObjectPool itemPool;
	
	private Pattern pattern;
	private int linesThrowed = 0;
	private float time;
	
	[HideInInspector]
	public float timeFactor = 1.0f;

	void Start () {
		itemPool = Game.GetInstance().itemPool;
	}
	
	public void Restart () {
		GetPattern ();
		
		time = 0;
		pattern.ReLock ();
		pattern.ReEnableItems ();
		
		timeFactor = 1;
	}
	
	private void GetPattern () {
		pattern = Game.GetInstance ().GetPatterGenerator ().GetPatternByDificult ();
		pattern.ReEnableItems ();
		
		linesThrowed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The clock stops while input is cancelled or the game is over.
		if (Game.GetInstance().character.cancelInput || !Game.GetInstance().alive) {
			return;
		}
		
		time += Time.deltaTime * timeFactor;

		// Once every row has fired, a new pattern starts from time 0.
		if (pattern.itemLines.Count == linesThrowed) {
			GetPattern ();
			linesThrowed = 0;
			time = 0;
		}
		
		// Scans rows from last to first. The first due, enabled row fires, and Update returns, so
		// two rows due together spawn on consecutive frames.
		for (int i = pattern.itemLines.Count - 1; i > -1; --i) {
			if (time >= pattern.itemLines[i].time && pattern.itemLines[i].enabled) {
				++linesThrowed;
				
				for (int j = 0; j <= pattern.itemLines[i].itemsNames.Length - 1; j++) {
					string itemName = pattern.itemLines[i].itemsNames[j];
					
					// Any name containing Fireworks spawns Fireworks1.
					if (itemName.Contains ("Fireworks")) {
						itemName = "Fireworks1";
					}
					
					CreateItem (itemName, j);
					
					pattern.itemLines[i].enabled = false;
				}
				
				return ;
			}
		}
	}
	
	public void ChangePattern () {
		for (int i = 0; i < pattern.itemLines.Count; i++){
			pattern.itemLines[i].enabled = false;
		}
		
		GetPattern ();
		// A negative start gives a gap: with timeBetweenPatterns at 2, a row timed 0 fires after 2
		// scaled seconds.
		time = -timeBetweenPatterns;
	}
	
	public void CreateItem (string itemName, int column) {
		// An empty name is an empty cell, so nothing spawns in that column.
		if (itemName == string.Empty) {
			return ;
		}
		
		GameObject itemObject = itemPool.Create ();
		
		// When the pool yields null, the item is skipped.
		if (itemObject == null){
			return ;
		}
		
		Vector3 newPosition = Game.GetInstance ().GetPositionFor(column);
		newPosition.y = newPosition.y + height;
		
		Item item = itemObject.GetComponent<Item>();
		// Name and column must be set first, because Activate looks up the definition by name.
		item.name = itemName;
		item.column = column;
		item.transform.localScale = Game.GetInstance().originalItemScale;
		item.transform.position = newPosition;
		item.Activate();
	}
	
	public bool IsItemInPattern (string itemName) {
		for (int i = pattern.itemLines.Count - 1; i > -1; --i) {
			for (int j = 0; j < pattern.itemLines[i].itemsNames.Length; j++) {
				if (itemName.Equals (pattern.itemLines[i].itemsNames[j])) {
					return true;
				}
			}
		}
		
		return false;
	}
}
