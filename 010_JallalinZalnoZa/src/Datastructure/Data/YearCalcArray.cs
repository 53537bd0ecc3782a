/*
 * Groups the cells of StructuredDataTables into per-series lists ordered by year, where a series
 * is the set of cells sharing the same non-year header members. AddTable walks each cell row by
 * row, builds a key from the member ids of every non-year level on rows and then on columns, and
 * reads the year from the Year level. It then appends the cell's address to that key's list,
 * padding missing years in between. Several tables can be added, each with its own tag, and their
 * cells extend the same lists; Arrays yields the lists in dictionary order.
 */
using WelleLia.CubeBrowser.Data;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Datastructure.Data
{
    class YearCalcArray
    {
        /// <summary>
        /// Keyed by the joined member ids, such as "_3_17" for members 3 and 17; each list holds
        /// addresses in the order they were added.
        /// </summary>
        private Dictionary<string, List<YearDataAddress>> calcArrays = new Dictionary<string, List<YearDataAddress>>();

        public void AddTable(StructuredDataTable dataTable, YearDataAddressTable tableTag, int forceYear)
        {
            for (int y = 0; y < dataTable.Height; y++)
            {
                for (int x = 0; x < dataTable.Width; x++)
                {
                    string key = "";
                    int year = 0;

                    for (int i = 0; i < dataTable.RowDim.LevelCount; i++)
                    {
                        // Levels whose split item Id is 0 add nothing to the key or the year.
                        if (dataTable.RowDim.AxisList[i].Item.Id != 0)
                        {
                            if (dataTable.RowDim.AxisList[i].Item.Name == "Year")
                            {
                                MemberItem d = dataTable.RowDim[i, y].Item;

                                // A total on the Year level has no year of its own and takes
                                // forceYear when that is nonzero; other members need names that
                                // parse as integers.
                                if (d.Total)
                                {
                                    if (forceYear != 0)
                                    {
                                        year = forceYear;
                                    }
                                }
                                else
                                {
                                    year = int.Parse(d.MemberField.Name);
                                }
                            }
                            else
                            {
                                key += "_" + dataTable.RowDim[i, y].Item.MemberField.Id;
                            }
                        }
                    }

                    // Column levels are handled the same way and append after the row ids; a year
                    // found on columns overrides one found on rows.
                    for (int i = 0; i < dataTable.ColDim.LevelCount; i++)
                    {
                        if (dataTable.ColDim.AxisList[i].Item.Id != 0)
                        {
                            if (dataTable.ColDim.AxisList[i].Item.Name == "Year")
                            {
                                MemberItem d = dataTable.ColDim[i, x].Item;

                                if (d.Total)
                                {
                                    if (forceYear != 0)
                                    {
                                        year = forceYear;
                                    }
                                }
                                else
                                {
                                    year = int.Parse(d.MemberField.Name);
                                }
                            }
                            else
                            {
                                key += "_" + dataTable.ColDim[i, x].Item.MemberField.Id;
                            }
                        }
                    }

                    // A cell with no Year level, or with only totals and forceYear 0, falls back
                    // to forceYear, which may itself be 0.
                    if (year == 0)
                    {
                        year = forceYear;
                    }

                    if (!calcArrays.ContainsKey(key))
                    {
                        calcArrays[key] = new List<YearDataAddress>();
                    }

                    List<YearDataAddress> array = calcArrays[key];

                    // Gaps are filled with entries that have no cell: a last year of 5 and a new
                    // year of 8 add 6 and 7 before 8. A year not above the last one is appended
                    // without padding.
                    if (array.Count > 0)
                    {
                        while (array[array.Count - 1].Year < year - 1)
                        {
                            array.Add(new YearDataAddress(array[array.Count - 1].Year + 1));
                        }
                    }

                    array.Add(new YearDataAddress(year, x, y, tableTag));
                }
            }
        }

        public IEnumerable<List<YearDataAddress>> Arrays
        {
            get
            {
                foreach (var val in calcArrays.Values)
                {
                    yield return val;
                }
            }
        }
    }
}
