/*
 * Fetches gas price curves from the cube as one table and turns it into a
 * ValuationToolGasPriceData object. createPackage asks for 90 value fields, laid out across
 * columns by a single PackedSplitField on the NULL item and down rows by the inherited yearField.
 * The 90 fields are nine curves in five cases each (Base, Forward, High, Low, Mid), once plain and
 * once with the Real suffix. processPackage then walks the returned table column by column,
 * resolves each column's item through CubeStructure.Structure, and hands that column's values to
 * the gas price object as one strip. Both methods read the same ValuationToolItemIDs.
 */
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    /// <summary>
    /// Implements the two SpreadSheetQuery hooks: createPackage builds the request and
    /// processPackage converts the DataTable that comes back for it.
    /// </summary>
    public class GasPriceQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Item IDs of the cube fields. createPackage uses them to name all 90 value fields and the
        /// column split, and processPackage uses them to construct the result object, so they must
        /// hold every curve ID listed below.
        /// </summary>
        private readonly ValuationToolItemIDs _uvtIDs;

        /// <summary>
        /// Stores the ID set without checking it; a null argument only surfaces later, when
        /// createPackage dereferences it.
        /// </summary>
        public GasPriceQuery(ValuationToolItemIDs uvtIDs) : base("Gas price package")
        {
            _uvtIDs = uvtIDs;
        }

        /// <summary>
        /// Builds the request through collection initializers, which call Add on the Values,
        /// Columns and Rows collections the new TableRequestPackage already holds. The list runs
        /// curve by curve, with Base, Forward, High, Low and Mid in that order within each curve,
        /// for nine curves ending with AECO. It then repeats all 45 with the Real variants. Adding
        /// a curve or case means adding its ID here, since processPackage loops over however many
        /// columns the table has rather than a fixed count.
        /// </summary>
        protected override TableRequestPackage createPackage()
        {
            // Columns hold one split on the NULL item and Rows hold the inherited yearField.
            // processPackage reads the result that way: each column's axis-0 item as a field, and
            // each row as one entry of that field's strip.
            return new TableRequestPackage
            {
                Values = {
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOBaseCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOForwardCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOHighCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOLowCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOMidCase),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.LocalMarketMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AustraliaDomesticMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EastAsiaLNGspotMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.ChinaDomesticMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.NorthAmericaMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.EuropeContinentalMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.UnitedKingdomMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.RussiaDomesticMidCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOBaseCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOForwardCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOHighCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOLowCaseReal),
                        new SpreadSheetQuery.PackedValueField(_uvtIDs.AECOMidCaseReal)
                        },
                Columns = {
                        new PackedSplitField(_uvtIDs.NULL)
                        },
                Rows = {
                        yearField
                        }
            };
        }

        /// <summary>
        /// Converts the table into one price strip per column. For example, a table 90 wide and 30
        /// high yields 90 calls to AddPriceStrip, each with a 30-element float array whose index j
        /// is row j of that column. A table with Width 0 returns the data object with no strips,
        /// and Height 0 gives zero-length arrays.
        /// </summary>
        protected override object processPackage(DataTable dataTable)
        {
            // The result object is built from the same ID set that was used for the request,
            // before any strips are added.
            ValuationToolGasPriceData uvtGasPriceData = new ValuationToolGasPriceData(_uvtIDs);

            // i walks the columns, so there is one iteration per value field returned.
            for (int i = 0; i < dataTable.Width; ++i)
            {
                // Axis 0 of the column dimension carries the item ID of column i. GetField maps
                // that ID to the cube field object that AddPriceStrip receives as the curve.
                var curve = CubeStructure.Structure.GetField(dataTable.ColDim[0, i].Item);
                // A new array is allocated per column, sized to the row count, so each strip gets
                // its own buffer.
                float[] dataArr = new float[dataTable.Height];
                // The indexer takes column first, then row: dataTable[i, j] is column i at row j,
                // matching the ColDim lookup by i above.
                for (int j = 0; j < dataTable.Height; ++j)
                    dataArr[j] = dataTable[i, j];

                // AddPriceStrip is called once per column, in the order the columns appear in the
                // table.
                uvtGasPriceData.AddPriceStrip(curve, dataArr);
            }
            // Returned as object, so callers must cast it back to ValuationToolGasPriceData.
            return uvtGasPriceData;
        }
    }
}
