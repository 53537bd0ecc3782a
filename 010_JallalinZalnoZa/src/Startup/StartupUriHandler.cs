namespace Jallalin.ZalnoZa.Startup
{
    /// <summary>
    /// Links of the form "cubebrowser://42/" start the program with a document id (Program.ResolveFilename).
    /// The prefix is lower case: the argument is lower-cased before it is matched.
    /// </summary>
    internal static class StartupUriHandler
    {
        internal const string URI_PROTOCOL_PREFIX = "cubebrowser://";
    }
}
