/*
 * Builds a valuation workbook from an Excel template with EPPlus. Write opens the template and,
 * for each entry in Assets, copies the matching "Asset, XX" country sheet into a sheet named after
 * the asset, fills it and adds a row to "Control panel". writeCountrySheets then fills one sheet
 * per country that has assets, deletes the others and sets HasAssets. writeTotalSheet and
 * writeSummarySheet read that flag, so they must run after it. Offsets that advance per asset give
 * each asset its own slice of the shared data tables. Finally the template sheets are removed, the
 * sheets are reordered and the package is saved.
 */
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using Jallalin.Common;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    /// <summary>
    /// Generator for the UCube workbook layout. It overrides DecompressTemplate, Write,
    /// WriteGlobalParameters and WriteContentSheet, and keeps its per-sheet work in private
    /// helpers.
    /// </summary>
    public class ValuationToolGeneratorUCubeNorway : ValuationToolGenerator
    {
        public ValuationToolGeneratorUCubeNorway()
        {
        }

        /// <summary>
        /// Reads the compressed template from the user's SystemFiles/Other folder and
        /// LZMA-decompresses it with the SevenZip helper. It writes the result to a second file in
        /// the same folder, and that path becomes TemplatePath for Write to open.
        /// </summary>
        protected override void DecompressTemplate()
        {
            // TemplatePath is assigned before decompression starts, so it holds the output path
            // even when a later step throws and the catch ends the method.
            try
            {
                var decompressSource =
                    new FileInfo(WelleLia.FileControl.FilePath.CombineUserData("SystemFiles",
                        UserLicense.Instance.Username, "Other", "UCubeValuationToolTemplate.xlsx"));

                TemplatePath = WelleLia.FileControl.FilePath.CombineUserData("SystemFiles",
                    UserLicense.Instance.Username, "Other", "cvt.cb");

                // The whole source file is decompressed in memory and then written out in one
                // call.
                var decompressed = SevenZip.Compression.LZMA.SevenZipHelper.Decompress(BytesFromFileInfo(decompressSource));

                File.WriteAllBytes(TemplatePath, decompressed);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks up a country's template sheet by name. The code is upper-cased first, so "no" and
        /// "NO" both give "Asset, NO". A null countryCode throws here, outside the try in
        /// writeAsset.
        /// </summary>
        private ExcelWorksheet getTemplateSheet(ExcelWorkbook workbook, string countryCode)
        {
            var name = "Asset, " + countryCode.ToUpper();
            return workbook.Worksheets[name];
        }

        /// <summary>
        /// Creates and fills one asset sheet and its control panel row. Write passes its local
        /// assetOffset (13) as ecoSpan and the zero-based asset index as assetOffset, so the names
        /// here differ from the caller's.
        /// </summary>
        private void writeAsset(ValuationToolAsset asset, ExcelPackage package, ExcelWorksheet controlPanelSheet, Conversion productionConversion, int productionOffset, int productionSpan, int ecoOffset, int ecoSpan, int assetOffset)
        {
            var sheet = getTemplateSheet(package.Workbook, asset.CountryCode);

            // Adding a sheet with a copy source clones the template sheet. A duplicate short name
            // or a failed copy is turned into a WriteAssetException, which Write shows before
            // moving on to the next asset.
            try
            {
                package.Workbook.Worksheets.Add(asset.ShortName, sheet);
            }
            catch (Exception)
            {
                throw new WriteAssetException(string.Format("Could not write asset: {0}. Missing country code", asset.ShortName));
            }
            
            var package_sheet = package.Workbook.Worksheets[asset.ShortName];

            // The cloned charts still refer to the template sheet by name. Every "Asset, XX" text,
            // for each known country code, is replaced with the asset's short name. For example,
            // "'Asset, NO'!$D$50" becomes "'Field A'!$D$50" for an asset named Field A.
            try
            {
                foreach (var item in package_sheet.Drawings)
                {
                    var chart = item as ExcelChart;

                    if (chart != null)
                    {
                        // Workaround for Excel barchart category error. Axis label title must match second last element in series formula
                        try
                        {
                            // XmlElement indexers return null for a missing child, so a chart
                            // without a value-axis title throws one level further down. The inner
                            // catch then skips only the title rewrite, and the series below are
                            // still repointed.
                            if (chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"] != null && chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"] != null)
                            {
                                string f = chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]["c:tx"]["c:strRef"]["c:f"].InnerXml;

                                foreach (var country in Countries)
                                {
                                    f = f.Replace("Asset, " + country.CountryCode, asset.ShortName);
                                }

                                chart.ChartXml.DocumentElement["c:chart"]["c:plotArea"]["c:valAx"]["c:title"]
                                    ["c:tx"]["c:strRef"]["c:f"].InnerXml = f;
                            }
                        }
                        catch
                        {
                        }

                        // Each series gets the same replacement in its header, value and category
                        // addresses. HeaderAddress is rebuilt as a new ExcelAddressBase from the
                        // replaced text. A throw in this loop, such as from a series without a
                        // header address, is caught by the outer catch. That skips the remaining
                        // charts but lets the asset write continue.
                        foreach (var serie in chart.Series)
                        {
                            foreach (var country in Countries)
                            {
                                serie.HeaderAddress = new ExcelAddressBase(serie.HeaderAddress.Address.Replace("Asset, " + country.CountryCode, asset.ShortName));
                                serie.Series = serie.Series.Replace("Asset, " + country.CountryCode, asset.ShortName);
                                serie.XSeries = serie.XSeries.Replace("Asset, " + country.CountryCode, asset.ShortName);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // The offsets pick this asset's slice of each shared table. With the spans 4 and 13
            // that Write passes, the third asset (index 2) gets productionOffset 8 and ecoOffset
            // 26. Only the production table is converted with productionConversion.
            WriteTable(package_sheet, ProductionDataTable, productionOffset, productionSpan, 4, 83, productionConversion);
            WriteTable(package_sheet, EcoDataTable, ecoOffset, ecoSpan, 4, 87);

            // If this or any later step throws, Write's generic catch reports the asset, but the
            // sheet added above stays in the package.
            var assetInfo = AssetInfos[asset.Id];

            // Descriptive fields go into fixed cells of column B, whose rows follow the template
            // sheet layout.
            package_sheet.SetValue(4, 2, asset.ShortName);
            package_sheet.SetValue(5, 2, assetInfo.Province);
            package_sheet.SetValue(6, 2, assetInfo.Country);
            package_sheet.SetValue(7, 2, assetInfo.Operator);
            package_sheet.SetValue(8, 2, assetInfo.LifeCycleCategory);

            package_sheet.SetValue(21, 2, assetInfo.FacilityCategory);
            // Math.Abs stores the depth as a positive number whatever its sign, so -312 is written
            // as 312.
            package_sheet.SetValue(22, 2, Math.Abs(assetInfo.WaterDepth));

            package_sheet.SetValue(25, 2, assetInfo.DiscoveryYear);
            package_sheet.SetValue(26, 2, assetInfo.ApprovalYear);
            package_sheet.SetValue(27, 2, assetInfo.StartUpYear);

            var assetParticipation = AssetParticipations[asset.Id];

            // Partners are listed one per row from row 30 downward, in the order Ownership
            // enumerates them.
            int row = 30;
            float ownership = 0.0f;

            // Add partners.
            foreach (var company in assetParticipation.Ownership)
            {
                package_sheet.SetValue(row, 1, company.Value.Name);
                package_sheet.Cells[row, 2].Style.Numberformat.Format = "0%";

                // Ownership values are percentages, so 45 is written as 0.45 and shown as 45% by
                // the "0%" format.
                package_sheet.SetValue(row, 2, company.Value.Value / 100.0f);

                // Only partners found in FilteredCompanies count toward the share shown on the
                // control panel. Two filtered partners holding 30 and 20 give ownership 50, which
                // is later written as 0.5.
                if (FilteredCompanies.ContainsKey(company.Key))
                {
                    ownership += company.Value.Value;
                }

                row++;
            }

            // With a non-empty filter that matches no partner, ownership stays 0.
            if (FilteredCompanies.Count == 0)
            {
                ownership = 100.0f; // Without a company filter the full ownership is used
            }

            // A reference year outside 1971 to 2070 gives a zero price instead of a lookup, which
            // also makes the matching ratio below zero.
            int minYear = 1971;
            int maxYear = 2070;

            // Crude, condensate and NGL use the base-scenario oil price for the asset's
            // OilPriceReference. Gas uses the base-scenario local gas market price. Each price
            // uses its own reference year.
            float assetCrudePrice = assetInfo.CrudeYear < minYear || assetInfo.CrudeYear > maxYear ? 0.0f : GetOilPriceFromYear(ValuationToolScenarioType.Base, assetInfo.OilPriceReference, assetInfo.CrudeYear);
            float assetCondensatePrice = assetInfo.CondensateYear < minYear || assetInfo.CondensateYear > maxYear ? 0.0f : GetOilPriceFromYear(ValuationToolScenarioType.Base, assetInfo.OilPriceReference, assetInfo.CondensateYear);
            float assetNGLPrice = assetInfo.NglYear < minYear || assetInfo.NglYear > maxYear ? 0.0f : GetOilPriceFromYear(ValuationToolScenarioType.Base, assetInfo.OilPriceReference, assetInfo.NglYear);
            float assetGasPrice = assetInfo.GasYear < minYear || assetInfo.GasYear > maxYear ? 0.0f : GetGasMarketPriceFromYear(ValuationToolScenarioType.Base, ValuationToolGasMarketType.LocalMarket, assetInfo.GasYear);

            // Each ratio divides the asset's value by the price, and a zero price yields 0 instead
            // of a division by zero. CrudeEpb 60 at a crude price of 75 gives 0.8. The NGL price
            // is scaled by 0.71 first, so Nglepb 35 at a price of 70 gives 35 / 49.7 ≈ 0.70.
            float odd_nasjonal_crude = assetCrudePrice == 0.0f ? 0.0f : ((float)assetInfo.CrudeEpb / assetCrudePrice);
            float odd_nasjonal_condensate = assetCondensatePrice == 0.0f ? 0.0f : (float)assetInfo.CondensateEpb / (assetCondensatePrice * 1.0f);
            float odd_nasjonal_ngl = assetNGLPrice == 0.0f ? 0.0f : ((float)assetInfo.Nglepb / (assetNGLPrice * 0.71f));
            float odd_nasjonal_gas = assetGasPrice == 0.0f ? 0.0f : ((float)assetInfo.GasEpb / assetGasPrice);

            // The asset's control panel row is 5 + assetOffset, so the first asset lands on row 5.
            // Column B links to A1 of the asset's sheet, with the name quoted so names with spaces
            // or commas still form a valid reference.
            controlPanelSheet.Cells[5 + assetOffset, 2].Hyperlink = new ExcelHyperLink(string.Format("'{0}'!A1",asset.ShortName), asset.ShortName);
            controlPanelSheet.Cells[5 + assetOffset, 2].Style.Font.Color.SetColor(Color.Blue);

            controlPanelSheet.SetValue(5 + assetOffset, 3, ScenarioCaption);
            controlPanelSheet.SetValue(5 + assetOffset, 4, odd_nasjonal_crude);
            controlPanelSheet.Cells[5 + assetOffset, 4].Style.Numberformat.Format = "0.00";

            controlPanelSheet.SetValue(5 + assetOffset, 5, ScenarioCaption);
            controlPanelSheet.SetValue(5 + assetOffset, 6, odd_nasjonal_condensate);
            controlPanelSheet.Cells[5 + assetOffset, 6].Style.Numberformat.Format = "0.00";

            controlPanelSheet.SetValue(5 + assetOffset, 7, ScenarioCaption);
            controlPanelSheet.SetValue(5 + assetOffset, 8, odd_nasjonal_ngl);
            controlPanelSheet.Cells[5 + assetOffset, 8].Style.Numberformat.Format = "0.00";
            
            controlPanelSheet.SetValue(5 + assetOffset, 9, assetInfo.GasMarket);

            controlPanelSheet.SetValue(5 + assetOffset, 10, odd_nasjonal_gas);
            controlPanelSheet.Cells[5 + assetOffset, 10].Style.Numberformat.Format = "0.00";
            
            // Ownership is a percentage, so it is divided by 100 and rounded to four decimals;
            // 33.33333 becomes 0.3333.
            controlPanelSheet.SetValue(5 + assetOffset, 11, Math.Round(ownership / 100.0f, 4));
            controlPanelSheet.SetValue(5 + assetOffset, 12, "MUSD");

            // The timestamp row depends on the country sheet layout. Codes other than NO, DK and
            // GB keep the default 153, the same as NO.
            int countryRow = 153;

            switch (asset.CountryCode)
            {
                case "NO":
                    countryRow = 153;
                    break;
                case "DK":
                    countryRow = 141;
                    break;
                case "GB":
                    countryRow = 132;
                    break;
            }

            WriteTimestamp(package_sheet, countryRow);
        }

        /// <summary>
        /// Fills the Total sheet with one row per country that has assets, starting at row 84. It
        /// rebuilds "Chart 3" with one series per such country and writes cross-sheet sum formulas.
        /// Country names go into formulas unquoted, so each must be a valid unquoted sheet name.
        /// </summary>
        private void writeTotalSheet(ExcelWorksheet sheet)
        {
            Color filled_color = Color.FromArgb(183, 222, 232);
            Color filled_country_color = Color.FromArgb(183, 222, 232);

            // Columns D (4) through CY (103) are filled, a block of one hundred columns.
            int start_column = 4; // D
            int last_column = 103; // CY
            int first_asset_row = 84;

            // The template chart is emptied by deleting index 0 until no series remain, so the
            // series added below are the only ones.
            var chart = sheet.Drawings["Chart 3"] as ExcelChart;
            while (chart.Series.Count > 0)
            {
                chart.Series.Delete(0);
            }

            // This range is passed as the category (X) range shared by every series added below.
            var global_y_address = "Total!$AQ$44:$BF$44";

            int added = 0;
            var header_formula = "";
            // header_formula becomes a sum template such as "Denmark![cr]+UK![cr]", with one term
            // per country that has assets. [cr] is later replaced by a cell reference.
            for (int i = 0; i < Countries.Count; i++)
            {
                if (Countries[i].HasAssets)
                {
                    added++;
                    header_formula += string.Format("{0}![cr]+", Countries[i].Name);

                    // Each country row is placed at first_asset_row plus the count of countries
                    // added before it, so the rows stay contiguous.
                    sheet.SetValue(first_asset_row + added - 1, 2, Countries[i].Name);

                    // The first country uses row 84 and the second row 85. Each series takes its
                    // values from AQ:BF of its row and its name from column B.
                    string series = string.Format("Total!$AQ${0}:$BF${0}", first_asset_row + added - 1);
                    string series_header = string.Format("Total!$B${0}", first_asset_row + added - 1);

                    chart.Series.Add(series, global_y_address);
                    chart.Series[chart.Series.Count - 1].HeaderAddress = new ExcelAddressBase(series_header);
                }
            }
            header_formula = header_formula.TrimEnd(new char[] { '+' });

            // Add sum formulas to the overview page.
            for (int col = start_column; col <= last_column; col++)
            {
                // Eco and ProdTimeserie raw data
                for (int row = 46; row < 78; row++)
                {
                    if (row == 52 || row == 61 || row == 70)
                    {
                        continue; // Skip header
                    }

                    sheet.Cells[row, col].Formula = header_formula.Replace("[cr]", string.Format("{0}{1}", GetExcelColumnName(col), row));
                }

                // Eco and ProdTimeserie sum
                for (int row = first_asset_row; row < first_asset_row + added; row++)
                {
                    // Each country row sums row 50 of the current column on the sheet named in
                    // column B of the same row, via INDIRECT. Row 84 in column D becomes
                    // SUM(INDIRECT("'"&$B84&"'!$D$50")), so the text in column B decides the
                    // source sheet.
                    sheet.Cells[row, col].Formula = string.Format("SUM(INDIRECT(\"'\"&$B{0}&\"'!${1}${2}\"))", row, GetExcelColumnName(col), 50);

                    // The fill and thin borders box the block: a right border on every cell, a top
                    // border on the first row and a bottom border on the last.
                    sheet.Cells[row, col].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    sheet.Cells[row, col].Style.Fill.BackgroundColor.SetColor(filled_color);
                    sheet.Cells[row, col].Style.Fill.BackgroundColor.Tint = 0M;
                    sheet.Cells[row, col].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                    if (row == first_asset_row)
                    {
                        sheet.Cells[row, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }

                    if (row == first_asset_row + added - 1)
                    {
                        sheet.Cells[row, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }
                }
            }

            // Columns A to C of the same rows get the same fill. Column C carries the unit label
            // "kboe/d", and columns B and C close with a right border.
            for (int col = 1; col <= 3; col++)
            {
                for (int row = first_asset_row; row < first_asset_row + added; row++)
                {
                    sheet.Cells[row, col].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    sheet.Cells[row, col].Style.Fill.BackgroundColor.SetColor(filled_country_color);
                    sheet.Cells[row, col].Style.Fill.BackgroundColor.Tint = 0M;

                    if (col == 2)
                    {
                        sheet.Cells[row, col].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }

                    if (col == 3)
                    {
                        sheet.SetValue(row, col, "kboe/d");
                        sheet.Cells[row, col].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Left;
                        sheet.Cells[row, col].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }

                    if (row == first_asset_row)
                    {
                        sheet.Cells[row, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }

                    if (row == first_asset_row + added - 1)
                    {
                        sheet.Cells[row, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }
                }
            }
        }

        /// <summary>
        /// For each country, deletes its sheet when no asset has that country code. Otherwise it
        /// marks the country HasAssets, lists its assets from row AssetsOffset, rebuilds its chart
        /// and writes formulas that sum the asset sheets. It returns the count of countries with
        /// assets, which Write uses to decide whether the Total sheet stays.
        /// </summary>
        private int writeCountrySheets(ExcelPackage package)
        {
            var result = 0;


            int start_column = 4; // D
            int last_column = 103; // CY
            int first_row = 83;
            int last_row = 96;

            foreach (var country in Countries)
            {
                // Each country sheet is moved to the front before the asset check, so the
                // surviving country sheets end up in reverse order of Countries.
                var package_sheet = package.Workbook.Worksheets[country.Name];

                package.Workbook.Worksheets.MoveToStart(country.Name);

                int added = 0;

                // Each asset adds a term "'name'![coord]+", and the trailing plus is removed after
                // the loop. Two assets A and B give "='A'![coord]+'B'![coord]".
                var header_formula = new StringBuilder("=");
                var lifecycle_formula = new StringBuilder();

                // Assets are grouped by an exact, case-sensitive match of CountryCode against the
                // country's code.
                var assets = Assets.Where(r => r.Value.CountryCode == country.CountryCode).Select(r => r.Value).ToList();

                if (assets.Count == 0)
                {
                    package.Workbook.Worksheets.Delete(country.Name);
                    continue;
                }
                else
                {
                    country.HasAssets = true;

                    result++;
                }

                var chart = package_sheet.Drawings["Chart 3"] as ExcelChart;
                while (chart.Series.Count > 0)
                {
                    chart.Series.Delete(0);
                }

                // This range on the country's own sheet is the category range shared by every
                // series.
                var global_y_address = string.Format("{0}!$AQ$44:$BF$44", country.Name);

                foreach (var asset in assets)
                {
                    header_formula.Append(string.Format("'{0}'![coord]+", asset.ShortName));
                    lifecycle_formula.Append(string.Format("'{0}'![coord]+", asset.ShortName));
                                        
                    // Asset rows start at the country's AssetsOffset and follow the order of
                    // Assets. An AssetsOffset of 20 with three assets fills rows 20 to 22.
                    package_sheet.SetValue(country.AssetsOffset + added, 2, asset.ShortName);

                    string series = string.Format("{0}!$AQ${1}:$BF${1}", country.Name, country.AssetsOffset + added);
                    string series_header = string.Format("{0}!$B${1}", country.Name, country.AssetsOffset + added);
                    chart.Series.Add(series, global_y_address);
                    chart.Series[chart.Series.Count - 1].HeaderAddress = new ExcelAddressBase(series_header);

                    added++;
                }

                if (header_formula.Length > 0)
                {
                    header_formula.Remove(header_formula.Length - 1, 1);
                }

                if (lifecycle_formula.Length > 0)
                {
                    lifecycle_formula.Remove(lifecycle_formula.Length - 1, 1);
                }

                Color filled_color_country = Color.FromArgb(183, 222, 232);
                Color filled_country_color_country = Color.FromArgb(183, 222, 232);

                // Rows 83 to 96 sum the same cell across the country's asset sheets. Rows up to 88
                // read 37 rows higher and rows from 89 read 36 rows higher. So row 83 reads row
                // 46, row 88 reads row 51, row 89 reads row 53, and asset row 52 is never read.
                for (int col = start_column; col <= last_column; col++)
                {
                    for (int row = first_row; row <= last_row; row++)
                    {
                        int offset = 37;

                        if (row >= 89)
                        {
                            offset = 36;
                        }

                        var formula = header_formula.ToString().Replace("[coord]", string.Format("{0}{1}", GetExcelColumnName(col), row - offset));

                        package_sheet.Cells[row, col].Formula = formula;
                    }

                    for (int row = country.AssetsOffset; row < country.AssetsOffset + added; row++)
                    {
                        // Each asset row sums row 50 of this column on the sheet named in column
                        // B, the same INDIRECT pattern as on the Total sheet.
                        package_sheet.Cells[row, col].Formula = string.Format("SUM(INDIRECT(\"'\"&$B{0}&\"'!${1}${2}\"))", row, GetExcelColumnName(col), 50);

                        package_sheet.Cells[row, col].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        package_sheet.Cells[row, col].Style.Fill.BackgroundColor.SetColor(filled_color_country);
                        package_sheet.Cells[row, col].Style.Fill.BackgroundColor.Tint = 0M;
                        package_sheet.Cells[row, col].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        

                        if (row == country.AssetsOffset)
                        {
                            package_sheet.Cells[row, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        }

                        if (row == country.AssetsOffset + added - 1)
                        {
                            package_sheet.Cells[row, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        }
                    }
                }

                for (int col = 1; col <= 3; col++)
                {
                    for (int row = country.AssetsOffset; row < country.AssetsOffset + added; row++)
                    {
                        package_sheet.Cells[row, col].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        package_sheet.Cells[row, col].Style.Fill.BackgroundColor.SetColor(filled_country_color_country);
                        package_sheet.Cells[row, col].Style.Fill.BackgroundColor.Tint = 0M;

                        if (col == 2)
                        {
                            package_sheet.Cells[row, col].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        }

                        if (col == 3)
                        {
                            package_sheet.SetValue(row, col, "kboe/d");

                            package_sheet.Cells[row, col].Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Left;
                            package_sheet.Cells[row, col].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        }

                        if (row == country.AssetsOffset)
                        {
                            package_sheet.Cells[row, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        }

                        if (row == country.AssetsOffset + added - 1)
                        {
                            package_sheet.Cells[row, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        }
                    }
                }

                // The timestamp goes two rows below the last asset row.
                WriteTimestamp(package_sheet, country.AssetsOffset + added + 2);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the Summary sheet from its template row 6. It captures that row's R1C1 formulas
        /// and deletes rows 6 to 8. It then writes one row per asset, grouped by life-cycle
        /// category in a fixed order, with a subtotal after each non-empty group. A grand total of
        /// the subtotals and a portfolio total taken from the country sheets follow.
        /// </summary>
        private void writeSummarySheet(ExcelWorksheet sheet)
        {
            int format_start = 2; // B
            int format_start_row = 6;
            int format_end = 3;

            int start_row = format_start_row;
            int last_column = 0;

            for (int c = format_start; c < 100; c++)
            {
                if (sheet.Cells[3, c].Value == null)
                {
                    last_column++;
                }
                else
                {
                    last_column = 0;
                }

                if (last_column == 4)
                {
                    format_end = (c - 4);
                    break;
                }
            }
            
            List<int> totals = new List<int>();
            List<string> filters = new List<string>();

            // Groups appear in this order. An asset whose LifeCycleCategory is none of these four
            // strings is never listed.
            filters.Add("Producing");
            filters.Add("Under development");
            filters.Add("Discovery");
            filters.Add("Undiscovered");

            // formulas[i] holds the R1C1 formula of template row 6 at column i + 2, so index 0 is
            // column B.
            string[] formulas = new string[format_end - format_start];
            int sheet_column_offset = 2;

            for (int i = 0; i < formulas.Length; i++)
            {
                formulas[i] = sheet.Cells[format_start_row, i + sheet_column_offset].FormulaR1C1;
            }

            // The D1 title formula is saved before rows 6 to 8 are deleted and written back
            // afterward, so D1 keeps its exact original formula.
            string titlefrm = sheet.Cells[1, 4].Formula;

            sheet.DeleteRow(6, 3);

            sheet.Cells[1, 4].Formula = titlefrm;

            foreach (string life_filter in filters)
            {
                int list_count = 0;

                foreach (var asset in Assets)
                {
                    if (life_filter != AssetInfos[asset.Key].LifeCycleCategory)
                    {
                        continue;
                    }

                    var info = asset.Value;

                    int row = start_row;

                    for (int col = format_start; col < format_end; col++)
                    {
                        string formula = formulas[col - sheet_column_offset];

                        // Apostrophes are replaced by the marker xQx during the rewrite and put
                        // back once the A1 formula is read from the cell.
                        formula = formula.Replace("'", "xQx");

                        if (col == format_start)
                        {
                            // In column B, the first "Asset, " reference is taken as 9 characters,
                            // such as "Asset, NO", and replaced by the asset's short name. If the
                            // text is absent, IndexOf returns -1 and Substring throws.
                            int name_start = formula.IndexOf("Asset, ");

                            string old_name = formula.Substring(name_start, 9);

                            formula = formula.Replace(old_name, info.ShortName);
                        }

                        // The text goes through TranslateToR1C1 relative to row 6 and this column,
                        // is set as the cell's R1C1 formula, and is read back in A1 form for the
                        // new row.
                        var feed_back_formula = ExcelCellBase.TranslateToR1C1(formula, format_start_row, col);

                        sheet.Cells[row, col].FormulaR1C1 = feed_back_formula;

                        feed_back_formula = sheet.Cells[row, col].Formula;

                        sheet.Cells[row, col].Formula = feed_back_formula.Replace("xQx", "'");
                    }
                    
                    sheet.Cells[row, 2].Hyperlink = new ExcelHyperLink(string.Format("'{0}'!A1", info.ShortName), info.ShortName);
                    sheet.Cells[row, 2].Style.Font.Color.SetColor(Color.Blue);

                    start_row++;
                    list_count++;
                }

                if (list_count > 0)
                {
                    // The subtotal sits on the row right after the group. E is H/G, while G and H
                    // sum the group, so rows 6 to 8 get SUM(G6:G8) in G9. A first group of one
                    // asset (total_row 7) gets SUM(G6).
                    int total_row = start_row;
                    int total_row_start = start_row - list_count;

                    sheet.SetValue(total_row, 2, "Total"); 
                    sheet.Cells[total_row, 5].Formula = string.Format("(H{0}/G{0})", total_row);
                    sheet.Cells[total_row, 5].Style.Numberformat.Format = "0.0";
                    sheet.Cells[total_row, 7].Formula = total_row - format_start_row > 1 ? string.Format("SUM(G{0}:G{1})", total_row_start, total_row - 1) : string.Format("SUM(G{0})", format_start_row);
                    sheet.Cells[total_row, 7].Style.Numberformat.Format = "0";
                    sheet.Cells[total_row, 8].Formula = total_row - format_start_row > 1 ? string.Format("SUM(H{0}:H{1})", total_row_start, total_row - 1) : string.Format("SUM(H{0})", format_start_row);
                    sheet.Cells[total_row, 8].Style.Numberformat.Format = "0";

                    // The next group starts two rows below the subtotal, leaving one blank row
                    // between groups.
                    start_row = total_row + 2;

                    totals.Add(total_row);

                    // The group name goes in column A on the group's first row, merged down
                    // through its subtotal and centred vertically.
                    sheet.SetValue(total_row_start, 1, life_filter);
                    sheet.Cells[total_row_start, 1, total_row, 1].Merge = true;
                    sheet.Cells[total_row_start, 1].Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
            }

            // start_row is two rows below the last subtotal, or 6 if no group had assets. The
            // "Total assets" row goes two rows further down and the portfolio row two rows after
            // that.
            int total_total = start_row;
            string finalFormula = "";

            // finalFormula adds up the subtotal rows. Subtotals on rows 9 and 14 give
            // "[c]9+[c]14", which becomes G9+G14 and H9+H14 below. With no subtotals it stays
            // empty.
            foreach (var total in totals)
            {
                finalFormula += string.Format("[c]{0}+", total);
            }

            finalFormula = finalFormula.TrimEnd(new char[] { '+' });

            // Columns B to H of every subtotal row and of the two grand total rows get a thin top
            // border and a medium bottom border. The two grand total rows are also bold.
            for (int col = 2; col < 9; col++)
            {
                foreach (var total in totals)
                {
                    sheet.Cells[total, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    sheet.Cells[total, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;
                }

                sheet.Cells[total_total + 2, col].Style.Font.Bold = true;
                sheet.Cells[total_total + 2, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                sheet.Cells[total_total + 2, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;

                sheet.Cells[total_total + 4, col].Style.Font.Bold = true;
                sheet.Cells[total_total + 4, col].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                sheet.Cells[total_total + 4, col].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Medium;
            }

            total_total = total_total + 2;
            sheet.SetValue(total_total, 2, "Total assets");
            sheet.Cells[total_total, 5].Formula = string.Format("(H{0}/G{0})", total_total);
            sheet.Cells[total_total, 5].Style.Numberformat.Format = "0.0";
            sheet.Cells[total_total, 7].Formula = finalFormula.Replace("[c]", "G"); 
            sheet.Cells[total_total, 7].Style.Numberformat.Format = "0";
            sheet.Cells[total_total, 8].Formula = finalFormula.Replace("[c]", "H");
            sheet.Cells[total_total, 8].Style.Numberformat.Format = "0";



            total_total = total_total + 2;

            // Each country sheet with assets contributes one term, such as
            // "Denmark![cell]+UK![cell]". B14 of each sheet goes into column G and B11 into column
            // H.
            string countryFormula = "";

            foreach (var country in Countries)
            {
                if (country.HasAssets) countryFormula+= string.Format("{0}![cell]+", country.Name);
            }

            countryFormula = countryFormula.TrimEnd(new char[] { '+' });

            sheet.SetValue(total_total, 2, "Total company portfolio (tax on portfolio level)");
            sheet.Cells[total_total, 5].Formula = string.Format("(H{0}/G{0})", total_total);
            sheet.Cells[total_total, 5].Style.Numberformat.Format = "0.0";
            sheet.Cells[total_total, 7].Formula = countryFormula.Replace("[cell]", "B14");
            sheet.Cells[total_total, 7].Style.Numberformat.Format = "0";
            sheet.Cells[total_total, 8].Formula = countryFormula.Replace("[cell]", "B11");
            sheet.Cells[total_total, 8].Style.Numberformat.Format = "0";


            // The timestamp goes three rows below the portfolio row.
            WriteTimestamp(sheet, total_total + 3);
        }

        /// <summary>
        /// Writes the scenario caption into A45 and A52 of the global parameters sheet.
        /// </summary>
        protected override void WriteGlobalParameters(ExcelWorksheet sheet)
        {
            sheet.SetValue(45, 1, ScenarioCaption);
            sheet.SetValue(52, 1, ScenarioCaption);
        }

        /// <summary>
        /// Runs the whole export in a fixed order: asset sheets, country sheets, Total, Summary,
        /// global parameters, sheet ordering and cleanup, then saving. A failure in one asset is
        /// reported and skipped. Any other exception disposes the package and sets the status
        /// "Failed..". FireFinished runs in every case.
        /// </summary>
        protected override void Write()
        {
            ExcelPackage package = null;
            try
            {
                // Every asset's production table is converted with the default conversion of the
                // "kbbl/d" production unit.
                var productionConversion = Jallalin.ZalnoZa.Datastructure.UnitsSystem.UnitsSystem.GetUnitsByName("Production", "kbbl/d").GetDefaultConversion();

                FileInfo templateFile = new FileInfo(TemplatePath);
                // With UseLocalTemplate, the template comes from a ValuationTool folder under the
                // user's Documents folder. If that file is missing, a message is shown, but the
                // export still opens the package from that path.
                if (UseLocalTemplate)
                {
                    templateFile = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("Jallalin Energy", Path.Combine("ValuationTool", "UCubeValuationToolTemplate.xlsx"))));
                    if (!templateFile.Exists)
                    {
                        System.Windows.Forms.MessageBox.Show("Local template not found.");
                    }
                }

                package = new ExcelPackage(new FileInfo(Path.Combine(WelleLia.FileControl.FilePath.UserData, "UCubeValuationToolOutput.xlsx")), templateFile);

                // The package is bound to UCubeValuationToolOutput.xlsx in the user data folder
                // and starts from the template's content. The Summary and Control panel sheets are
                // fetched once and reused.
                var package_sheet = package.Workbook.Worksheets["Summary"];
                var final_sheet = package.Workbook.Worksheets["Control panel"];

                // For each asset, productionOffset steps by 4, ecoOffset by 13 and the control
                // panel index by 1, even when the asset failed, so later assets keep their own
                // slices and rows.
                int productionOffset = 0;
                int productionSpan = 4;

                int ecoOffset = 0;

                int assetOffset = 13;

                int controllPanelAssetOffset = 0;

                foreach (var asset in Assets)
                {
                    try
                    {
                        writeAsset(asset.Value, package, final_sheet, productionConversion, productionOffset, productionSpan, ecoOffset, assetOffset, controllPanelAssetOffset);
                    }
                    catch (WriteAssetException e)
                    {
                        ShowErrorMessage(e.Message);
                    }
                    catch (Exception)
                    {
                        ShowErrorMessage(string.Format("Could not write asset: {0}", asset.Value.ShortName));
                    }

                    productionOffset += productionSpan;
                    ecoOffset += assetOffset;
                    controllPanelAssetOffset++;
                }

                // This must run before writeTotalSheet and writeSummarySheet, which read the
                // HasAssets flags it sets.
                var totalAddedCountries = writeCountrySheets(package);
                
                // The Total sheet is kept only when two or more countries have assets. Its
                // timestamp row is 84 + 3 + count, so three countries give row 90.
                if (totalAddedCountries > 1)
                {
                    writeTotalSheet(package.Workbook.Worksheets["Total"]);
                    package.Workbook.Worksheets.MoveToStart("Total");
                    WriteTimestamp(package.Workbook.Worksheets["Total"], 84 + 3 + totalAddedCountries);
                }
                else
                {
                    package.Workbook.Worksheets.Delete("Total");
                }

                writeSummarySheet(package_sheet);
                
                WriteGlobalParameters(package.Workbook.Worksheets["Global parameters"]);

                package.Workbook.Worksheets.MoveToStart("Global parameters");
                package.Workbook.Worksheets.MoveToStart("Control panel");
                package.Workbook.Worksheets.MoveToStart("Summary");
                
                // Each MoveToStart puts its sheet first, so the final order begins Read me,
                // Summary, Control panel, Global parameters, Total, then the country sheets. Any
                // exception from the Read me move, such as from a template without that sheet, is
                // ignored.
                try
                {
                    package.Workbook.Worksheets.MoveToStart("Read me");
                }
                catch
                {
                }

                package.Workbook.Worksheets.Delete("Asset, NO");
                package.Workbook.Worksheets.Delete("Asset, DK");
                package.Workbook.Worksheets.Delete("Asset, GB");
                
                // For the UCubeNWE cube, the Denmark and UK sheets are deleted as well.
                if(Cube == ValuationToolCubeType.UCubeNWE)
                {
                    package.Workbook.Worksheets.Delete("Denmark");
                    package.Workbook.Worksheets.Delete("UK");
                }

                // Remove the unused asset rows from the control panel.
                for (int i = Assets.Count; i < 3; i++)
                {
                    // Each deletion removes row 5 + Assets.Count, and the rows below shift up.
                    // With one asset, row 6 is deleted twice.
                    final_sheet.DeleteRow(5 + Assets.Count);
                }
                // Control panel and global parameters timestamps are written after the row
                // deletions, so the control panel row index uses the final asset count.
                WriteTimestamp(final_sheet, Assets.Count + 8);
                WriteTimestamp(package.Workbook.Worksheets["Global parameters"], 72);

                // The status text is updated before and after saving, and "Finished!" is set only
                // if SavePackage returns without throwing.
                SetStatus("Saving..");
                SavePackage(package);


                SetStatus("Finished!");
            }
            catch
            {
                package?.Dispose();
                SetStatus("Failed..");
            }
            finally
            {
                // Runs after either success or failure, so listeners are always told the export
                // ended.
                FireFinished();
            }
        }

        /// <summary>
        /// Empty override: this generator writes no content sheet.
        /// </summary>
        protected override void WriteContentSheet(ExcelWorksheet sheet)
        {
        }

        
    }
}
