/*
 * Static helpers that find rows in a DataTable by primary key or by an equality filter on one
 * column, count or de-duplicate values from row arrays, and build a DataTable from a typed list.
 * The FindRow and FindRows overloads build the same filter string for DataTable.Select. They quote
 * strings and can also accept NULL column values. DistinctValues and rowCount narrow rows by
 * comparing Int16 columns with int targets. ToDataTable uses reflection, so its columns follow the
 * public instance properties of the list's element type.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;

namespace DalbeRa
{
    public class DataTableFunctions
    {
        /// <PRE> FindRow
        /// Finds a slected row based on determined filter.
        /// </PRE>        
        public static DataRow FindRow(DataTable dt, object s)
        {
            // Rows.Find searches the primary key, so the table needs one. The key is passed as its
            // string form. A call with two arguments binds to this overload, not to the one with
            // defaults.
            DataRow dr = dt.Rows.Find(s.ToString());
            if (dr != null)
            {
                return dr;
            }
            else
                return null;
        }

        public static DataRow FindRow(DataTable dt, object s, string variable = "PK_Asset", bool addNULLS = false)
        {
            // A value whose string form is empty gets null without a query. A null s throws here.
            if (s.ToString() == "") { return null; }

            string filterValue = s.ToString();

            // Only strings are quoted, and single quotes inside them are doubled for the Select
            // expression syntax: ab'c becomes 'ab''c'. Numbers and other values go in unquoted.
            if (s.GetType().ToString().Contains("String"))
            {
                filterValue = "'" + s.ToString().Replace("'", "''") + "'";
            }
            if (addNULLS)
            {
                // With the default column and s = 5, the filter reads "PK_Asset = 5 or PK_Asset is
                // NULL", so a row with a missing value can also be returned.
                filterValue = filterValue + " or " + variable + " is NULL";
            }

            DataRow[] rows = dt.Select(variable + " = " + filterValue);
            // Only the first match is kept.
            DataRow dr = rows.Length > 0 ? rows[0] : null;
            if (dr != null)
            {
                return dr;
            }
            else
                return null;
        }

        public static DataRow[] FindRows(DataTable dt, object s, string variable = "PK_Asset", bool addNULLS = false)
        {
            if (s.ToString() == "") { return null; }

            string filterValue = s.ToString();

            if (s.GetType().ToString().Contains("String"))
            {
                filterValue = "'" + s.ToString().Replace("'", "''") + "'";
            }
            if (addNULLS)
            {
                filterValue = filterValue + " or " + variable + " is NULL";
            }
            // Select gives an empty array when nothing matches. Callers therefore get an empty
            // array when there is no match, and null only for an empty s.
            DataRow[] dr = dt.Select(variable + " = " + filterValue);
            if (dr != null)
            {
                return dr;
            }
            else
                return null;
        }

        //Retur only list of distinct values from a filtered datatable
        public static List<string> DistinctValues(DataRow[] drs, string variable = null, string[] otherColumn = null, int[] valtoMatch = null)
        {
            List<string> results = new List<string>();

            bool matches = false;

            foreach (DataRow dr in drs)
            {
                string val = dr[variable].ToString();

                if (otherColumn == null)
                {
                    matches = true;
                }
                else
                {
                    // Each otherColumn must hold Int16 values, or the unboxing cast throws.
                    // valtoMatch must be at least as long as otherColumn. An empty otherColumn
                    // array leaves matches false, so nothing is added.
                    for (short j = 0; j < otherColumn.Length; j++)
                    {
                        matches = true;
                        if ((short)dr[otherColumn[j]] != valtoMatch[j])
                        {
                            matches = false;
                            break;
                        }
                    }
                }

                // The list check keeps values unique in order of first appearance: rows whose
                // values are A, B, A give [A, B].
                if (matches && !results.Contains(dr[variable].ToString()))
                {
                    results.Add(dr[variable].ToString());
                }
            }
            return results;
        }

        public static int rowCount(DataRow[] drs, string[] variable, int[] valToMatch = null)
        {
            bool matches = true;
            int ctr = 0;
            foreach (DataRow dr in drs)
            {
                // matches is reset for each column, so a row counts when no compared column
                // differs. Every row counts when valToMatch is null or variable is empty. Columns
                // past the end of valToMatch are not compared: with variable {a, b} and valToMatch
                // {3}, only column a must equal 3.
                for (short i = 0; i < variable.Length; i++)
                {
                    matches = true;
                    if (valToMatch != null && valToMatch.Length > i && (short)dr[variable[i]] != valToMatch[i])
                    {
                        matches = false;
                        break;
                    }
                }

                if (matches) { ctr++; }
            }
            return ctr;
        }

        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);

            //Get all the properties
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Only the properties that got a column give values, so each row lines up with the columns.
            var columnProps = new List<PropertyInfo>();
            foreach (PropertyInfo prop in Props)
            {

                // The pattern puts a space between a lowercase letter and the capital that follows
                // it, dropping one underscore between them: waterDepth becomes "water Depth" and
                // net_Value becomes "net Value". Two properties that produce the same name make
                // Columns.Add throw DuplicateNameException.
                string colName = Regex.Replace(prop.Name, "([a-z])_?([A-Z])", "$1 $2");

                // A property whose type can't be resolved from its full name gets no column and is
                // also left out of the rows.
                System.Type colType = System.Type.GetType(prop.PropertyType.FullName);
                if (colType != null)
                {
                    dataTable.Columns.Add(colName, colType);
                    columnProps.Add(prop);
                }
            }

            foreach (T item in items)
            {
                var values = new object[columnProps.Count];
                for (int i = 0; i < columnProps.Count; i++)
                {
                    values[i] = columnProps[i].GetValue(item, null);
                }

                dataTable.Rows.Add(values);
            }

            return dataTable;
        }
    }
}
