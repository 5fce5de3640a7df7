/*
 * Popup showing recipe cards after a run or as a preview. It has three entry modes: a single given
 * recipe, the cheapest still-locked recipe, or all recipes unlocked since the last show. The last
 * mode also marks the popup on screen, so Escape acts as the play button. Pressing play plays the
 * out animation, hides the card and tells the game the unlocks were accepted.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RecipesUnlock : AnimatedPopup, UILanguageChangedListener
{
	RecipeCard recipeCard;
	Text title;
	/// <summary>
	/// Set only by EnterNewUnlocks and cleared by HandlePlayButton, so Escape acts only in that
	/// mode.
	/// </summary>
	bool onScreen;
	
	void Awake()
	{
		InitAndListenLanguageChange();
		// The card and title are found by dot paths through nested children. Renaming those
		// children breaks Awake.
		recipeCard = gameObject.FindWithPath("recipes_container.recipes_container.recipes").GetComponent<RecipeCard>();
		title = gameObject.FindWithPath("recipes_container.recipes_container.recipes_title").GetComponent<Text>();
	}

    public void EnterJustUnlock(Recipe r)
    {
		animator.Play("recipepopup_next_unlock");
		title.text = "Recipe Unlocked!";
		recipeCard.Enter(new List<Recipe>() { r });
	}

	public void EnterNextUnlock()
	{
		animator.Play("recipepopup_next_unlock");
		title.text = "Next Recipe";

		// Keeps the locked recipe with the lowest unlockScore. Locked scores 300, 150, 150 keep
		// the first 150, since only a strictly lower score replaces it. With none locked, an empty
		// list is passed to the card.
		List<Recipe> recipeBookRecipes = RecipeBook.Instance.Recipes;
		List<Recipe> recipesToShow = new List<Recipe>();

		for (int i = 0; i < recipeBookRecipes.Count; i++)
		{
			if (recipeBookRecipes[i].locked)
			{
				if (recipesToShow.Count == 0 || recipesToShow[0].unlockScore > recipeBookRecipes[i].unlockScore)
				{
					recipesToShow.Clear();
					recipesToShow.Add(recipeBookRecipes[i]);
				}
			}
		}

		recipeCard.Enter(recipesToShow);
	}

	public void EnterNewUnlocks()
	{
		onScreen = true;
		animator.Play("recipepopup_in");
		title.text = Locale.GetString(LocaleIds.unlocked);
		// The list is copied before justUnlocked is cleared, so the card keeps its recipes. A
		// second call with no new unlocks shows none.
		List<Recipe> newList = new List<Recipe>();
		RecipeBook.Instance.justUnlocked.ForEach(r =>  {
			newList.Add(r);
		});

		RecipeBook.Instance.justUnlocked.Clear();

		recipeCard.Enter(newList);

		// With exactly one recipe, only buttons whose name contains "play" stay active, and the
		// left/right arrow images are hidden. With zero or several, every button and the arrows are
		// shown again.
		if (newList.Count == 1)
		{
			foreach (Button button in buttons)
			{
				bool shouldDeactive = !button.name.ToLower().Contains("play");
				button.enabled = !shouldDeactive;
				button.gameObject.SetActive(!shouldDeactive);
			}
			
			Utils.getChildByNameRecursively(transform, "btn_left").GetComponent<Image>().enabled = false;
			Utils.getChildByNameRecursively(transform, "btn_right").GetComponent<Image>().enabled = false;
		} else {
			foreach (Button button in buttons)
			{
				button.enabled = true;
				button.gameObject.SetActive(true);
			}
			
			Utils.getChildByNameRecursively(transform, "btn_left").GetComponent<Image>().enabled = true;
			Utils.getChildByNameRecursively(transform, "btn_right").GetComponent<Image>().enabled = true;
		}
	}

	void Update()
	{
		if (onScreen && Input.GetKeyUp(KeyCode.Escape))
		{
			HandlePlayButton();
		}
	}

	public void HandlePlayButton()
	{
		onScreen = false;
		animator.Play("recipepopup_out");
		recipeCard.Exit();
		Game.GetInstance().RecipesUnlockAccepted();
	}

	public void ChangeLanguage(Font newFont) {}

}
