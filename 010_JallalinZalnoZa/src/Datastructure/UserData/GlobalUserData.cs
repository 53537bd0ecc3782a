/*
 * Defines the settings document read and written by XmlSerializer under a configuration root: HTTP
 * server and proxy settings, the last version and user name, two auto flags and two server lists.
 * ServerList holds plain strings, while HttpServerList holds Server entries whose name is an XML
 * attribute and whose value is the element text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jallalin.ZalnoZa.Datastructure.UserData
{
	[XmlRoot("configuration")]
	public class GlobalUserData
	{ 
		[XmlElement("HttpProtocol")]
		public bool HttpProtocol = false;
		[XmlElement("HttpServer")]
		public String HttpServer = null;
		[XmlElement("ProxyType")]
		public String ProxyType = null;
		[XmlElement("ProxyHost")]
		public String ProxyHost = null;
		[XmlElement("ProxyUsername")]
		public String ProxyUsername = null;
		[XmlElement("ProxyPassword")]
		public String ProxyPassword = null;
		[XmlElement("LastVersion")]
		public String LastVersion = null;
		[XmlElement("LastUsername")]
		public String LastUsername = null;
		[XmlElement("AutoProxy")]
		public bool AutoProxy = false;
		[XmlElement("AutoServer")]
		public bool AutoServer = false;


		[XmlArray("ServerList")]
		[XmlArrayItem("Server")]
		public List<String> ServerList = null;

		[XmlArray("HttpServerList")]
		[XmlArrayItem("Server")]
		public List<Server> HttpServerList = null;

		[XmlType("Server")]
		public class Server
		{
			[XmlAttribute("name")]
			public string Name { get; set; }
			[XmlText]
			public string Value { get; set; }
		}
	}
}
