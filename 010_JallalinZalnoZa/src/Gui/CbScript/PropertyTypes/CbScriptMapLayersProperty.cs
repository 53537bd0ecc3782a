using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This is implementation of the Map Layers cbscript property
    /// Enables getting and setting string array of map layer IDs from the active tab map state
    /// </summary>
    class CbScriptMapLayersProperty : CbScriptMapStateProperty
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pname"></param>
        public CbScriptMapLayersProperty(string pname) : base(pname)
        { }

        /// <summary>
        /// Reads string array from the TabBase map state and returns it
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        internal override string ReadProperty(TabBase tab)
        {
            // The map-state property is found by the name given to the constructor and must hold a
            // List<int> of layer IDs.
            PropertyInfo pinfo = tab.MapConfiguration.MapState.GetType().GetProperty(propertyName);
            if (pinfo == null)
            {
                throw new CbScriptException("Property not found");
            }
            List<int> mapLayerIds = (List<int>)pinfo.GetValue(tab.MapConfiguration.MapState, null);
            // Output follows the order of MapView.Layers, not the stored list, and IDs with no
            // matching layer are dropped; e.g. stored {7, 3} with layers 3 "Grid" then 7 "Sites"
            // gives "Grid|Sites".
            var retVal = TabPanel.MainInstance.MapView.Layers
                .Where(layer => mapLayerIds.Contains(layer.Id))
                .Select(layer => layer.FullName)
                .ToArray();
            return String.Join("|", retVal);
        }

        /// <summary>
        /// Writes the value from CbScript Full Descriptive Name to the active tab map state
        /// </summary>
        /// <param name="value"></param>
        /// <param name="tab"></param>
        internal override void WriteProperty(string value, Tab tab)
        {
            PropertyInfo pinfo = tab.MapConfiguration.MapState.GetType().GetProperty(propertyName);
            if (pinfo == null)
            {
                throw new CbScriptException("Property not found");
            }
            List<int> mapLayerIds = (List<int>)pinfo.GetValue(tab.MapConfiguration.MapState, null);
            mapLayerIds.Clear();
            var layerNameArr = value.Split('|');
            for (int i = 0; i < layerNameArr.Length; i++)
            {
                string layerName = layerNameArr[i];
                // Names match case-insensitively, the first matching layer wins, unknown names are
                // skipped, and matched IDs replace the contents of the existing list in place.
                var layer = TabPanel.MainInstance.MapView.Layers.FirstOrDefault(l => l.FullName.Equals(layerName, StringComparison.InvariantCultureIgnoreCase));
                if (layer != null)
                {
                    mapLayerIds.Add(layer.Id);
                }
            }
        }
    }
}
