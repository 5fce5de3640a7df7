/*
 * Contract for objects handed a new Font through ChangeLanguage.
 */
using UnityEngine;

public interface UILanguageChangedListener {
    void ChangeLanguage(Font newFont);
}
