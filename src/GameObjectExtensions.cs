/*
 * Finds descendants by dot-separated names. Each segment matches only direct children of the
 * previous match.
 */
using UnityEngine;

public static class GameObjectExtensions
{
 	/// <summary>
 	/// For "a.b.c", the method finds child a, then b under a, then c under b. A missing middle
 	/// segment leaves root null for the next lookup.
 	/// </summary>
 	public static GameObject FindWithPath(this GameObject root, string pathToChild)
	{
		int indexOfDot = pathToChild.IndexOf ('.');

		while (indexOfDot != -1)
		{
			string childName = pathToChild.Substring(0, indexOfDot);

			root = root.FindChild(childName);
			
			pathToChild = pathToChild.Substring(indexOfDot + 1);

			indexOfDot = pathToChild.IndexOf('.');
		}

		return root.FindChild(pathToChild);
	}


	/// <summary>
	/// Returns the first direct child with that exact name, or null if none.
	/// </summary>
	public static GameObject FindChild(this GameObject parent, string childName)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.name == childName)
			{
				return child.gameObject;
			}
		}
		return null;
	}
}
