/*
 * Runs the sample cube's Aggregate directly on the cube file next to the test binaries, summing
 * Production per Country under two member filters. It then checks the per-country totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CubeServer;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Connection
{
    [TestClass]
    public class CubeServerAggregationTests
    {
        /// <summary>
        /// A split field's member list keeps only the listed members when IncludeAll is off, and leaves
        /// them out when it is on (the two forms DataManager.packSplitField sends).
        /// </summary>
        [TestMethod]
        public void FiltersKeepOrLeaveOutTheListedMembers()
        {
            var cube = new SampleCube(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData", "cube.txt"));
            // Turns a member name into its id by taking the name's position in the level's member
            // list and passing it through MemberId.
            uint Member(string level, string name)
            {
                var l = cube.Levels.Single(x => x.Name == level);
                return l.MemberId(l.Members.IndexOf(name));
            }
            var country = cube.Levels.Single(l => l.Name == "Country");
            var onlyGas = new SampleCube.AxisField { Id = cube.Levels.Single(l => l.Name == "Product").Id, IncludeAll = false };
            onlyGas.Members.Add(Member("Product", "Gas"));
            var not2020 = new SampleCube.AxisField { Id = cube.Levels.Single(l => l.Name == "Year").Id, IncludeAll = true };
            not2020.Members.Add(Member("Year", "2020"));

            // The arguments are the values, the row fields (none here), the column fields, the
            // filter fields and a flag; the test reads only row 0, so each country's total is
            // Cells[x, 0].
            var table = cube.Aggregate(
                new List<uint> { cube.Values.Single(v => v.Name == "Production").Id },
                new List<SampleCube.AxisField>(),
                new List<SampleCube.AxisField> { new SampleCube.AxisField { Id = country.Id } },
                new List<SampleCube.AxisField> { onlyGas, not2020 },
                false);

            // The column line's first id minus the level's FirstMemberId gives the member index,
            // which is turned back into the country name for the dictionary key.
            var sums = Enumerable.Range(0, table.ColumnLines.Count)
                .ToDictionary(x => country.Members[(int)(table.ColumnLines[x][0] - country.FirstMemberId)], x => table.Cells[x, 0]);
            // The totals count only Gas, over every year except 2020.
            Assert.AreEqual(111f, sums["Denmark"]);
            Assert.AreEqual(297f, sums["Norway"]);
            Assert.AreEqual(150f, sums["United Kingdom"]);
        }
    }
}
