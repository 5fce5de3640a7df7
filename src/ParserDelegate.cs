/// <summary>
/// Callback type receiving a block of config text, returning nothing.
/// </summary>
public delegate void ParserDelegate(string configText);
