/*
 * Holds the browser's user settings as static properties and moves them between those properties
 * and an XML file in the user data folder. Load resets the defaults and then reads the file if it
 * exists. If the file is missing or cannot be read, Load falls back to LoadFromOld, which imports
 * values from the program's .exe.config file. When the file was missing, Load then writes a new
 * settings file through Save. Callers should run Load before reading ServerList or HttpServerList,
 * because both lists are only created there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using WelleLia.FileControl;

namespace CubeBrowserConfig
{
    public class ConfigurationBrowser
    {
        #region Settings.Config

        public static bool HttpProtocol { get; set; }
        public static string HttpServer { get; set; }

        public static bool AutoProxy { get; set; }
        public static bool AutoServer { get; set; }

        public static string ProxyType { get; set; }
        public static string ProxyHost { get; set; }
        public static string ProxyUsername { get; set; }
        public static string ProxyPassword { get; set; }

        public static string LastVersion { get; set; }
        public static string LastUsername { get; set; }

        public static List<string> ServerList { get; private set; }
        public static List<HttpServerDefinition> HttpServerList { get; private set; }

        /// <summary>
        /// Set to true at the end of every Load path, including the one where migration from the
        /// old config fails.
        /// </summary>
        public static bool Loaded { get; private set; }

        private static string SettingFilePath => Path.Combine(FilePath.UserData, "Settings.config");

        /// <summary>
        /// Rebuilds the state from scratch on each call. ServerList gets a fresh empty list, and
        /// HttpServerList gets the two built-in entries, which stay in place unless the file has an
        /// HttpServerList element.
        /// </summary>
        public static void Load()
        {
            ServerList = new List<string>();
            HttpServer = "auto";
            HttpServerList = new List<HttpServerDefinition>()
            {
                new HttpServerDefinition("appserver01.example", "Production"),
                new HttpServerDefinition("appserver02.example", "Backup")
            };
            
            try
            {
                // First run or deleted file: import the legacy settings, then try to persist them.
                // A failed Save is ignored so that loading still succeeds.
                if (!File.Exists(SettingFilePath))
                {
                    LoadFromOld();
                    try
                    {
                        Save();
                    }
                    catch
                    {
                    }

                    Loaded = true;
                    return;
                }

                var reader = new XmlTextReader(SettingFilePath);
                reader.XmlResolver = null;
                // Throws if the root element is not "configuration". That exception is caught
                // below, so the legacy import runs instead.
                reader.ReadStartElement("configuration");
                while (reader.Read())
                {
                    // Only start tags are dispatched. Any element name not listed in the switch is
                    // skipped and its property keeps its earlier value.
                    if (reader.NodeType != XmlNodeType.Element) { continue; }
                    switch (reader.Name)
                    {
                        case "HttpProtocol":
                            // Only the exact text "true" gives true. "True", "1" or an empty
                            // element all give false.
                            HttpProtocol = (reader.ReadElementContentAsString() == "true");
                            break;
                        
                        case "HttpServer":
                            HttpServer = reader.ReadElementContentAsString();
                            break;

                        case "ProxyType":
                            ProxyType = reader.ReadElementContentAsString();
                            break;

                        case "ProxyHost":
                            ProxyHost = reader.ReadElementContentAsString();
                            break;

                        case "ProxyUsername":
                            ProxyUsername = reader.ReadElementContentAsString();
                            break;

                        case "ProxyPassword":
                            ProxyPassword = reader.ReadElementContentAsString();
                            break;

                        case "LastVersion":
                            LastVersion = reader.ReadElementContentAsString();
                            break;

                        case "LastUsername":
                            LastUsername = reader.ReadElementContentAsString();
                            break;

                        case "AutoProxy":
                            AutoProxy = (reader.ReadElementContentAsString() == "true");
                            break;

                        case "AutoServer":
                            AutoServer = (reader.ReadElementContentAsString() == "true");
                            break;

                        case "ServerList":
                            // ReadSubtree limits the search to this element, so Server children of
                            // HttpServerList are not picked up here. Entries are appended to the
                            // list that Load just cleared.
                            var servReader = reader.ReadSubtree();
                            while (servReader.ReadToFollowing("Server"))
                            {
                                ServerList.Add(servReader.ReadElementContentAsString());
                            }
                            break;

                        case "HttpServerList":
                            // The defaults are dropped only when the file lists its own servers.
                            // If the element is present but empty, the list ends up empty.
                            HttpServerList.Clear();
                            var httpServReader = reader.ReadSubtree();
                            while (httpServReader.ReadToFollowing("Server"))
                            {
                                string name = httpServReader.GetAttribute("name");
                                // The name attribute must be read before
                                // ReadElementContentAsString, because that call moves the reader
                                // past the element. The URL is the element text, for example
                                // <Server name="Backup">host</Server> gives Url "host" and Name
                                // "Backup".
                                string url = httpServReader.ReadElementContentAsString();
                                HttpServerList.Add(new HttpServerDefinition(url, name));
                            }
                            break;
                    }
                }

                reader.Close();
            }
            catch (Exception)
            {
                // Any parse or I/O error falls back to the legacy import. If that import also
                // throws, automatic proxy and server selection are switched on.
                try
                {
                    LoadFromOld();
                }
                catch
                {
                    AutoServer = true;
                    AutoProxy = true;
                }
            }

            Loaded = true;
        }

        /// <summary>
        /// Writes every property back in the same element layout that Load reads, so a Save
        /// followed by a Load round-trips the values. FileMode.Create truncates an existing file.
        /// Any failure is rethrown as a general exception with the cause kept as the inner
        /// exception.
        /// </summary>
        public static void Save()
        {
            try
            {
                var settings = new XmlWriterSettings();
                settings.Indent = true;

                var fs = new FileStream(SettingFilePath, FileMode.Create);
                var w = XmlWriter.Create(fs, settings);
                try
                {
                    w.WriteStartElement("configuration");
                    
                    w.WriteElementString("HttpProtocol", HttpProtocol ? "true" : "false");
                    w.WriteElementString("HttpServer", HttpServer);
                    
                    w.WriteElementString("ProxyType", ProxyType);
                    w.WriteElementString("ProxyHost", ProxyHost);
                    w.WriteElementString("ProxyUsername", ProxyUsername);
                    w.WriteElementString("ProxyPassword", ProxyPassword);

                    w.WriteElementString("LastVersion", LastVersion);
                    w.WriteElementString("LastUsername", LastUsername);

                    w.WriteElementString("AutoProxy", AutoProxy ? "true" : "false");
                    w.WriteElementString("AutoServer", AutoServer ? "true" : "false");

                    w.WriteStartElement("ServerList");
                    foreach (string server in ServerList)
                    {
                        w.WriteElementString("Server", server);
                    }
                    w.WriteEndElement();

                    w.WriteStartElement("HttpServerList");
                    foreach (HttpServerDefinition hsd in HttpServerList)
                    {
                        w.WriteStartElement("Server");
                        // Each server is stored as an element with a name attribute and the URL as
                        // text, which matches the parsing in Load.
                        w.WriteAttributeString("name", hsd.Name);
                        w.WriteString(hsd.Url);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();

                    w.WriteEndElement();
                }
                finally
                {
                    // The writer is closed before the stream so that its buffered output reaches
                    // the file.
                    w.Close();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save settings", ex);
            }
        }

        /// <summary>
        /// Imports settings from the application's XML .exe.config file. Every exception is
        /// swallowed, so any properties set before a failure keep their values.
        /// </summary>
        private static void LoadFromOld()
        {
            try
            {
                var configPath = Path.Combine(FilePath.ProgramFolder, "CubeBrowser.exe.config");

                var doc = new XmlDocument();

                XmlNode servers = null;
                XmlNode proxySocks5 = null;

                var reader = XmlReader.Create(configPath);
                doc.Load(reader);
                reader.Close();
                foreach (XmlNode node in doc.GetElementsByTagName("setting"))
                {
                    if (node.Attributes == null) { continue; }
                    // A setting element without a name attribute makes this line throw, which ends
                    // the import through the catch below.
                    switch (node.Attributes["name"].Value)
                    {
                        case "Servers":
                            // The value is taken from two levels below the setting element. Each
                            // child of that node holds one server as its text.
                            servers = node.FirstChild.FirstChild;
                            break;
                        case "ProxySocks5":
                            proxySocks5 = node.FirstChild;
                            break;
                    }
                }

                if (proxySocks5 != null)
                {
                    // Splits the legacy proxy string into parts. For example,
                    // "http|proxy:8080@user:u@pass:p" gives Type "http", Address "proxy:8080",
                    // User "u" and Pass "p". Without a "type|" prefix, Type is empty and the
                    // default Socks5 branch is taken.
                    var m = Regex.Match(proxySocks5.InnerText, @"(?:(?<Type>[^|]+)\|)?(?<Address>[^@]+)(?:@user:(?<User>[^@]+))?(?:@pass:(?<Pass>.*))?");

                    switch (m.Groups["Type"].Value.ToLower())
                    {
                        case "http":
                            ProxyType = "Http";
                            break;
                        case "http11":
                            ProxyType = "Http11";
                            break;
                        default:
                            ProxyType = "Socks5";
                            break;
                    }
                    ProxyHost = m.Groups["Address"].Value;
                    ProxyUsername = m.Groups["User"].Value;
                    ProxyPassword = m.Groups["Pass"].Value;
                }

                // Runs whether or not a proxy entry was found. When it applies, it overrides the
                // type chosen by the switch above.
                if (ProxyHost == string.Empty)
                {
                    // If not using http proxy, then use Http11 because that is direct
                    ProxyType = "Http11";
                }

                if (servers != null)
                {
                    foreach (XmlNode n in servers.ChildNodes)
                    {
                        // Reads the text node of each child, so a child without text would throw
                        // here and abort the rest of the import.
                        ServerList.Add(n.FirstChild.Value);
                    }
                }

                // A successful import always switches on automatic proxy and server selection,
                // whatever the old file contained.
                AutoProxy = true;
                AutoServer = true;

                if (ProxyHost == string.Empty)
                {
                    HttpProtocol = true;
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Pairs a server URL with a display name. Note that the constructor takes the URL first,
        /// while the saved XML puts the name in an attribute and the URL in the element text.
        /// </summary>
        public class HttpServerDefinition
        {
            public string Url { get; set; }
            public string Name { get; set; }

            public HttpServerDefinition(string url, string name)
            {
                Url = url;
                Name = name;
            }
        }
    }
}
