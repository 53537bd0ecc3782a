/*
 * Requests a fixed set of oil price series from the cube and returns them as a
 * ValuationToolOilPriceData object with one price strip per returned column. createPackage asks
 * for sixty value fields: Brent, Clearbrook, Light Louisiana Sweet, WCS, WTI Cushing and WTI
 * Midland, each in Base, Forward, High, Low and Mid cases, once plain and once as the Real
 * variant. Columns are split on the NULL item and rows on the base class's yearField, so each row
 * of the result stands for one year. processPackage walks the columns, copies every row's value
 * into an array and hands it, with the field resolved for that column, to the price data object.
 */
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    /// <summary>
    /// <para>
    /// Description: Upside valuationtool oil price spreadsheet QUERY
    /// </para>
    /// </summary>
    public class OilPriceQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Item IDs from which every requested field and the price data object are built.
        /// </summary>
        private readonly ValuationToolItemIDs _uvtIDs;

        /// <summary>
        /// Constructor for the OilPriceQuery class
        /// </summary>
        public OilPriceQuery(ValuationToolItemIDs uvtIDs) : base("Oil price package")
        {
            _uvtIDs = uvtIDs;
        }
        /// <summary>
        /// Creates a TableRequestPackage for the oil prices.
        /// </summary>
        protected override TableRequestPackage createPackage()
        {
            // Values, columns and rows are filled through collection initializers, which add to
            // the collections the package already holds; no filter is set, so unlike the
            // production and participation queries no commerciality split applies here.
            var package = new TableRequestPackage
            {
                Values =
                {
                    new PackedValueField(_uvtIDs.BrentOilPriceBaseCase),
                    new PackedValueField(_uvtIDs.BrentOilPriceForwardCase),
                    new PackedValueField(_uvtIDs.BrentOilPriceHighCase),
                    new PackedValueField(_uvtIDs.BrentOilPriceLowCase),
                    new PackedValueField(_uvtIDs.BrentOilPriceMidCase),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceBaseCase),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceForwardCase),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceHighCase),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceLowCase),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceMidCase),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceBaseCase),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceForwardCase),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceHighCase),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceLowCase),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceMidCase),
                    new PackedValueField(_uvtIDs.WcsOilPriceBaseCase),
                    new PackedValueField(_uvtIDs.WcsOilPriceForwardCase),
                    new PackedValueField(_uvtIDs.WcsOilPriceHighCase),
                    new PackedValueField(_uvtIDs.WcsOilPriceLowCase),
                    new PackedValueField(_uvtIDs.WcsOilPriceMidCase),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceBaseCase),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceForwardCase),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceHighCase),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceLowCase),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceMidCase),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceBaseCase),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceForwardCase),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceHighCase),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceLowCase),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceMidCase),
                    new PackedValueField(_uvtIDs.BrentOilPriceBaseCaseReal),
                    new PackedValueField(_uvtIDs.BrentOilPriceForwardCaseReal),
                    new PackedValueField(_uvtIDs.BrentOilPriceHighCaseReal),
                    new PackedValueField(_uvtIDs.BrentOilPriceLowCaseReal),
                    new PackedValueField(_uvtIDs.BrentOilPriceMidCaseReal),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceBaseCaseReal),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceForwardCaseReal),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceHighCaseReal),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceLowCaseReal),
                    new PackedValueField(_uvtIDs.ClearbrookOilPriceMidCaseReal),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceBaseCaseReal),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceForwardCaseReal),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceHighCaseReal),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceLowCaseReal),
                    new PackedValueField(_uvtIDs.LightLouisianaSweetOilPriceMidCaseReal),
                    new PackedValueField(_uvtIDs.WcsOilPriceBaseCaseReal),
                    new PackedValueField(_uvtIDs.WcsOilPriceForwardCaseReal),
                    new PackedValueField(_uvtIDs.WcsOilPriceHighCaseReal),
                    new PackedValueField(_uvtIDs.WcsOilPriceLowCaseReal),
                    new PackedValueField(_uvtIDs.WcsOilPriceMidCaseReal),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceBaseCaseReal),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceForwardCaseReal),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceHighCaseReal),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceLowCaseReal),
                    new PackedValueField(_uvtIDs.WtiCushingOilPriceMidCaseReal),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceBaseCaseReal),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceForwardCaseReal),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceHighCaseReal),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceLowCaseReal),
                    new PackedValueField(_uvtIDs.WtiMidlandOilPriceMidCaseReal)
                },
                Columns =
                {
                    new PackedSplitField(_uvtIDs.NULL)
                },
                Rows =
                {
                    yearField
                },
            };
            // processPackage identifies each column by the field on its first axis, not by its
            // position in the list above.
            return package;
        }
        /// <summary>
        /// Process the DataTable from the Data portal
        /// </summary>
        /// <param name="dataTable">
        /// DataTable to process
        /// </param>
        protected override object processPackage(WelleLia.CubeBrowser.Data.DataTable dataTable)
        {
            // The price data object is built from the same item IDs, and strips are added to it in
            // column order.
            var priceData = new ValuationToolOilPriceData(_uvtIDs);
            // One pass per returned column; an empty table yields a price data object with no
            // strips.
            for (var width = 0; width < dataTable.Width; width++)
            {
                // The item on axis 0 of this column is resolved through the cube structure to the
                // field that the strip is stored under.
                var priceField = Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.GetField(dataTable.ColDim[0, width].Item);
                // One entry per row, so prices[0] belongs to the first year row; a table with no
                // rows gives empty arrays.
                var prices = new float[dataTable.Height];
                for (var height = 0; height < dataTable.Height; height++)
                {
                    // DataTable indexing takes the column first, then the row.
                    prices[height] = dataTable[width, height];
                }
                priceData.AddPriceStrip(priceField, prices);
            }

            // The price data object is the query's result, typed as object by the base signature.
            return priceData;
        }
    }
}
