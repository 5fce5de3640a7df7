/// <summary>
/// Callback that takes one string.
/// </summary>
public delegate void StrDelegate(string s);
