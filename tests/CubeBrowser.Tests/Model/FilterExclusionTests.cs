using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Model
{
    [TestClass]
    public class FilterExclusionTests
    {
        /// <summary>
        /// Leaving out a member of a split field on a valid field list marks the list
        /// MembersExcluded, so the data manager's layout needs an update.
        /// </summary>
        [TestMethod]
        public void LeavingOutAMemberOfAValidListAsksForAnUpdate()
        {
            var oil = (MeasureField)new MeasureField("Oil", 2).Clone();
            var year = new SplitItem("Year", 4) { Members = new List<MemberField> { new MemberField("2020", 41), new MemberField("2021", 42) } };
            CubeStructure.LoadDummyStructure(new List<CubeField> { oil, year });
            var manager = new DataManager { Suspended = true };
            try
            {
                manager.AddField(FieldPosition.Datas, oil);
                var rows = (SplitItem)manager.AddField(FieldPosition.Rows, year);
                // As after a completed request.
                manager.Rows.Validation = manager.Cols.Validation = manager.Datas.Validation = manager.Filters.Validation = FieldListDataValidation.Valid;
                Assert.AreEqual(ValidationState.Valid, manager.ValidationState);

                rows.ExcludeMember(0);

                Assert.AreEqual(FieldListDataValidation.MembersExcluded, manager.Rows.Validation);
                Assert.AreEqual(ValidationState.UpdateNeeded, manager.ValidationState);
            }
            finally
            {
                manager.Close();
            }
        }
    }
}
