namespace EnumeratorsType
{
    public enum GameMod { easy, hard }

    /// <summary>
    /// Where the tutorial arrow sits; the arrow turns by 45 degrees times the value.
    /// </summary>
    public enum PositionOnTheDcreen { Left = 0, Bottom_Right = 3, Top_Left = 7 }
}
