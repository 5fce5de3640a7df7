/*
 * Tests round rules on the shared scene: item and combo scoring, burger and recipe scoring, recipe
 * matching, the stack limit, difficulty, the item pool and when unlock popups appear. Each test
 * starts with NewRound, which turns the spawner off, and catches items through SceneFixture.Spawn
 * and Close. Scores and banners therefore come only from the items the test names.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules a round rests on: scoring, burgers, recipes, the limit, difficulty and pools.</summary>
[Collection("scene")]
public class RoundRuleTests
{
    /// <summary>
    /// All four recipes unlock at 0. BTL needs the same items as brown_burger, and Cheese is also
    /// in green_burger's OR list.
    /// </summary>
    const string Recipes = "brown_burger,none,0,100,AND,0,Patty,Cheese\ngreen_burger,none,0,80,OR,0,Bread,Lettuce,Tomato,Pickles,Cheese\n"
        + "BTL,none,0,100,AND,0,Cheese,Patty\nsweet_burger,none,0,50,AND,0,Cheese\n";

    readonly SceneFixture scene;
    readonly Game game;

    public RoundRuleTests(SceneFixture scene)
    {
        this.scene = scene;
        game = scene.Game;
    }

    [Fact]
    public void Items_score_their_value_and_a_combo_item_multiplies_the_next_ones()
    {
        Stack stack = scene.NewRound();
        stack.comboTime = -1f;
        stack.addChild(scene.Spawn("Patty"));
        Assert.Equal(10, game.GetScore(ScoreSource.Item));

        stack.addChild(scene.Spawn("Combo"));
        Assert.Equal(game.comboTime, stack.comboTime);
        // Cheese caught during the combo counts under ScoreSource.Combo, so the Item total keeps
        // only the Patty's 10.
        stack.addChild(scene.Spawn("Cheese"));
        Assert.Equal(20 + 10 * game.comboMultiplier, game.GetScore(ScoreSource.Combo));
        Assert.Equal(10, game.GetScore(ScoreSource.Item));
        Assert.Equal(game.currentScore.ToString(), SceneFixture.Find<Text>("HUD/score").text);
    }

    [Fact]
    public void A_burger_scores_its_height_bonus_on_the_burger_and_its_recipe()
    {
        scene.UseRecipes(Recipes);
        scene.NewRound();
        Assert.Equal("Burger", scene.Close("Patty", "Tomato"));
        Assert.Equal(100, game.GetScore(ScoreSource.Burger));
        Assert.Equal(string.Empty, SceneFixture.Find<Text>("BurgerClose/bonus_name").text);

        scene.NewRound();
        // Raising the limit to its end lets five items and the bread fit, and the tall bonus takes
        // 100 to 150 on both the burger score and the recipe score.
        game.stackCurrentMaxItems = game.stackMaxItemsEnd;
        scene.Close("Patty", "Cheese", "Patty", "Cheese", "Patty");
        Assert.Equal("TALL BURGER x1.5", SceneFixture.Find<Text>("BurgerClose/bonus_name").text);
        Assert.Equal(150, game.GetScore(ScoreSource.Burger));
        Assert.Equal(150, game.GetScore(ScoreSource.Recipe));
    }

    [Fact]
    public void Recipes_match_every_and_slot_or_an_unbroken_or_run_and_the_best_or_latest_wins()
    {
        scene.UseRecipes(Recipes);
        scene.NewRound();
        // BTL and brown_burger both match for 100, and BTL, the later row, wins. An AND recipe
        // fails on a missing or an extra item. The closing Bread joins green_burger's OR run,
        // which a Patty in the middle breaks. Cheese alone fits sweet_burger at 50 and
        // green_burger at 80, and the higher score wins.
        Assert.Equal("BTL", scene.Close("Patty", "Cheese"));
        Assert.Equal("Burger", scene.Close("Patty", "Patty"));
        Assert.Equal("Burger", scene.Close("Patty", "Cheese", "Tomato"));
        Assert.Equal("Green Burger", scene.Close("Lettuce", "Tomato"));
        Assert.Equal("Burger", scene.Close("Lettuce", "Patty", "Tomato"));
        Assert.Equal("Green Burger", scene.Close("Cheese"));
    }

    [Fact]
    public void The_limit_grows_by_one_a_burger_up_to_its_end_and_one_below_it_drops_the_bread()
    {
        scene.NewRound();
        for (int burger = 1; burger <= 4; burger++)
        {
            scene.Close("Patty");
            // If the start were 4 and the end 6, the limit after burgers one to four would read 5,
            // 6, 6, 6.
            Assert.Equal(System.Math.Min(game.stackMaxItemsStart + burger, game.stackMaxItemsEnd), game.stackCurrentMaxItems);
        }
        Assert.Equal(4, game.hamburgerQty);

        Stack stack = scene.NewRound();
        // Start minus two tomatoes leave input on. The next tomato, one below the limit, cancels
        // input and drops a Bread into the stack's column.
        for (int i = 1; i < game.stackMaxItemsStart - 1; i++)
            stack.addChild(scene.Spawn("Tomato"));
        Assert.False(game.character.cancelInput);
        stack.addChild(scene.Spawn("Tomato"));
        Assert.True(game.character.cancelInput);
        Item bread = Item.enabledItems[Item.enabledItems.Count - 1];
        Assert.Equal("Bread", bread.name);
        Assert.Equal(stack.column, bread.column);
    }

    [Fact]
    public void Difficulty_follows_the_session_best_and_changes_the_pattern()
    {
        scene.NewRound();
        Spawner spawner = game.GetSpawner();
        Assert.False(spawner.IsItemInPattern("Doughnut"));
        game.sessionBestScore = game.difficultyLimits.medium;
        game.CheckDifficulty();
        Assert.Equal(1, game.difficulty);
        Assert.True(spawner.IsItemInPattern("Doughnut"));
        game.sessionBestScore = game.difficultyLimits.hard;
        game.CheckDifficulty();
        Assert.Equal(2, game.difficulty);
        Assert.True(spawner.IsItemInPattern("Spider"));
        game.sessionBestScore = 0;
        game.CheckDifficulty();
        Assert.Equal(0, game.difficulty);
    }

    [Fact]
    public void A_full_item_pool_skips_spawns_until_missed_items_are_recycled()
    {
        scene.NewRound();
        string[] names = { "Patty", "Cheese", "Tomato", "Lettuce" };
        // Only as many items as the pool holds appear, and the two extra creations are skipped.
        for (int i = 0; i < game.itemPool.amount + 2; i++)
            game.GetSpawner().CreateItem(names[i % names.Length], 0);
        Assert.True(game.itemPool.isEmpty());
        Assert.Equal(game.itemPool.amount, Item.enabledItems.Count);

        // Eight seconds of frames let the missed items fall and return to the pool, after which a
        // spawn works again.
        SceneFixture.Frames(8 * 60);
        Assert.Empty(Item.enabledItems);
        Assert.False(game.itemPool.isEmpty());
        game.GetSpawner().CreateItem("Patty", 0);
        Assert.Single(Item.enabledItems);
    }

    [Fact]
    public void A_recipe_unlocked_while_the_burger_banner_plays_is_shown_when_it_ends()
    {
        scene.UseRecipes("brown_burger,none,0,100,AND,0,Patty,Cheese\nsweet_burger,none,200,50,AND,0,Cheese\n");
        scene.NewRound();
        Animator popup = SceneFixture.Find<Animator>("Recipes");
        // While the burger banner plays, the popup stays idle and the unlock waits in
        // justUnlocked; two seconds later the popup shows it.
        popup.Play("recipepopup_idle");
        scene.Close("Patty", "Cheese");
        Assert.Equal("recipepopup_idle", popup.state);
        Assert.Contains(RecipeBook.Instance.Recipes[1], RecipeBook.Instance.justUnlocked);

        SceneFixture.Frames(2 * 60);
        Assert.Equal("recipepopup_next_unlock", popup.state);
        Assert.Equal("Sweet Burger", SceneFixture.Find<Text>("Recipes/recipes_container/recipes_container/recipes/name").text);
    }
}
