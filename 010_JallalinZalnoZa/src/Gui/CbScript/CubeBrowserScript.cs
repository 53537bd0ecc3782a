using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Exceptions;
using Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes;
using Jallalin.ZalnoZa.Gui.PowerPointAuto;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    /// <summary>
    /// CubeScript: a tab written as text, in the CUBEAUTO form the auto filler reads from slides:
    /// <code>
    /// CUBEAUTO(UCube) Chart
    /// S(ChartType:AreaStacked;Title:Production)
    /// F(Continent:Europe)
    /// C(Country)
    /// R(Year:2000-2025)
    /// V(Production:Mill. bbl)
    /// </code>
    /// The first line names the cube and what the tab shows (Table, Chart, Report or Map). S holds
    /// the settings (the properties below, and for tables those of CbScriptTableSettings); F, C and
    /// R the filter, column and row fields with their included members ("!" before a field lists
    /// the excluded ones instead); V the values, each with its unit.
    /// </summary>
    internal static class CubeBrowserScript
    {
        private const string Header = "CUBEAUTO";
        private const string DataValues = "Data Values";

        /// <summary>
        /// The settings a script can hold, by their name in S(...), in the order they are written
        /// and applied (the chart type first: the axis settings depend on it).
        /// </summary>
        private static readonly List<KeyValuePair<string, CbScriptProperty>> properties = new List<KeyValuePair<string, CbScriptProperty>>
        {
            Property("ChartType", new CbScriptProperty("ChartType")),
            Property("Title", new CbScriptChartTitleProperty("Title")),
            Property("Palette", new CbScriptPaletteTypeProperty("FillType")),
            Property("Legend", new CbScriptLegendTypeProperty("LegendAlignment")),
            Property("LegendX", new CbScriptLegendXProperty("LegendPoint")),
            Property("LegendY", new CbScriptLegendYProperty("LegendPoint")),
            Property("ValueLabels", new CbScriptProperty("DrawValueLabels")),
            Property("XAxisTitle", new CbScriptAxisTitleXProperty("AxisTitle")),
            Property("YAxisTitle", new CbScriptAxisTitleYProperty("AxisTitle")),
            Property("XAxisGridLines", new CbScriptAxisXProperty("DrawGridLines")),
            Property("YAxisGridLines", new CbScriptAxisYProperty("DrawGridLines")),
            Property("XAxisOrientation", new CbScriptXAxisOrientation("FixedLabelOrientation")),
            Property("XAxisFrequency", new CbScriptXAxisFrequency("FixedMajorUnit")),
            Property("ListAxisAtEdge", new CbScriptListAxisProperty("AxisAtEdge")),
            Property("DataAxisAtEdge", new CbScriptDataAxisProperty("AxisAtEdge")),
            Property("DataAxisMaxValue", new CbScriptDataAxisMaxValue("FixedMaxValue")),
            Property("DataAxisMinValue", new CbScriptDataAxisMinValue("FixedMinValue")),
            Property("DataAxisMajorUnit", new CbScriptDataAxisMajorUnit("FixedMajorUnit")),
            Property("DataAxisMinorUnit", new CbScriptDataAxisMinorUnit("FixedMinorUnit")),
            Property("MapBasemap", new CbScriptBasemapProperty()),
            Property("MapCenter", new CbScriptMapCenterProperty()),
            Property("MapScale", new CbScriptMapScaleProperty()),
            Property("MapLayers", new CbScriptMapLayersProperty("VisibleLayerIds")),
            Property("MapChartPalette", new CbScriptMapPaletteProperty("FillType")),
            Property("MapGeoCoordinates", new CbScriptMapProperty("ShowGeoCoordinates"))
        };

        private static KeyValuePair<string, CbScriptProperty> Property(string name, CbScriptProperty property)
        {
            return new KeyValuePair<string, CbScriptProperty>(name, property);
        }

        /// <summary>
        /// The script of a tab: its view, the settings that differ from their defaults (deprecated
        /// ones and those of other views left out), and its fields.
        /// </summary>
        internal static string ScriptFromTab(TabBase tab)
        {
            var type = typeFromView(tab.ActiveView);
            var script = new StringBuilder();
            script.Append(Header + "(" + UserLicense.Instance.ActiveCube.Name + ") " + type + "\r\n");

            var settings = new List<string>();
            foreach (var property in properties)
            {
                if (property.Value.isDeprecated || !appliesTo(property.Value.Context, type))
                    continue;
                string value;
                try
                {
                    value = property.Value.ReadProperty(tab);
                }
                catch (Exception)
                {
                    // A setting the tab does not hold (e.g. no map loaded) is left out.
                    continue;
                }
                if (!string.IsNullOrEmpty(value))
                    settings.Add(property.Key + ":" + value);
            }
            if (settings.Count > 0)
                script.Append("S(" + string.Join(";", settings) + ")\r\n");

            var manager = tab.Manager;
            appendFields(script, 'F', manager.Filters);
            appendFields(script, 'C', manager.Cols);
            appendFields(script, 'R', manager.Rows);
            var values = manager.Datas.Select(f => f as MeasureField).Where(m => m != null).Select(m =>
                quote(m.Name) + (m.HasUnits && m.ActiveConversion != null ? ":" + quote(m.ActiveConversion.Name) : "")).ToList();
            if (values.Count > 0)
                script.Append("V(" + string.Join(";", values) + ")\r\n");
            return script.ToString();
        }

        /// <summary>
        /// A new tab made from a script. Text that is not a script throws CubeBrowserScriptException;
        /// a script of another cube gives null; an unknown field, setting or value throws. With
        /// refreshData the tab's data is requested, and with waitForData this returns once it is in.
        /// </summary>
        internal static CbScriptContainer TabFromString(string script, bool refreshData, bool waitForData)
        {
            string text = (script ?? "").Trim();
            if (!text.StartsWith(Header, StringComparison.Ordinal))
                throw new CubeBrowserScriptException("Not a CubeScript: it starts with " + Header + ".");

            int lineEnd = text.IndexOfAny(new[] { '\r', '\n' });
            string headerLine = lineEnd < 0 ? text : text.Substring(0, lineEnd);
            string rest = headerLine.Substring(Header.Length).Trim();
            string cubeName = UserLicense.Instance.ActiveCube.Name;
            if (rest.StartsWith("("))
            {
                int close = rest.IndexOf(')');
                if (close < 0)
                    throw new CubeBrowserScriptException("The cube name is not closed with ')'.");
                string scriptCube = rest.Substring(1, close - 1).Trim();
                if (!string.Equals(scriptCube, cubeName, StringComparison.OrdinalIgnoreCase))
                    return null;
                rest = rest.Substring(close + 1).Trim();
            }
            CubeAutoShapeType type;
            if (!Enum.TryParse(rest, true, out type) || !Enum.IsDefined(typeof(CubeAutoShapeType), type))
                throw new CubeBrowserScriptException("Unknown CubeScript type: " + rest);

            var shape = new CubeAutoShape(text, type);
            var manager = new DataManager(false);
            var tab = new Tab(new Session(manager));
            tab.ActiveView = type == CubeAutoShapeType.Chart ? ViewType.Chart : type == CubeAutoShapeType.Map ? ViewType.Map : ViewType.Table;

            // The order of CubeAutoPresentation: values first, since value sorting and filters
            // point at them.
            CubeAutoPresentation.setUpManagerValues(manager, shape.Values);
            foreach (var value in shape.Values.Where(v => v.Filter.Count > 0))
            {
                var measure = manager.Datas.Select(f => f as MeasureField).Where(m => m != null).FirstOrDefault(m => m.Name == value.Name);
                if (measure != null && measure.HasUnits)
                    measure.ActiveConversion = measure.GetConversionByName(value.Filter[0]);
            }
            CubeAutoPresentation.setUpManagerPos(manager, shape.Filters, FieldPosition.Filters);
            CubeAutoPresentation.setUpManagerPos(manager, shape.Columns, FieldPosition.Columns);
            CubeAutoPresentation.setUpManagerPos(manager, shape.Rows, FieldPosition.Rows);

            var tableSettings = new CbScriptTableSettings();
            foreach (var setting in shape.Settings)
            {
                var property = properties.FirstOrDefault(p => p.Key == setting.Key.Trim()).Value;
                if (property != null)
                {
                    if (appliesTo(property.Context, type))
                        property.WriteProperty(setting.Value, tab);
                }
                else if (typeof(CbScriptTableSettings).GetProperty(setting.Key.Trim()) != null)
                    new CbScriptProperty(setting.Key.Trim(), CbScriptPropertyContext.General).WriteProperty(tableSettings, setting.Value);
                else
                    throw new CbScriptException("Unknown setting: " + setting.Key);
            }

            if (refreshData)
            {
                manager.RefreshData();
                while (waitForData && (manager.Status != DataManagerStatus.Idle || manager.TableContent.Refreshing))
                    Thread.Sleep(200);
            }
            return new CbScriptContainer(tab, type, cubeName, tableSettings, new ExportSettings());
        }

        private static CubeAutoShapeType typeFromView(ViewType view)
        {
            return view == ViewType.Chart ? CubeAutoShapeType.Chart : view == ViewType.Map ? CubeAutoShapeType.Map : CubeAutoShapeType.Table;
        }

        private static bool appliesTo(CbScriptPropertyContext context, CubeAutoShapeType type)
        {
            return context == CbScriptPropertyContext.General
                || (context == CbScriptPropertyContext.Chart && type == CubeAutoShapeType.Chart)
                || (context == CbScriptPropertyContext.Map && type == CubeAutoShapeType.Map);
        }

        /// <summary>
        /// One section of split fields: a field with every member included is written by name; one
        /// with a member selection lists the included members, or after "!" the excluded ones when
        /// they are fewer.
        /// </summary>
        private static void appendFields(StringBuilder script, char section, FieldList fields)
        {
            var written = new List<string>();
            foreach (var field in fields.Select(f => f as SplitItem).Where(s => s != null))
            {
                if (field.Empty)
                    continue;
                if (field.MeasureInterface)
                {
                    written.Add(DataValues);
                    continue;
                }
                var included = field.IncludedMembers;
                if (included.Count == field.Members.Count)
                    written.Add(quote(field.Name));
                else if (included.Count <= field.Members.Count - included.Count)
                    written.Add(quote(field.Name) + ":" + string.Join(",", included.Select(m => quote(m.Name))));
                else
                    written.Add("!" + quote(field.Name) + ":" + string.Join(",", field.ExcludedMembers.Select(m => quote(m.Name))));
            }
            if (written.Count > 0)
                script.Append(section + "(" + string.Join(";", written) + ")\r\n");
        }

        /// <summary>Names holding the script's own marks are put in quotes.</summary>
        private static string quote(string name)
        {
            return name.IndexOfAny(new[] { ',', ';', ':', '(', ')', '[', ']' }) >= 0 ? "\"" + name + "\"" : name;
        }
    }
}
