/*
 * Base for spreadsheet queries that each build one TableRequestPackage, send it over
 * ClientConnection and turn the reply into a result raised through PackageProcessed. Subclasses
 * supply createPackage and processPackage, and the public CreatePackage and ProcessPackage wrap
 * them. Shared row dimensions and the yearField split are built once, in the static constructor.
 */
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public abstract class SpreadSheetQuery
    {
        public delegate void PackageProcessedHandler(object tag);
        /// <summary>
        /// Handlers receive the processPackage result, or null when nothing was requested.
        /// Processed is set only after the event, so it still reads false while handlers run.
        /// </summary>
        public event PackageProcessedHandler PackageProcessed;
        protected static PackedSplitField yearField;

        /// <summary>
        /// GasPriceQuery names the value field through this class.
        /// </summary>
        public class PackedValueField : WelleLia.CubeBrowser.Package.PackedValueField
        {
            public PackedValueField(uint id) : base(id) { }
        }

        protected static DataDimension rowDimension,rowDimensionFull;
        static SpreadSheetQuery()
        {
            yearField = new PackedSplitField(3250741); // year
            yearField.IncludeAll = false;
            // The bounds are inclusive, so the split lists 101 members. With IncludeAll false,
            // only these pass.
            for (uint i = 3250815; i <= 3250915; i++)
            {
                yearField.IncludedMembers.Add(new PackedMemberField(i));
            }

            rowDimension = new DataDimension();
            rowDimension.AxisList.Add(new DataAxis() { Item = 3250741 });
            for (uint i = 3250815; i <= 3250915; i++)
            {
                rowDimension.AddItem(new DataAxisItem() { Item = i }, 0);
            }

            rowDimensionFull = new DataDimension();
            rowDimensionFull.AxisList.Add(new DataAxis() { Item = 3250741 });
            // This range is wider and inclusive, giving 201 items. The production queries force
            // their rows to this dimension.
            for (uint i = 3250745; i <= 3250945; i++)
            {
                rowDimensionFull.AddItem(new DataAxisItem() { Item = i }, 0);
            }
        }

        public SpreadSheetQuery(string name)
        {
            this.Name = name;
        }

        protected abstract TableRequestPackage createPackage();
        protected abstract object processPackage(DataTable dataTable);

        public long RequestID { get; private set;}

        public bool Processed { get; private set; }

        public string Name { get; private set; }

        public void CreatePackage()
        {
            TableRequestPackage package = createPackage();
            if (package == null)
            {
                PackageProcessed?.Invoke(null);
                Processed = true;
                return;
            }
            // RequestID keeps its previous value when createPackage returns null.
            RequestID = package.RequestId;
            ClientConnection.Connection.Send(package);
        }

        public void ProcessPackage(DataTable dataTable)
        {
            var result = processPackage(dataTable);
            PackageProcessed?.Invoke(result);
            Processed = true;
        }

        protected bool hasMember(SplitItem si, uint mfId)
        {
            return si.GetMember(mfId) != null;
        }

        protected SplitItem getSplitItemFromId(uint id)
        {
            // Returns a copy of the structure field. A field that is not a SplitItem yields null.
            var si = CubeStructure.Structure.GetField(id).Clone() as SplitItem;           
            return si;
        }

        protected void tryAddMember(SplitItem si, PackedSplitField sf, uint mfID)
        {
            if (hasMember(si, mfID))
            {
                // The first member found switches the split from all members to only those listed.
                // An absent member leaves the split unchanged.
                sf.IncludeAll = false;
                sf.IncludedMembers.Add(new PackedMemberField(mfID));
            }
        }

        protected string extractInfoSegment(DataTable dataTable, int level, int index)
        {
            // Looks up the row-axis field at level, then the member whose ID sits at position
            // index on that axis, and returns its Name.
            return (CubeStructure.Structure.GetField(dataTable.RowDim.AxisList[level].Item).Clone() as SplitItem).GetMember(dataTable.RowDim[level,index].Item).Name;
        }

        protected CubeField extractCubeField(DataTable dataTable, int level, int index)
        {
            return (CubeStructure.Structure.GetField(dataTable.RowDim.AxisList[level].Item).Clone() as SplitItem).GetMember(dataTable.RowDim[level, index].Item);
        }
    }
}
