/*
 * Holds achievement definitions in a ScriptableObject asset and hands out copies by id. A caller
 * can then change its definition without touching the asset's array. An unknown id logs an error
 * and yields null.
 */
using UnityEngine;

[System.Serializable]
public class AchievementDefinition
{
	public string id;
	public Achievement.Action action;
	public int targetCount;

	public AchievementDefinition( AchievementDefinition other )
	{
		id = other.id;
		action = other.action;
		targetCount = other.targetCount;
	}
}

public class AchievementConfig : ScriptableObject
{
	public AchievementDefinition[] achievementDefinitions;

	public AchievementDefinition Get( string id )
	{
		foreach( AchievementDefinition a in achievementDefinitions )
		{
			// Ids match by exact string equality, and the first matching entry wins.
			if( a.id.Equals( id ) )
				return new AchievementDefinition(a);
		}
		
		Debug.LogError( "AchievementConfig::Get(): couldn't find achievement definition with id: " + id );
		return null;
	}
}
