/// <summary>
/// The hint's description of each mission, indexed as LevelManager's missionsMatrix:
/// [level, mission]. Row 0 and column 0 are never shown.
/// </summary>
public class GameText
{
    /// <summary>
    /// Shared by every parking cell of the table below.
    /// </summary>
    private const string park = "Drive to the marked spot and park the car there.";
    /// <summary>
    /// Shared by every police-mission cell of the table below.
    /// </summary>
    private const string police = "Reach the marked spot without letting the police car hit you.";

    /// <summary>
    /// 11 rows by 4 columns: rows 1 to 10 are the levels and columns 1 to 3 the missions, so
    /// gameText[3, 3] is the 85-second text.
    /// </summary>
    public static string[,] gameText = new string[,]
    {
        { "", "", "", "" },
        { "", park, park, police },
        { "", park, park, "Reach the marked spot within 100 seconds." },
        { "", park, park, "Reach the marked spot within 85 seconds." },
        { "", "Reach the marked spot within 100 seconds.", "Reach the marked spot with no more than 30% damage.", park },
        { "", park, police, park },
        { "", "Reach the marked spot with no more than 20% damage.", "Reach the marked spot within 130 seconds.", "Reach the marked spot within 60 seconds." },
        { "", park, police, park },
        { "", "Reach the marked spot within 105 seconds.", park, police },
        { "", "Reach the marked spot within 85 seconds.", park, "Reach the marked spot within 95 seconds." },
        { "", "Reach the marked spot with no more than 20% damage.", "Reach the marked spot within 70 seconds.", police },
    };
}
