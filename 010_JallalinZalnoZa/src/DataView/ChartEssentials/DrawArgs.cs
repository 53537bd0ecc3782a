/*
 * Bundles the inputs of one drawing pass: target size, chart configuration, background colour and
 * whether to refresh before drawing, all settable after construction.
 */
using System.Drawing;
using Jallalin.ZalnoZa.DataView.ChartTypes;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    class DrawArgs
    {
        public Size drawSize
        {
            get;
            set;
        }

        public ChartConfiguration config
        {
            get;
            set;
        }

        public Color backColor
        {
            get;
            set;
        }

        public bool refreshBeforeDraw
        {
            get;
            set;
        }

        public DrawArgs() { }
    }
}
