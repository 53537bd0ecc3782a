/*
 * Drives the logged-in program through a tab's jobs and checks each result end to end. Tabs built
 * by NewChartTab are saved and reopened through FileHandler, turned into CubeScript and back,
 * mailed into an outbox folder, exported through the PowerpointExporter dialog, or written onto
 * slides by PowerpointAutoFiller. Two field layouts are compared as the strings Fields prints.
 * Private dialog controls and click handlers are reached by reflection and called directly, and
 * TestLogin.Wait polls until asynchronous work shows its result. Tests add tabs to the one main
 * TabPanel and never remove them, so each one reads its tab through ActiveTab right after adding
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.CbScript;
using Jallalin.ZalnoZa.Gui.PowerPointAuto;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace CubeBrowser.Tests.Jobs
{
    /// <summary>
    /// The jobs of a tab once the program is logged in to the stand-in data server: save and open
    /// it, copy its CubeScript, send it by mail, export its chart to PowerPoint; and File's filling
    /// of a presentation from the CubeScripts on its slides.
    /// </summary>
    [TestClass]
    public class TabExportJobsTests
    {
        /// <summary>
        /// Shared output folder for every test in the class, set once by LogIn.
        /// </summary>
        private static string folder;

        [ClassInitialize]
        public static void LogIn(TestContext context)
        {
            // Sits under the run's user data folder, which TestUserData sets in AssemblyInitialize
            // before any ClassInitialize runs, so the files are removed with that folder at the
            // end of the run.
            folder = Path.Combine(SmallParts.TestUserData.Folder, "TabExportJobs");
            Directory.CreateDirectory(folder);
            // The folder is created before the program starts, and every test here needs the login
            // done once for the class.
            TestLogin.StartProgram();
        }

        /// <summary>Each field list as names, split fields with their included members.</summary>
        private static string Fields(DataManager manager)
        {
            // Prints the lists in the order filters | columns | rows | values, each as
            // comma-joined names, with empty fields skipped and a split field followed by its
            // included members in brackets. For example, a tab filtered on Company with only its
            // first member yields something like "Company[first member]" in the first part.
            return string.Join(" | ", new[] { manager.Filters, manager.Cols, manager.Rows, manager.Datas }.Select(list =>
                string.Join(",", list.Where(f => !f.Empty).Select(f =>
                    f.Name + (f is SplitItem s ? "[" + string.Join(" ", s.IncludedMembers.Select(m => m.Name)) + "]" : "")))));
        }

        /// <summary>A new tab with Company (one member) as filter, shown as a titled chart.</summary>
        private static Tab NewChartTab(string title)
        {
            // AddTab(true) is expected to make the new tab active, which the cast of ActiveTab
            // relies on.
            TabPanel.MainInstance.AddTab(true);
            var tab = (Tab)TabPanel.MainInstance.ActiveTab;
            var company = (SplitItem)tab.Manager.AddField(FieldPosition.Filters, CubeStructure.Structure.Fields.GetFieldByName("Company"));
            // ExcludeAll followed by IncludeMember leaves exactly one member, the first, in the
            // filter.
            company.ExcludeAll();
            company.IncludeMember(company.Members[0]);
            tab.ActiveView = ViewType.Chart;
            tab.ChartConfiguration.Title = title;
            return tab;
        }

        [TestMethod]
        public void SavedTabOpensWithTheSameFieldsAndSettings()
        {
            var tab = NewChartTab("Saved chart");
            string path = Path.Combine(folder, "saved.ret");
            // SaveTab is handed an open stream for the path.
            FileHandler.SaveTab(File.Open(path, FileMode.Create), tab);

            int count = TabPanel.MainInstance.Tabs.Count;
            // OpenFile returns a list of entries, each carrying an ItemId of something it could
            // not place; zero entries means every field was found again.
            Assert.AreEqual(0, FileHandler.OpenFile(path, false).Count);

            // The opened file becomes a new tab and the active one, so the count grows by one.
            Assert.AreEqual(count + 1, TabPanel.MainInstance.Tabs.Count);
            var opened = (Tab)TabPanel.MainInstance.ActiveTab;
            Assert.AreEqual(Fields(tab.Manager), Fields(opened.Manager));
            Assert.AreEqual("Saved chart", opened.ChartConfiguration.Title);
            Assert.AreEqual(ViewType.Chart, opened.ActiveView);
        }

        /// <summary>
        /// A saved tab whose value-sorted first row field and a measure are gone from the cube
        /// opens with the other fields, and the next row keeps its sort on the measure after the
        /// gone one.
        /// </summary>
        [TestMethod]
        public void SavedTabOpensWithoutFieldsGoneFromTheCube()
        {
            var tab = NewChartTab("Fields gone");
            DataManager manager = tab.Manager;
            // Latitude is added after Revenue, so in the saved file the value measure that
            // survives comes after the one that is removed.
            var revenue = manager.AddField(FieldPosition.Datas, CubeStructure.Structure.Measures.GetFieldByName("Revenue"));
            var latitude = manager.AddField(FieldPosition.Datas, CubeStructure.Structure.Measures.GetFieldByName("Latitude"));
            var country = manager.InsertField(FieldPosition.Rows, 0, CubeStructure.Structure.Fields.GetFieldByName("Country"));
            foreach (var field in new[] { country, manager.AddField(FieldPosition.Rows, CubeStructure.Structure.Fields.GetFieldByName("Year")) })
            {
                // Both row fields sort descending on Latitude's count, so after opening, the kept
                // Year field must still find that measure.
                field.Sorting.ValueSortData = latitude;
                field.Sorting.Type = SortingType.DescendingValue;
                field.Sorting.ValueType = SortingValueType.Count;
            }
            string path = Path.Combine(folder, "gone.ret");
            FileHandler.SaveTab(File.Open(path, FileMode.Create), tab);
            // Reads the private allFields dictionary of the loaded cube, keyed by field Id, so
            // fields can be taken out of the cube for the open alone.
            var fields = (Dictionary<uint, CubeField>)typeof(CubeStructure).GetField("allFields", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CubeStructure.Structure);
            var gone = new[] { fields[country.Id], fields[revenue.Id] };
            foreach (var field in gone)
                fields.Remove(field.Id);
            try
            {
                // The distinct ItemIds of the returned entries must be exactly the two removed
                // fields, in any order.
                CollectionAssert.AreEquivalent(new[] { country.Id, revenue.Id }, FileHandler.OpenFile(path, false).Select(e => e.ItemId).Distinct().ToArray());
            }
            finally
            {
                // Put back in finally so a failed assertion does not leave the cube short for the
                // tests that follow.
                foreach (var field in gone)
                    fields[field.Id] = field;
            }
            // Takes the same two fields off the original tab so its Fields string shows what the
            // opened tab should contain.
            manager.RemoveField(FieldPosition.Rows, country);
            manager.RemoveField(FieldPosition.Datas, revenue);
            DataManager opened = ((Tab)TabPanel.MainInstance.ActiveTab).Manager;
            Assert.AreEqual(Fields(manager), Fields(opened));
            // AreSame checks that Year's sort points at the opened tab's own Latitude object, not
            // at a field of the saved tab.
            Assert.AreSame(opened.Datas.Single(f => f.Name == "Latitude"), opened.Rows.Single(f => f.Name == "Year").Sorting.ValueSortData);
        }

        [TestMethod]
        public void CubeScriptOfATabMakesATabWithTheSameFields()
        {
            var tab = NewChartTab("Scripted chart");

            // ScriptFromTab and TabFromString are expected to round-trip the fields, the chart
            // title, the chart type and the view.
            string script = CubeBrowserScript.ScriptFromTab(tab);
            var copy = CubeBrowserScript.TabFromString(script, false, false).Tab;

            Assert.AreEqual(Fields(tab.Manager), Fields(copy.Manager));
            Assert.AreEqual("Scripted chart", copy.ChartConfiguration.Title);
            Assert.AreEqual(tab.ChartConfiguration.ChartType, copy.ChartConfiguration.ChartType);
            Assert.AreEqual(ViewType.Chart, copy.ActiveView);
            // The script names its cube, so renaming the cube in the text makes TabFromString
            // return null rather than a tab.
            Assert.IsNull(CubeBrowserScript.TabFromString(script.Replace("Sample Cube", "Other Cube"), false, false), "a script of another cube is skipped");
        }

        [TestMethod]
        public void CubeScriptTypedOnASlideReadsWithSpacesAndTypographicQuotes()
        {
            // As typed in a PowerPoint text box: spaces after ';' and ']', and quotes PowerPoint made typographic.
            var tab = CubeBrowserScript.TabFromString("CUBEAUTO(Sample Cube) Table\nF(Year; !Company:“Beta Oil”)\nR(Country[Sorting:AlphaD] )\nV(Production)", false, false).Tab;

            // Expected layout: Year and Company are filters, the '!' form leaves the quoted member
            // out of Company, the columns hold the split "[Data Values]" item with Production,
            // Country is the row field, and Production is the value. The descending alphabetic
            // sort on Country does not show in this string.
            Assert.AreEqual("Year[2020 2021 2022 2023],Company[Alpha Energy] | [Data Values][Production] | Country[Denmark Norway United Kingdom] | Production", Fields(tab.Manager));
        }

        [TestMethod]
        public void SentTabIsAttachedToTheMailAsItsFile()
        {
            string outbox = Path.Combine(folder, "outbox");
            // The outbox path is set before IsMSOutlookInstalled and the send, both of which are
            // expected to use it.
            Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", outbox);
            Assert.IsTrue(ClientForm.IsMSOutlookInstalled());
            var sent = NewChartTab("Sent chart");
            sent.Session.Name = "Oil, Gas";
            // Adding another tab makes the sent tab inactive, so SendTabAsEmailAttachment must
            // work on the tab it is given.
            TabPanel.MainInstance.AddTab(true); // the tab sent is not the active one

            TabPanel.MainInstance.SendTabAsEmailAttachment(sent);

            // The outbox is expected to hold exactly one subfolder for the one mail. Its file name
            // shows the session name "Oil, Gas" becoming "Oil-Gas".
            string attachment = Path.Combine(Directory.GetDirectories(outbox).Single(), "Oil-Gas.ret");
            Assert.IsTrue(File.Exists(attachment));
            // Opening the attachment makes it the active tab, which is read back on the next line.
            FileHandler.OpenFile(attachment, false);
            var opened = (Tab)TabPanel.MainInstance.ActiveTab;
            Assert.AreEqual("Oil, Gas", opened.Session.Name);
            Assert.AreEqual(Fields(sent.Manager), Fields(opened.Manager));
        }

        [TestMethod]
        public void ExportedChartIsAPictureOnANewSlide()
        {
            // Counts open presentations first, so the presentation the export creates is the last
            // one in the list.
            var presentations = new PowerPoint.Application().Presentations;
            int before = presentations.Count;
            var exporter = OpenExporter("Exported chart");
            ClickExport(exporter);
            // Export runs asynchronously. The wait ends once a new presentation exists whose first
            // slide holds at least one shape; PowerPoint collections are 1-based.
            TestLogin.Wait(() => presentations.Count > before && presentations[presentations.Count].Slides.Count > 0
                && presentations[presentations.Count].Slides[1].Shapes.Count > 0);

            var presentation = presentations[presentations.Count];
            var picture = presentation.Slides[1].Shapes[1];
            StringAssert.StartsWith(picture.Name, "Picture");
            Assert.IsTrue(picture.Width > 0 && picture.Height > 0);
            presentation.SaveAs(Path.Combine(folder, "export.pptx"));
            // SaveAs writes the picture into an "export_files" folder beside the saved file, and
            // that folder must hold exactly one file.
            Assert.AreEqual(1, Directory.GetFiles(Path.Combine(folder, "export_files")).Length, "the chart's image is saved with the presentation");
        }

        [TestMethod]
        public void MultipleChartsLoopAFilterIntoBitmapSlides()
        {
            var presentations = new PowerPoint.Application().Presentations;
            int before = presentations.Count;
            var exporter = OpenExporter("Looped chart"); // Company, one member included, is the first filter
            // Reads a private field of the dialog by name, here its controls.
            Func<string, object> control = name => typeof(PowerpointExporter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(exporter);
            ((CheckBox)control("makeMultiple")).Checked = true;
            ((ListBox)control("filterList")).SelectedIndex = 0;
            ClickExport(exporter);
            // In multiple mode the dialog disposes itself when it is done, which marks the end of
            // the export.
            TestLogin.Wait(() => exporter.IsDisposed);

            var presentation = presentations[presentations.Count];
            Assert.AreEqual(before + 1, presentations.Count);
            // With Company narrowed to one member, looping that filter yields one slide.
            Assert.AreEqual(1, presentation.Slides.Count, "one slide for the one member");
            presentation.SaveAs(Path.Combine(folder, "loop.pptx"));
            // The only picture saved beside the presentation must be a .png.
            StringAssert.EndsWith(Directory.GetFiles(Path.Combine(folder, "loop_files")).Single(), ".png", "Bitmap is the format chosen");
        }

        /// <summary>
        /// A loop preview whose ticked tab no longer holds the chosen filter (the user took it off
        /// the tab after choosing it) skips that tab, ends and gives the buttons back.
        /// </summary>
        [TestMethod]
        public void PreviewLoopEndsWhenATickedTabLostTheFilter()
        {
            var exporter = OpenExporter("Previewed chart");
            Func<string, object> control = name => typeof(PowerpointExporter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(exporter);
            // The multiple box is ticked, filter 0 (Company) is chosen and the delay text is set
            // to "0", all before the filter is taken off the tab.
            try
            {
                ((CheckBox)control("makeMultiple")).Checked = true;
                ((ListBox)control("filterList")).SelectedIndex = 0;
                ((TextBox)control("inputDelay")).Text = "0";
                DataManager manager = ((Tab)TabPanel.MainInstance.ActiveTab).Manager;
                // Removes Company from the active tab after it has been chosen in the dialog.
                manager.RemoveField(FieldPosition.Filters, manager.Filters.Single(f => f.Name == "Company"));

                // Calls the preview handler with a null sender, as the button click would, but
                // without a message loop.
                typeof(PowerpointExporter).GetMethod("runPreview_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(exporter, new object[] { null, EventArgs.Empty });
                var preview = (Button)control("runPreview");
                // The preview button is disabled right after the start and is enabled again when
                // the loop ends, which the next wait detects.
                Assert.IsFalse(preview.Enabled);
                TestLogin.Wait(() => preview.Enabled);
                Assert.IsFalse(((Button)control("cancelTask")).Enabled);
            }
            finally
            {
                // The preview does not close the dialog, so it is closed here even when an
                // assertion fails.
                exporter.Close();
            }
        }

        /// <summary>
        /// A CUBEOUT box chosen and then 'Add to new presentation' chosen instead: the chart goes
        /// onto a slide of a new presentation, and the box stays on its own slide.
        /// </summary>
        [TestMethod]
        public void AddToNewPresentationAfterACubeoutBoxLeavesTheBox()
        {
            string deck = Path.Combine(folder, "boxdeck.pptx");
            // Writes a one-slide presentation as a tab-separated text listing: a header with the
            // deck name and slide size, a Slide line, one text box at 40,60 sized 640x300 whose
            // text is "CUBEOUT Box", and an empty Notes line.
            File.WriteAllText(deck, "PowerPoint stand-in presentation boxdeck.pptx\t720\t540\nSlide\t1\n"
                + "Shape\tTextBox 1\tTextBox\t40\t60\t640\t300\t\tCUBEOUT Box\nNotes\t\n");
            var presentations = new PowerPoint.Application().Presentations;
            var boxDeck = presentations.Open(deck); // the user opens it in PowerPoint
            try
            {
                int before = presentations.Count;
                var exporter = OpenExporter("New presentation chart");
                // The dialog's private list of presentations and shapes, filled by the load
                // handler below.
                var list = (ListBox)typeof(PowerpointExporter).GetField("lstPresentations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(exporter);
                typeof(PowerpointExporter).GetMethod("actionLoadFromPP_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(exporter, new object[] { null, EventArgs.Empty });
                // Loading happens asynchronously, so the wait ends once a ShapeHolder of the
                // opened deck shows up in the list.
                TestLogin.Wait(() => list.Items.OfType<ShapeHolder>().Any(s => s.PPPres == boxDeck));
                list.SelectedItem = list.Items.OfType<ShapeHolder>().Single(s => s.PPPres == boxDeck);
                // The box is chosen first and index 0 afterwards, so the export goes by the later
                // choice.
                list.SelectedIndex = 0;
                ClickExport(exporter);
                TestLogin.Wait(() => exporter.IsDisposed);

                // Exactly one presentation is added, and the box deck keeps one shape with its
                // text unchanged.
                Assert.AreEqual(before + 1, presentations.Count);
                var added = presentations[presentations.Count];
                Assert.AreEqual(1, added.Slides.Count, "the chart is on a slide of the new presentation");
                StringAssert.StartsWith(added.Slides[1].Shapes[1].Name, "Picture");
                Assert.AreEqual(1, boxDeck.Slides[1].Shapes.Count);
                Assert.AreEqual("CUBEOUT Box", boxDeck.Slides[1].Shapes[1].TextFrame.TextRange.Text, "the box is kept");
            }
            finally
            {
                boxDeck.Close();
            }
        }

        [TestMethod]
        public void FillerPutsTheTableOfACubeScriptTextBoxOnItsSlide()
        {
            string deck = Path.Combine(folder, "deck.pptx");
            // The script's line breaks are written as a backslash followed by n, so the whole text
            // box stays on one listing line.
            File.WriteAllText(deck, "PowerPoint stand-in presentation deck.pptx\t720\t540\nSlide\t1\n"
                + "Shape\tTextBox 1\tTextBox\t40\t60\t640\t300\t\tCUBEAUTO(Sample Cube) Table\\nC(Year)\\nR(Country)\\nV(Production)\nNotes\t\n");
            var presentation = new PowerPoint.Application().Presentations.Open(deck); // the user opens it in PowerPoint
            var filler = new PowerpointAutoFiller();
            Func<string, object> control = name => typeof(PowerpointAutoFiller).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filler);
            try
            {
                filler.Show();
                var list = (ListBox)control("presentationList");
                // The filler fills its presentation list asynchronously, so it is polled until an
                // entry appears before one is chosen by name.
                TestLogin.Wait(() => list.Items.Count > 0);
                list.SelectedItem = list.Items.Cast<object>().Single(p => p.ToString() == "deck.pptx");
                typeof(PowerpointAutoFiller).GetMethod("actionRunAuto_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(filler, new object[] { null, EventArgs.Empty });
                var progress = (Label)control("lblProgressText");
                // The progress label ends with "Finished!" when the run is done; its start counts
                // the filled shapes.
                TestLogin.Wait(() => progress.Text.EndsWith("Finished!"));
                StringAssert.StartsWith(progress.Text, "1 shapes filled.");

                presentation.SaveAs(Path.Combine(folder, "filled.pptx"));
                // In the saved listing, each table cell is a line starting with "Member", and its
                // text is the ninth tab-separated field.
                var cells = File.ReadAllLines(Path.Combine(folder, "filled.pptx")).Where(l => l.StartsWith("Member\t")).Select(l => l.Split('\t')[8]).ToList();
                // Groups the cells into rows of five: a header cell plus four years. For example,
                // 20 cells give 4 rows, and any cells left over after full rows are dropped.
                string grid = string.Join("|", Enumerable.Range(0, cells.Count / 5).Select(row => string.Join(",", cells.Skip(row * 5).Take(5))));
                // Only the first and last rows are pinned, so rows between them are not checked.
                StringAssert.StartsWith(grid, "Year,2020,2021,2022,2023|");
                StringAssert.EndsWith(grid, "|Denmark,60,72,84,96|Norway,210,224,238,252|United Kingdom,100,110,120,130");
            }
            finally
            {
                // The filler and the presentation are closed even when an assertion fails, so
                // later tests start without them.
                filler.Close();
                presentation.Close();
            }
        }

        /// <summary>A new chart tab in Chart view, with its PowerPoint export dialog open.</summary>
        private static PowerpointExporter OpenExporter(string tabName)
        {
            // The exporter is built on the panel's ChartView, so the new tab must be active and
            // the panel switched to the chart view first.
            NewChartTab(tabName);
            TabPanel.MainInstance.View = ViewType.Chart;
            var exporter = new PowerpointExporter(TabPanel.MainInstance.ChartView);
            exporter.Show();
            // Show returns before the form is up, so the wait keeps the handlers below from
            // running on a form that is not yet visible.
            TestLogin.Wait(() => exporter.Visible);
            return exporter;
        }

        private static void ClickExport(PowerpointExporter exporter)
        {
            // Calls the private export handler with a null sender and empty args, as the button
            // would.
            typeof(PowerpointExporter).GetMethod("btnExport_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(exporter, new object[] { null, EventArgs.Empty });
        }
    }
}
