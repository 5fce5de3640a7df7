using UnityEngine;

/// <summary>
/// timeOut is true when the load did not finish in time.
/// </summary>
public delegate void UrlLoadedHandler(WWW www, bool timeOut);
