namespace WelleLia.CubeBrowser.Package
{
    /// <summary>
    /// A system notice sent with the version check: the program version it belongs to, such as
    /// "2.5.1", and its text.
    /// </summary>
    public class SystemMessage
    {
        public string Version { get; private set; }
        public string Text { get; private set; }

        public SystemMessage(string version, string text)
        {
            Version = version;
            Text = text;
        }
    }
}
