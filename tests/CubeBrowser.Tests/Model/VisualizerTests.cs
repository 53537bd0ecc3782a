/*
 * Drives the private workings of Visualizer through reflection. The first test sets its
 * dataManager field, calls makeDataMap and reads the values and rows lists it fills. The second
 * test fills values directly and renders getHtmlRepresentation. Because the names are passed as
 * strings, renaming those members breaks the tests only when they run.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.VisualDataManager;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Model
{
    /// <summary>The "Active items" window (VisualDataManagerForm) lists a data manager's values, rows and columns.</summary>
    [TestClass]
    public class VisualizerTests
    {
        [TestMethod]
        public void ActiveItemsListValuesAndRowMembers()
        {
            MeasureField oil = new MeasureField("Oil", 2).Clone() as MeasureField;
            SplitItem asset = new SplitItem("Asset", 4);
            asset.Members.Add(new MemberField("A", 41));
            asset.Members.Add(new MemberField("B", 42));
            CubeStructure.LoadDummyStructure(new List<CubeField> { oil, asset });

            var manager = new DataManager();
            manager.Suspended = true;
            // A clone of asset is added. All of its members are excluded and then member 0 ("A")
            // is included, so "B" is the only excluded member.
            var row = (SplitItem)manager.AddField(FieldPosition.Rows, asset.Clone());
            row.ExcludeAll();
            row.IncludeMember(0, true);
            manager.AddField(FieldPosition.Datas, oil);

            var visualizer = new Visualizer(true);
            // Setting the private field directly gives makeDataMap this manager without any window
            // or event wiring.
            typeof(Visualizer).GetField("dataManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visualizer, manager);
            typeof(Visualizer).GetMethod("makeDataMap", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(visualizer, null);

            var values = (List<string>)typeof(Visualizer).GetField("values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(visualizer);
            var rows = (List<DataColumn>)typeof(Visualizer).GetField("rows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(visualizer);
            // Values are listed by the measure's ToString text.
            CollectionAssert.AreEqual(new[] { oil.ToString() }, values);
            Assert.AreEqual(1, rows.Count);
            CollectionAssert.AreEqual(new[] { "A" }, rows[0].Included);
            CollectionAssert.AreEqual(new[] { "B" }, rows[0].Excluded);
        }

        [TestMethod]
        public void CopyListsEveryValueOfALongList()
        {
            var visualizer = new Visualizer(true);
            var values = (List<string>)typeof(Visualizer).GetField("values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(visualizer);
            // Thirty values make a long list. Finding the thirtieth in the output shows the copy
            // does not cut the list short.
            for (int i = 1; i <= 30; i++)
                values.Add("Measure " + i);

            var html = (MemoryStream)typeof(Visualizer).GetMethod("getHtmlRepresentation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(visualizer, null);
            // The stream is decoded as UTF-8. The angle brackets require the value to appear as an
            // element's whole text.
            StringAssert.Contains(Encoding.UTF8.GetString(html.ToArray()), ">Measure 30<");
        }
    }
}
