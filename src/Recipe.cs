/*
 * Holds recipe data: ingredient names, scores, difficulty and per-recipe match counters. Its name
 * is hashed into the locale key, and its sprite is loaded lazily from Resources/Recipes/<name>.
 * Reset zeroes the counters.
 */
using UnityEngine;

public class Recipe {
	
	public static readonly int MAX_ITEM_COUNT = 5;
	public static readonly string NULL_RECIPE_NAME = "burger";
	
	public bool locked = true;
	public string[] itemNames;
	
	public int unlockScore;
	public int score;
	
	public int difficulty;
	
	public bool or;
	public int orCount;
	public int andBreadItems;
	/// <summary>
	/// Fixed at MAX_ITEM_COUNT entries, which Reset zeroes in place.
	/// </summary>
	public int[] andItems = new int[MAX_ITEM_COUNT];
	
	public GameObject model;
	
	public bool completed;
	
	private string name;
	/// <summary>
	/// Setting Name recomputes localeId. The full constructor sets both fields directly.
	/// </summary>
	public string Name {
		get {
			return name;
		}
		
		set {
			name = value;
			localeId = Animator.StringToHash (name);
		}
	}
	
	private Sprite image;
	
	public Sprite Image {
		get {
			if (image == null) {
				// Loaded on first access. If no sprite is found, it stays null and is looked up
				// again on every access.
				image = Resources.Load <Sprite> ("Recipes/" + name);
			}
			
			return image;
		}
	}
	
	private int localeId;
	
	public string LocalizedName {
		get {
			return MelberexLocale.GetString (localeId);
		}
	}
	
	public Recipe () {
		image = null;
		completed = false;
		Reset ();
	}

	public Recipe (string name, bool or, string[] itemNames, int difficulty, int score) {
		this.name = name;
		this.or = or;
		this.itemNames = itemNames;
		this.difficulty = difficulty;
		this.score = score;
		
		localeId = Animator.StringToHash (this.name);
		
		completed = false;
		Reset ();
	}
	
	public void Reset () {		
		orCount = 0;
		andBreadItems = 0;
		
		for (int i = 0; i < andItems.Length; ++i) {
			andItems[i] = 0;
		}
	}
}
