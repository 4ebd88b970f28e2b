namespace Utils.Enums
{
    /// <summary>
    /// Screen ratios of phones and tablets, long side to short side, in the order of
    /// AspectRatioUtils' table.
    /// </summary>
    public enum AspectRatio
    {
        R4X3,
        R3X2,
        R16X10,
        R16X9,
        R18X9,
        R19X9,
        R19_5X9,
        R20X9
    }
}
