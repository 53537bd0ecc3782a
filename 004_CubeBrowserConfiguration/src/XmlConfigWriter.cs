using System.IO;
using System.Text;
using System.Xml;

namespace CubeBrowserConfiguration
{
	internal class XmlConfigWriter : XmlTextWriter
	{
		private int openEmptyValueCount;

		public XmlConfigWriter(TextWriter w)
			: base(w)
		{
		}

		public XmlConfigWriter(Stream w, Encoding encoding)
			: base(w, encoding)
		{
		}

		public XmlConfigWriter(string filename, Encoding encoding)
			: base(filename, encoding)
		{
		}

		public override void WriteEndElement()
		{
			openEmptyValueCount = 0;
			base.WriteEndElement();
		}

		public override void WriteFullEndElement()
		{
			// With one value element open and no text, empty raw text is written before the
			// full end tag.
			if (openEmptyValueCount == 1)
			{
				WriteRaw("");
				openEmptyValueCount = 0;
				base.WriteFullEndElement();
				return;
			}
			base.WriteFullEndElement();
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			if (localName == "value")
			{
				openEmptyValueCount++;
			}
			base.WriteStartElement(prefix, localName, ns);
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			base.WriteStartAttribute(prefix, localName, ns);
		}

		public override void WriteString(string text)
		{
			// Empty text keeps the count, so an empty value still takes the raw-text path.
			if (text != "")
			{
				openEmptyValueCount = 0;
			}
			base.WriteString(text);
		}

		public override void WriteEndAttribute()
		{
			base.WriteEndAttribute();
		}
	}
}
