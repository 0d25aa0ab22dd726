/// <summary>
/// Ids of the ads the game shows.
/// </summary>
public class AdsSettings
{
    public static string bannerPreloader = "FullScreenPreloader";
}
