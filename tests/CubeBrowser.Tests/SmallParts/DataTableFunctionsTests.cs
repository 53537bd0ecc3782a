/*
 * Converts a list of Row objects with DataTableFunctions.ToDataTable. It checks that property
 * names become column names with spaces: "GasUse" becomes "Gas Use" and "oil_Rate" becomes "oil
 * Rate". It also checks that the Uri property gets no column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalbeRa;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.SmallParts
{
    [TestClass]
    public class DataTableFunctionsTests
    {
        /// <summary>
        /// Three properties of three different types: a string, a Uri and a double.
        /// </summary>
        public class Row
        {
            public string GasUse { get; set; }
            public Uri Link { get; set; }
            public double oil_Rate { get; set; }
        }

        [TestMethod]
        public void ToDataTableNamesColumnsAndSkipsTypesItCannotFind()
        {
            var rows = new List<Row>
            {
                new Row { GasUse = "Fuel", Link = new Uri("http://127.0.0.1/"), oil_Rate = 1.5 },
                new Row { GasUse = "Flare", oil_Rate = 2 }
            };

            DataTable table = DataTableFunctions.ToDataTable(rows);

            // Uri lives outside mscorlib and DalbeRa, so it gets no column.
            Assert.AreEqual(2, table.Columns.Count);
            Assert.AreEqual("Gas Use", table.Columns[0].ColumnName);
            Assert.AreEqual("oil Rate", table.Columns[1].ColumnName);
            Assert.AreEqual(2, table.Rows.Count);
            // The second row has no Link, yet it still yields a row with its own values.
            Assert.AreEqual("Flare", table.Rows[1]["Gas Use"]);
            Assert.AreEqual(1.5, table.Rows[0]["oil Rate"]);
        }
    }
}
