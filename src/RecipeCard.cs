/*
 * Shows one recipe at a time from a list and pages through the list on horizontal input, wrapping
 * at both ends. Enter subscribes ChangeRecipe to the input handler's horizontal-move event and
 * Exit unsubscribes it, so the two calls must be paired.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecipeCard : MonoBehaviour, UILanguageChangedListener {

    private List<Recipe> recipes;
    private int recipeIndex;
    public Text boolConditionField;
    public Text nameField;
    public Text scoreField;
    public Image image;

	public void ChangeLanguage(Font newFont) {
        
    }

    public void Enter(List<Recipe> recipes) {
        this.recipes = recipes;
        
        // On an empty list it returns before subscribing, so no paging can index into the list.
        if (recipes.Count == 0) {
            return;
        }

        recipeIndex = 0;
        RefreshRecipeContent();
        InputHandler.Instance.movedHorizontally += ChangeRecipe;
    }

    public void Exit() {
        InputHandler.Instance.movedHorizontally -= ChangeRecipe;
    }

    public void ChangeRecipe(int direction) {
        SoundManager.instance.PlayEvent(SoundEventId.TAP_BUTTON);
        // Wrap-around example with 4 recipes: moving +1 from index 3 gives 4, which resets to 0;
        // moving -1 from 0 gives -1, which becomes 3.
        recipeIndex += direction;
        if (recipeIndex == recipes.Count) {
            recipeIndex = 0;
        } else if (recipeIndex < 0) {
            recipeIndex = recipes.Count - 1;
        }
        var animator = GetComponent<Animator>();
        animator.speed = 2.0f;
        // The animator is rebound so the slide replays from the start; the slide's animation event
        // refreshes the content.
        animator.Rebind();
        if (direction == 1) {
            animator.Play("recipe_left");
        } else {
            animator.Play("recipe_right");
        }
    }

    public void RefreshRecipeContent() {
        var recipe = recipes[recipeIndex];
        nameField.text = recipe.LocalizedName;
        image.sprite = recipe.Image;
        // Locked recipes show the unlock score and an image dimmed to 0.3 alpha. Unlocked recipes
        // show their score and an or/and condition label at full alpha.
        if (recipe.locked) {
            boolConditionField.text = Locale.GetString(LocaleIds.recipe_unlock_score, recipe.unlockScore);
            scoreField.text = MelberexLocale.GetString(LocaleIds.locked);
            image.CrossFadeAlpha(0.3f, 0, true);
        } else {
            scoreField.text = Locale.GetString(LocaleIds.recipe_score, recipe.score);
            boolConditionField.text = MelberexLocale.GetString(recipe.or ? LocaleIds.or_recipe : LocaleIds.and_recipe);
            image.CrossFadeAlpha(1f, 0, true);
        }
    }
}
