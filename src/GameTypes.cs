/*
 * Shared game data: a score-source enum, inspector-serializable structs for difficulty thresholds,
 * burger item speeds and quantities, and height-based score bonuses, plus delegate types for
 * reading and setting a score, initializing a GameObjectPool, and int or Recipe callbacks.
 */
using UnityEngine;

public enum ScoreSource { Item, Burger, Recipe, Combo, Count };

[System.Serializable]
public struct DifficultyLimits {
    public int medium;
    public int hard;
}

[System.Serializable]
public struct HamburguerValues {
    [HideInInspector]
    public float defaultItemSpeed;
    public float itemSpeed;
    public float itemMaxSpeed;
    public float addPercentage;
    public float comboAddSpeed;
    public int hamburgerQuantity; //This number determines the max number of hamburgus
    public int hamburgerScoreValue;
}

[System.Serializable]
public struct HeightBonus {
    public int height;
    public float scoreFactor;
    public string text;
}

public delegate int ScoreGetter();
public delegate void ScoreSetter(int newScore);
public delegate void PoolInitializer(GameObjectPool pool, GameObject bullet);
public delegate void VoidInt(int i);
public delegate void VoidRecipe(Recipe r);
