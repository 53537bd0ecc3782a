/*
 * Builds small field sets with CubeStructure.LoadDummyStructure and checks how Session and
 * DataManager place, categorise, move and remove measure and split fields. Most tests set
 * Suspended so that adding fields does not start a data refresh.
 * AddingAMeasureRevalidatesOnceWithoutLooping leaves the manager unsuspended and sets an active
 * cube, so that one refresh runs. Each cube field is created before LoadDummyStructure and added
 * afterwards. Sessions made through SessionManager are removed in finally blocks, because later
 * tests work on whichever tab is active.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Model
{
    [TestClass]
    public class SessionTests
    {
        /// <summary>
        /// Returns a clone of a new measure field cast with "as", so the result is null if Clone
        /// returns anything other than a MeasureField.
        /// </summary>
        private static MeasureField measure(string name, uint id)
        {
            return new MeasureField(name, id).Clone() as MeasureField;
        }

        [TestMethod]
        public void FieldToRowsAndMeasureToValuesRoundTrip()
        {
            MeasureField oil = measure("Oil", 2);
            SplitItem asset = new SplitItem("Asset", 4);
            asset.Members.Add(new MemberField("A", 41));
            CubeStructure.LoadDummyStructure(new List<CubeField> { oil, asset });

            // InsertSession registers the session with SessionManager (asserted further down),
            // which is why the finally block removes it again.
            Session session = SessionManager.Instance.InsertSession();
            // With the main window open the new tab may take the chart's categories; this is the table's.
            session.SetSplitFieldCategories(SplitFieldCategories.Filters | SplitFieldCategories.Columns | SplitFieldCategories.Rows);
            // Each handler records "category:name", so the assertion on this list checks both
            // which events fired and their order.
            var inserted = new List<string>();
            session.SplitFieldInserted += (s, f, c, i) => inserted.Add(c + ":" + f.Name);
            session.MeasureFieldInserted += (s, f, c, i) => inserted.Add(c + ":" + f.Name);
            // Suspended before any field is added, so neither AddField call starts a refresh.
            session.DataManager.Suspended = true;
            try
            {
                // The test keeps and checks the item AddField returns rather than asset itself.
                var added = (SplitItem)session.AddField(asset, SplitFieldCategories.Rows);
                session.AddField(oil, MeasureFieldCategories.Values);

                CollectionAssert.Contains(session.GetSplitFieldsByCategory(SplitFieldCategories.Rows), added);
                // Columns hold only the data split field (the measures), which the field list shows too.
                CollectionAssert.AreEqual(new[] { session.DataManager.DataSplitField }, session.GetSplitFieldsByCategory(SplitFieldCategories.Columns));
                CollectionAssert.AreEqual(new[] { oil }, session.GetMeasureFieldsByCategory(MeasureFieldCategories.Values));
                Assert.AreEqual(MeasureFieldCategories.Values, session.GetCategoryFromMeasureField(oil));
                // Exactly two entries: one split-field event for Rows and one measure event for
                // Values, in the order the fields were added.
                CollectionAssert.AreEqual(new[] { "Rows:Asset", "Values:Oil" }, inserted);
                Assert.IsTrue(SessionManager.Instance.Sessions.Contains(session));

                session.RemoveField(oil, MeasureFieldCategories.Values);
                // After removal the lookup returns an empty array, not null.
                Assert.AreEqual(0, session.GetMeasureFieldsByCategory(MeasureFieldCategories.Values).Length);
            }
            finally
            {
                // With the main window open the session is a tab of it (made active): later tests use the active tab.
                SessionManager.Instance.RemoveSession(session);
            }
        }

        [TestMethod]
        public void AddingAMeasureRevalidatesOnceWithoutLooping()
        {
            MeasureField oil = measure("Oil", 2);
            CubeStructure.LoadDummyStructure(new List<CubeField> { oil });
            var manager = new DataManager();
            Assert.IsFalse(manager.Suspended);
            // An active cube is set only around the AddField call and cleared in finally, so later
            // tests start with no active cube.
            UserLicense.Instance.ActiveCube = new CubeAccess { Id = 1 };
            try
            {
                // The list goes Invalid, which starts a refresh; the refresh marks every list Valid.
                manager.AddField(FieldPosition.Datas, oil);
            }
            finally
            {
                UserLicense.Instance.ActiveCube = null;
            }

            // These checks run after AddField has returned, so the refresh it triggered has
            // already marked the lists Valid.
            Assert.AreEqual(FieldListDataValidation.Valid, manager.Datas.Validation);
            Assert.AreEqual(FieldListDataValidation.Valid, manager.Cols.Validation);
            Assert.AreEqual(ValidationState.Valid, manager.ValidationState);
        }

        [TestMethod]
        public void SeveralCategoriesTakeOneMeasureEachInOrder()
        {
            MeasureField x = measure("X", 2), y = measure("Y", 3), z = measure("Z", 5);
            CubeStructure.LoadDummyStructure(new List<CubeField> { x, y, z });
            // The session is built directly, not through SessionManager, so no removal is needed
            // afterwards.
            var session = new Session(new DataManager(), "XY");
            session.DataManager.Suspended = true;
            session.AddField(x, MeasureFieldCategories.Values);
            session.AddField(y, MeasureFieldCategories.Values);
            session.AddField(z, MeasureFieldCategories.Values);

            // With three measures and three categories, each category takes one measure in field
            // order: X goes to XAxis, Y to YAxis and Z to NotUsed.
            session.SetMeasureFieldCategories(MeasureFieldCategories.XAxis | MeasureFieldCategories.YAxis | MeasureFieldCategories.NotUsed);

            Assert.AreSame(x, session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis)[0]);
            Assert.AreSame(y, session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)[0]);
            Assert.AreEqual(MeasureFieldCategories.NotUsed, session.GetCategoryFromMeasureField(z));

            // Moving Z in front of Y on the Y axis keeps X on the X axis.
            session.MoveField(z, MeasureFieldCategories.NotUsed, MeasureFieldCategories.YAxis, 0);
            // Z moves from NotUsed to index 0 of YAxis. Only YAxis changes, so X stays first on
            // XAxis.
            Assert.AreSame(z, session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)[0]);
            Assert.AreSame(x, session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis)[0]);
            // The test expects the move to mark the session name as custom.
            Assert.IsTrue(session.CustomName);
        }

        [TestMethod]
        public void MovesAfterAMeasureMoveAreStillReported()
        {
            MeasureField oil = measure("Oil", 2), gas = measure("Gas", 3);
            SplitItem asset = new SplitItem("Asset", 4), field = new SplitItem("Field", 5);
            CubeStructure.LoadDummyStructure(new List<CubeField> { oil, gas, asset, field });
            var manager = new DataManager { Suspended = true };
            try
            {
                manager.AddField(FieldPosition.Datas, oil);
                manager.AddField(FieldPosition.Datas, gas);
                manager.AddField(FieldPosition.Rows, asset);
                var moving = manager.AddField(FieldPosition.Rows, field);
                var moved = new List<string>();
                // The handler is attached after the four fields are added, so only the two moves
                // below are recorded.
                manager.FieldMoved += (source, f, from, to, index) => moved.Add(f.Name);

                // Gas moves from index 1 to index 0 within Datas. The next move, within Rows, must
                // still raise FieldMoved.
                manager.MoveField(gas, FieldPosition.Datas, FieldPosition.Datas, 0);
                manager.MoveField(moving, FieldPosition.Rows, FieldPosition.Rows, 0);

                CollectionAssert.AreEqual(new[] { "Gas", "Field" }, moved);
            }
            finally
            {
                manager.Close();
            }
        }
    }
}
