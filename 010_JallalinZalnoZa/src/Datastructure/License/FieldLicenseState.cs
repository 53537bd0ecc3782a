namespace Jallalin.ZalnoZa.Datastructure.License
{
    /// <summary>
    /// The values are out of declaration order (Show=2, Exclude=1, Hide=3), and none is 0.
    /// default(FieldLicenseState) therefore matches no member.
    /// </summary>
    public enum FieldLicenseState
    {
        Show = 0x2,
        Exclude = 0x1,
        Hide = 0x3,
        // Shown, and opened in the field list (the "Custom Members" folder of an unlicensed cube).
        ShowAndExpand = 0x4
    }
}
