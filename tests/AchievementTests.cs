/*
 * Checks achievements directly against the config loaded from Resources, with no screen involved.
 * The first test calls Track on one achievement of each kind and reads back changed, Completed and
 * count. The second test initializes AchievementTracker with five achievements, lets the shared
 * SceneFixture close one burger and then reads what the tracker still holds. HostProcess turns off
 * parallel test runs for the assembly, so the static tracker and fixture state are never touched
 * by two tests at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Achievement tracking, which no screen of this build reaches: each kind's rule, and the
/// tracker fed by a running game.</summary>
[Collection("scene")]
public class AchievementTests
{
    readonly SceneFixture scene;

    /// <summary>
    /// Resources.Load caches by path, so every access returns the same config object. The last
    /// assertions of the first test expect Get to return a new definition on each call, which keeps
    /// the action change made below from reaching later lookups.
    /// </summary>
    static AchievementConfig Config { get { return (AchievementConfig)Resources.Load("config/achievementConfig"); } }

    public AchievementTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    /// <summary>
    /// The percentage goes straight to Achievement.Create: points50000 created at 50 is expected to
    /// start with a count of 25000, half of its goal.
    /// </summary>
    static Achievement Create(string id, float percentage = 0f)
    {
        return Achievement.Create(Config.Get(id), percentage);
    }

    [Fact]
    public void Each_kind_of_achievement_tracks_by_its_own_rule()
    {
        bool changed;
        Achievement inRow = Create("complete3burgers");
        Assert.IsType<CompleteBurgerInRow>(inRow);
        // Only the Track with value 3 is expected to complete the in-row achievement; the earlier
        // values 2 and 4 report no change.
        inRow.Track(2, string.Empty, out changed);
        inRow.Track(4, string.Empty, out changed);
        Assert.False(changed || inRow.Completed);
        inRow.Track(3, string.Empty, out changed);
        Assert.True(changed && inRow.Completed);

        Achievement recipe = Create("sweet_burger");
        // A recipe achievement ignores other recipe names: buggy_burger leaves it untouched, and
        // only sweet_burger completes it.
        recipe.Track(1, "buggy_burger", out changed);
        Assert.False(changed || recipe.Completed);
        recipe.Track(1, "sweet_burger", out changed);
        Assert.True(recipe.Completed);

        Achievement points = Create("points50000", 50f);
        Assert.Equal(25000, points.count);
        // Starting from 25000, adding 24999 leaves it one short of 50000, and the final single
        // point completes it and reports a change.
        points.Track(24999, string.Empty, out changed);
        Assert.False(points.Completed);
        points.Track(1, string.Empty, out changed);
        Assert.True(changed && points.Completed);

        Achievement all = Create("allrecipes");
        // changed is read only after the second call, and count stays at the 4 from the first, so
        // brown_burger adds nothing here.
        all.Track(4, "BTL", out changed);
        all.Track(3, "brown_burger", out changed);
        Assert.False(changed);
        Assert.Equal(4, all.count);

        AchievementDefinition unknown = Config.Get("allrecipes");
        // An action number outside the named kinds makes Create return null, and so does an id
        // that the config does not contain.
        unknown.action = (Achievement.Action)99;
        Assert.Null(Achievement.Create(unknown, 0f));
        Assert.Null(Config.Get("no_such_achievement"));
        Assert.NotSame(Config.Get("allrecipes"), Config.Get("allrecipes"));
    }

    [Fact]
    public void The_tracker_counts_a_running_round_and_drops_what_it_completes()
    {
        // Gives the round a single recipe row, sweet_burger, whose ingredients are Patty and
        // Cheese, so the burger closed below matches it.
        scene.UseRecipes("sweet_burger,none,0,100,AND,0,Patty,Cheese\n");
        AchievementTracker.Initialize(new LinkedList<Achievement>(new[] { Create("complete1burger"), Create("complete3burgers"),
            Create("sweet_burger"), Create("100burgers"), Create("points50000") }));
        scene.NewRound();

        scene.Close("Patty", "Cheese");

        // After one closed burger, one in-row achievement is expected to remain. MAKE_RECIPE is
        // expected to give null, not an empty list, once sweet_burger completes. COMPLETE_BURGER
        // should show a count of 1, and the score achievement should match the round's score and
        // appear among the changed ones.
        Assert.Single(AchievementTracker.GetAchievements(Achievement.Action.COMPLETE_BURGER_IN_ROW));
        Assert.Null(AchievementTracker.GetAchievements(Achievement.Action.MAKE_RECIPE));
        Assert.Equal(1, AchievementTracker.GetAchievements(Achievement.Action.COMPLETE_BURGER).First.Value.count);
        Achievement points = AchievementTracker.GetAchievements(Achievement.Action.SCORE).First.Value;
        Assert.Equal(scene.Game.currentScore, points.count);
        Assert.Contains(points, AchievementTracker.changedAchievements);
    }
}
