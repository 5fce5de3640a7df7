/*
 * Callback type receiving a GameObject; WebView passes its own object when closed.
 */
using UnityEngine;

public delegate void GameObjectHandler(GameObject gameObject);
