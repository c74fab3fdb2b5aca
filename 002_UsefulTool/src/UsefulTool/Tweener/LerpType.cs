namespace UsefulTool.Tweener
{
    /// <summary>
    /// TIME: value is the duration in seconds. SPEED: value multiplies delta time.
    /// </summary>
    public enum LerpType
    {
        TIME,
        SPEED
    }
}
