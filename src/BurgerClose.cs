/*
 * Sets the game flag that lets recipe unlock popups show again.
 */
using UnityEngine;

public class BurgerClose : MonoBehaviour
{
    public void OnBurgerCloseEnd()
    {
        Game.GetInstance().canShowRecipeUnlock = true;
    }
}
