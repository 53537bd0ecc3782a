using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Drawing.Chart;

using Excel = OfficeOpenXml;

using WelleLia.CubeBrowser.Data;
using WelleLia.FileControl;
using WelleLia.ArcGISMap.Helpers;
using Jallalin.ZalnoZa.Attributes;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using Jallalin.ZalnoZa.Datastructure.License;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    /// <summary>
    /// Implements the base generator's workbook-writing hooks for this template layout. The
    /// instance lists tariffHosts and shaleAssets are filled during Write and read later by
    /// WriteContentSheet, so the content rows depend on Write having collected them first.
    /// </summary>
    public class ValuationToolGeneratorUCube : ValuationToolGenerator
    {
        /// <summary>
        /// Fixed order in which the Summary sheet groups assets by lifecycle. An asset whose
        /// category is not one of these five strings lands in no Summary group.
        /// </summary>
        private readonly IList<string> _lifeCycleCategories = new List<string>(new string[] { "Producing", "Under development", "Discovery", "Undiscovered", "Abandoned" });
        /// <summary>
        /// Distinct HostAssetReID values gathered in Write, skipping assets whose value is
        /// "Unknown". When the list is empty, Write deletes the TariffModels sheet and
        /// WriteContentSheet drops its two rows.
        /// </summary>
        private List<string> tariffHosts = new List<string>();
        /// <summary>
        /// Asset pairs flagged as shale, collected in Assets' enumeration order. copyShaleModels
        /// lays them out in that order; when the list is empty, the ShaleModels sheet and its
        /// content rows are removed.
        /// </summary>
        private List<KeyValuePair<int, ValuationToolAsset>> shaleAssets = new List<KeyValuePair<int, ValuationToolAsset>>();

        #region Decompression
        /// <summary>
        /// Sets the three decompressed-file paths under the user's SystemFiles folder, then
        /// LZMA-decompresses the packed template, tax model and tariff model files into them. The
        /// paths are set before the try block, so they stay assigned even when decompression fails.
        /// Write and the model copiers then check File.Exists on these paths to decide whether
        /// internal users fall back to a local template.
        /// </summary>
        protected override void DecompressTemplate()
        {
            TemplatePath = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Other", "cvt.cb");
            TaxModelPath = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Other", "cvttm.cb");
            TariffModelPath = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Other", "cvttfm.cb");
            try
            {
                FileInfo fileInfo = new FileInfo(FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Other", "UCube Economic Template_TU.xlsx"));
                // Each source file is read whole, decompressed in memory and written over any file
                // already at the target path. All three share one try block, so a failure on one
                // also skips those after it.
                byte[] bytes = SevenZip.Compression.LZMA.SevenZipHelper.Decompress(BytesFromFileInfo(fileInfo));
                File.WriteAllBytes(TemplatePath, bytes);
                fileInfo = new FileInfo(FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Other", "TaxModels.xlsx"));
                bytes = SevenZip.Compression.LZMA.SevenZipHelper.Decompress(BytesFromFileInfo(fileInfo));
                File.WriteAllBytes(TaxModelPath, bytes);
                fileInfo = new FileInfo(FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Other", "TariffModels.xlsx"));
                bytes = SevenZip.Compression.LZMA.SevenZipHelper.Decompress(BytesFromFileInfo(fileInfo));
                File.WriteAllBytes(TariffModelPath, bytes);
            }
            catch { } // This is a bit of a hack, but we don't want a brand new version of ValuationTool!
        }


        #endregion

        #region Lifecycle Categories
        /// <summary>
        /// Returns a fresh list, so inserting the "&lt;Lifecycle&gt;" placeholder at index 0 never
        /// changes the field used for Summary grouping. With the five categories, the result has
        /// six entries.
        /// </summary>
        public IList<string> GetLifecycleCategories()
        {
            List<string> lifeCycles = new List<string>(_lifeCycleCategories);
            lifeCycles.Insert(0, "<Lifecycle>");
            return lifeCycles;
        }
        #endregion

        #region Writeing functions
        /// <summary>
        /// Writes each DataTable column whose first column dimension equals id as one sheet row,
        /// starting at row sheetY, with table row y going to sheet column sheetX + y. NaN cells
        /// become empty; other cells are scaled by the conversion factor when one is given.
        /// Formulas are cleared first so that a template formula does not stay in a written cell.
        /// copyShaleModels passes a limit of 2 for the completed and started wells tables.
        /// </summary>
        private void writeTable(int id, ExcelWorksheet sheet, int sheetX, int sheetY, DataTable dataTable, Conversion conversion, int? limit = null)
        {
            if (dataTable == null)
            {
                return;
            }
            // count is the sheet row being written and moves down one per matching column. counter
            // counts matching columns for the limit check.
            int count = sheetY;
            int counter = 0;
            for (int x = 0; x < dataTable.Width; x++)
            {
                if (dataTable.ColDim[0, x].Item == id)
                {
                    // The check runs before the write, so with limit 2 the third matching column
                    // ends the scan. A null limit writes every match.
                    if (limit.HasValue && counter == limit.Value) break;
                    for (int y = 0; y < dataTable.Height; y++)
                    {
                        float value = dataTable[x, y];
                        if (float.IsNaN(value))
                        {
                            sheet.Cells[count, y + sheetX].Formula = "";
                            sheet.SetValue(count, y + sheetX, null);
                        }
                        else
                        {
                            if (conversion != null) value *= conversion.Factor;
                            sheet.Cells[count, y + sheetX].Formula = "";
                            sheet.SetValue(count, y + sheetX, value);
                        }
                    }
                    count++;
                    counter++;
                }
            }
        }

        /// <summary>
        /// Writes matching columns as rows, like writeTable, but splits them into two halves. The
        /// first half supplies years up to the current calendar year and the second half the years
        /// after it, and both halves write into the same rows. Table row y stands for year
        /// startYear + y and goes to column sheetX + y.
        /// </summary>
        private void writeTableNominalReal(int id, ExcelWorksheet sheet, int sheetX, int sheetY, DataTable dataTable, Conversion conversion, int startYear)
        {
            if (dataTable == null)
            {
                return;
            }
            int count = sheetY;
            // Count the number of sets
            int sets = 0;
            for (int x = 0; x < dataTable.Width; x++)
            {
                if (dataTable.ColDim[0, x].Item == id)
                {
                    sets++;
                }
            }
            // With 4 matching columns, limit is 2: columns 0 and 1 fill rows sheetY and sheetY+1
            // with past years, and columns 2 and 3 fill the same two rows with later years. With
            // an odd count, the extra column falls in the second half, which then writes one row
            // further down.
            int limit = sets / 2;
            int year = DateTime.Now.Year;
            int counter = 0;
            for (int x = 0; x < dataTable.Width; x++)
            {
                if (dataTable.ColDim[0, x].Item == id)
                {
                    // Rewinding count when the second half starts is what lays future years over
                    // the rows that already hold past years.
                    if (counter == limit) count = sheetY;
                    for (int y = 0; y < dataTable.Height; y++)
                    {
                        int ind = y + startYear;
                        // Cells outside a column's half are skipped, not cleared, so the
                        // template's content there stays. With current year 2025 and startYear
                        // 1970, a first-half column writes y 0 to 55 and a second-half column
                        // writes y 56 onward.
                        if ((ind <= year && counter < limit) || (ind > year && counter >= limit))
                        {
                            float value = dataTable[x, y];
                            if (float.IsNaN(value))
                            {
                                sheet.Cells[count, y + sheetX].Formula = "";
                                sheet.SetValue(count, y + sheetX, null);
                            }
                            else
                            {
                                if (conversion != null) value *= conversion.Factor;
                                sheet.Cells[count, y + sheetX].Formula = "";
                                sheet.SetValue(count, y + sheetX, value);
                            }
                        }
                    }
                    count++;
                    counter++;
                }
            }
        }

        /// <summary>
        /// Writes each matching production column as one row, reading table row y as year 1900 + y.
        /// Years up to 1970 are summed into column sheetX, years 1971 to 2070 take one column each,
        /// and 2071 to 2100 are summed into column sheetX + 101. With sheetX 4, every caller's
        /// value, the row spans columns 4 to 105. Unlike writeTable, this method does not clear
        /// formulas in the row.
        /// </summary>
        private void writeProduction(int id, ExcelWorksheet sheet, int sheetX, int sheetY, DataTable dataTable, Conversion conversion)
        {
            if (dataTable == null)
            {
                return;
            }
            int count = sheetY;
            for (int x = 0; x < dataTable.Width; x++)
            {
                if (dataTable.ColDim[0, x].Item == id)
                {
                    float val1970 = 0.0f;
                    float val2100 = 0.0f;
                    for (int y = 0; y < dataTable.Height; y++)
                    {
                        int realY = y + 1900;
                        // dataY puts year 1970 at offset 0: table row 70 gives year 1970 and
                        // column sheetX, and row 170 gives 2070 and column sheetX + 100.
                        int dataY = y - 70;
                        float value = dataTable[x, y];
                        if (float.IsNaN(value))
                        {
                            // A NaN in the 1970 or 2100 row still writes the running sum, so the
                            // edge columns are filled even when the edge year itself has no data.
                            // NaNs in other years leave the cell untouched.
                            if (realY == 1970)
                            {
                                sheet.SetValue(count, dataY + sheetX, val1970);
                            }
                            if (realY == 2100)
                            {
                                // For 2100, dataY is 200 - 70 - 29 = 101, which places the summed
                                // tail one column after 2070.
                                dataY -= 29;
                                sheet.SetValue(count, dataY + sheetX, val2100);
                            }
                        }
                        else
                        {
                            if (conversion != null) value *= conversion.Factor;
                            // Years before 1970 only add to the sum; nothing is written for them
                            // until the 1970 row. If the table has fewer than 71 rows, that sum is
                            // never written; with fewer than 201 rows, the 2071-2100 sum is never
                            // written.
                            if (realY < 1970) val1970 += value;
                            else if (realY == 1970)
                            {
                                val1970 += value;
                                sheet.SetValue(count, dataY + sheetX, val1970);
                            }
                            else if (realY > 2070 && realY < 2100) val2100 += value;
                            else if (realY == 2100)
                            {
                                val2100 += value;
                                dataY -= 29;
                                sheet.SetValue(count, dataY + sheetX, val2100);
                            }
                            else
                            {
                                sheet.SetValue(count, dataY + sheetX, value);
                            }
                        }
                    }
                    count++;
                }
            }
        }
        /// <summary>
        /// Chooses the shale or the conventional production table from the asset's info flag; both
        /// use the same row layout.
        /// </summary>
        private void writeProduction(ValuationToolAsset asset, ValuationToolAssetInfo assetInfo, ExcelWorksheet sheet, int sheetX, int sheetY, Conversion conversion)
        {
            if (assetInfo.Shale)
                writeProduction(asset.Id, sheet, sheetX, sheetY, ProductionShaleDataTable, conversion);
            else
                writeProduction(asset.Id, sheet, sheetX, sheetY, ProductionDataTable, conversion);
        }

        /// <summary>
        /// Combines writeProduction's 1900-based layout and edge-column sums with
        /// writeTableNominalReal's split. The first half of the asset's matching columns supplies
        /// years up to the current year, the second half supplies later years, and both halves
        /// write into the same rows from sheetY.
        /// </summary>
        private void writeEconomics(int id, ExcelWorksheet sheet, int sheetX, int sheetY, DataTable dataTable, Conversion conversion)
        {
            if (dataTable == null)
            {
                return;
            }
            // Count the number of sets
            int sets = 0;
            for (int x = 0; x < dataTable.Width; x++)
            {
                if (dataTable.ColDim[0, x].Item == id)
                {
                    sets++;
                }
            }
            // For example, 6 matching columns give limit 3, so rows sheetY to sheetY+2 are each
            // written twice: first with past years, then with future years.
            int limit = sets / 2;
            int year = DateTime.Now.Year;
            int count = sheetY;
            int counter = 0;
            for (int x = 0; x < dataTable.Width; x++)
            {
                if (dataTable.ColDim[0, x].Item == id)
                {
                    // The 1970 and 2100 running sums restart for each column. While the current
                    // year lies between 1970 and 2070, a second-half column never sees 1970 or
                    // earlier and leaves the 1970 column alone. Likewise, a first-half column
                    // never reaches 2071 and leaves the 2100 column alone.
                    if (counter == limit) count = sheetY;
                    float val1970 = 0.0f;
                    float val2100 = 0.0f;
                    for (int y = 0; y < dataTable.Height; y++)
                    {
                        int realY = y + 1900;
                        int dataY = y - 70;
                        if ((realY <= year && counter < limit) || (realY > year && counter >= limit))
                        {
                            float value = dataTable[x, y];
                            if (float.IsNaN(value))
                            {
                                if (realY == 1970)
                                {
                                    sheet.SetValue(count, dataY + sheetX, val1970);
                                }
                                if (realY == 2100)
                                {
                                    dataY -= 29;
                                    sheet.SetValue(count, dataY + sheetX, val2100);
                                }
                            }
                            else
                            {
                                if (conversion != null) value *= conversion.Factor;
                                if (realY < 1970) val1970 += value;
                                else if (realY == 1970)
                                {
                                    val1970 += value;
                                    sheet.SetValue(count, dataY + sheetX, val1970);
                                }
                                else if (realY > 2070 && realY < 2100) val2100 += value;
                                else if (realY == 2100)
                                {
                                    val2100 += value;
                                    dataY -= 29;
                                    sheet.SetValue(count, dataY + sheetX, val2100);
                                }
                                else
                                {
                                    sheet.SetValue(count, dataY + sheetX, value);
                                }
                            }
                        }
                    }
                    count++;
                    counter++;
                }
            }
        }
        /// <summary>
        /// Makes the same shale-or-conventional choice as the production overload, using the
        /// economics tables.
        /// </summary>
        private void writeEconomics(ValuationToolAsset asset, ValuationToolAssetInfo assetInfo, ExcelWorksheet sheet, int sheetX, int sheetY, Conversion conversion)
        {
            if (assetInfo.Shale)
                writeEconomics(asset.Id, sheet, sheetX, sheetY, EcoShaleDataTable, conversion);
            else
                writeEconomics(asset.Id, sheet, sheetX, sheetY, EcoDataTable, conversion);
        }

        /// <summary>
        /// Clones the "Asset" template sheet under the asset's short name and fills it. It
        /// retargets the chart references, writes production at row 240 and economics at row 244
        /// from column 4, and puts the descriptive fields in column C. It keeps or clears optional
        /// formula blocks by hub role and shale flag, links to the tax unit sheet, and writes the
        /// ownership rows and the tax model ID. It also stores the filtered ownership sum on the
        /// participation.
        /// </summary>
        private void writeAsset(ValuationToolAsset asset, ExcelPackage package, ExcelWorksheet controlPanelSheet, Conversion productionConversion, int productionOffset, int productionSpan, int ecoOffset, int ecoSpan, int assetOffset, List<string> missingTaxModels)
        {
            ExcelWorksheet assetTemplateSheet = package.Workbook.Worksheets["Asset"];
            // Adding a sheet whose name is already taken or invalid throws. The failure is
            // rethrown as WriteAssetException so that Write can show the message and go on to the
            // next asset.
            try
            {
                package.Workbook.Worksheets.Add(asset.ShortName, assetTemplateSheet);
            }
            catch (Exception)
            {
                throw new WriteAssetException(String.Format("Could not write asset: {0}. Missing country code", asset.ShortName));
            }
            ExcelWorksheet assetSheet = package.Workbook.Worksheets[asset.ShortName];
            assetSheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            assetSheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);
            try
            {
                foreach (ExcelDrawing drawing in assetSheet.Drawings)
                {
                    ExcelChart chart = drawing as ExcelChart;
                    if (chart != null)
                    {
                        try
                        {
                            // The template's chart references name the sheet "Asset"; each one is
                            // rewritten to the quoted short name, with single quotes doubled as
                            // Excel sheet references require. If a chart lacks any element on this
                            // XML path, the inner try swallows the exception and leaves the axis
                            // title alone; the series below are still rewritten.
                            if (chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"] != null && chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"] != null)
                            {
                                string lbl = chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml;
                                foreach (ValuationToolCountry country in Countries)
                                {
                                    lbl = lbl.Replace("Asset", String.Format("'{0}'", asset.ShortName.Replace("'", "''")));
                                }
                                chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml = lbl;
                            }
                        }
                        catch { }
                        foreach (ExcelChartSerie serie in chart.Series)
                        {
                            // Every series' header, value and category references get the same
                            // sheet-name substitution as the axis title.
                            serie.HeaderAddress = new ExcelAddressBase(serie.HeaderAddress.Address.Replace("Asset", String.Format("'{0}'", asset.ShortName)));
                            serie.Series = serie.Series.Replace("Asset", String.Format("'{0}'", asset.ShortName.Replace("'", "''")));
                            serie.XSeries = serie.XSeries.Replace("Asset", String.Format("'{0}'", asset.ShortName.Replace("'", "''")));
                        }
                    }
                }
            }
            catch { } // This is a bit of a hack, but we don't want a brand new version of ValuationTool!
            // AssetInfos must hold an entry for every asset written. A missing key throws, and
            // Write then reports the asset as not written.
            ValuationToolAssetInfo assetInfo = AssetInfos[asset.Id];
            // Production is scaled by the kbbl/d default conversion that Write passes in;
            // economics are written unscaled.
            writeProduction(asset, assetInfo, assetSheet, 4, 240, productionConversion);
            writeEconomics(asset, assetInfo, assetSheet, 4, 244, null);
            assetSheet.SetValue(3, 3, asset.ShortName);
            assetSheet.SetValue(3, 4, asset.Name);
            assetSheet.SetValue(3, 5, assetInfo.REID);
            assetSheet.SetValue(4, 3, assetInfo.Province);
            assetSheet.SetValue(5, 3, assetInfo.Country);
            assetSheet.SetValue(6, 3, assetInfo.Operator);
            assetSheet.SetValue(7, 3, assetInfo.LifeCycleCategory);
            assetSheet.SetValue(8, 3, assetInfo.FieldType);
            assetSheet.SetValue(9, 3, assetInfo.HubRole);
            assetSheet.SetValue(10, 3, assetInfo.FacilityCategory);
            // Water depth is written as a positive number, and NaN becomes 0. Onshore assets get
            // an empty cell instead.
            if (assetInfo.FacilityCategory != "Onshore") assetSheet.SetValue(11, 3, float.IsNaN(assetInfo.WaterDepth) ? 0 : Math.Abs(assetInfo.WaterDepth));
            else assetSheet.SetValue(11, 3, string.Empty);
            assetSheet.SetValue(12, 3, float.IsNaN(assetInfo.API) ? 0 : assetInfo.API);
            assetSheet.SetValue(13, 3, assetInfo.SupplySegmentGroup);
            assetSheet.SetValue(14, 3, assetInfo.DiscoveryYear);
            assetSheet.SetValue(15, 3, assetInfo.ApprovalYear);
            assetSheet.SetValue(16, 3, assetInfo.StartUpYear);
            assetSheet.SetValue(17, 3, assetInfo.ContractExpiryDate);
            // For hub role "Undefined", the label in B251, the formula in D252 and the formula
            // rows 251 and 346 across columns 4 to 104 are cleared. Any other role writes those
            // rows' formulas back onto themselves, which leaves them in place.
            if (assetInfo.HubRole == "Undefined")
            {
                assetSheet.SetValue(251, 2, "");
                assetSheet.Cells[252, 4].Formula = "";
                assetSheet.Cells[251, 4, 251, 104].Formula = "";
                assetSheet.Cells[346, 4, 346, 104].Formula = "";
            }
            else
            {
                assetSheet.Cells[251, 4, 251, 104].Formula = assetSheet.Cells[251, 4, 251, 104].Formula;
                assetSheet.Cells[346, 4, 346, 104].Formula = assetSheet.Cells[346, 4, 346, 104].Formula;
            }
            // Non-shale assets have the D253 formula and the rows 254-264 block cleared. Shale
            // assets keep those formulas, each written back onto its own cell.
            if (!assetInfo.Shale)
            {
                assetSheet.Cells[253, 4].Formula = "";
                assetSheet.Cells[254, 4, 264, 104].Formula = "";
            }
            else
            {
                for (int y = 254; y <= 264; y++)
                {
                    for (int x = 4; x <= 104; x++)
                    {
                        assetSheet.Cells[y, x].Formula = assetSheet.Cells[y, x].Formula;
                    }
                }
            }
            // The tax unit sheet name is "TU_" plus at most 28 characters of the tax unit name,
            // with every character in the regex class replaced by "%". "TU_" plus 28 characters
            // makes 31, Excel's sheet-name length limit.
            string sheetName = "TU_" + Regex.Replace(asset.TaxUnitName.Length > 28 ? asset.TaxUnitName.Substring(0, 28) : asset.TaxUnitName, @"[/\\:*?|<>""]", "%");
            // The linking block is filled only when a sheet of that name is in the package, which
            // Write's earlier call to writeTaxUnitSheets decides. Otherwise, the block A726:DA743
            // is cleared.
            if (package.Workbook.Worksheets[sheetName] != null)
            {
                for (int x = 4; x <= 104; x++)
                {
                    // Row 728 links to the same row of the tax unit sheet. Rows 730-734 link seven
                    // rows lower there, to rows 737-741, with one formula per column from 4 to
                    // 104.
                    assetSheet.Cells[728, x].Formula = "'" + sheetName + "'!" + String.Format("{0}{1}", GetExcelColumnName(x), 728);
                    for (int y = 730; y <= 734; y++)
                    {
                        assetSheet.Cells[y, x].Formula = "'" + sheetName + "'!" + String.Format("{0}{1}", GetExcelColumnName(x), y + 7);
                    }
                }
            }
            else
            {
                assetSheet.Cells["A726:DA743"].Clear();
            }
            ValuationToolAssetParticipation participation;
            // TryGetValue leaves participation null when the asset has no entry, and the ownership
            // block is then skipped.
            AssetParticipations.TryGetValue(asset.Id, out participation);
            if (participation != null)
            {
                int rowIndex = 19;
                // Companies are ordered by share, largest first. With more than five, the top four
                // are listed from row 19 and the rest are summed into an "Other" row; with five or
                // fewer, all are listed. Seven companies give rows 19-22 plus "Other" in row 23.
                List<ValuationToolCompany> companies = participation.Ownership.Values.OrderByDescending(r => r.Value).ToList();
                float sumOwnership = 0;
                int counter = 0;
                float otherValue = 0.0f;
                foreach (ValuationToolCompany company in companies)
                {
                    if (companies.Count > 5 && counter < 4 || companies.Count <= 5)
                    {
                        assetSheet.SetValue(rowIndex, 2, company.Name);
                        assetSheet.Cells[rowIndex, 3].Style.Numberformat.Format = "0%";
                        // Shares are stored as percentages, so 35 becomes 0.35 and shows as 35%
                        // under the "0%" format.
                        assetSheet.SetValue(rowIndex, 3, company.Value / 100.0f);
                        rowIndex++;
                        counter++;
                    }
                    else
                    {
                        otherValue += company.Value;
                    }
                    // The filtered sum counts every company found in FilteredCompanies, including
                    // those folded into "Other".
                    if (FilteredCompanies.ContainsKey(company.ID))
                        sumOwnership += company.Value;
                }
                if (otherValue > 0)
                {
                    assetSheet.SetValue(rowIndex, 2, "Other");
                    assetSheet.Cells[rowIndex, 3].Style.Numberformat.Format = "0%";
                    assetSheet.SetValue(rowIndex, 3, otherValue / 100.0f);
                }
                // With no company filter, the asset counts as fully owned at 100.
                // writeAssetParameters later writes this value divided by 100 in column 13.
                if (FilteredCompanies.Count == 0) sumOwnership = 100;
                participation.SumOwnership = sumOwnership;
            }
            float noc = 0.0f;
            // A NaN NOC share is written as 0; any other value is turned from a percentage into a
            // fraction.
            if (!float.IsNaN(assetInfo.NOCShare))
                noc = assetInfo.NOCShare / 100.0f;
            assetSheet.SetValue(25, 3, noc);
            // Uses the fixed ID XXT0001 when the asset has no tax model ID or when copyTaxModels
            // did not find its ID in the tax model workbook.
            assetSheet.SetValue(76, 3, missingTaxModels.Contains(assetInfo.TaxModelID) || assetInfo.TaxModelID == null ? "XXT0001" : assetInfo.TaxModelID);
            assetSheet.Cells[72, 2].Hyperlink = new ExcelHyperLink("Summary!A1", "Summary");
            assetSheet.Cells[72, 2].Style.Font.Color.SetColor(System.Drawing.Color.Blue);
            assetSheet.Cells[73, 2].Hyperlink = new ExcelHyperLink("'Asset parameters'!A1", "Asset parameters");
            assetSheet.Cells[73, 2].Style.Font.Color.SetColor(System.Drawing.Color.Blue);
            assetSheet.Cells[74, 2].Hyperlink = new ExcelHyperLink("'Global parameters'!A1", "Global parameters");
            assetSheet.Cells[74, 2].Style.Font.Color.SetColor(System.Drawing.Color.Blue);
        }

        /// <summary>
        /// Creates one sheet per country from the "Country" template and fills its asset list,
        /// chart series and the formulas that add up the country's asset sheets. It returns how
        /// many countries had assets and sets HasAssets on each country it keeps. Countries are
        /// visited in ascending GrossResources order and each is moved to the front, so the largest
        /// ends up first among the country sheets.
        /// </summary>
        private int writeCountrySheets(ExcelPackage package)
        {
            int countryCount = 0;

            ExcelWorksheet templateSheet = package.Workbook.Worksheets["Country"];

            int columnLeftMost = 4;
            int columnRightMost = 105;


            foreach (ValuationToolCountry country in from ValuationToolCountry r in Countries orderby r.GrossResources select r)
            {
                package.Workbook.Worksheets.Add(country.Name, templateSheet);
                ExcelWorksheet sheet = package.Workbook.Worksheets[country.Name];
                package.Workbook.Worksheets.MoveToStart(country.Name);
                sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
                sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

                int offset = 0;
                string model = "";
                // These are the assets whose CountryName matches, in Assets' enumeration order.
                // The first and last of this list bound the 3-D sum below.
                var assets = (from r in Assets where r.Value.CountryName == country.Name select r.Value).ToList();
                if (assets.Count > 0)
                {
                    // A 3-D reference 'First:Last'!cell sums that cell on every sheet placed
                    // between those two sheets in the saved workbook. The result therefore depends
                    // on the final sheet order set at the end of Write. The trailing "+" is
                    // removed further down.
                    model = string.Format("SUM('{0}:{1}'![coord])+", assets.First().ShortName.Replace("'", "''"), assets.Last().ShortName.Replace("'", "''"));
                }
                else
                {
                    package.Workbook.Worksheets.Delete(country.Name);
                    continue;
                }
                country.HasAssets = true;
                countryCount++;
                // The series of "Chart 3" are rebuilt with one per asset row: values from columns
                // AQ to BL of that row, categories from row 163. Only the first 50 assets get a
                // series.
                ExcelChart chart = sheet.Drawings["Chart 3"] as ExcelChart;
                if (chart != null)
                {
                    while (chart.Series.Count > 0)
                    {
                        chart.Series.Delete(0);
                    }
                    string seriesHead = string.Format("'{0}'!$AQ$163:$BL$163", country.Name.Replace("'", "''"));
                    int maxIndex = 50;
                    int index = 0;
                    foreach (ValuationToolAsset asset in assets)
                    {
                        // Names go into column B with quotes doubled, because the INDIRECT
                        // formulas below wrap column B in single quotes to form a sheet reference.
                        sheet.SetValue(country.AssetsOffset + offset, 2, asset.ShortName.Replace("'", "''"));
                        if (offset < maxIndex && offset >= index)
                        {
                            string series = string.Format("'{0}'!$AQ${1}:$BL${1}", country.Name.Replace("'", "''"), country.AssetsOffset + offset);
                            string header = string.Format("'{0}'!$B${1}", country.Name.Replace("'", "''"), country.AssetsOffset + offset);
                            chart.Series.Add(series, seriesHead);
                            chart.Series[chart.Series.Count - 1].HeaderAddress = new ExcelAddressBase(header);

                        }
                        offset++;
                    }
                }
                // Chart references to a sheet named "Country" are retargeted to this country's
                // sheet, the same way writeAsset handles "Asset".
                foreach (ExcelDrawing drawing in sheet.Drawings)
                {
                    ExcelChart chart2 = drawing as ExcelChart;
                    if (chart2 != null)
                    {
                        try
                        {
                            if (chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"] != null && chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"] != null)
                            {
                                string lbl = chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml;
                                lbl = lbl.Replace("Country", String.Format("'{0}'", country.Name.Replace("'", "''")));
                                chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml = lbl;
                            }
                        }
                        catch { }
                        foreach (ExcelChartSerie serie in chart2.Series)
                        {
                            serie.HeaderAddress = new ExcelAddressBase(serie.HeaderAddress.Address.Replace("Country", String.Format("'{0}'", country.Name.Replace("'", "''"))));
                            serie.Series = serie.Series.Replace("Country", String.Format("'{0}'", country.Name.Replace("'", "''")));
                            serie.XSeries = serie.XSeries.Replace("Country", String.Format("'{0}'", country.Name.Replace("'", "''")));
                        }
                    }
                }
                if (model.Length > 0)
                {
                    model = model.Remove(model.Length - 1, 1);
                }
                sheet.SetValue(1, 3, country.Name);
                // B138 and B139 sum C28 and C29 across the country's asset sheets.
                sheet.Cells[138, 2].Formula = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(3), 28));
                sheet.Cells[139, 2].Formula = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(3), 29));
                System.Drawing.Color colorLeft = System.Drawing.Color.FromArgb(107, 181, 207);
                System.Drawing.Color colorRight = System.Drawing.Color.FromArgb(0, 114, 154);
                for (int x = columnLeftMost; x <= columnRightMost; x++)
                {
                    for (int y = 165; y <= 168; y++)
                    {
                        // These rows read asset-sheet rows at a fixed distance in the same column:
                        // 165-168 read 269-272, 172-175 read 274-277, and 179-191 read 279-291.
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y + 104));
                        sheet.Cells[y, x].Formula = row;
                    }
                    for (int y = 172; y <= 175; y++)
                    {
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y + 102));
                        sheet.Cells[y, x].Formula = row;
                    }
                    for (int y = 179; y <= 191; y++)
                    {
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y + 100));
                        sheet.Cells[y, x].Formula = row;
                    }
                    for (int y = country.AssetsOffset; y < country.AssetsOffset + offset; y++)
                    {
                        // Each asset row sums rows 274 to 277, in the same column, of the asset
                        // sheet whose name is the text in column B of that row.
                        sheet.Cells[y, x].Formula = string.Format("SUM(INDIRECT(\"'\"&$B{0}&\"'!${1}${2}\"):INDIRECT(\"'\"&$B{0}&\"'!${1}${3}\"))", y, GetExcelColumnName(x), 274, 277);
                        sheet.Cells[y, x].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.SetColor(colorLeft);
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.Tint = 0;
                        sheet.Cells[y, x].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        sheet.Cells[y, x].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                        if (y == country.AssetsOffset)
                        {
                            sheet.Cells[y, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        }
                        if (y == country.AssetsOffset + offset - 1)
                        {
                            sheet.Cells[y, x].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[y, x].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.FromArgb(123, 123, 123));
                        }
                    }
                }
                // Columns 106 to 109 of each later asset row receive a copy of the first asset
                // row's cells, so the template's content there repeats down the list.
                for (int x = columnRightMost + 1; x <= columnRightMost + 4; x++)
                {
                    for (int y = country.AssetsOffset + 1; y < country.AssetsOffset + offset; y++)
                    {
                        sheet.Cells[country.AssetsOffset, x].Copy(sheet.Cells[y, x]);
                    }
                }
                for (int x = 1; x <= 3; x++)
                {
                    for (int y = country.AssetsOffset; y < country.AssetsOffset + offset; y++)
                    {
                        sheet.Cells[y, x].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.SetColor(colorRight);
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.Tint = 0;
                        sheet.Cells[y, x].Style.Font.Color.SetColor(System.Drawing.Color.White);
                        if (x == 3)
                        {
                            // Column C of each asset row holds the unit label, centred, with a
                            // white right border.
                            sheet.SetValue(y, x, "kboe/d");
                            sheet.Cells[y, x].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            sheet.Cells[y, x].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[y, x].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                        }
                        if (y == country.AssetsOffset)
                        {
                            sheet.Cells[y, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        }
                        if (y == country.AssetsOffset + offset - 1)
                        {
                            sheet.Cells[y, x].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[y, x].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.FromArgb(123, 123, 123));
                        }
                    }
                }
                for (int x = 1; x <= 135; x++)
                {
                    sheet.Row(x).Collapsed = true;
                }
                // The timestamp goes three rows below the last asset row.
                WriteTimestamp(sheet, country.AssetsOffset + offset + 2);
            }
            return countryCount;
        }

        /// <summary>
        /// Creates one sheet per tax unit from the "Tax Unit" template and keeps only units with at
        /// least two assets. Each kept sheet gets formulas that add its asset sheets cell by cell,
        /// an asset list from row 744, and the unit and main asset names. Kept units are flagged
        /// HasAssets and counted in the returned total.
        /// </summary>
        private int writeTaxUnitSheets(ExcelPackage package)
        {
            int taxCount = 0;

            ExcelWorksheet templateSheet = package.Workbook.Worksheets["Tax Unit"];

            int columnLeftMost = 4;
            int columnRightMost = 105;

            foreach (ValuationToolTaxUnit taxUnit in TaxUnits)
            {
                package.Workbook.Worksheets.Add(taxUnit.SheetName, templateSheet);
                ExcelWorksheet sheet = package.Workbook.Worksheets[taxUnit.SheetName];
                package.Workbook.Worksheets.MoveToStart(taxUnit.SheetName);
                sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
                sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

                string model = string.Empty;
                // Assets are matched on TaxUnitName against the unit's Name, while the sheet
                // itself is named by SheetName.
                List<ValuationToolAsset> assets = (from r in Assets where r.Value.TaxUnitName == taxUnit.Name select r.Value).ToList();
                // A unit with fewer than two assets has its sheet deleted again and is neither
                // flagged nor counted.
                if (assets.Count >= 2)
                {
                    for (int i = 0; i < assets.Count; i++)
                    {
                        // Unlike the country sheets, the sum names each asset sheet explicitly,
                        // for example 'A'![coord]+'B'![coord], so it does not depend on sheet
                        // order.
                        model += string.Format("'{0}'![coord]+", assets.ElementAt(i).ShortName.Replace("'", "''"));
                        // Asset names go in column B from row 744, with quotes doubled for the
                        // INDIRECT formulas below.
                        sheet.SetValue(744 + i, 2, assets.ElementAt(i).ShortName.Replace("'", "''"));
                    }
                }
                else
                {
                    package.Workbook.Worksheets.Delete(taxUnit.SheetName);
                    continue;
                }
                taxUnit.HasAssets = true;
                taxCount++;
                if (model.Length > 0)
                {
                    model = model.Remove(model.Length - 1, 1);
                }
                // The chart rewrite replaces the quoted placeholder 'Tax unit'. Any failure in it
                // is ignored, so the sheet is still filled.
                try
                {
                    foreach (ExcelDrawing drawing in sheet.Drawings)
                    {
                        ExcelChart chart2 = drawing as ExcelChart;
                        if (chart2 != null)
                        {
                            try
                            {
                                if (chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"] != null && chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"] != null)
                                {
                                    string lbl = chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml;
                                    foreach (ValuationToolCountry country in Countries)
                                    {
                                        lbl = lbl.Replace("'Tax unit'", String.Format("'{0}'", taxUnit.Name.Replace("'", "''")));
                                    }
                                    chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml = lbl;
                                }
                            }
                            catch { }
                            foreach (ExcelChartSerie serie in chart2.Series)
                            {
                                serie.HeaderAddress = new ExcelAddressBase(serie.HeaderAddress.Address.Replace("'Tax unit'", String.Format("'{0}'", taxUnit.SheetName)));
                                serie.Series = serie.Series.Replace("'Tax unit'", String.Format("'{0}'", taxUnit.SheetName.Replace("'", "''")));
                                serie.XSeries = serie.XSeries.Replace("'Tax unit'", String.Format("'{0}'", taxUnit.SheetName.Replace("'", "''")));
                            }
                        }
                    }
                }
                catch { }
                sheet.SetValue(3, 3, taxUnit.Name);
                sheet.SetValue(9, 3, taxUnit.MainAsset);
                // Most summed rows read the same row on each asset sheet: 296-300, 311, 314-316,
                // 318 and 342-346.
                for (int x = columnLeftMost; x <= columnRightMost; x++)
                {
                    for (int y = 296; y <= 300; y++)
                    {
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                        sheet.Cells[y, x].Formula = row;
                    }
                    string row311 = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), 311));
                    sheet.Cells[311, x].Formula = row311;
                    for (int y = 314; y <= 316; y++)
                    {
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                        sheet.Cells[y, x].Formula = row;
                    }
                    string row318 = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), 318));
                    sheet.Cells[318, x].Formula = row318;
                    for (int y = 342; y <= 346; y++)
                    {
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                        sheet.Cells[y, x].Formula = row;
                    }
                    for (int y = 730; y <= 734; y++)
                    {
                        // Rows 730-734 read asset rows 319-323, 411 rows higher.
                        string row = model.ToString().Replace("[coord]", String.Format("{0}{1}", GetExcelColumnName(x), y - 411));
                        sheet.Cells[y, x].Formula = row;
                    }
                    for (int y = 744; y < 744 + assets.Count; y++)
                    {
                        // Each asset row takes row 347, in the same column, of the asset sheet
                        // named in column B.
                        sheet.Cells[y, x].Formula = string.Format("SUM(INDIRECT(\"'\"&$B{0}&\"'!${1}${2}\"))", y, GetExcelColumnName(x), 347);
                        sheet.Cells[y, x].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(226, 239, 218));
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.Tint = 0;
                        sheet.Cells[y, x].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        sheet.Cells[y, x].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                        if (y == 744)
                        {
                            sheet.Cells[y, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        }
                        if (y == 744 + assets.Count - 1)
                        {
                            sheet.Cells[y, x].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[y, x].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.FromArgb(123, 123, 123));
                        }
                    }
                }
                for (int x = 1; x <= 3; x++)
                {
                    for (int y = 744; y < 744 + assets.Count; y++)
                    {
                        sheet.Cells[y, x].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(112, 173, 71));
                        sheet.Cells[y, x].Style.Fill.BackgroundColor.Tint = 0;
                        sheet.Cells[y, x].Style.Font.Color.SetColor(System.Drawing.Color.White);
                        if (x == 3)
                        {
                            // The unit label is the workbook name Global_currency with "M" in
                            // front.
                            sheet.Cells[y, x].Formula = "=\"M\"&Global_currency";
                            sheet.Cells[y, x].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            sheet.Cells[y, x].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[y, x].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                        }
                        if (y == 744)
                        {
                            sheet.Cells[y, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        }
                        if (y == 744 + assets.Count - 1)
                        {
                            sheet.Cells[y, x].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[y, x].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.FromArgb(123, 123, 123));
                        }
                    }
                }
            }
            return taxCount;
        }

        /// <summary>
        /// Fills the "Global portfolio" sheet with one row per country from row 234, one chart
        /// series per country, and formulas that add the same cell across all country sheets.
        /// Countries come in descending GrossResources order, and only those flagged HasAssets by
        /// writeCountrySheets are used, so this must run after it.
        /// </summary>
        private void writeGlobalPortfolioSheet(ExcelWorksheet sheet)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            System.Drawing.Color colorLeft = System.Drawing.Color.FromArgb(107, 181, 207);
            System.Drawing.Color colorRight = System.Drawing.Color.FromArgb(0, 114, 154);

            int columnLeftMost = 4;
            int columnRightMost = 105;

            int countryOffset = 234;

            ExcelChart chart = sheet.Drawings["Chart 3"] as ExcelChart;
            if (chart != null)
            {
                while (chart.Series.Count > 0)
                {
                    chart.Series.Delete(0);
                }
            }
            // All series share this category range, as in the country chart.
            string seriesHead = "'Global portfolio'!$AQ$163:$BL$163";

            int offset = 0;
            string model = "";
            int blankCounter = 0;
            // blankCounter moves forward for every country, including those skipped, but a
            // country's row is countryOffset plus its position among countries with assets. offset
            // counts only countries with assets, and it sets how many rows get formulas and
            // formatting.
            foreach (ValuationToolCountry country in from ValuationToolCountry x in Countries orderby x.GrossResources descending select x)
            {
                if (!country.HasAssets)
                {
                    blankCounter++;
                    continue;
                }
                offset++;
                // The sum names each country sheet explicitly, so the order of the country sheets
                // does not matter here.
                model += string.Format("'{0}'![cr]+", country.Name.Replace("'", "''"));
                // Country rows start at row 234; three countries with assets fill rows 234 to 236.
                sheet.SetValue(countryOffset + offset - 1, 2, country.Name);
                string series = string.Format("'Global portfolio'!$AQ${0}:$BL${0}", countryOffset + offset - 1);
                string header = string.Format("'Global portfolio'!$B${0}", countryOffset + offset - 1);
                if (chart != null)
                {
                    chart.Series.Add(series, seriesHead);
                    chart.Series[chart.Series.Count - 1].HeaderAddress = new ExcelAddressBase(header);
                }
                blankCounter++;
            }
            // TrimEnd removes the trailing "+". If no country has assets, the model is empty and
            // every formula below is set to an empty string.
            model = model.TrimEnd('+');
            for (int x = columnLeftMost; x <= columnRightMost; x++)
            {
                for (int y = 165; y <= 168; y++)
                {
                    string row = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                    sheet.Cells[y, x].Formula = row;
                }
                for (int y = 172; y <= 175; y++)
                {
                    string row = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                    sheet.Cells[y, x].Formula = row;
                }
                for (int y = 179; y <= 191; y++)
                {
                    string row = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                    sheet.Cells[y, x].Formula = row;
                }
                for (int y = 44; y <= 48; y++)
                {
                    string row = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(x), y));
                    sheet.Cells[y, x].Formula = row;
                }
                for (int y = countryOffset; y < countryOffset + offset; y++)
                {
                    // Each country row takes row 176, in the same column, of the country sheet
                    // named in column B.
                    sheet.Cells[y, x].Formula = string.Format("SUM(INDIRECT(\"'\"&$B{0}&\"'!${1}${2}\"))", y, GetExcelColumnName(x), 176);
                    sheet.Cells[y, x].Style.Fill.PatternType = ExcelFillStyle.Solid;
                    sheet.Cells[y, x].Style.Fill.BackgroundColor.SetColor(colorLeft);
                    sheet.Cells[y, x].Style.Fill.BackgroundColor.Tint = 0;
                    sheet.Cells[y, x].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    sheet.Cells[y, x].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                    if (y == countryOffset)
                    {
                        sheet.Cells[y, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    }
                    if (y == countryOffset + offset - 1)
                    {
                        sheet.Cells[y, x].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        sheet.Cells[y, x].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.FromArgb(123, 123, 123));
                    }
                }
            }
            // Columns 106 to 109 repeat the first country row's cells down the list.
            for (int x = columnRightMost + 1; x <= columnRightMost + 4; x++)
            {
                for (int y = countryOffset + 1; y < countryOffset + offset; y++)
                {
                    sheet.Cells[countryOffset, x].Copy(sheet.Cells[y, x]);
                }
            }
            // B138, B139, B141 and B142 each sum the same cell across the country sheets.
            sheet.Cells[138, 2].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(2), 138));
            sheet.Cells[139, 2].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(2), 139));
            sheet.Cells[141, 2].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(2), 141));
            sheet.Cells[142, 2].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(2), 142));

            for (int x = 1; x <= 3; x++)
            {
                for (int y = countryOffset; y < countryOffset + offset; y++)
                {
                    sheet.Cells[y, x].Style.Fill.PatternType = ExcelFillStyle.Solid;
                    sheet.Cells[y, x].Style.Fill.BackgroundColor.SetColor(colorRight);
                    sheet.Cells[y, x].Style.Font.Color.SetColor(System.Drawing.Color.White);
                    sheet.Cells[y, x].Style.Fill.BackgroundColor.Tint = 0;
                    if (x == 3)
                    {
                        sheet.SetValue(y, x, "kboe/d");
                        sheet.Cells[y, x].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        sheet.Cells[y, x].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        sheet.Cells[y, x].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                    }
                    if (y == countryOffset)
                    {
                        sheet.Cells[y, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    }
                    if (y == countryOffset + offset - 1)
                    {
                        sheet.Cells[y, x].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        sheet.Cells[y, x].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.FromArgb(123, 123, 123));
                    }
                }
            }

            // Rows 8-13 of column 65, rows 8-11 of column 59 and rows 8-10 of column 62 also get
            // cross-country sums of the same cell.
            for (int x = 8; x <= 13; x++)
            {
                sheet.Cells[x, 65].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(65), x));
                if (x <= 11)
                {
                    sheet.Cells[x, 59].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(59), x));
                    if (x <= 10)
                    {
                        sheet.Cells[x, 62].Formula = model.Replace("[cr]", String.Format("{0}{1}", GetExcelColumnName(62), x));
                    }
                }
            }

            for (int x = 1; x <= 135; x++)
            {
                sheet.Row(x).Collapsed = true;
            }
        }

        /// <summary>
        /// Looks up the Base scenario price for the product. type must be the enum matching hc: the
        /// oil reference for crude and condensate, the NGL reference for NGL, and the gas market
        /// for gas. Any other product gives NaN.
        /// </summary>
        private float getPriceForHC(ValuationToolOilType hc, Enum type, int index)
        {
            switch (hc)
            {
                case ValuationToolOilType.Crude:
                case ValuationToolOilType.Condensate:
                    return OilPriceData[ValuationToolScenarioType.Base, (ValuationToolOilReferenceType)type, index];
                case ValuationToolOilType.NGL:
                    return NglPriceData[ValuationToolScenarioType.Base, (ValuationToolNglReferenceType)type, index];
                case ValuationToolOilType.Gas:
                    return GasPriceData[ValuationToolScenarioType.Base, (ValuationToolGasMarketType)type, index];
                default:
                    return float.NaN;
            }
        }
        /// <summary>
        /// Returns the first production value for the asset and product, or NaN when the table is
        /// null or has no matching column. Index 0 reads table row 70, which is year 1970 in the
        /// 1900-based layout writeProduction uses.
        /// </summary>
        private float getProduction(int assetID, ValuationToolOilType hc, int index, bool shale)
        {
            DataTable dataTable = shale ? ProductionShaleDataTable : ProductionDataTable;
            if (dataTable != null)
            {
                for (int x = 0; x < dataTable.Width; x++)
                {
                    if (dataTable.ColDim[0, x].Item == assetID && dataTable.ColDim[2, x].Item == IdFromHC(hc))
                    {
                        // index + 70 must stay inside the table's height; discountRateFactor
                        // reaches index 100, which is table row 170.
                        return dataTable[x, index + 70];
                    }
                }
            }
            return float.NaN;
        }

        /// <summary>
        /// Maps the product to the ID compared against column dimension 2 in getProduction and
        /// getEpb. Any other product gives 0.
        /// </summary>
        private uint IdFromHC(ValuationToolOilType hc)
        {
            switch (hc)
            {
                case ValuationToolOilType.NGL:
                    return UvtIDs.NGL;
                case ValuationToolOilType.Condensate:
                    return UvtIDs.Condensate;
                case ValuationToolOilType.Crude:
                    return UvtIDs.CrudeOil;
                case ValuationToolOilType.Gas:
                    return UvtIDs.Gas;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Same lookup as getProduction but on EpbDataTable, where index addresses the table row
        /// directly, without the 70-row shift.
        /// </summary>
        private float getEpb(int assetID, ValuationToolOilType hc, int index)
        {
            for (int x = 0; x < EpbDataTable.Width; x++)
            {
                if (EpbDataTable.ColDim[0, x].Item == assetID && EpbDataTable.ColDim[2, x].Item == IdFromHC(hc))
                {
                    return EpbDataTable[x, index];
                }
            }
            return float.NaN;
        }
        /// <summary>
        /// Returns the production-weighted average of epb / price over 101 years from startYear.
        /// Years from the current year on take priority: if their production adds up to more than
        /// zero, only they are used. A NaN or zero result becomes 1. Example with future years
        /// only: production 10 and 30 with epb/price 0.5 and 1.0 gives (5 + 30) / 40 = 0.875.
        /// </summary>
        private float discountRateFactor(int assetID, ValuationToolOilType hc, Enum type, bool shale, int startYear)
        {
            int year = DateTime.Now.Year;
            float totalProduction = 0;
            float weightedPriceAll = 0;
            float totalProductionUpcoming = 0;
            float weightedPriceUpcoming = 0;
            for (int i = 0; i < 101; i++)
            {
                int _year = startYear + i;
                float production = getProduction(assetID, hc, i, shale);
                if (!float.IsNaN(production))
                {
                    float epb = getEpb(assetID, hc, i);
                    float price = getPriceForHC(hc, type, i);
                    if (hc == ValuationToolOilType.Gas)
                    {
                        price = price / EconomicsPrBblConversion.Factor;
                    }
                    totalProduction += production;
                    // Only years with production are counted. A NaN epb or price still enters the
                    // sums and makes that sum NaN; if that sum is the one used, the check below
                    // turns the factor into 1.
                    weightedPriceAll += (epb * production) / price;
                    if (_year >= year)
                    {
                        totalProductionUpcoming += production;
                        weightedPriceUpcoming += (epb * production) / price;
                    }
                }
            }
            // With no production at all, this is 0 / 0 = NaN, which also ends as 1.
            float factor = weightedPriceAll / totalProduction;
            if(totalProductionUpcoming > 0)
            {
                factor = weightedPriceUpcoming / totalProductionUpcoming;
            }
            if (float.IsNaN(factor) || factor == 0)
            {
                factor = 1;
            }
            return factor;
        }

        /// <summary>
        /// Writes one row per asset from row 5 of the "Asset parameters" sheet, in descending
        /// CountryGrossResources order. Each row gets a link to the asset sheet, the country, the
        /// price references with their discountRateFactor values (all computed from 1970), and the
        /// owned share. The remaining columns copy row 5's values or formulas. writeAsset must
        /// already have set SumOwnership on each participation.
        /// </summary>
        private void writeAssetParameters(ExcelWorksheet sheet)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            int offset = 0;
            foreach (KeyValuePair<int, ValuationToolAsset> pair in Assets.OrderByDescending(r => r.Value.CountryGrossResources))
            {
                ValuationToolAsset asset = pair.Value;
                ValuationToolAssetInfo info = AssetInfos[asset.Id];
                ValuationToolAssetParticipation participation;
                AssetParticipations.TryGetValue(asset.Id, out participation);

                float oilDiscount = discountRateFactor(asset.Id, ValuationToolOilType.Crude, info.OilPriceReference, info.Shale, 1970);
                float condensateDiscount = discountRateFactor(asset.Id, ValuationToolOilType.Condensate, info.OilPriceReference, info.Shale, 1970);
                float nglDiscount = discountRateFactor(asset.Id, ValuationToolOilType.NGL, info.NglPriceReference, info.Shale, 1970);
                float gasDiscount = discountRateFactor(asset.Id, ValuationToolOilType.Gas, info.GasMarket, info.Shale, 1970);

                sheet.Cells[5 + offset, 2].Hyperlink = new ExcelHyperLink(String.Format("'{0}'!A1", asset.ShortName.Replace("'", "''")), asset.ShortName);
                sheet.Cells[5 + offset, 2].Style.Font.Color.SetColor(System.Drawing.Color.Blue);
                sheet.SetValue(5 + offset, 3, asset.CountryName);
                sheet.SetValue(5 + offset, 4, CaptionAttribute.Get(info.OilPriceReference).Text);
                sheet.SetValue(5 + offset, 5, oilDiscount);
                sheet.Cells[5 + offset, 5].Style.Numberformat.Format = "0.00";
                sheet.SetValue(5 + offset, 6, "UCube Case");
                sheet.SetValue(5 + offset, 7, condensateDiscount);
                sheet.Cells[5 + offset, 7].Style.Numberformat.Format = "0.00";
                sheet.SetValue(5 + offset, 8, CaptionAttribute.Get(info.NglPriceReference).Text);
                sheet.SetValue(5 + offset, 9, nglDiscount);
                sheet.Cells[5 + offset, 9].Style.Numberformat.Format = "0.00";
                sheet.SetValue(5 + offset, 10, CaptionAttribute.Get(info.GasMarket).Text);
                sheet.SetValue(5 + offset, 11, gasDiscount);
                sheet.Cells[5 + offset, 11].Style.Numberformat.Format = "0.00";
                // The owned share is written as a fraction rounded to 4 places, or 1 when the
                // asset has no participation.
                sheet.SetValue(5 + offset, 13, participation != null ? Math.Round(participation.SumOwnership / 100.0f, 4) : 1);
                // Columns 12 to 49, except 13, are taken from row 5. A plain value is copied as
                // is; a formula is copied in R1C1 form so that its relative references shift to
                // the new row. For the first asset, row 5 copies onto itself.
                for (int x = 12; x < 50; x++)
                {
                    if (x != 13)
                    {
                        if (sheet.Cells[5, x].Formula == "")
                        {
                            sheet.SetValue(5 + offset, x, sheet.Cells[5, x].Value);
                        }
                        else
                        {
                            sheet.Cells[5 + offset, x].FormulaR1C1 = sheet.Cells[5, x].FormulaR1C1;
                        }
                    }
                }
                // Rows after the first get fill, font and white borders in every column from 4 to
                // 50 whose header cell in row 4 has a value. Row 5 keeps the template style.
                if (offset > 0)
                {
                    for (int r = 4; r <= 50; r++)
                    {
                        if (sheet.Cells[4, r].Value != null)
                        {
                            sheet.Cells[5 + offset, r].Style.Fill.PatternType = ExcelFillStyle.Solid;
                            sheet.Cells[5 + offset, r].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(252, 228, 214));
                            sheet.Cells[5 + offset, r].Style.Font.Color.SetColor(System.Drawing.Color.FromArgb(131, 60, 12));
                            sheet.Cells[5 + offset, r].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[5 + offset, r].Style.Border.Left.Color.SetColor(System.Drawing.Color.White);
                            sheet.Cells[5 + offset, r].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[5 + offset, r].Style.Border.Bottom.Color.SetColor(System.Drawing.Color.White);
                            sheet.Cells[5 + offset, r].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            sheet.Cells[5 + offset, r].Style.Border.Right.Color.SetColor(System.Drawing.Color.White);
                        }
                    }
                }
                offset++;
            }
        }

        /// <summary>
        /// Builds the Summary sheet from row 14 with one row per asset, grouped by lifecycle
        /// category in _lifeCycleCategories order and ordered within each group by descending
        /// CountryGrossResources. Each group ends with a Total row and one blank row, and after all
        /// groups come the "Total assets" and "Total company" rows. Row 14 of the template supplies
        /// the formulas copied into every asset row.
        /// </summary>
        private void writeSummarySheet(ExcelWorksheet sheet)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            int lc_left = 2;
            int lc_right = 50;
            int row = 14;

            int offset = row;
            List<int> offsets = new List<int>();
            // Captures row 14's R1C1 formulas for columns 2 to 49, 48 entries, before any asset
            // row overwrites row 14.
            string[] formulaCells = new string[lc_right - lc_left];
            int arrayOffset = 2;
            for (int i = 0; i < formulaCells.Length; i++)
            {
                formulaCells[i] = sheet.Cells[14, i + arrayOffset].FormulaR1C1;
            }
            string tmpFormula = sheet.Cells[1, 8].Formula;
            sheet.Cells[1, 8].Formula = tmpFormula;
            // When only one country has assets, countryCount in Write is 1 and the Global
            // portfolio sheet is deleted, so chart references to it are pointed at that country's
            // sheet instead.
            if (Countries.Count(c => c.HasAssets) == 1)
            {
                foreach (ExcelDrawing drawing in sheet.Drawings)
                {
                    ExcelChart chart2 = drawing as ExcelChart;
                    if (chart2 != null)
                    {
                        try
                        {
                            if (chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"] != null && chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"] != null)
                            {
                                string lbl = chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml;
                                foreach (ValuationToolCountry country in Countries)
                                {
                                    lbl = lbl.Replace("'Global portfolio'", String.Format("'{0}'", Countries.First(c => c.HasAssets).Name.Replace("'", "''")));
                                }
                                chart2.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml = lbl;
                            }
                        }
                        catch { }
                        foreach (ExcelChartSerie serie in chart2.Series)
                        {
                            serie.HeaderAddress = new ExcelAddressBase(serie.HeaderAddress.Address.Replace("'Global portfolio'", String.Format("'{0}'", Countries.First(c => c.HasAssets).Name.Replace("'", "''"))));
                            serie.Series = serie.Series.Replace("'Global portfolio'", String.Format("'{0}'", Countries.First(c => c.HasAssets).Name.Replace("'", "''")));
                            serie.XSeries = serie.XSeries.Replace("'Global portfolio'", String.Format("'{0}'", Countries.First(c => c.HasAssets).Name.Replace("'", "''")));
                        }
                    }
                }
            }
            foreach (string lifeCycleCategory in _lifeCycleCategories)
            {
                int counter = 0;
                foreach (KeyValuePair<int, ValuationToolAsset> asset in Assets.OrderByDescending(x => x.Value.CountryGrossResources))
                {
                    // Assets whose category matches none of the five strings never appear on this
                    // sheet.
                    if (lifeCycleCategory != AssetInfos[asset.Key].LifeCycleCategory) continue;
                    ValuationToolAsset a = asset.Value;
                    int row2 = offset;
                    for (int x = lc_left; x < lc_right; x++)
                    {
                        string str = formulaCells[x - arrayOffset];
                        // The template's own quotes are swapped for the marker xQx while the name
                        // is substituted and restored afterwards. The inserted name already has
                        // its quotes doubled.
                        str = str.Replace("'", "xQx");
                        if (x == 2)
                        {
                            // Only column B's formula holds the "Asset, CC" placeholder, which is
                            // replaced by the short name.
                            str = str.Replace("Asset, CC", a.ShortName.Replace("'", "''"));
                        }
                        sheet.Cells[row2, x].FormulaR1C1 = str.Replace("xQx", "'");
                    }
                    sheet.Cells[row2, 2].Hyperlink = new ExcelHyperLink(String.Format("'{0}'!A1", a.ShortName.Replace("'", "''")), a.ShortName.Replace("'", "''"));
                    sheet.Cells[row2, 2].Style.Font.Color.SetColor(System.Drawing.Color.Blue);
                    offset++;
                    counter++;
                }
                if (counter > 0)
                {
                    int offset2 = offset;
                    int startOffset = offset - counter;
                    sheet.SetValue(offset2, 2, "Total");
                    sheet.Cells[offset2, 10].Formula = string.Format("IFERROR(I{0}/H{0},0)", offset2);
                    sheet.Cells[offset2, 10].Style.Numberformat.Format = "# ##0;-# ##0;-";
                    for (int x = 8; x <= 17; x++)
                    {
                        if (x > 9 && x < 13)
                            continue;
                        // Columns 8, 9 and 13 to 17 get sums; 10 to 12 are skipped, since 10 holds
                        // the ratio above. If the first group has one asset at row 14, its total
                        // sits at row 15 and reads SUM(H14). Otherwise the range form is used; for
                        // example, rows 14 to 16 give SUM(H14:H16).
                        sheet.Cells[offset2, x].Formula = offset2 - row > 1 ? String.Format("SUM({0}{1}:{0}{2})", GetExcelColumnName(x), startOffset, offset2 - 1) : String.Format("SUM({0}{1})", GetExcelColumnName(x), row);
                        sheet.Cells[offset2, x].Style.Numberformat.Format = "# ##0;-# ##0;-";
                    }
                    // Stepping two rows leaves one blank row before the next group.
                    offset += 2;
                    offsets.Add(offset2);

                    sheet.SetValue(startOffset, 1, lifeCycleCategory);
                    // Column A of the group, from its first asset row to its total row, is merged,
                    // holds the category name and gets a colour per category.
                    sheet.Cells[startOffset, 1, offset2, 1].Merge = true;
                    sheet.Cells[startOffset, 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                    switch (lifeCycleCategory.ToLower())
                    {
                        case "abandoned":
                            sheet.Cells[startOffset, 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(20, 20, 0));
                            sheet.Cells[startOffset, 1].Style.Font.Color.SetColor(System.Drawing.Color.White);
                            break;
                        case "discovery":
                            sheet.Cells[startOffset, 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(90, 210, 0));
                            break;
                        case "producing":
                            sheet.Cells[startOffset, 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(155, 75, 0));
                            sheet.Cells[startOffset, 1].Style.Font.Color.SetColor(System.Drawing.Color.White);
                            break;
                        case "under development":
                            sheet.Cells[startOffset, 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(254, 255, 0));
                            break;
                        case "undiscovered":
                            sheet.Cells[startOffset, 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(65, 232, 253));
                            break;
                    }
                    sheet.Cells[startOffset, 1].Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                }
            }
            int offset3 = offset;
            string total = "";
            // The grand total adds each group's Total row. For example, "[c]17+[c]22" becomes
            // H17+H22 in column H. With no groups, the string stays empty.
            foreach (int i in offsets)
            {
                total += string.Format("[c]{0}+", i);
            }
            total = total.TrimEnd('+');
            for (int x = 2; x <= 17; x++)
            {
                foreach (int i in offsets)
                {
                    sheet.Cells[i, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    sheet.Cells[i, x].Style.Border.Bottom.Style = ExcelBorderStyle.Double;
                }
                sheet.Cells[offset3 + 2, x].Style.Font.Bold = true;
                sheet.Cells[offset3 + 2, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet.Cells[offset3 + 2, x].Style.Border.Bottom.Style = ExcelBorderStyle.Double;

                sheet.Cells[offset3 + 4, x].Style.Font.Bold = true;
                sheet.Cells[offset3 + 4, x].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                sheet.Cells[offset3 + 4, x].Style.Border.Bottom.Style = ExcelBorderStyle.Double;
            }            
            // "Total assets" sits two rows after the offset reached by the last group, and "Total
            // company" two rows further on. The styling loop above targets those same two rows.
            offset3 += 2;
            sheet.SetValue(offset3, 2, "Total assets");
            sheet.Cells[offset3, 10].Formula = string.Format("IFERROR(I{0}/H{0},0)", offset3);
            sheet.Cells[offset3, 10].Style.Numberformat.Format = "# ##0;-# ##0;-";
            for (int x = 8; x <= 17; x++)
            {
                if (x > 9 && x < 13)
                    continue;
                sheet.Cells[offset3, x].Formula = total.Replace("[c]", GetExcelColumnName(x));
                sheet.Cells[offset3, x].Style.Numberformat.Format = "# ##0;-# ##0;-";
            }
            offset3 += 2;
            sheet.SetValue(offset3, 2, "Total company (including corporate tax effects)");
            sheet.Cells[offset3, 10].Formula = string.Format("IFERROR(N{0}/M{0},0)", offset3);
            sheet.Cells[offset3, 10].Style.Numberformat.Format = "# ##0;-# ##0;-";
            sheet.Cells[offset3, 13].Formula = total.Replace("[c]", GetExcelColumnName(13));
            sheet.Cells[offset3, 13].Style.Numberformat.Format = "# ##0;-# ##0;-";
            // Column N of the company row links to B141 of the Global portfolio sheet, or of the
            // single country's sheet when the portfolio sheet has been deleted. Column J is N / M.
            if (Countries.Count(c => c.HasAssets) == 1)
            {
                sheet.Cells[offset3, 14].Formula = String.Format("'{0}'!B141", Countries.First(c => c.HasAssets).Name.Replace("'", "''"));
            }
            else
            {
                sheet.Cells[offset3, 14].Formula = "'Global portfolio'!B141";
            }
            sheet.Cells[offset3, 14].Style.Numberformat.Format = "# ##0;-# ##0;-";
            // The timestamp goes three rows below the company total.
            WriteTimestamp(sheet, offset3 + 3);
        }

        /// <summary>
        /// Opens the tax model workbook and copies, as plain values, each 11-row block whose
        /// column-A ID was requested, stacking the blocks from row 15 of the destination in source
        /// order. Reading starts at row 4 and stops at the first block start with an empty column-A
        /// cell. Returns the requested IDs that were not found; writeAsset uses this list to fall
        /// back to XXT0001.
        /// </summary>
        private List<string> copyTaxModels(List<string> taxModelIDs, ExcelWorksheet sheet)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            FileInfo info = new FileInfo(TaxModelPath);
            // && binds tighter than ||, so the local template is used when UseLocalTemplate is
            // set, or for an internal user when the decompressed file is absent.
            if (UseLocalTemplate || UserLicense.Instance.Internal && !File.Exists(TaxModelPath))
            {
                info = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("Jallalin Energy", Path.Combine("Local templates", "TaxModels.xlsx"))));
                if (!info.Exists)
                {
                    MessageBox.Show("Local template not found.");
                }
            }
            ExcelPackage p = new ExcelPackage(info);
            ExcelWorksheet th = p.Workbook.Worksheets["TaxModels"];
            List<string> missing = new List<string>(taxModelIDs);
            int row = 300;
            int offset = 15;
            // Blocks are 11 rows apart, so IDs are read from rows 4, 15, 26 and so on.
            for (int y = 4; th.Cells[y, 1].Value != null; y += 11)
            {
                string val = th.Cells[y, 1].Value.ToString().Trim();
                if (taxModelIDs.Contains(val))
                {
                    // Only values are copied, for columns 1 to 299, so source formulas arrive as
                    // their stored results.
                    for (int x = 1; x < row; x++)
                    {
                        for (int z = y; z < y + 11; z++)
                        {
                            int nOffset = offset + z - y;
                            sheet.Cells[nOffset, x].Value = th.Cells[z, x].Value;
                        }
                    }
                    // Rows 3 to 10 of each copied block are grouped one level and collapsed, which
                    // leaves the first two rows and the last row visible.
                    for (int z = offset + 2; z < offset + 10; z++)
                    {
                        sheet.Row(z).OutlineLevel = 1;
                        sheet.Row(z).Collapsed = true;
                    }
                    offset += 11;
                    // A requested ID that appears in several source blocks is copied each time;
                    // Remove has nothing left to remove after the first.
                    missing.Remove(val);
                }
            }
            return missing;
        }

        /// <summary>
        /// Opens the tariff model workbook and copies each block whose host ID in column B is in
        /// hostIDs, with styles and R1C1 formulas, stacking the blocks from row 4. Hosts and
        /// sub-assets that are not among the exported assets get economics or production written
        /// from the hub tables. Exported ones get hyperlinks to their asset sheets. Returns the IDs
        /// that were never copied.
        /// </summary>
        private List<string> copyTariffModels(List<string> hostIDs, ExcelWorksheet sheet, Conversion conversion)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            FileInfo info = new FileInfo(TariffModelPath);
            if (UseLocalTemplate || UserLicense.Instance.Internal && !File.Exists(TariffModelPath))
            {
                info = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("Jallalin Energy", Path.Combine("Local templates", "TariffModels.xlsx"))));
                if (!info.Exists)
                {
                    MessageBox.Show("Local template not found.");
                }
            }
            ExcelPackage p = new ExcelPackage(info);
            ExcelWorksheet th = p.Workbook.Worksheets["TariffModels"];
            List<string> missing = new List<string>(hostIDs);
            int row = 105;
            int offset = 4;
            int start_offset = 4;
            // Scanning stops at the first block whose column A is empty. Column B holds the host
            // ID, and column C holds the number of sub-asset sections minus one.
            while (th.Cells[start_offset, 1].Value != null)
            {
                string val = th.Cells[start_offset, 2].Value.ToString().Trim();
                int howManyAssetsToCopy = int.Parse(th.Cells[start_offset, 3].Value.ToString().Trim()) + 1;
                // Each block has a 14-row header plus 17 rows per sub-asset section. For example,
                // column C = 2 gives 3 sections and 17 × 3 + 14 = 65 rows.
                int length = 17 * howManyAssetsToCopy + 14;
                if (hostIDs.Contains(val))
                {
                    for (int x = 1; x < row; x++)
                    {
                        for (int z = start_offset; z < start_offset + length; z++)
                        {
                            int nOffset = offset + z - start_offset;
                            // Copy brings the styles and content. The R1C1 formula is then set
                            // again so that relative references are based on the destination row.
                            th.Cells[z, x].Copy(sheet.Cells[nOffset, x]);
                            sheet.Cells[nOffset, x].FormulaR1C1 = th.Cells[z, x].FormulaR1C1;
                        }
                    }

                    string shortNameFromLookup = "";
                    int AssetIDFromLookup = 0;
                    // The host's short name sits in column B, four rows into the block, and is
                    // resolved to an ID through the cube's "Asset Short Name" members.
                    shortNameFromLookup = th.Cells[start_offset + 4, 2].Value.ToString().Trim();
                    MemberField af = (CubeStructure.Structure.GetField("Asset Short Name") as SplitItem).Members.FirstOrDefault(x => x.Name == shortNameFromLookup);
                    if (af != null)
                    {
                        AssetIDFromLookup = (int)af.Id;
                    }
                    else
                    {
                        // A host missing from the cube is reported and its source block is stepped
                        // over.
                        ShowErrorMessage(string.Format("Could not find asset in cube structure: {0}", shortNameFromLookup));
                        start_offset += length;
                        continue;
                    }

                    // FirstOrDefault returns a pair with Key 0 when no exported asset has this
                    // short name, which is the case tested next.
                    KeyValuePair<int, ValuationToolAssetInfo> hub = AssetInfos.FirstOrDefault(x => x.Value.AssetShortName == shortNameFromLookup);
                    // For a host outside the export, the formulas in block rows 5 to 10, columns 4
                    // to 104, are cleared. Economics then go to block row 5 and production to
                    // block row 7 from the hub tables, using the 1900-based layouts of
                    // writeEconomics and writeProduction.
                    if (hub.Key == 0)
                    {
                        for (int x = 4; x < row; x++)
                        {
                            for (int z = start_offset + 5; z < start_offset + 11; z++)
                            {
                                int nOffset = offset + z - start_offset;
                                sheet.Cells[nOffset, x].Formula = "";
                            }
                        }
                        writeEconomics(AssetIDFromLookup, sheet, 4, offset + 5, HubEconomicsDataTable, null);
                        writeProduction(AssetIDFromLookup, sheet, 4, offset + 7, HubProductionDataTable, conversion);
                    }
                    else
                    {
                        string assetName = Assets[hub.Key].ShortName;
                        sheet.Cells[offset, 1].Hyperlink = new ExcelHyperLink(string.Format("'{0}'!A1", assetName.Replace("'", "''")), assetName);
                        sheet.Cells[offset + 4, 2].Hyperlink = new ExcelHyperLink(string.Format("'{0}'!A1", assetName.Replace("'", "''")), assetName);
                    }

                    // Block rows 5 to 11 are grouped and collapsed.
                    for (int z = offset + 5; z < offset + 12; z++)
                    {
                        sheet.Row(z).OutlineLevel = 1;
                        sheet.Row(z).Collapsed = true;
                    }

                    int offset2 = offset + 14;
                    // Sub-asset sections begin 14 rows into each block and repeat every 17 rows,
                    // in both source and destination. offset2 tracks the destination copy, and the
                    // loop runs once per section: 3 times for a 65-row block.
                    for (int subAssetCounter = start_offset + 14; subAssetCounter < start_offset + length; subAssetCounter += 17)
                    {
                        for (int z = offset2 + 1; z < offset2 + 15; z++)
                        {
                            sheet.Row(z).OutlineLevel = 1;
                            sheet.Row(z).Collapsed = true;
                        }
                        shortNameFromLookup = th.Cells[subAssetCounter, 2].Value.ToString().Trim();
                        hub = AssetInfos.FirstOrDefault(x => x.Value.AssetShortName == shortNameFromLookup);
                        af = (CubeStructure.Structure.GetField("Asset Short Name") as SplitItem).Members.FirstOrDefault(x => x.Name == shortNameFromLookup);
                        if (af != null)
                        {
                            AssetIDFromLookup = (int)af.Id;
                        }
                        else
                        {
                            // Sections still named "Asset" are skipped without a message.
                            if (shortNameFromLookup != "Asset")
                            {
                                ShowErrorMessage(string.Format("Could not find asset in cube structure: {0}", shortNameFromLookup));
                            }
                            offset2 += 17;
                            continue;
                        }
                        // A sub-asset outside the export has the formulas in section rows 2 to 5
                        // cleared, and production is written from section row 2. An exported
                        // sub-asset gets a link to its sheet instead.
                        if (AssetInfos.Values.All(x => x.AssetShortName != shortNameFromLookup))
                        {
                            for (int x = 4; x < row; x++)
                            {
                                for (int z = offset2 + 2; z < offset2 + 6; z++)
                                {
                                    sheet.Cells[z, x].Formula = "";
                                }
                            }
                            writeProduction(AssetIDFromLookup, sheet, 4, offset2 + 2, HubProductionDataTable, conversion);
                        }
                        else
                        {
                            string assetName = Assets[hub.Key].ShortName;
                            sheet.Cells[offset2, 2].Hyperlink = new ExcelHyperLink(string.Format("'{0}'!A1", assetName.Replace("'", "''")), assetName);
                        }
                        offset2 += 17;
                    }

                    // The destination advances by the block length, so copied blocks sit back to
                    // back.
                    offset += length;
                    missing.Remove(val);
                }
                // Every block, matched or not, is stepped over by its own length so that the next
                // block start is read.
                start_offset += length;
            }
            return missing;
        }

        /// <summary>
        /// Writes one 147-row section per shale asset on the ShaleModels sheet, from row 4. Each
        /// section is a copy of the template section at rows 4-150. It is then filled with product
        /// shares, acreage, decline and spacing figures, net drilling locations and the well
        /// tables, and grouped into outline levels.
        /// </summary>
        private void copyShaleModels(List<KeyValuePair<int, ValuationToolAsset>> shaleAssets, ExcelWorksheet sheet, Conversion conversion)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            int offset = 4;
            foreach (KeyValuePair<int, ValuationToolAsset> pair in shaleAssets)
            {
                ValuationToolAssetInfo info = AssetInfos[pair.Key];
                // For the first asset, offset is 4, the template section itself, so nothing is
                // copied. Each later section copies rows 4 to 150, columns 1 to 124, to the rows
                // starting at offset.
                CopyShaleModelCells(sheet, offset, 146, 4, 1, 150, 124);
                sheet.Cells[offset, 2].Hyperlink = new ExcelHyperLink(string.Format("'{0}'!A1", pair.Value.ShortName.Replace("'", "''")), pair.Value.ShortName);
                // Sums every year of each product column for this asset in the shale production
                // table, keyed by product ID. A second column for the same product would make Add
                // throw.
                Dictionary<uint, float> totals = new Dictionary<uint, float>();
                if (ProductionShaleDataTable != null)
                {
                    for (int x = 0; x < ProductionShaleDataTable.Width; x++)
                    {
                        if (ProductionShaleDataTable.ColDim[0, x].Item == pair.Key)
                        {
                            float total = 0;
                            for (int y = 0; y < ProductionShaleDataTable.Height; y++)
                            {
                                float value = ProductionShaleDataTable[x, y];
                                if (!float.IsNaN(value))
                                {
                                    total += value;
                                }
                            }
                            totals.Add(ProductionShaleDataTable.ColDim[2, x].Item, total);
                        }
                    }
                }
                // Each share is the product's total divided by the sum of all products' totals.
                // For example, crude 600 and gas 400 give 0.6 and 0.4, written in column C at
                // section rows 5 and 8.
                float totalOil = totals.Values.Sum();
                foreach (KeyValuePair<uint, float> total in totals)
                {
                    if (total.Key == UvtIDs.CrudeOil)
                    {
                        sheet.Cells[offset + 5, 3].Value = total.Value / totalOil;
                    }
                    else if (total.Key == UvtIDs.Condensate)
                    {
                        sheet.Cells[offset + 6, 3].Value = total.Value / totalOil;
                    }
                    else if (total.Key == UvtIDs.NGL)
                    {
                        sheet.Cells[offset + 7, 3].Value = total.Value / totalOil;
                    }
                    else if (total.Key == UvtIDs.Gas)
                    {
                        sheet.Cells[offset + 8, 3].Value = total.Value / totalOil;
                    }
                }
                // Acreage is scaled by the acres conversion that Write passes in, and the terminal
                // decline is turned from a percentage into a fraction.
                sheet.Cells[offset + 2, 50].Value = info.ShaleAcreage * conversion.Factor;
                sheet.Cells[offset + 2, 3].Value = info.TerminalDecline / 100.0f;
                sheet.Cells[offset + 3, 50].Value = info.WellSpacing;
                // Uses the first entry whose key is this asset. Without one, the cell keeps the
                // template value.
                foreach (KeyValuePair<int, float> acreage in NetDrilingLocatioins)
                {
                    if (acreage.Key == pair.Key)
                    {
                        sheet.Cells[offset + 4, 50].Value = acreage.Value;
                        break;
                    }
                }
                //Producing well details
                sheet.Cells[offset + 19, 34].Value = info.InitialDecline;
                sheet.Cells[offset + 20, 34].Value = info.HyperbolicFactor;
                // The well tables sit at fixed section rows: parameters at 18, spudded at 26,
                // completed at 32 and started at 38 (at most two columns each), capex at 45, and
                // the year-split economics at 48 through writeTableNominalReal, with years counted
                // from 1970.
                writeTable(pair.Key, sheet, 4, offset + 18, WellParameterDataTable, null);
                writeTable(pair.Key, sheet, 4, offset + 26, SpuddedWellsDataTable, null);
                writeTable(pair.Key, sheet, 4, offset + 32, ComplededWellsDataTable, null, 2);
                writeTable(pair.Key, sheet, 4, offset + 38, StartedWellsDataTable, null, 2);
                writeTable(pair.Key, sheet, 4, offset + 45, WellsCapexDataTable, null);
                writeTableNominalReal(pair.Key, sheet, 4, offset + 48, EconomicsWellsDataTable, null, 1970);
                // Level groups
                for (int x = offset + 1; x <= offset + 145; x++)
                {
                    // Section rows 32-36, 38-42, 47, 51 and 74-144 go to outline level 2, and the
                    // other rows from 1 to 145 go to level 1. All of them are collapsed.
                    sheet.Row(x).OutlineLevel = (x > offset + 31 && x < offset + 37) || (x > offset + 37 && x < offset + 43) || (x > offset + 46 && x < offset + 48) || (x > offset + 50 && x < offset + 52) || (x > offset + 73 && x < offset + 145) ? 2 : 1;
                    sheet.Row(x).Collapsed = true;
                }
                // 147 matches the someNumByPrevDev + 1 = 147 rows that CopyShaleModelCells copies.
                offset += 147; // Rows pr asset
            }
        }

        /// <summary>
        /// Copies the block of rows fromRow to toRow and columns fromCol to toCol onto the area
        /// that starts at row sourceFromRow and spans someNumByPrevDev + 1 rows. It does nothing
        /// when sourceFromRow equals fromRow, where the block would land on itself.
        /// </summary>
        private static void CopyShaleModelCells(ExcelWorksheet sheet, int sourceFromRow, int someNumByPrevDev, int fromRow, int fromCol, int toRow, int toCol)
        {
            int sourceToRow = sourceFromRow + someNumByPrevDev;
            if (sourceFromRow != fromRow && sourceFromRow != fromRow)
                sheet.Cells[fromRow, fromCol, toRow, toCol].Copy(sheet.Cells[sourceFromRow, fromCol, sourceToRow, toCol]);
        }
        /// <summary>
        /// Removes every comment on the sheet, going from the last index down so that RemoveAt does
        /// not shift entries still to be visited, then deletes the sheet. The sheet must exist: a
        /// missing name yields a null worksheet, and the comment loop throws.
        /// </summary>
        private void SafeDeleteWorksheet(ExcelPackage package, string worksheetName)
        {
            ExcelWorksheet worksheet = package.Workbook.Worksheets[worksheetName];
            for (int i = worksheet.Comments.Count - 1; i >= 0; i--)
            {
                worksheet.Comments.RemoveAt(i);
            }
            package.Workbook.Worksheets.Delete(worksheet);
        }
        #endregion

        #region Run

        /// <summary>
        /// Runs the whole export. It opens the template and collects tax models, tariff hosts and
        /// shale assets, then copies the model blocks. It writes the tax unit, asset, country,
        /// portfolio, asset parameter, summary, global parameter and content sheets in that order,
        /// then reorders and trims the sheets and saves. Cancellation is checked for each asset and
        /// again before saving. Any exception disposes the package and reports failure; the finally
        /// block always removes the decompressed model files and signals finished unless the run
        /// was cancelled.
        /// </summary>
        protected override void Write()
        {
            ExcelPackage package = null;
            try
            {
                // Default conversion for kbbl/d production, used for asset sheets and for tariff
                // hub production.
                Conversion productionConversion = UnitsSystem.GetUnitsByName("Production", "kbbl/d", null).GetDefaultConversion();

                FileInfo templateInfo = new FileInfo(TemplatePath);
                // Uses the same template fallback rule as copyTaxModels.
                if (UseLocalTemplate || UserLicense.Instance.Internal && !File.Exists(TemplatePath))
                {
                    templateInfo = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("Jallalin Energy", Path.Combine("Local templates", "UCube Economic Template_TU.xlsx"))));
                    if (!templateInfo.Exists)
                    {
                        MessageBox.Show("Local template not found.");
                    }
                }
                package = new ExcelPackage(new FileInfo(Path.Combine(FilePath.UserData, "UVTOutput.xlsx")), templateInfo);
                package.Workbook.CalcMode = Excel.ExcelCalcMode.Manual;
                // The template must contain every sheet looked up by name in this method,
                // including Asset, Country and Tax Unit, which are deleted near the end.
                ExcelWorksheet sheetSummary = package.Workbook.Worksheets["Summary"];
                ExcelWorksheet controlPanelSheet = package.Workbook.Worksheets["Asset parameters"];

                // These offset and span counters advance once per asset and are passed on to
                // writeAsset.
                int productionOffset = 0;
                int productionSpan = 4;
                int ecoOffset = 0;
                int ecoSpan = 7;
                int assetOffset = 0;
                List<string> taxModelIDs = new List<string>();
                // Lookup tax sheet tax model names
                foreach (KeyValuePair<int, ValuationToolAsset> pair in Assets)
                {
                    // Find tax model
                    ValuationToolAssetInfo info = AssetInfos[pair.Key];
                    // Tax model IDs are gathered without duplicates and without null; this is the
                    // list copyTaxModels searches for.
                    if (info.TaxModelID != null && !taxModelIDs.Contains(info.TaxModelID))
                    {
                        taxModelIDs.Add(info.TaxModelID);
                    }
                    if (info.HostAssetReID != "Unknown" && !tariffHosts.Contains(info.HostAssetReID))
                    {
                        tariffHosts.Add(info.HostAssetReID);
                    }
                    if (info.Shale)
                    {
                        shaleAssets.Add(pair);
                    }
                }
                List<string> missingTaxModels = copyTaxModels(taxModelIDs, package.Workbook.Worksheets["TaxModels"]);

                // With no hosts, the TariffModels sheet is deleted, and WriteContentSheet removes
                // its rows based on the same list.
                if (tariffHosts.Count != 0)
                {
                    copyTariffModels(tariffHosts, package.Workbook.Worksheets["TariffModels"], productionConversion);
                }
                else
                {
                    this.SafeDeleteWorksheet(package, "TariffModels");
                }

                if (shaleAssets.Count != 0)
                {
                    copyShaleModels(shaleAssets, package.Workbook.Worksheets["ShaleModels"], UnitsSystem.GetUnitsByName("Shale Acreage", "Acres", null).GetDefaultConversion());
                }
                else
                {
                    this.SafeDeleteWorksheet(package, "ShaleModels");
                }

                // Tax unit sheets are written before the asset sheets because writeAsset links to
                // a tax unit sheet only when that sheet already exists.
                if (TaxUnits.Count != 0)
                {
                    writeTaxUnitSheets(package);
                }

                // Assets are written in Assets' enumeration order. A failure is reported, and the
                // loop goes on with the next asset.
                foreach (KeyValuePair<int, ValuationToolAsset> pair in Assets)
                {
                    // Cancelling returns early. The finally block still deletes the decompressed
                    // files but skips FireFinished.
                    if (IsCancelled)
                    {
                        FireCancelled();
                        return;
                    }
                    ValuationToolAssetInfo info = AssetInfos[pair.Key];
                    if (!taxModelIDs.Contains(info.TaxModelID))
                    {
                        taxModelIDs.Add(info.TaxModelID);
                    }
                    try
                    {
                        this.writeAsset(pair.Value, package, controlPanelSheet, productionConversion, productionOffset, productionSpan, ecoOffset, ecoSpan, assetOffset, missingTaxModels);
                    }
                    catch (WriteAssetException e)
                    {
                        ShowErrorMessage(e.Message);
                    }
                    catch (Exception)
                    {
                        ShowErrorMessage(String.Format("Could not write asset: {0}", pair.Value.ShortName));
                    }
                    productionOffset += productionSpan;
                    ecoOffset += ecoSpan;
                    assetOffset++;
                }

                // Must follow the asset loop. It sets HasAssets, which the portfolio, summary and
                // content steps test.
                int countryCount = writeCountrySheets(package);

                // With one country, that country's sheet plays the role of the portfolio, so the
                // Global portfolio template is removed. The Summary and Content sheets check the
                // same condition (countries with assets) to decide where their links point.
                if (countryCount > 1)
                {
                    // Row 236 + countryCount is three rows below the last country row, since
                    // country rows start at 234.
                    this.writeGlobalPortfolioSheet(package.Workbook.Worksheets["Global portfolio"]);
                    package.Workbook.Worksheets.MoveToStart("Global portfolio");
                    WriteTimestamp(package.Workbook.Worksheets["Global portfolio"], 236 + countryCount);
                }
                else
                {
                    this.SafeDeleteWorksheet(package, "Global portfolio");
                }

                // Runs after the asset loop, which set each participation's SumOwnership, and
                // before the trimming below, which deletes unused rows on this sheet.
                this.writeAssetParameters(controlPanelSheet);
                this.writeSummarySheet(sheetSummary);

                // The Content sheet is written after the tariff and shale decisions above, because
                // it removes the rows of whichever of those sheets was deleted.
                this.WriteGlobalParameters(package.Workbook.Worksheets["Global parameters"]);
                this.WriteContentSheet(package.Workbook.Worksheets["Content"]);

                package.Workbook.Worksheets.MoveToStart("Summary");
                // Each MoveToStart puts its sheet at the front. The final order therefore begins
                // with Content, Global parameters, Asset parameters, TaxModels, TariffModels,
                // ShaleModels and Summary, followed by the portfolio, country and tax unit sheets.
                // Moves of sheets that may have been deleted are wrapped in try blocks.
                try
                {
                    package.Workbook.Worksheets.MoveToStart("ShaleModels");
                }
                catch
                {

                }
                try
                {
                    package.Workbook.Worksheets.MoveToStart("TariffModels");
                }
                catch
                {
                }
                package.Workbook.Worksheets.MoveToStart("TaxModels");
                package.Workbook.Worksheets.MoveToStart("Asset parameters");
                package.Workbook.Worksheets.MoveToStart("Global parameters");
                try
                {
                    package.Workbook.Worksheets.MoveToStart("Content");
                }
                catch { }
                // Asset sheets are moved to the end in descending CountryGrossResources order.
                // This order also decides which sheets lie inside each country sheet's 3-D sums.
                foreach (KeyValuePair<int, ValuationToolAsset> pair in Assets.OrderByDescending(r => r.Value.CountryGrossResources))
                {
                    package.Workbook.Worksheets.MoveToEnd(pair.Value.ShortName);
                }

                // The template sheets are deleted only after every clone has been made from them.
                SafeDeleteWorksheet(package, "Asset");
                SafeDeleteWorksheet(package, "Country");
                SafeDeleteWorksheet(package, "Tax Unit");

                // With fewer than three assets, row 5 + Assets.Count is deleted 3 - Assets.Count
                // times. For one asset, row 6 is deleted twice, which removes the original rows 6
                // and 7.
                for (int x = Assets.Count; x < 3; x++)
                {
                    controlPanelSheet.DeleteRow(5 + Assets.Count);
                }

                // Adds a very hidden sheet and a hidden workbook name "reuser" holding the
                // connected user's name. Any failure here is ignored, and the export goes on.
                try
                {
                    ExcelWorksheet sheet = package.Workbook.Worksheets.Add("HiddenSheet");
                    sheet.Hidden = eWorkSheetHidden.VeryHidden;
                    package.Workbook.Names.Add("reuser", sheet.Cells[1, 1]);
                    package.Workbook.Names["reuser"].Value = ClientConnection.Connection.UserName;
                    package.Workbook.Names["reuser"].IsNameHidden = true;
                }
                catch (Exception) { }

                // The timestamp goes four rows below the last asset row, which is row 4 +
                // Assets.Count.
                WriteTimestamp(controlPanelSheet, Assets.Count + 8);
                if (IsCancelled)
                {
                    FireCancelled();
                    return;
                }
                SetStatus("Saving..");
                SavePackage(package);
                SetStatus("Finished!");
            }
            catch (Exception)
            {
                // A package that was opened before the failure is disposed without saving, and the
                // status shows the failure.
                if (package != null) package.Dispose();
                SetStatus("Failed..");
            }
            finally
            {
                // Runs on success, on failure and on early return, so the decompressed model files
                // do not stay in the user-data folder.
                if (File.Exists(TemplatePath)) File.Delete(TemplatePath);
                if (File.Exists(TaxModelPath)) File.Delete(TaxModelPath);
                if (File.Exists(TariffModelPath)) File.Delete(TariffModelPath);
                if (File.Exists(ShaleModelPath)) File.Delete(ShaleModelPath);
                if (!IsCancelled) FireFinished();
            }
        }
        #endregion

        #region Price mapping
        /// <summary>
        /// Each scenario's price block on Global parameters starts 38 rows after the previous one,
        /// from row 82 for Base to row 234 for Forward. Any other value maps to the Base block.
        /// </summary>
        private int getStartRowForScenario(ValuationToolScenarioType scenarioType)
        {
            switch (scenarioType)
            {
                case ValuationToolScenarioType.Base:
                    return 82;
                case ValuationToolScenarioType.High:
                    return 120;
                case ValuationToolScenarioType.Low:
                    return 158;
                case ValuationToolScenarioType.Mid:
                    return 196;
                case ValuationToolScenarioType.Forward:
                    return 234;
                default:
                    return 82;
            }
        }

        /// <summary>
        /// Oil rows come first in a scenario block, offset by the enum's integer value.
        /// </summary>
        private int getGlobalParametersPriceRow(ValuationToolScenarioType s, ValuationToolOilReferenceType o)
        {
            return getStartRowForScenario(s) + (int)o;
        }

        private int getGlobalParametersPriceRow(ValuationToolScenarioType s, ValuationToolNglReferenceType o)
        {
            // NGL rows start 26 rows into the block. For the High scenario and an NGL value of 1,
            // the row is 120 + 1 + 26 = 147.
            return getStartRowForScenario(s) + (int)o + 26;
        }

        private int getGlobalParametersPriceRow(ValuationToolScenarioType s, ValuationToolGasMarketType o)
        {
            // Gas rows start 12 rows into the block. For the Low scenario and a gas value of 2,
            // the row is 158 + 2 + 12 = 172.
            return getStartRowForScenario(s) + (int)o + 12;
        }

        /// <summary>
        /// Writes oil prices onto Global parameters for every scenario except Custom. There is one
        /// row per reference type whose description lacks "_Real", covering years from 1970 in
        /// columns 4 to 104. Up to the current year, values come from the type itself; after it,
        /// from the enum member half the enum's length further on.
        /// </summary>
        private void writeOilPrices(ExcelWorksheet sheet)
        {
            foreach (ValuationToolScenarioType s in Enum.GetValues(typeof(ValuationToolScenarioType)))
            {
                if (s == ValuationToolScenarioType.Custom)
                    continue;

                // The lookup needs the enum's second half to list the counterparts of the first
                // half in the same order. With 6 members, half is 3, so member 1 reads member 4
                // for future years.
                int half = Enum.GetValues(typeof(ValuationToolOilReferenceType)).Length / 2;
                foreach (ValuationToolOilReferenceType o in Enum.GetValues(typeof(ValuationToolOilReferenceType)))
                {
                    if (Enumerations.GetEnumDescription(o).Contains("_Real"))
                        continue;
                    int row = getGlobalParametersPriceRow(s, o);
                    int length = 101;
                    int offset = 4;
                    for (int i = 0; i < length; i++)
                    {
                        float value = OilPriceData[s, o, i];
                        DateTime dt = DateTime.Now;
                        // With current year 2025, i from 0 to 55 (1970-2025) keeps the type's own
                        // series, and i from 56 onward switches.
                        if (dt.Year < 1970 + i)
                        {
                            value = OilPriceData[s, (ValuationToolOilReferenceType)((int)o + half), i];
                        }
                        // A NaN price leaves the template cell, formula included, untouched; any
                        // other value replaces the formula.
                        if (!float.IsNaN(value))
                        {
                            sheet.Cells[row, offset].Formula = "";
                            //writes the actual value to the cell
                            sheet.SetValue(row, offset, value);
                        }
                        offset++;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as writeOilPrices, for NGL reference types and NglPriceData.
        /// </summary>
        private void writeNglPrices(ExcelWorksheet sheet)
        {
            foreach (ValuationToolScenarioType s in Enum.GetValues(typeof(ValuationToolScenarioType)))
            {
                if (s == ValuationToolScenarioType.Custom)
                    continue;

                int half = Enum.GetValues(typeof(ValuationToolNglReferenceType)).Length / 2;
                foreach (ValuationToolNglReferenceType o in Enum.GetValues(typeof(ValuationToolNglReferenceType)))
                {
                    if (Enumerations.GetEnumDescription(o).Contains("_Real"))
                        continue;
                    int row = getGlobalParametersPriceRow(s, o);
                    int length = 101;
                    int offset = 4;
                    for (int i = 0; i < length; i++)
                    {
                        float value = NglPriceData[s, o, i];
                        DateTime dt = DateTime.Now;
                        if (dt.Year < 1970 + i)
                        {
                            value = NglPriceData[s, (ValuationToolNglReferenceType)((int)o + half), i];
                        }
                        if (!float.IsNaN(value))
                        {
                            sheet.Cells[row, offset].Formula = "";
                            //writes the actual value to the cell
                            sheet.SetValue(row, offset, value);
                        }
                        offset++;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as writeOilPrices, for gas market types and GasPriceData.
        /// </summary>
        private void writeGasPrices(ExcelWorksheet sheet)
        {
            foreach (ValuationToolScenarioType s in Enum.GetValues(typeof(ValuationToolScenarioType)))
            {
                if (s == ValuationToolScenarioType.Custom)
                    continue;

                int half = Enum.GetValues(typeof(ValuationToolGasMarketType)).Length / 2;
                foreach (ValuationToolGasMarketType o in Enum.GetValues(typeof(ValuationToolGasMarketType)))
                {
                    if (Enumerations.GetEnumDescription(o).Contains("_Real"))
                        continue;
                    int row = getGlobalParametersPriceRow(s, o);
                    int length = 101;
                    int offset = 4;
                    for (int i = 0; i < length; i++)
                    {
                        float value = GasPriceData[s, o, i];
                        DateTime dt = DateTime.Now;
                        if (dt.Year < 1970 + i)
                        {
                            value = GasPriceData[s, (ValuationToolGasMarketType)((int)o + half), i];
                        }
                        if (!float.IsNaN(value))
                        {
                            sheet.Cells[row, offset].Formula = "";
                            //writes the actual value to the cell
                            sheet.SetValue(row, offset, value);
                        }
                        offset++;
                    }
                }
            }
        }



        #endregion

        #region Info-sheet content
        /// <summary>
        /// Puts the scenario label in B5 and writes all three price sets. For the Custom scenario,
        /// the label is fixed text, the interpolation factor goes to C269, and C270 is set to next
        /// year in place of its formula.
        /// </summary>
        protected override void WriteGlobalParameters(ExcelWorksheet sheet)
        {
            sheet.Cells[1, 1].Hyperlink = new ExcelHyperLink("Content!A1", "Go to list of content");
            sheet.Cells[1, 1].Style.Font.Color.SetColor(System.Drawing.Color.Blue);

            if (Scenario == ValuationToolScenarioType.Custom)
            {
                sheet.SetValue(5, 2, "Realized fixed Brent prices");
                sheet.SetValue(269, 3, GetCustomScenario().InterpolationFactor);
                sheet.Cells[270, 3].Formula = "";
                sheet.SetValue(270, 3, DateTime.Now.Year + 1);
            }
            else
            {
                sheet.SetValue(5, 2, ScenarioCaption);
            }

            this.writeOilPrices(sheet);
            this.writeNglPrices(sheet);
            this.writeGasPrices(sheet);
        }

        /// <summary>
        /// Sets the navigation links on the Content sheet, pointing the portfolio link at the
        /// single country's sheet when only one country has assets. It removes the ShaleModels and
        /// TariffModels rows when Write found no shale assets or no tariff hosts.
        /// </summary>
        protected override void WriteContentSheet(ExcelWorksheet sheet)
        {
            sheet.Cells[4, 2].Hyperlink = new ExcelHyperLink("Summary!A1", "Summary");
            sheet.Cells[6, 2].Hyperlink = new ExcelHyperLink("'Global parameters'!A1", "Global parameters");
            sheet.Cells[8, 2].Hyperlink = new ExcelHyperLink("'Asset parameters'!A1", "Asset parameters");
            sheet.Cells[10, 2].Hyperlink = new ExcelHyperLink("'TaxModels'!A1", "TaxModels");
            // Tests the HasAssets flags set by writeCountrySheets.
            if (Countries.Count(c => c.HasAssets) == 1)
            {
                sheet.Cells[16, 2].Hyperlink = new ExcelHyperLink("'" + Countries.First(c => c.HasAssets).Name.Replace("'", "''") + "'!A1", "Global portfolio/Country");
            }
            else
            {
                sheet.Cells[16, 2].Hyperlink = new ExcelHyperLink("'Global Portfolio'!A1", "Global portfolio/Country");
            }

            if (shaleAssets.Count == 0)
            {
                // Rows are deleted bottom-up, 15 before 14 and the shale pair before the tariff
                // pair, so no deletion shifts a row number still to be handled.
                sheet.DeleteRow(15);
                sheet.DeleteRow(14);
            }
            else
            {
                sheet.Cells[14, 2].Hyperlink = new ExcelHyperLink("'ShaleModels'!A1", "ShaleModels");
            }

            if (tariffHosts.Count == 0)
            {
                sheet.DeleteRow(13);
                sheet.DeleteRow(12);
            }
            else
            {
                sheet.Cells[12, 2].Hyperlink = new ExcelHyperLink("'TariffModels'!A1", "TariffModels");
            }
        }
        #endregion
    }
}
