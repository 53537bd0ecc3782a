namespace Jallalin.ZalnoZa.Design
{
    /// <summary>
    /// Unlike ControlStates these are plain sequential values, not bit flags.
    /// </summary>
    public enum EnumImage
    {
        MouseDown,
        MouseOver,
        Selected,
        Standard,
        Disabled
    }
}
