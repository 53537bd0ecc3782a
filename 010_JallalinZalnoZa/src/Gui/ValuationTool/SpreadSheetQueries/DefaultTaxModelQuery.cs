/*
 * Maps each country to the caption of its default tax model. createPackage requests the
 * Participation value with rows split by country and by default tax model. processPackage then
 * reads the row captions back into a Dictionary keyed by country caption.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class DefaultTaxModelQuery : SpreadSheetQuery
    {
        private readonly ValuationToolItemIDs _uvtIDs;

        public DefaultTaxModelQuery(ValuationToolItemIDs uvtIDs) : base("DefaultTaxModelPackage")
        {
            _uvtIDs = uvtIDs;
        }

        protected override TableRequestPackage createPackage()
        {
            var default_taxModel_package = new TableRequestPackage
            {
                Values = {new PackedValueField(_uvtIDs.Participation)},
                Columns = {new PackedSplitField(_uvtIDs.NULL)},
                Rows =
                {
                    new PackedSplitField(_uvtIDs.Country),
                    new PackedSplitField(_uvtIDs.DefaultTaxModelID)
                }
            };
            return default_taxModel_package;
        }

        /// <summary>
        /// Row axes follow the two row splits in createPackage: RowDim axis 0 holds the country
        /// item and axis 1 holds the tax model item, so row i pairs them.
        /// </summary>
        protected override object processPackage(DataTable dataTable)
        {
            var assetDefaultTaxModel = new Dictionary<string, string>();

            var country = CubeStructure.Structure.GetField(_uvtIDs.Country).Clone() as SplitItem;
            var toolDefaultTaxModel = CubeStructure.Structure.GetField(_uvtIDs.DefaultTaxModelID).Clone() as SplitItem;

            // If either cloned field is not a SplitItem, the loop is skipped and an empty
            // dictionary is returned.
            if (country != null && toolDefaultTaxModel != null)
            {
                for (var i = 0; i < dataTable.Height; i++)
                {
                    var countryName = country.GetMember(dataTable.RowDim[0, i].Item).Caption;
                    // A tax model item with no matching member gives a null caption, which is
                    // stored as the value.
                    var defaultTaxModel = toolDefaultTaxModel.GetMember(dataTable.RowDim[1, i].Item)?.Caption;

                    // Add throws when two rows carry the same country caption, so each country may
                    // appear on only one row.
                    assetDefaultTaxModel.Add(countryName, defaultTaxModel);
                }
            }

            return assetDefaultTaxModel;
        }
    }
}
