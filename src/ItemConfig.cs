/*
 * Holds item definitions sorted by name so Get can look them up by binary search, and builds model
 * pools for the items that can appear. Initialize must run before Get. It also needs the pattern
 * generator loaded, because it checks which names the patterns use. GetRandomModel draws only
 * normal ingredients found in the spawner's current pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemConfig : ScriptableObject {
	public ItemDefinition[] items;
	
	private ItemDefinition binSearchParam;
	
	public void Initialize () {
		// The sort uses CompareTo, which orders by name. The binary search in Get depends on this
		// order.
		Array.Sort (items);
		
		for (int i = 0; i < items.Length; ++i) {
			ItemDefinition item = items [i];
			
			// Only bread, combo, bad and pattern-used items get a pool. Every other item keeps a
			// null modelsPool.
			if (item.type == Type.Bread
				|| item.type == Type.Combo
				|| item.type == Type.Bad
				|| isInAnyPattern (item.name)) {
				item.Initialize ();
			}
		}
		
		// A single probe object is reused for every lookup.
		binSearchParam = new ItemDefinition ();
	}
	
	private bool isInAnyPattern (string itemName) {
		foreach (List<Pattern> patternList in Game.GetInstance().GetPatterGenerator().GetPatternsLists()) {
			foreach (Pattern pattern in patternList) {
				foreach (ItemLines itemLines in pattern.itemLines) {
					foreach (string iname in itemLines.itemsNames) {
						if (itemName.Equals (iname)) {
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	public ItemDefinition Get (string name) {
		binSearchParam.name = name;
		
		int index = Array.BinarySearch (items, binSearchParam);
		
		// A negative index means no definition has this name.
		if (index < 0) {
			return null;
		}
		
		return items[index];
	}
	
	public GameObject GetRandomModel () {
		int randomIndex;
		
		// Keeps drawing until it hits a normal ingredient in the current pattern. If no item
		// qualifies, the loop does not end.
		do {
			randomIndex = UnityEngine.Random.Range (0, items.Length);
		} while (items[randomIndex].type == Type.Bread
				|| items[randomIndex].type == Type.Bad
				|| items[randomIndex].type == Type.Combo
				|| !Game.GetInstance().GetSpawner().IsItemInPattern (items[randomIndex].name));
		
		GameObject model = items [randomIndex].modelsPool.Create ();
		model.name = items [randomIndex].name;
		
		return model;
	}
}

[Serializable]
public class ItemDefinition : IComparable <ItemDefinition> {
	public string name;
	public Type type;
	public int score;
	
	public GameObject model;
	public int poolSize;
	
	[HideInInspector]
	public GameObjectPool modelsPool;
	
	public void Initialize () {
		if (model == null) {
			return;
		}
		
		modelsPool = new GameObjectPool ();
		modelsPool.Initialize (model, poolSize);
	}
	
	/// <summary>
	/// A null item sorts before any definition. Names are compared with the culture-sensitive
	/// string CompareTo.
	/// </summary>
	public int CompareTo (ItemDefinition other) {
		if (other == null) {
			return 1;
		}
		
		return name.CompareTo (other.name);
	}
	
	public override string ToString () {
		return "item: " + name;
	}
}
