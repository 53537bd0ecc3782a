/*
 * Converts a tab's projection GUID to and from its position in the main map view's projection
 * list, so scripts hold a number instead of a GUID.
 */
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    internal class CbScriptMapProjectionProperty : CbScriptMapDisplayProperty
    {
        public CbScriptMapProjectionProperty()
            : base("ProjectionGuid")
        { }

        internal override string ReadProperty(TabBase tab)
        {
            // Counts the projections that come before the first one whose Guid matches. If none
            // matches, the count ends at the list's full length.
            var projectionCount = 0;

            foreach (var projection in TabPanel.MainInstance.MapView.MapProjections)
            {
                if (projection.Guid == tab.MapConfiguration.MapDisplay.ProjectionGuid)
                    break;

                projectionCount++;
            }

            // Position 0 reads as null. With a match at the third entry, the count stops at 2 and
            // reads as "2".
            return projectionCount == 0 ? null : projectionCount.ToString();
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            // The value must parse as an integer, and that integer is used directly as the index
            // into the shared projection list.
            tab.MapConfiguration.MapDisplay.ProjectionGuid = TabPanel.MainInstance.MapView.MapProjections[int.Parse(value)].Guid;
        }
    }
}
