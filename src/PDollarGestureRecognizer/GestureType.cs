namespace PDollarGestureRecognizer
{
    /// <summary>
    /// 0 is no gesture; 1 to 4 are the arrows, so Random.Range(1, 5) picks one of them.
    /// </summary>
    public enum GestureType
    {
        NONE,
        UP_ARROW,
        DOWN_ARROW,
        LEFT_ARROW,
        RIGHT_ARROW
    }
}
