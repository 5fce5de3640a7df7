/// <summary>
/// Callback type that receives an Achievement and returns nothing.
/// </summary>
public delegate void AchievementDelegate(Achievement achievement);
