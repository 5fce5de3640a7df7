/// <summary>
/// Callback type receiving a key and its content, returning nothing.
/// </summary>
public delegate void MergeDelegate(string key, string content);
