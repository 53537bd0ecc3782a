/*
 * Wrappers that pair PowerPoint interop objects with display text. PresentationHolder shows its
 * presentation's name. ShapeHolder keeps a shape with its slide and presentation, reads a name and
 * an optional connect ID from the shape's text, and starts with an empty dictionary of child
 * holders keyed by string.
 */
using Microsoft.Office.Interop.PowerPoint;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui
{
    public class PresentationHolder
    {
        public Presentation PPPres;

        public override string ToString()
        {
            return PPPres.Name;
        }

        public PresentationHolder(Presentation presentation)
        {
            PPPres = presentation;
        }
    }

    public class ShapeHolder
    {
        public Shape Shape;
        public Slide Slide;
        public Presentation PPPres;

        public string Name { get; set; }
        public string ConnectID { get; set; }
        public Dictionary<string, ShapeHolder> SubShapes { get; private set; }

        public ShapeHolder(Shape shape, Slide slide, Presentation presentation)
        {
            Shape = shape;
            Slide = slide;
            PPPres = presentation;

            // Vertical tabs (char 11) are turned into carriage returns (char 13) before splitting,
            // so both count as line breaks; e.g. text "Pump", a line break, then "<P1>" gives Name
            // "Pump" and ConnectID "P1".
            string[] splitText = Shape.TextFrame.TextRange.Text.Replace((char)11, (char)13).Split((char)13);
            Name = splitText[0];

            if (splitText.Length > 1)
            {
                // ConnectID is set only when the whole second line is wrapped in angle brackets;
                // otherwise it stays null.
                if (splitText[1].StartsWith("<") && splitText[1].EndsWith(">"))
                {
                    ConnectID = splitText[1].TrimStart('<').TrimEnd('>');
                }
            }

            SubShapes = new Dictionary<string, ShapeHolder>();
        }

        public override string ToString()
        {
            // The arrow prefix sets shape entries apart from PresentationHolder entries, which
            // show the bare name.
            return "  -> " + Name;
        }
    }
}
