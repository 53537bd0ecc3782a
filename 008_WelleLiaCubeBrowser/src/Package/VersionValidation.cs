namespace WelleLia.CubeBrowser.Package
{
    /// <summary>
    /// The server's verdict on one version (application, structure, licence or cube), sent as a
    /// single byte.
    /// </summary>
    public enum VersionValidation : byte
    {
        Valid = 0,
        UpdateAvailable = 1,
        UpdateRequired = 2
    }
}
