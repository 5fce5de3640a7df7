/// <summary>
/// Paths, under the settings root menu, of the objects CNRootMenu looks up.
/// </summary>
public class CNIds
{
    public static readonly CNIds ACHIEVEMENTS = new CNIds("Achievements");
    public static readonly CNIds LEADERBOARD = new CNIds("Leaderboard");
    public static readonly CNIds LEGAL = new CNIds("Legal");

    public string Path { get; private set; }

    private CNIds(string path)
    {
        Path = path;
    }
}
