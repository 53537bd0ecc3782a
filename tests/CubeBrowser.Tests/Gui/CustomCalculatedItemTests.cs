/*
 * Drives the custom calculated item flow of the logged-in program: name clashes with items stored
 * in the custom items hierarchy, creation from the calculation dialog, how a new item is reported
 * to field lists, removal from the field list, and the values computed in the table. Each test
 * starts the program through TestLogin and changes shared static state, such as CubeStructure's
 * custom items hierarchy and the active tab's session. Each test then undoes those changes in a
 * finally block, so later tests find the state they expect. Forms that block the code under test
 * are answered by a WinForms Timer that checks Application.OpenForms every 50 ms and clicks a
 * button or closes the form.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>
    /// A session's calculated item whose name is already stored in "My Custom Items": the create
    /// form asks, "Keep both" adds it under a numbered name, and the table computes its values.
    /// </summary>
    [TestClass]
    public class CustomCalculatedItemTests
    {
        [TestMethod]
        public void KeptCalculatedItemComputesItsValuesInTheTable()
        {
            TestLogin.StartProgram();
            var manager = TabPanel.MainInstance.ActiveTab.Manager;
            var production = (MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Production");
            var hierarchy = CubeStructure.GetCustomCalculatedItemsHierarchy();
            // The stored item holds the name Triple with a different command, so the loaded item
            // clashes with it by name alone.
            var stored = new CustomCalculatedMeasureField("values[0] * 2", "Triple", 2147483000, false);
            hierarchy.SubFields.Add(stored);
            // The loaded item's command triples its first measure, which becomes Production on the
            // next line; its id differs from the stored item's.
            var loaded = new CustomCalculatedMeasureField("values[0] * 3", "Triple", 2147483001, false) { UnitsName = "bbl" };
            loaded.Measures.Add(production);

            // The tick fires while GetCustomItem waits on the create form. It stops the timer
            // before clicking Keep both, so exactly one click is made.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<CustomCalculatedItemCreateForm>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                form.Controls.OfType<Button>().Single(b => b.Text == "Keep both").PerformClick();
            };
            timer.Start();
            CustomCalculatedMeasureField kept;
            try
            {
                kept = CubeStructure.GetCustomItem(loaded);
            }
            finally
            {
                // The timer is disposed even when GetCustomItem throws, so a leftover timer cannot
                // click a form shown by a later test.
                timer.Dispose();
            }
            // Keep both adds the clashing name with the suffix (2).
            Assert.AreEqual("Triple (2)", kept.FullName);

            var added = new List<CubeField>();
            try
            {
                // Production is added only when the tab lacks it, and only the fields added here
                // are removed in the finally block, which leaves the tab as it was.
                if (manager.Datas.GetFieldByName("Production") == null)
                    added.Add(manager.AddField(FieldPosition.Datas, production));
                added.Add(manager.AddField(FieldPosition.Datas, kept));
                manager.RefreshData();
                // Both the request's Done flag and the manager's Idle status are checked before
                // the cells are read.
                TestLogin.Wait(() => manager.InputDataRequest != null && manager.InputDataRequest.Done && manager.Status == DataManagerStatus.Idle);

                // Only leaf row cells that have a measure and a number are kept; NaN cells are
                // dropped so that the sums stay finite.
                var cells = manager.TableContent.LeafRowMembers.SelectMany(r => r.Cells).OfType<Jallalin.ZalnoZa.DataView.TableViewDataCell>()
                    .Where(c => c.Measure != null && !float.IsNaN(c.Value)).ToList();
                var computed = cells.Where(c => c.Measure.Name == "Triple (2)").ToList();
                Assert.IsTrue(computed.Count > 0);
                // Totals are compared instead of cell pairs: the item's cells must sum to three
                // times Production's. The tolerance is 0.1% of the item's absolute total plus
                // 1e-6, so a total of 3000 allows a difference of 3.000001.
                Assert.AreEqual(3 * cells.Where(c => c.Measure.Name == "Production").Sum(c => (double)c.Value), computed.Sum(c => (double)c.Value), 1e-3 * computed.Sum(c => System.Math.Abs((double)c.Value)) + 1e-6);
            }
            finally
            {
                foreach (var field in added)
                    manager.RemoveField(FieldPosition.Datas, field);
                // Both the stored item and the kept one leave the shared hierarchy, so later tests
                // see no Triple items.
                hierarchy.SubFields.Remove(stored);
                hierarchy.SubFields.Remove(kept);
            }
        }

        /// <summary>
        /// A value written with a unit other than its group's active one (only the name before ':'
        /// is looked up) is put in the new item's command all the same.
        /// </summary>
        [TestMethod]
        public void ValueWithAnotherUnitIsPutInTheCommand()
        {
            TestLogin.StartProgram();
            var session = TabPanel.MainInstance.ActiveTab.Session;
            var hierarchy = CubeStructure.GetCustomCalculatedItemsHierarchy();
            // An error box would keep the test waiting; it is closed, and the item is then missing.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => f.Close());
            timer.Start();
            try
            {
                using (var dialog = new CustomCalcDialog())
                {
                    // The dialog's text boxes and its create handler are private, so reflection
                    // sets the fields and calls the handler as a click would; the field names must
                    // match the dialog's own.
                    void set(string name, string text) => ((TextBox)typeof(CustomCalcDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = text;
                    set("inputExpression", "{Production:Mboe/y} * 2");
                    set("inputName", "Doubled");
                    typeof(CustomCalcDialog).GetMethod("actionCreate_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                }
                // The braced measure reference must become values[0] in the command whatever unit
                // follows the colon; if the item was never made, the cast result is null and the
                // equality fails.
                Assert.AreEqual("values[0] * 2", ((CustomCalculatedMeasureField)hierarchy.SubFields.GetFieldByName("Doubled"))?.Command);
            }
            finally
            {
                timer.Dispose();
                // The item may also have been added to the session's data fields; it is removed
                // with the category the session reports for it, then taken out of the hierarchy.
                var added = (MeasureField)session.DataManager.Datas.GetFieldByName("Doubled");
                if (added != null)
                    session.RemoveField(added, session.GetCategoryFromMeasureField(added));
                hierarchy.SubFields.Remove(hierarchy.SubFields.GetFieldByName("Doubled"));
            }
        }

        /// <summary>
        /// On a chart with X and Y axes, the ribbon's new item is reported to the field lists in
        /// the category the session keeps for it (the chart draws from the session's).
        /// </summary>
        [TestMethod]
        public void NewItemIsReportedInTheCategoryTheSessionKeeps()
        {
            TestLogin.StartProgram();
            var session = TabPanel.MainInstance.ActiveTab.Session;
            var production = (MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Production");
            // The session's categories are saved here and restored in finally.
            var categories = session.ActiveMeasureFieldCategories;
            var reported = new Dictionary<MeasureField, MeasureFieldCategories>();
            // Records the category each inserted field is reported with; a field reported twice
            // keeps its last category.
            MeasureFieldInsertedHandler onInserted = (source, field, category, index) => reported[field] = category;
            CustomCalculatedMeasureField item = null;
            // X axis, Y axis and not used are the categories of a chart with both axes.
            session.SetMeasureFieldCategories(MeasureFieldCategories.XAxis | MeasureFieldCategories.YAxis | MeasureFieldCategories.NotUsed);
            session.MeasureFieldInserted += onInserted;
            try
            {
                if (session.DataManager.Datas.GetFieldByName("Production") == null)
                    session.AddField(production, MeasureFieldCategories.XAxis);
                item = CubeStructure.CreateCustomCalculatedItem("values[0] * 2", "Twice", 2147483002, "bbl", new List<MeasureField> { (MeasureField)production.Clone() }, true, false);
                // The inserted field is found by name because the session's field may be a
                // different instance from the returned item; Single also fails if Twice is
                // reported more than once or not at all.
                var inserted = reported.Keys.Single(f => f.Name == "Twice");
                Assert.AreEqual(session.GetCategoryFromMeasureField(inserted), reported[inserted]);
            }
            finally
            {
                session.MeasureFieldInserted -= onInserted;
                // Every reported field is removed from the session with the category the session
                // now gives it.
                foreach (var field in reported.Keys)
                    session.RemoveField(field, session.GetCategoryFromMeasureField(field));
                CubeStructure.GetCustomCalculatedItemsHierarchy().SubFields.Remove(item);
                session.SetMeasureFieldCategories(categories);
            }
        }

        /// <summary>
        /// Remove on a calculated item in the field list takes it off the tab (whose list holds a
        /// clone of the item shown) as well as out of the items.
        /// </summary>
        [TestMethod]
        public void RemovedItemLeavesTheTab()
        {
            TestLogin.StartProgram();
            var session = TabPanel.MainInstance.ActiveTab.Session;
            var production = (MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Production");
            var item = CubeStructure.CreateCustomCalculatedItem("values[0] * 3", "Thrice", 2147483003, "bbl", new List<MeasureField> { (MeasureField)production.Clone() }, true, false);
            try
            {
                Assert.IsNotNull(session.DataManager.Datas.GetFieldByName("Thrice"));
                // The handler is reached without building a field list: reflection calls mi_Click
                // on an instance made by GetUninitializedObject, whose constructor never runs, and
                // passes a menu item tagged with the created item.
                typeof(FieldListView).GetMethod("mi_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(FormatterServices.GetUninitializedObject(typeof(FieldListView)), new object[] { new MenuItem { Tag = item }, EventArgs.Empty });
                // The tab's field is looked up by name, since the tab holds a clone rather than
                // the item passed in the tag.
                Assert.IsNull(session.DataManager.Datas.GetFieldByName("Thrice"));
            }
            finally
            {
                CubeStructure.GetCustomCalculatedItemsHierarchy().SubFields.Remove(item);
            }
        }

        /// <summary>
        /// "Use stored" on the create form takes the stored item, which stays in the items once.
        /// </summary>
        [TestMethod]
        public void UsedStoredItemIsNotAddedAgain()
        {
            TestLogin.StartProgram();
            var hierarchy = CubeStructure.GetCustomCalculatedItemsHierarchy();
            // Stored as Double; the new item passed below reuses that name with another command
            // and id.
            var stored = new CustomCalculatedMeasureField("values[0] * 2", "Double", 2147483004, false);
            hierarchy.SubFields.Add(stored);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<CustomCalculatedItemCreateForm>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                form.Controls.OfType<Button>().Single(b => b.Text == "Use stored").PerformClick();
            };
            timer.Start();
            try
            {
                // AreSame checks reference identity, so Use stored must return the stored instance
                // itself and not a copy.
                Assert.AreSame(stored, CubeStructure.GetCustomItem(new CustomCalculatedMeasureField("values[0] * 4", "Double", 2147483005, false)));
                // Counting by reference catches a second add of the same instance.
                Assert.AreEqual(1, hierarchy.SubFields.Count(f => f == stored));
            }
            finally
            {
                timer.Dispose();
                // ToList is taken first because the hierarchy is changed while its matches are
                // removed.
                foreach (var field in hierarchy.SubFields.Where(f => f == stored).ToList())
                    hierarchy.SubFields.Remove(field);
            }
        }
    }
}
