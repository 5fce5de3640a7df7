using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The host's scene built once in this process, loaded and past the first-launch prompt,
/// for the rule tests that need the game running. Each test sets up the state it reads.</summary>
public class SceneFixture
{
    public Game Game { get; private set; }

    public SceneFixture()
    {
        HostProcess.UseFreshData();
        UnityEngine.Random.InitState(1);
        Scene.Build();
        Frames(60);
        Object.FindObjectOfType<PPToUPrompt>().OnAcceptButton();
        Frames(120);
        Game = Game.GetInstance();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame();
            Input.Clear();
        }
    }

    /// <summary>Ends whatever round runs, recycles every item and starts a new round at the
    /// starting limit, with the spawner off so only the test's own items fall.</summary>
    public Stack NewRound()
    {
        foreach (Item item in Item.enabledItems.ToArray())
            item.Recycle();
        Game.GameOver();
        Game.ResetPositions();
        Game.sessionBestScore = 0;
        Game.Restart();
        Game.GetSpawner().enabled = false;
        return Game.character.stack;
    }

    /// <summary>An item from the game's pool, spawned in the tray's column.</summary>
    public Item Spawn(string name)
    {
        Game.GetSpawner().CreateItem(name, Game.character.stack.column);
        return Item.enabledItems[Item.enabledItems.Count - 1];
    }

    /// <summary>Catches the items, then the closing bread, lets the points labels and the burger
    /// go, and returns the burger banner's name.</summary>
    public string Close(params string[] names)
    {
        Stack stack = Game.character.stack;
        foreach (string name in names)
            stack.addChild(Spawn(name));
        stack.addChild(Spawn("Bread"));
        Frames(60);
        return Find<UnityEngine.UI.Text>("BurgerClose/burger_name").text;
    }

    /// <summary>Clears the best score and the unlocks, replaces the recipe book with these rows and
    /// points the game at it.</summary>
    public void UseRecipes(string rows)
    {
        Score.Reset();
        RecipeBook.Instance.ParseRecipesCsv("Recipe,Prefab,UnlockScore,Score,Type,Difficulty,Items\n" + rows);
        RecipeBook.Instance.Reset();
        RecipeBook.Instance.justUnlocked.Clear();
        Game.HandleInitializationCompleted();
    }

    public static T Find<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }
}

[CollectionDefinition("scene")]
public class SceneCollection : ICollectionFixture<SceneFixture> { }
