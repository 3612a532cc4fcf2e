public static class GameDataConst
{
    /// <summary>
    /// The level scenes by planet: PlanetData[planet - 1][level - 1]. Levels are numbered across
    /// planets, so planet 2 level 3 is "AT 18".
    /// </summary>
    public static readonly string[][] PlanetData = {
        new[] {"AT 1", "AT 2", "AT 3", "AT 4", "AT 5", "AT 6", "AT 7", "AT 8", "AT 9", "AT 10", "AT 11", "AT 12", "AT 13", "AT 14", "AT 15"},
        new[] {"AT 16", "AT 17", "AT 18", "AT 19", "AT 20", "AT 21", "AT 22", "AT 23", "AT 24", "AT 25", "AT 26", "AT 27", "AT 28", "AT 29", "AT 30"}
    };
}
