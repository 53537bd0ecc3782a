using Jallalin.ZalnoZa.Gui.PowerPointAuto;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    /// <summary>
    /// Holds a tab and the cube type for that tab. Used when running a cb script
    /// </summary>
    class CbScriptContainer
    {
        /// <summary>
        /// The tab to target when running the cb script
        /// </summary>
        public Tab Tab { get; private set; }

        /// <summary>
        /// The cube type of this tab
        /// </summary>
        public CubeAutoShapeType Type { get; private set; }

        public CbScriptTableSettings TableSettings { get; private set; }

        public ExportSettings ExportSettings { get; private set; }

        public string CubeName { get; private set; }

        /// <summary>
        /// A new container starts with fresh default table and export settings.
        /// </summary>
        public CbScriptContainer(Tab tab, CubeAutoShapeType type, string cubeName) : this(tab, type, cubeName, new CbScriptTableSettings(), new ExportSettings())
        {
        }

        public CbScriptContainer(Tab tab, CubeAutoShapeType type, string cubeName, CbScriptTableSettings tableSettings, ExportSettings exportSettings)
        {
            this.Tab = tab;
            this.Type = type;
            this.TableSettings = tableSettings;
            this.CubeName = cubeName;
            ExportSettings = exportSettings;
        }

        public void Close()
        {
            // Closing the container closes the session of its tab, not only this object.
            Tab.Session.Close();
        }
    }
}
