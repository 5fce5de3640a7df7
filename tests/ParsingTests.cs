/*
 * Checks the parsers on their own: pattern rows into per-list Pattern objects, recipe rows into
 * the RecipeBook, and Locale's placeholder formatting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ParsingTests
{
    [Fact]
    public void Patterns_own_the_rows_above_their_header_skip_empty_lines_and_the_first_two_lines()
    {
        PatternGenerator generator = new PatternGenerator();
        // The rows above a header belong to it and are read upward. Pattern a's nearest row gives
        // time 1 and items "", "Cheese", "", with _Good dropped. The row above it gives 1.5, which
        // is its own 0.5 added to that 1. Pattern b ends up ahead of a in list 1.
        generator.ParsePatternsCsv("Pattern,9,never,0\nPattern,9,read,0\n0.5,Patty_Good,,Fireworks1_Bad\n\n1,,Cheese_Good,\nPattern,100,a,1\n\n0.2,Bread_Good,,\nPattern,0,b,1\n");

        List<List<Pattern>> lists = generator.GetPatternsLists();
        Assert.Equal(2, lists.Count);
        Assert.Empty(lists[0]);
        Pattern b = lists[1][0], a = lists[1][1];
        Assert.Equal(0, b.unlockScore);
        Assert.Equal(new[] { "Bread", "", "" }, b.itemLines[0].itemsNames);
        Assert.Equal(100, a.unlockScore);
        Assert.Equal(2, a.itemLines.Count);
        Assert.Equal(new[] { "", "Cheese", "" }, a.itemLines[0].itemsNames);
        Assert.Equal(1f, a.itemLines[0].time);
        Assert.Equal(new[] { "Patty", "", "Fireworks1" }, a.itemLines[1].itemsNames);
        Assert.Equal(1.5f, a.itemLines[1].time);
    }

    [Fact]
    public void Recipes_skip_the_header_pad_items_to_five_and_read_the_or_flag()
    {
        HostProcess.UseFreshData();
        SaveBehaviour.instance = new GameObject("save").AddComponent<SaveBehaviour>();
        RecipeBook book = RecipeBook.Instance;
        // The header row and the blank line are skipped, and items are padded with empty names to
        // five. An unlock score above zero leaves a recipe locked without adding it to
        // justUnlocked.
        book.ParseRecipesCsv("Recipe,Prefab,UnlockScore,Score,Type,Difficulty,Item1\nfirst,none,0,150,AND,0,Patty,Cheese\n\nsecond,none,500,120,OR,1,Bread,Lettuce,Tomato,Pickles,Cheese\n");

        Assert.Equal(2, book.Count);
        Recipe first = book.Recipes[0], second = book.Recipes[1];
        Assert.False(first.locked);
        Assert.False(first.or);
        Assert.Equal(new[] { "Patty", "Cheese", "", "", "" }, first.itemNames);
        Assert.Equal(150, first.score);
        Assert.True(second.locked);
        Assert.True(second.or);
        Assert.Equal(1, second.difficulty);
        Assert.Equal(500, second.unlockScore);
        Assert.Empty(book.justUnlocked);
    }

    [Fact]
    public void Locale_fills_placeholders_in_order()
    {
        Locale.InitWithText("format_test: %d of %s at %f, 100%% sure %x\n", "test");

        // %d, %s and %f fill in order, with %f at two decimals; %% becomes a single %, and %x is
        // left as written.
        Assert.Equal("3 of five at 1.50, 100% sure %x", Locale.GetString("format_test", 3, "five", 1.5f));
    }
}
