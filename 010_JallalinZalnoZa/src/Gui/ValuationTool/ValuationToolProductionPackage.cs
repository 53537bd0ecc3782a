/*
 * Requests production figures for a list of assets and stores the answer. Create builds a
 * three-axis column dimension, sends a TableRequestPackage over ClientConnection.Connection and
 * exposes the request's RequestId. Proccess takes the returned DataTable, forces both of its
 * dimensions to the ones requested, and then marks the package received. Create must run before
 * Proccess, because Proccess uses the dimension that Create builds.
 */
using System.Collections.Generic;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    class ValuationToolProductionPackage : IValuationToolPackage
    {
        private DataDimension dimension;
        private DataDimension rowDimension;
        private PackedSplitField commercialitySplitField;
        private List<ValuationToolAsset> assets;

        public bool Recieved { get; private set; }
        public long RequestId { get; private set; }
        public DataTable DataTable { get; private set; }

        public ValuationToolProductionPackage(DataDimension rowDimension, PackedSplitField commercialitySplitField, List<ValuationToolAsset> assets)
        {
            this.rowDimension = rowDimension;
            this.commercialitySplitField = commercialitySplitField;
            this.assets = assets;
        }

        public void Create()
        {
            this.dimension = new DataDimension();
            // The three axes use 543, 0 and 28164114; the last equals
            // ValuationToolIdOilAndGasCategory.ID, and 543 is also the field AssetBPQuery splits
            // its rows on.
            this.dimension.AxisList.Add(new DataAxis { Item = 543 });
            this.dimension.AxisList.Add(new DataAxis { Item = 0 });
            this.dimension.AxisList.Add(new DataAxis { Item = 28164114 });

            foreach (ValuationToolAsset asset in assets)
            {
                // Each asset adds one item on axis 0 and one on axis 1, both with SpanAlong 4,
                // then four category items on axis 2; two assets give 2, 2 and 8 items.
                this.dimension.AddItem(new DataAxisItem { Item = (uint)asset.Id, SpanAlong = 4 }, 0);
                this.dimension.AddItem(new DataAxisItem { Item = ValuationToolPackageManager.ProductionID, SpanAlong = 4 }, 1);
                this.dimension.AddItem(new DataAxisItem { Item = 51686150}, 2);
                this.dimension.AddItem(new DataAxisItem { Item = 28164119 }, 2);
                this.dimension.AddItem(new DataAxisItem { Item = 28164120 }, 2);
                this.dimension.AddItem(new DataAxisItem { Item = 28164123 }, 2);
            }

            PackedValueField valueProduction = new PackedValueField(ValuationToolPackageManager.ProductionID);
            TableRequestPackage request = new TableRequestPackage(this.dimension, this.rowDimension);
            request.Values.Add(valueProduction);
            request.Filters.Add(this.commercialitySplitField);

            // Recorded before the send, so the ID is available as soon as the request leaves.
            this.RequestId = request.RequestId;
            ClientConnection.Connection.Send(request);
        }

        public void Proccess(DataTable dataTable)
        {
            dataTable.ColDim.ForceTo(this.dimension);
            dataTable.RowDim.ForceTo(this.rowDimension);

            this.DataTable = dataTable;

            this.Recieved = true;
        }
    }
}
