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
        Disabled,
        // A part that is not drawn at all (scroll bar arrows and thumb ends).
        Hidden
    }
}
