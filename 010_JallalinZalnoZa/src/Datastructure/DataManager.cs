/*
 * DataManager holds a pivot layout as four field lists (rows, columns, data measures, filters)
 * plus an inactive list, turns it into table requests sent over the client connection, and builds
 * a result table from the replies. Any change in the lists raises OnFieldListChanged, and
 * All_OnFieldListChanged derives a ValidationState from it and may call RefreshData. RefreshData
 * registers one RequestItem per request id in waitingForIds and sends them. Replies come in
 * through Connection_OnReceive. Once every request has answered, readDataPackage sorts them by
 * Level and CalculateResultTable computes the measures, sorts headers, builds ResultTable, fills
 * TableContent and raises DataChanged. The Suspended, SuspendValidation, SuspendEvents and
 * SuspendCalculate flags hold back refreshes and events; batch edits save and restore them, and
 * Close detaches the handlers the constructor attached.
 */
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Gui.TabElements;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using CancelPackage = Jallalin.MeldeRo.Package.CancelPackage;
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Datastructure
{
    internal class DataManager
    {
        /// <summary>
        /// fireDataChanged raises this on a newly started thread and CalculateTable computes on
        /// one, so handlers cannot assume they run on the UI thread.
        /// </summary>
        public event DataChangedHandler DataChanged;
        public event ValidationChangedHandler ValidationChanged;
        /// <summary>
        /// Raised when Status actually changes, and also on every Progress assignment with the
        /// current Status, so listeners can redraw progress.
        /// </summary>
        public event StatusChangedHandler StatusChanged;
        /// <summary>
        /// FieldInserted and FieldRemoved come from All_OnFieldListChanged, with the position
        /// worked out by getFieldPosition. FieldMoved comes from MoveField.
        /// </summary>
        public event FieldInsertedHandler FieldInserted;
        public event FieldRemovedHandler FieldRemoved;
        public event FieldMovedHandler FieldMoved;
        /// <summary>
        /// This is the main request from the latest RefreshData. CalculateResultTable reads its
        /// Result and waits until it is Done. Error paths set it back to null.
        /// </summary>
        public RequestItem InputDataRequest { get; private set; }
        /// <summary>
        /// Set only when the user license allows maps, columns are present and FetchGeoPackages is
        /// on. It asks for the Latitude and Longitude measures.
        /// </summary>
        public RequestItem InputGeoDataRequest { get; private set; }
        /// <summary>
        /// Built by CalculateResultTable and set to null after a failure. IsMemberActive and
        /// GetActiveMembers read its axes directly, so they need a table that has been calculated.
        /// </summary>
        public ResultDataTable ResultTable { get; private set; }

        /// <summary>
        /// Compared with field Ids in all four field lists to set EpvMeasureField.YearPresent in
        /// All_OnFieldListChanged.
        /// </summary>
        private const uint YearFieldId = 3250741;

        /// <summary>
        /// Maps each outstanding request id to its RequestItem. Replies whose id is not in it are
        /// ignored. It is cleared when all replies are in, on cancel and on a server error, so late
        /// replies from an older batch are dropped.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<long, RequestItem> waitingForIds = new
            System.Collections.Generic.Dictionary<long, RequestItem>();

        private DataManagerStatus _status;


        private TableContent tableContent = null;

        /// <summary>
        /// The setter raises StatusChanged only when the value differs, so setting Idle twice
        /// notifies once.
        /// </summary>
        internal DataManagerStatus Status
        {
            get { return _status; }
            private set
            {
                if (_status != value)
                {
                    this._status = value;
                    if (StatusChanged != null)
                    {
                        StatusChanged(this, value);
                    }
                }
            }
        }

        /// <summary>
        /// NaN means no progress is known yet. RefreshData writes this field directly before
        /// sending so that no StatusChanged is raised at that moment.
        /// </summary>
        private float progress = float.NaN;
        /// <summary>
        /// The setter raises StatusChanged even when the value is unchanged.
        /// </summary>
        public float Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                if (StatusChanged != null)
                {
                    StatusChanged(this, Status);
                }
            }
        }

        internal TableContent TableContent { get { return tableContent; } }



        ValidationState validationState;

        /// <summary>
        /// The value is always stored, but ValidationChanged is held back while suspendValidation
        /// is set. Readers then see the new state even though no event was raised.
        /// </summary>
        internal ValidationState ValidationState
        {
            get { return validationState; }
            set
            {
                validationState = value;
                if (ValidationChanged != null && !suspendValidation)
                {
                    this.ValidationChanged(this, value);
                }
            }
        }
        [Obsolete("Should use validation state")]
        internal bool Valid { get { return validationState == ValidationState.Valid; } }

        private FieldList filters = new FieldList();
        private FieldList rows = new FieldList();
        private FieldList cols = new FieldList();
        private FieldList datas = new FieldList();
        /// <summary>
        /// Holds fields removed from rows, columns or filters, at most one per Id. InsertField
        /// reuses a stored field with the same non-zero Id, so its member selection and sorting
        /// come back with it. Removed data fields are not kept here.
        /// </summary>
        private FieldList inactive = new FieldList();

        public FieldList Filters { get { return filters; } }
        public FieldList Rows { get { return rows; } }
        public FieldList Cols { get { return cols; } }
        public FieldList Datas { get { return datas; } }

        /// <summary>
        /// historyIndex and history are kept by AddHistoryPoint. RefreshData caps history below 20
        /// entries before each history point.
        /// </summary>
        bool suspendHistory = false;
        int historyIndex = 0;

        System.Collections.Generic.List<byte[]> history = new
            System.Collections.Generic.List<byte[]>(20);

        private DateTime _sentTime;
        /// <summary>
        /// RefreshData itself does not read this flag except to mark UpdateNeeded. Callers such as
        /// All_OnFieldListChanged, MoveField and ClearAllFilters check it before calling
        /// RefreshData, and batch edits set it and restore the saved value.
        /// </summary>
        private bool suspended = false;
 
        /// <summary>
        /// Set by MoveField so that nested moves, for example InsertField moving an existing field,
        /// raise no FieldMoved. Only the outermost call raises it.
        /// </summary>
        private bool suspendFieldEvents = false;
        /// <summary>
        /// Some code writes this field directly to skip the setter. Restoring it through
        /// SuspendValidation to false then runs one validation pass.
        /// </summary>
        private bool suspendValidation = false;
        private bool _fetchGeoPackages = false;

        /// <summary>
        /// CreateRequest resets this list whenever FetchGeoPackages is off, and
        /// CollapseIncompatible reads it.
        /// </summary>
        private System.Collections.Generic.List<uint> IncompatibleFields = new System.Collections.Generic.List<uint>();

        /// <summary>
        /// Turning this on refreshes only if the layout changed since the last refresh here.
        /// SetMapDirty sets _isMapChanged on field list changes, and it starts as true, so the
        /// first enabling always refreshes.
        /// </summary>
        public bool FetchGeoPackages
        {
            get => _fetchGeoPackages; set
            {
                _fetchGeoPackages = value;
                if (_fetchGeoPackages && _isMapChanged)
                { 
                    RefreshData();
                    _isMapChanged = false;
                }
            }
        }

        /// <summary>
        /// A MeasureInterfaceSplitField with one MemberMeasureFieldProxy per data field, so
        /// measures can be laid out on rows or columns like a dimension. Its add and remove events
        /// go to AddField and RemoveField on Datas.
        /// </summary>
        private SplitItem dataSplitField;

        public SplitItem DataSplitField => dataSplitField;

        public bool Suspended { get => suspended; set => suspended = value; }

        public bool UseTopCount { get; set; }

        /// <summary>
        /// Turning suspension off runs All_OnFieldListChanged once with a Major change, so
        /// validation that was held back is evaluated in a single pass. Turning it on triggers
        /// nothing.
        /// </summary>
        public bool SuspendValidation
        {
            get { return suspendValidation; }
            set
            {
                if (suspendValidation != value)
                {
                    this.suspendValidation = value;
                    if (!value)
                    {
                        All_OnFieldListChanged(this, new FieldListChangedArgs(FieldListChangedType.Major, FieldListChangedDetail.None));
                    }
                }
            }
        }
        /// <summary>
        /// When set, a FieldsChanged notification skips the YearPresent and insert/remove event
        /// handling. It falls through to the validation branch instead.
        /// </summary>
        public bool SuspendEvents { get; set; }

        /// <summary>
        /// When set, CalculateTable starts no thread and CalculateResultTable returns at once.
        /// RemoveField sets it while clearing sort references to a removed measure.
        /// </summary>
        public bool SuspendCalculate { get; set; }


        /// <summary>
        /// MoveField holds the write side while it reorders Datas, and RefreshData waits on it
        /// before building requests.
        /// </summary>
        ThreadSafety.ReadWriteResourceLock locker = new ThreadSafety.ReadWriteResourceLock("DataManager Locker");

        public ThreadSafety.ReadWriteResourceLock Locker
        {
            get
            {
                return locker;
            }
        }

        /// <summary>
        /// A snapshot of every answered RequestItem, taken when the last reply of a batch arrives
        /// and sorted by descending Level. It stays null until the first full batch has arrived,
        /// and CalculateResultTable does nothing while it is null.
        /// </summary>
        System.Collections.Generic.List<RequestItem> activeRequests = null;

        /// <summary>
        /// Any options change recalculates from the results already received, without a new
        /// request.
        /// </summary>
        internal DataManagerOptions Options { get; set; }

        /// <summary>
        /// Starts with the Country, Year and Production start-up fields when the cube structure has
        /// them.
        /// </summary>
        public DataManager() : this(true)
        {

        }

        public DataManager(bool startUpValues)
            : this(startUpValues, null, null, null, null) { }

        public DataManager(bool startUpValues, FieldList datas, FieldList filters,
             FieldList cols, FieldList rows)
            : this(startUpValues, datas, filters, cols, rows, false)
        {
        }
        
        /// <summary>
        /// Any list passed in is used by reference, so a manager built by CloneSlave shares those
        /// FieldList objects and attaches its own handlers to them.
        /// </summary>
        public DataManager(bool startUpValues, FieldList datas, FieldList filters,
            FieldList cols, FieldList rows, bool suspendRefresh)
        {
            // A missing rows or columns list gets one empty SplitItem as a placeholder. AddField
            // and InsertField replace that placeholder on the first insert, and RemoveField adds a
            // new one when the list becomes empty.
            if (rows != null)
                this.rows = rows;
            else
                this.Rows.Add(new SplitItem());

            if (cols != null)
                this.cols = cols;
            else
                this.Cols.Add(new SplitItem());

            // Filters and datas have no placeholder and may be empty.
            if (filters != null)
                this.filters = filters;

            if (datas != null)
                this.datas = datas;

            Options = new DataManagerOptions();
            Options.DataManagerOptionsChanged += Options_DataManagerOptionsChanged;

            tableContent = new TableContent(this);
            tableContent.Changed += tableContent_Changed;
            tableContent.RequestRecalculation += tableContent_RequestRecalculation;
            // Close removes this subscription and the others made here. Until then this manager
            // receives every package from the shared connection.
            ClientConnection.Connection.PackageReceived += Connection_OnReceive;
            this.Rows.OnFieldListChanged += All_OnFieldListChanged;
            this.Cols.OnFieldListChanged += All_OnFieldListChanged;
            this.Datas.OnFieldListChanged += All_OnFieldListChanged;
            this.Filters.OnFieldListChanged += All_OnFieldListChanged;

            // Suspended stays true while the default fields are added, so none of those inserts
            // starts a refresh. Afterwards it takes the ManualUpdate setting.
            bool manualUpdate = Properties.General.Default.ManualUpdate;
            Suspended = true;
      
            // The measure interface field is added to columns first. AddField inserts later column
            // fields in front of a trailing MeasureInterfaceSplitField, so it stays at the end.
            dataSplitField = new MeasureInterfaceSplitField();
            ((MeasureInterfaceSplitField)dataSplitField).AddMeasureField += DataManager_AddMeasureField;
            ((MeasureInterfaceSplitField)dataSplitField).RemoveMeasureField += DataManager_RemoveMeasureField;
            AddField(FieldPosition.Columns, dataSplitField);        

            // Each default field is looked up by name in the cube structure and added only if it
            // is found.
            if (startUpValues)
            {
                SplitItem cField = (SplitItem)CubeStructure.Structure.Fields.GetFieldByName("Country");
                if (cField != null) AddField(FieldPosition.Columns, cField);
                SplitItem yField = (SplitItem)CubeStructure.Structure.Fields.GetFieldByName("Year");
                if (yField != null) AddField(FieldPosition.Rows, yField);
                MeasureField prodField = (MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Production");
                if (prodField != null) AddField(FieldPosition.Datas, prodField);
                // With ManualUpdate on, later edits are left as UpdateNeeded until RefreshData is
                // called explicitly.
                Suspended = manualUpdate;
            }
            else
            {
                Suspended = manualUpdate;
            }

            Properties.General.Default.PropertyChanged += Default_PropertyChanged;
        }

        /// <summary>
        /// Recalculates from the current replies; no server request is made.
        /// </summary>
        void tableContent_RequestRecalculation()
        {
            CalculateResultTable();
        }

        void Options_DataManagerOptionsChanged()
        {
            CalculateResultTable();
        }

        /// <summary>
        /// Reacts only when AutoHideDataValues is switched on. With exactly one member in
        /// dataSplitField, that field is moved to the end of the columns, out of rows if a measure
        /// interface sits there.
        /// </summary>
        void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AutoHideDataValues")
            {
                if (Properties.General.Default.AutoHideDataValues)
                {
                    bool miOnRows = false;
                    foreach (CubeField cf in rows)
                    {
                        if (cf is MeasureInterfaceSplitField)
                        {
                            miOnRows = true;
                        }
                    }
                    // MoveField from Columns to Columns at cols.Count does nothing when the field
                    // is already last. For example, with cols [Country, MI], MI at 1 and target 2,
                    // the move is skipped because 1 + 1 == 2.
                    if (this.dataSplitField.Members.Count == 1)
                    {
                        if (miOnRows)
                        {
                            this.MoveField(this.dataSplitField, FieldPosition.Rows, FieldPosition.Columns, cols.Count);
                        }
                        else
                        {
                            this.MoveField(this.dataSplitField, FieldPosition.Columns, FieldPosition.Columns, cols.Count);
                        }
                    }
                }
            }
        }

        private void DataManager_RemoveMeasureField(MeasureField sender)
        {
            RemoveField(FieldPosition.Datas, sender);
        }

        private void DataManager_AddMeasureField(MeasureField sender)
        {
            AddField(FieldPosition.Datas, sender);
        }

        void tableContent_Changed()
        {

        }

        /// <summary>
        /// Does nothing when Idle. Otherwise it sends a CancelPackage for each outstanding id,
        /// drops them and marks all four lists Invalid. The next RefreshData then makes a full
        /// request instead of settling a local change.
        /// </summary>
        public void CancelRequests()
        {
            if (Status == DataManagerStatus.Idle)
                return;
            lock (waitingForIds)
            {
                foreach (System.Collections.Generic.KeyValuePair<long, RequestItem> kp in waitingForIds)
                {
                    ClientConnection.Connection.Send(new CancelPackage(kp.Key));
                }
                waitingForIds.Clear();
            }
            // Suspended is held true while the lists are marked Invalid. If those setters trigger
            // a validation pass, its Invalid branch sees Suspended and starts no refresh.
            Status = DataManagerStatus.Idle;
            bool sus = Suspended;
            Suspended = true;
                Rows.Validation = FieldListDataValidation.Invalid;
                Cols.Validation = FieldListDataValidation.Invalid;
                Datas.Validation = FieldListDataValidation.Invalid;
                Filters.Validation = FieldListDataValidation.Invalid;
            Suspended = sus;
        }

        /// <summary>
        /// An error for an unknown id is ignored. Otherwise all results are dropped, Status becomes
        /// ServerFailed, and the rest of the batch's replies are ignored because the map is
        /// cleared.
        /// </summary>
        private void readErrorPackage(RequestErrorPackage ep)
        {
            if (!waitingForIds.ContainsKey(ep.RequestId))
                return;
            InputDataRequest = null;
            InputGeoDataRequest = null;
            ResultTable = null;
            this.TableContent.ClearTable();
            Status = DataManagerStatus.ServerFailed;
            // DataChanged is still raised with Full so views clear themselves. Exceptions thrown
            // by handlers are reported instead of being passed on.
            waitingForIds.Clear();
            try
            {
                if (DataChanged != null)
                {
                    DataChanged(this, new DataChangedArgs(DataChangedType.Full));
                }
            }
            catch (Exception e)
            {
                Feedback.ErrorCatcher.FeedBackException(e);
            }
        }

        /// <summary>
        /// Each reply loads its data into the matching RequestItem. Progress is the share of
        /// finished requests in percent: with 3 registered and 2 done, prog = 200 / 3 ≈ 66.7.
        /// Math.Max keeps the divisor at least 1 if the map was emptied meanwhile.
        /// </summary>
        private void readDataPackage(TableDataPackage dp)
        {
            if (!waitingForIds.ContainsKey(dp.RequestId))
                return;
            try
            {
                RequestItem ri = waitingForIds[dp.RequestId];
                ri.LoadResult(dp.DataTable);
                float prog = 0;
                bool allFinished = true;
                {
                    lock (waitingForIds)
                    {
                        ri.Done = true;
                        foreach (System.Collections.Generic.KeyValuePair<long, RequestItem> kp in waitingForIds)
                        {
                            if (kp.Value.Done)
                            {
                                prog += 100;
                            }
                            else
                            {
                                allFinished = false;
                            }
                        }
                        prog /= Math.Max(waitingForIds.Count, 1);
                        Progress = prog;
                        // The last reply moves all items into activeRequests and empties the map
                        // inside the same lock, so only one reply thread can see allFinished for a
                        // batch.
                        if (allFinished)
                        {
                            activeRequests = new System.Collections.Generic.List<RequestItem>(waitingForIds.Values);
                            waitingForIds.Clear();
                        }
                    }
                }
                if (allFinished)
                {                    
                    // Sorting by descending Level puts the additional requests of calculated
                    // measures, whose Level RefreshData raised, ahead of the main request when
                    // measures are calculated.
                    activeRequests.Sort(compareRequestItem);
                    CalculateResultTable();
                }
            }
            catch (Exception e)
            {
                InputDataRequest = null;
                InputGeoDataRequest = null;
                ResultTable = null;
                this.TableContent.ClearTable();
                Status = DataManagerStatus.ServerFailed;
            }
        }

        /// <summary>
        /// Returns b.Level - a.Level, which orders by descending Level. For example, items with
        /// Levels 1, 2 sort as 2, 1.
        /// </summary>
        private int compareRequestItem(RequestItem a, RequestItem b)
        {
            return b.Level - a.Level;
        }

        /// <summary>
        /// Each call starts its own thread. Only these background runs take calculateLock; the
        /// other callers of CalculateResultTable call it directly.
        /// </summary>
        public void CalculateTable()
        {
            if (!SuspendCalculate)
            {
                new System.Threading.Thread(SafeCalculateResultTable) { Name = "CalculateResultTable" }.Start();
            }
        }

        private readonly object calculateLock = new object();

        /// <summary>
        /// Passes DataChangedType.Calculate so listeners can tell a local recalculation from a Full
        /// reload. Exceptions are reported, not rethrown, since nothing on the new thread would
        /// catch them.
        /// </summary>
        void SafeCalculateResultTable()
        {
            try
            {
                lock (calculateLock)
                {
                    CalculateResultTable(DataChangedType.Calculate);
                }
            }
            catch (Exception ex)
            {
                Feedback.ErrorCatcher.FeedBackException(ex);
            }
        }
        /// <summary>
        /// Computes only when a full batch is in, the main request is Done and calculation is not
        /// suspended. Invalid and DifferentProcessedVersion never compute, and UpdateNeeded
        /// computes only while the main view shows the map.
        /// </summary>
        private void CalculateResultTable(DataChangedType type = DataChangedType.Full)
        {
            if (activeRequests == null ||
                InputDataRequest == null ||
                !InputDataRequest.Done ||
                this.SuspendCalculate ||
                validationState == ValidationState.Invalid ||
                validationState == ValidationState.DifferentProcessedVersion ||
                (validationState == ValidationState.UpdateNeeded && TabPanel.MainInstance.View != ViewType.Map))
            {
                return;
            }
            try
            {
                // Loading is set before the work starts, and Idle is set only after DataChanged
                // has been raised. Listeners to StatusChanged therefore see the whole calculation
                // as Loading.
                Status = DataManagerStatus.Loading;
                
                // Headers are unmerged here and merged again only after the measures are
                // calculated and the headers sorted. Sort values are refreshed before SortHeaders
                // uses them.
                InputDataRequest.Result.ColDim.UnmergeHeaders();
                InputDataRequest.Result.RowDim.UnmergeHeaders();

                // Runs in activeRequests order, so the additional requests of calculated measures,
                // sorted first, are calculated before the main request.
                foreach (RequestItem ri in activeRequests)
                {
                    foreach (MeasureField mf in ri.Values)
                    {
                        mf.Calculate(ri.Result);
                    }
                }

                InputDataRequest.Result.UpdateSortValuesOnCol();
                InputDataRequest.Result.UpdateSortValuesOnRow();

                InputDataRequest.Result.ColDim.SortHeaders();
                InputDataRequest.Result.RowDim.SortHeaders();


                InputDataRequest.Result.ColDim.MergeHeaders();
                InputDataRequest.Result.RowDim.MergeHeaders();

                // PostCalculate receives the output table stored under each data field's CloneID
                // in the main request's result.
                foreach (MeasureField mf in this.datas)
                {
                    mf.PostCalculate(InputDataRequest.Result.OutputTables[mf.CloneID]);
                }

                // The result table is built from the main request only. Filters on columns and
                // rows, collapsing and then totals are applied to it in that order.
                ResultTable = ResultDataTable.Create(InputDataRequest.Result, InputDataRequest.Values);
                ResultTable.ApplyFiltersOnCol();
                ResultTable.ApplyFiltersOnRow();
                ResultTable.CollapseFields();

                System.Collections.Generic.List<MemberItem> subtotalItems = new System.Collections.Generic.List<MemberItem>();
                this.ResultTable.AddTotals(TableContent.ShowTotalsRows,
                                           TableContent.ShowSubTotalsRows,
                                           TableContent.ShowTotalsCols,
                                           TableContent.ShowSubTotalsCols, subtotalItems);


                // TableContent is refreshed before DataChanged is raised, so handlers already read
                // the new table.
                this.TableContent.RefreshTable(ResultTable);
                if (DataChanged != null)
                {                    
                    DataChanged(this, new DataChangedArgs(type));
                }                
                Status = DataManagerStatus.Idle;
            }
            catch (Exception ex)
            {
                // Any failure drops both requests and the result and clears the grid, so nothing
                // stale is shown. Status becomes ServerFailed.
                InputDataRequest = null;
                InputGeoDataRequest = null;
                ResultTable = null;
                this.TableContent.ClearTable();
                Status = DataManagerStatus.ServerFailed;
                Feedback.ErrorCatcher.FeedBackException(ex);
            }
        }

        /// <summary>
        /// For each column axis member whose Id is listed in IncompatibleFields, collects the flat
        /// column indices that member covers and collapses them in ResultTable.
        /// </summary>
        private void CollapseIncompatible()
        {
            foreach (DataAxis<SplitItem, MemberItem> item in
                this.ResultTable.ColDim.AxisList)
            {
                foreach (MemberField mf in item.Item.Members)
                {
                    if (IncompatibleFields.Contains(mf.Id))
                    {
                        System.Collections.Generic.List<int> indices =
                            new System.Collections.Generic.List<int>();
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].Item.MemberField.Equals(mf))
                            {
                                for (int j = 0; j < item[i].SpanAlong; j++)
                                {
                                    // Indices are computed as i * SpanAlong + j. For example, item
                                    // 2 with SpanAlong 3 gives indices 6, 7 and 8.
                                    indices.Add(i * item[i].SpanAlong + j);
                                }
                            }
                        }
                        this.ResultTable.CollapseSpecificField(new MemberItem(mf), indices);
                    }
                }
            }
        }

        private delegate void generalInvokeHandler();

        /// <summary>
        /// When called off the UI thread, it re-posts itself through BeginInvoke on the ToolPanel
        /// and returns. The field edits below therefore always run on that panel's thread.
        /// </summary>
        private void clearRowsAndColumnsOnError()
        {
            if (Gui.ToolPanelElements.ToolPanel.Instance.InvokeRequired)
            {
                Gui.ToolPanelElements.ToolPanel.Instance.BeginInvoke(new generalInvokeHandler(clearRowsAndColumnsOnError), null);
            }
            else
            {
                bool sus = this.Suspended;
                this.Suspended = true;
                // Removal runs from the last index down so earlier indices stay valid. RemoveField
                // skips the measure interface field and adds a placeholder when a list becomes
                // empty.
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    RemoveField(FieldPosition.Rows, rows[i]);
                }
                
                for (int i = cols.Count - 1; i >= 0; i--)
                {
                    RemoveField(FieldPosition.Columns, cols[i]);
                }
                this.Suspended = sus;                
                // CancelRequests marks every list Invalid. Rows and columns are then set back to
                // Valid, so the refresh that follows sees only data or filter changes.
                CancelRequests();
                Rows.Validation = FieldListDataValidation.Valid;
                Cols.Validation = FieldListDataValidation.Valid;
                RefreshData();
            }
        }

        /// <summary>
        /// Dispatches by package type. Each handler's exceptions are reported and shown as a
        /// corrupt reply message.
        /// </summary>
        private void Connection_OnReceive(CubePackage package)
        {
            if (package is TableDataPackage)
            {
                try
                {
                    TableDataPackage dp = (TableDataPackage)package;
                    this.readDataPackage(dp);
                    // The version flag is set after readDataPackage has run, so it blocks later
                    // calculations, not one readDataPackage may already have made. It lasts until
                    // validation assigns another state.
                    if (!dp.IsSameVersion)
                    {
                        this.ValidationState = ValidationState.DifferentProcessedVersion;
                    }
                }
                catch (Exception ex)
                {
                    Feedback.ErrorCatcher.FeedBackException(ex);
                    System.Windows.Forms.MessageBox.Show("Corrupt server reply.  Contact technical support if the problem persists.", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }

            if (package is RequestErrorPackage)
            {
                try
                {
                    RequestErrorPackage ep = (RequestErrorPackage)package;
                    readErrorPackage(ep);
                }
                catch (Exception ex)
                {
                    Feedback.ErrorCatcher.FeedBackException(ex);
                    System.Windows.Forms.MessageBox.Show("Corrupt server reply.  Contact technical support if the problem persists.", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }

            if (package is VersionUpdatePackage)
            {
                VersionUpdatePackage vp = (VersionUpdatePackage)package;
                VersionValidation v = vp.StructureVersionValidation;
            }
        }

        /// <summary>
        /// fireDataChanged raises the event on a new thread per call. Two quick calls can therefore
        /// reach handlers in either order.
        /// </summary>
        public void fireDataChanged()
        {
            fireDataChanged(new DataChangedArgs(DataChangedType.Full));
        }

        /// <summary>
        /// Takes object so that it fits the parameterized thread start used by fireDataChanged.
        /// </summary>
        public void fireDataChangedThreaded(object args)
        {
            if (DataChanged != null)
            {
                DataChanged(this, (DataChangedArgs)args);
            }
        }

        public void fireDataChanged(DataChangedArgs args)
        {
            System.Threading.Thread thread = new System.Threading.Thread(fireDataChangedThreaded) { Name = "Fire data changed" };
            thread.Start(args);
        }

        /// <summary>
        /// Compares by reference. The inactive list, or any other list, maps to NotActive.
        /// </summary>
        private FieldPosition getFieldPosition(FieldList list)
        {
            if (list == rows)
                return FieldPosition.Rows;
            if (list == cols)
                return FieldPosition.Columns;
            if (list == datas)
                return FieldPosition.Datas;
            if (list == filters)
                return FieldPosition.Filters;
            return FieldPosition.NotActive;
        }

        /// <summary>
        /// Sorting and Calculation changes only recalculate in the background. FieldsChanged,
        /// unless SuspendEvents is set, updates YearPresent and raises FieldInserted or
        /// FieldRemoved. Every other change goes to the validation branch unless validation is
        /// suspended.
        /// </summary>
        void All_OnFieldListChanged(object source, FieldListChangedArgs args)
        {
            if (args.Type == FieldListChangedType.Sorting || args.Type == FieldListChangedType.Calculation)
            {
                CalculateTable();
            }
            else if (args.Type == FieldListChangedType.FieldsChanged && !this.SuspendEvents)
            {
                // Each EpvMeasureField gets YearPresent true when any column, row or filter field
                // has the Id YearFieldId. The search stops at the first match.
                foreach (CubeField cf in datas)
                {
                    if (cf is EpvMeasureField epvMf)
                    {
                        bool yearsPresent = false;
                        foreach (CubeField dataField in cols)
                        {
                            if (dataField.Id == YearFieldId)
                            {
                                yearsPresent = true;
                                break;
                            }
                        }

                        if (!yearsPresent)
                            foreach (CubeField dataField in rows)
                            {
                                if (dataField.Id == YearFieldId)
                                {
                                    yearsPresent = true;
                                    break;
                                }
                            }

                        if (!yearsPresent)
                            foreach (CubeField dataField in filters)
                            {
                                if (dataField.Id == YearFieldId)
                                {
                                    yearsPresent = true;
                                    break;
                                }
                            }

                        epvMf.YearPresent = yearsPresent;

                    }

                }


                // The row handling inside runs only when FieldInserted has a subscriber. Inserting
                // into Rows removes the first filter and the first column with the same Id, so a
                // dimension is not on rows and somewhere else at once.
                if (args.Detail == FieldListChangedDetail.Inserted && FieldInserted != null && source is FieldList)
                {
                    FieldPosition fp = getFieldPosition((FieldList)source);
                    FieldInserted.Invoke(this, fp, args.Index, args.Field);
                    if (fp == FieldPosition.Rows)
                    {
                        //Remove same dim from filters
                        for (int i = 0; i < Filters.Count; i++)
                        {
                            if (Filters[i].Id == args.Field.Id)
                            {
                                RemoveField(FieldPosition.Filters, Filters[i]);
                                break;
                            }
                        }
                        //Remove same dim from cols
                        for (int i = 0; i < Cols.Count; i++)
                        {
                            if (Cols[i].Id == args.Field.Id)
                            {
                                RemoveField(FieldPosition.Columns, Cols[i]);
                                break;
                            }
                        }
                    }
                }
                else if (args.Detail == FieldListChangedDetail.Removed && FieldRemoved != null && source is FieldList)
                {
                    FieldRemoved.Invoke(this, getFieldPosition((FieldList)source), args.Field);
                }
            }
            else if (!SuspendValidation)
            {
                // All four lists Valid means the shown data matches the layout.
                if (Rows.Validation == FieldListDataValidation.Valid
                    && Cols.Validation == FieldListDataValidation.Valid
                    && Datas.Validation == FieldListDataValidation.Valid
                    && Filters.Validation == FieldListDataValidation.Valid)
                {
                    this.ValidationState = ValidationState.Valid;
                }
                else
                {
                    // A layout with no data field, or with any filter, row or column whose
                    // FilterStatus is Invalid, cannot be requested. It becomes Invalid and the
                    // handler returns before SetMapDirty.
                    if (Datas.Count == 0)
                    {
                        this.ValidationState = ValidationState.Invalid;
                        return;
                    }
                    for (int i = 0; i < Filters.Count; i++)
                    {
                        if (((SplitItem)Filters[i]).FilterStatus == FilterStatus.Invalid)
                        {
                            this.ValidationState = ValidationState.Invalid;
                            return;
                        }
                    }
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        if (((SplitItem)Rows[i]).FilterStatus == FilterStatus.Invalid)
                        {
                            this.ValidationState = ValidationState.Invalid;
                            return;
                        }
                    }
                    for (int i = 0; i < Cols.Count; i++)
                    {
                        if (((SplitItem)Cols[i]).FilterStatus == FilterStatus.Invalid)
                        {
                            this.ValidationState = ValidationState.Invalid;
                            return;
                        }
                    }
                    // Otherwise the layout needs an update. Invalid lists refresh only when not
                    // Suspended.
                    this.ValidationState = ValidationState.UpdateNeeded;

                    if (Filters.Validation == FieldListDataValidation.Invalid
                        || Rows.Validation == FieldListDataValidation.Invalid
                        || Cols.Validation == FieldListDataValidation.Invalid
                        || Datas.Validation == FieldListDataValidation.Invalid)
                    {
                        if (!Suspended)
                        {
                            RefreshData();
                        }
                    }
                    else if (Filters.Validation == FieldListDataValidation.LocalChange
                        || Rows.Validation == FieldListDataValidation.LocalChange
                        || Cols.Validation == FieldListDataValidation.LocalChange
                        || Datas.Validation == FieldListDataValidation.LocalChange)
                    {
                        // LocalChange lists refresh even when Suspended, because RefreshData can
                        // settle lists that are all at most LocalChange locally, without a server
                        // request.
                        RefreshData();
                    }
                }
            }
            // Reached by every path except the Invalid early returns, so the next FetchGeoPackages
            // enabling refreshes.
            SetMapDirty();
        }

        /// <summary>
        /// The first MeasureField with a Logarithmic calculation decides the result, and
        /// isRawValues takes that field's DisplayAsLogarithms. With no such field it returns false
        /// and isRawValues is false.
        /// </summary>
        public bool HasLogarithmicDatas(out bool isRawValues)
        {
            foreach (CubeField cf in datas)
            {
                if (cf is MeasureField)
                {
                    MeasureField mf = cf as MeasureField;
                    if ((mf.Calculations.CalculationType == MeasureFieldCalculationType.Logarithmic))
                    {
                        isRawValues = mf.Calculations.DisplayAsLogarithms;
                        return true;
                    }
                }
            }
            isRawValues = false;
            return false;
        }

        /// <summary>
        /// Finds the result axis whose field Id matches, checking column axes and then row axes; a
        /// later match overrides an earlier one. A field on no axis, such as a filter, counts every
        /// member as active.
        /// </summary>
        public bool IsMemberActive(SplitItem splitField, MemberField member)
        {
            DataAxis<SplitItem, MemberItem> splitAxis = null;
            foreach (DataAxis<SplitItem, MemberItem> ax in ResultTable.ColDim.AxisList)
            {
                if (ax.Item.Id == splitField.Id)
                {
                    splitAxis = ax;
                }
            }
            foreach (DataAxis<SplitItem, MemberItem> ax in ResultTable.RowDim.AxisList)
            {
                if (ax.Item.Id == splitField.Id)
                {
                    splitAxis = ax;
                }
            }
            if (splitAxis == null)
                return true;
            foreach (DataAxisItem<MemberItem> member2 in splitAxis)
            {
                if (member2.Item.MemberField.Id == member.Id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same axis lookup as IsMemberActive but returns an empty list for a field on no
        /// axis. Otherwise it returns the member Ids in axis order.
        /// </summary>
        public System.Collections.Generic.IEnumerable<uint> GetActiveMembers(SplitItem splitField)
        {
            DataAxis<SplitItem, MemberItem> splitAxis = null;
            foreach (DataAxis<SplitItem, MemberItem> ax in ResultTable.ColDim.AxisList)
            {
                if (ax.Item.Id == splitField.Id)
                {
                    splitAxis = ax;
                }
            }
            foreach (DataAxis<SplitItem, MemberItem> ax in ResultTable.RowDim.AxisList)
            {
                if (ax.Item.Id == splitField.Id)
                {
                    splitAxis = ax;
                }
            }
            if (splitAxis == null)
                return new System.Collections.Generic.List<uint>();
            System.Collections.Generic.List<uint> toReturn = new System.Collections.Generic.List<uint>();
            foreach (DataAxisItem<MemberItem> member2 in splitAxis)
            {
                toReturn.Add(member2.Item.MemberField.Id);
            }

            return toReturn;
        }


        /// <summary>
        /// Suspended is held during the edits, so everything ends in a single RefreshData, and only
        /// if the saved value was false.
        /// </summary>
        public void ClearAllFilters(ClearFilterType clearFilterType)
        {
            bool suspended = this.Suspended;
            this.Suspended = true;
            // All and Items remove every filter, column and row field. RemoveField puts each one
            // into inactive and keeps the measure interface field. All also empties inactive, so
            // re-added fields come back with fresh settings instead of their earlier ones.
            if (clearFilterType == ClearFilterType.All
                || clearFilterType == ClearFilterType.Items)
            {
                while (filters.Count > 0)
                    RemoveField(FieldPosition.Filters, filters[0]);
                for (int i = cols.Count - 1; i >= 0; i--)
                    RemoveField(FieldPosition.Columns, cols[i]);
                for (int i = rows.Count - 1; i >= 0; i--)
                    RemoveField(FieldPosition.Rows, rows[i]);
                if (clearFilterType == ClearFilterType.All)
                    inactive.Clear();
            }
            else if (clearFilterType == ClearFilterType.Filters)
            {
                // Filters keeps the layout and only includes all members again in each split
                // field.
                foreach (CubeField cf in filters)
                {
                    if (cf is SplitItem)
                        ((SplitItem)cf).IncludeAll();
                }
                foreach (CubeField cf in cols)
                {
                    if (cf is SplitItem)
                        ((SplitItem)cf).IncludeAll();
                }
                foreach (CubeField cf in rows)
                {
                    if (cf is SplitItem)
                        ((SplitItem)cf).IncludeAll();
                }
            }
            this.Suspended = suspended;
            if (!this.Suspended)
                RefreshData();
        }

        /// <summary>
        /// Starts true so the first FetchGeoPackages enabling refreshes.
        /// </summary>
        private bool _isMapChanged=true;
        public void SetMapDirty()
        {
            _isMapChanged = true;
        }

        /// <summary>
        /// historyIndex moves back only when ValidationState is Valid. Any exception shows a
        /// message form instead of being passed on.
        /// </summary>
        public void Undo()
        {
            try
            {
                if (historyIndex > 0)
                {
                    if (this.ValidationState == ValidationState.Valid)
                        historyIndex--;
                    suspendHistory = true;
                    suspendHistory = false;
                }
            }
            catch
            {
                Gui.MessageForm mf = new Gui.MessageForm("Undo operation failed", "Undo operation failed");
                mf.Show();
            }
        }

        public void Redo()
        {
            try
            {
                if (history.Count > historyIndex + 1)
                {
                    if (this.ValidationState == ValidationState.Valid)
                        historyIndex++;
                    suspendHistory = true;
                    suspendHistory = false;
                }
            }
            catch
            {
                Gui.MessageForm mf = new Gui.MessageForm("Redo operation failed", "Redo operation failed");
                mf.Show();
            }
        }

        /// <summary>
        /// Moves the index forward, drops entries from the new index onward and points the index at
        /// the last remaining entry. For example, with 5 entries and index 2, the index becomes 3,
        /// entries 3 and 4 are removed, and the index ends at 2.
        /// </summary>
        public void AddHistoryPoint()
        {
            if (!suspendHistory)
            {
                historyIndex++;
                while (history.Count > historyIndex)
                {
                    history.RemoveAt(history.Count - 1);
                }

                historyIndex = history.Count - 1;
            }
        }
        /// <summary>
        /// Chooses between doing nothing, settling local changes without a request, and sending a
        /// new batch of requests.
        /// </summary>
        public void RefreshData()
        {
            // Alread refreshing!
            if (Rows.Validation == FieldListDataValidation.Valid
                    && Cols.Validation == FieldListDataValidation.Valid
                    && Datas.Validation == FieldListDataValidation.Valid
                    && Filters.Validation == FieldListDataValidation.Valid
                    && Status == DataManagerStatus.Loading)
            {
                this.ValidationState = ValidationState.Valid;
                return;
            }

            // An Invalid layout cannot be requested, so no history point is recorded and nothing
            // is sent.
            if (this.ValidationState == ValidationState.Invalid)
                return;

            // Drops the oldest entries until fewer than 20 remain, then records a history point.
            while (history.Count >= 20)
            {
                history.RemoveAt(0);
            }
            AddHistoryPoint();

            // Suspended only marks UpdateNeeded here. If the method goes on to send,
            // ValidationState is set to Valid further down.
            if (Suspended)
            {
                this.ValidationState = ValidationState.UpdateNeeded;
            }
            if (Rows.Validation != FieldListDataValidation.Valid
                || Cols.Validation != FieldListDataValidation.Valid
                || Datas.Validation != FieldListDataValidation.Valid
                || Filters.Validation != FieldListDataValidation.Valid)
                //if values are valid, we dop not need to rcalculate
            {
                // These checks rely on the order of FieldListDataValidation: values up to
                // LocalChange need no server data. For example, Rows at LocalChange with the
                // others Valid marks everything Valid and raises a Full DataChanged without a
                // request.
                if (Rows.Validation <= FieldListDataValidation.LocalChange
                    && Cols.Validation <= FieldListDataValidation.LocalChange
                    && Datas.Validation <= FieldListDataValidation.LocalChange
                    && Filters.Validation <= FieldListDataValidation.LocalChange)
                {
                    Rows.Validation = FieldListDataValidation.Valid;
                    Cols.Validation = FieldListDataValidation.Valid;
                    Datas.Validation = FieldListDataValidation.Valid;
                    Filters.Validation = FieldListDataValidation.Valid;
                    this.ValidationState = ValidationState.Valid;
                    fireDataChanged(new DataChangedArgs(DataChangedType.Full));

                    return;
                }
                else if (Rows.Validation != FieldListDataValidation.Invalid
                    && Rows.Validation != FieldListDataValidation.MembersIncluded
                    && Cols.Validation != FieldListDataValidation.Invalid
                    && Cols.Validation != FieldListDataValidation.MembersIncluded
                    && Datas.Validation == FieldListDataValidation.Valid
                    && Filters.Validation == FieldListDataValidation.Valid)
                {
                    // When only rows or columns changed locally, with no Invalid or
                    // MembersIncluded on them and datas and filters Valid, the change is settled
                    // locally too. Rows at MembersIncluded falls through to a new request.
                    if (Rows.Validation == FieldListDataValidation.LocalChange
                        || Cols.Validation == FieldListDataValidation.LocalChange)
                    {
                        Rows.Validation = FieldListDataValidation.Valid;
                        Cols.Validation = FieldListDataValidation.Valid;
                        this.ValidationState = ValidationState.Valid;
                        fireDataChanged(new DataChangedArgs(DataChangedType.Full));
                        return;
                    }
                }
            }
            // There is nothing to request without any row or column field or without any data
            // field.
            if (Rows.Count == 0 && Cols.Count == 0)
                return;

            if (Datas.Count == 0)
                return;

            // Experimental, allow the map to cancel reload
            try
            {
                // Cancels a pending map reload, then takes the write side of Locker and releases
                // it in finally. This step therefore waits for the current lock holder.
                TabPanel.MainInstance.MapView?.CancelReload();
                this.Locker.WaitToWrite();
            }
            catch (Exception ex)
            {
                Feedback.ErrorCatcher.FeedBackException(ex);                
            }
            finally
            {
                this.Locker.Done();
            }

            // An older batch still in flight is cancelled. CancelRequests marks every list
            // Invalid, which the marking below overrides.
            if (this._status==DataManagerStatus.Loading)
            {
                CancelRequests();
            }

            try
            {
                // The main request is registered first. Calculated measures then add their
                // additional requests, each one Level higher than it was created with, so it sorts
                // ahead at calculation time.
                this.waitingForIds.Clear();
                RequestItem ri = CreateRequest();
                TableRequestPackage trp = ri.RequestPackage;
                this.InputDataRequest = ri;
                lock (this.waitingForIds)
                {
                    this.waitingForIds.Add(trp.RequestId, ri);
                }
                
                foreach (CubeField cf in this.Datas)
                {
                    if (cf is CalculatedMeasureField)
                    {
                        foreach (RequestItem additionalRequest in
                            ((CalculatedMeasureField)cf).GetAdditionalRequestPackages(this))
                        {
                            additionalRequest.Level++;
                            lock (this.waitingForIds)
                            {
                                this.waitingForIds.Add(additionalRequest.RequestPackage.RequestId,
                                                       additionalRequest);
                            }
                        }
                    }
                }

                // The geo request asks only for Latitude and Longitude. Rows with a non-zero Id
                // are taken out of it; those that do not include all members become filters, so
                // the geo request keeps their member selection.
                if (License.UserLicense.Instance.Map
                    && Cols.Count > 0
                    && FetchGeoPackages)
                {
                    RequestItem riGeo = CreateRequest(new
                        MeasureField[] { MeasureField.Latitude, MeasureField.Longitude });

                    TableRequestPackage trpGeo = riGeo.RequestPackage;
                    // Walks backwards so RemoveAt leaves the remaining indices valid. The package
                    // rows and riGeo.Rows stay index-aligned because CreateRequest fills both in
                    // the same step.
                    for (int i = trpGeo.Rows.Count - 1; i >= 0; i--)
                    {
                        if (trpGeo.Rows[i].Id != 0)
                        {
                            if (!trpGeo.Rows[i].IncludeAll)
                            {
                                trpGeo.Filters.Add(trpGeo.Rows[i]);
                            }
                            trpGeo.Rows.RemoveAt(i);
                            riGeo.Rows.RemoveAt(i);
                        }
                    }
                    this.InputGeoDataRequest = riGeo;
                    lock (this.waitingForIds)
                    {
                        this.waitingForIds.Add(trpGeo.RequestId, riGeo);
                    }
                }

                Rows.Validation = FieldListDataValidation.Valid;
                Cols.Validation = FieldListDataValidation.Valid;
                Datas.Validation = FieldListDataValidation.Valid;
                Filters.Validation = FieldListDataValidation.Valid;
                // Marking a list Valid can refresh again from within; that call has sent its own
                // request (whose reply may be in already), so this one stops here.
                if (this.InputDataRequest != ri)
                    return;
                // Written to the field directly so no StatusChanged is raised before Status
                // becomes Loading.
                this.progress = float.NaN;
                this.Status = DataManagerStatus.Loading;
                // Turning validation back on may run one validation pass before ValidationState is
                // set to Valid.
                this.SuspendValidation = false;
                this.ValidationState = ValidationState.Valid;
                ClientConnection connection = ClientConnection.Connection;                
                // Requests are sent only while logged in. Otherwise they stay registered with
                // Status Loading. Each item is prepared before its package goes out.
                if (connection != null && connection.Status == ConnectionStatus.LoggedIn)
                {
                    _sentTime = DateTime.Now;
                    lock (this.waitingForIds)
                    {
                        foreach (RequestItem item in this.waitingForIds.Values)
                        {
                            item.PrepareForSending();
                            connection.Send(item.RequestPackage);
                        }
                    }
                }
            }
            catch (Exceptions.InvalidStructureException)
            {
                // A failure while building the requests marks the layout Invalid. RefreshData then
                // does nothing until a later validation pass changes the state.
                this.ValidationState = ValidationState.Invalid;
            }
            catch (Exception)
            {
                this.ValidationState = ValidationState.Invalid;
            }
        }
        /// <summary>
        /// The cast makes the call use the IEnumerable overload, for example the Latitude and
        /// Longitude pair of the geo request.
        /// </summary>
        public RequestItem CreateRequest(params MeasureField[] values)
        {
            return CreateRequest((System.Collections.Generic.IEnumerable<CubeField>)values);
        }

        /// <summary>
        /// Builds the request for all current data fields.
        /// </summary>
        public RequestItem CreateRequest()
        {
            return CreateRequest((System.Collections.Generic.IEnumerable<CubeField>)Datas);
        }

        /// <summary>
        /// Creates a request
        /// </summary>
        /// <param name="values">An edible set of MeasureFields. May or may not be clone fields.</param>
        public RequestItem CreateRequest(System.Collections.Generic.IEnumerable<CubeField> values)
        {
            // Every entry of values is cast to MeasureField, so all of them must be measures. A
            // calculated measure adds its dependant measures' Ids instead of its own; for example,
            // one with two dependants adds two PackedValueFields. An EpvMeasureField also sets
            // ExcludeYear.
            TableRequestPackage trp = getRequestPackageWithoutValues();
            RequestItem temp = new RequestItem(trp);
            System.Collections.Generic.List<MeasureField> added=new System.Collections.Generic.List<MeasureField>();
            foreach (MeasureField mf in values)
            {
                added.Add(mf);
                if (mf is CalculatedMeasureField)
                {                    
                    foreach (MeasureField dmf in (mf as CalculatedMeasureField).DependantMeasures)
                    {                        
                        PackedValueField vf = new PackedValueField(dmf.Id);                        
                        trp.Values.Add(vf);
                    }
                    if (mf is EpvMeasureField)
                    {
                        trp.ExcludeYear = true;
                    }
                }
                else
                {
                    PackedValueField vf = new PackedValueField(mf.Id);                    
                    trp.Values.Add(vf);
                }
                temp.Values.Add(mf);
            }
            // Only the RequestItem's filter list is filled here. The package already received the
            // packed filters from getRequestPackageWithoutValues.
            foreach (CubeField cf in Filters)
            {
                temp.Filters.Add(cf as SplitItem);
            }

            // Empty placeholders and non-SplitItem entries are skipped. The RequestItem lists and
            // the package lists therefore stay index-aligned for rows and columns.
            foreach (CubeField cf in Rows)
            {
                if (cf.Empty)
                    continue;
                if (cf is SplitItem)
                {
                    temp.Rows.Add((SplitItem)cf);
                    PackedSplitField psf = packSplitField((SplitItem)cf);
                    temp.RequestPackage.Rows.Add(psf);
                }
            }
            foreach (CubeField cf in Cols)
            {
                if (cf.Empty)
                    continue;
                if (cf is SplitItem)
                {
                    temp.Columns.Add((SplitItem)cf);
                    PackedSplitField psf = packSplitField((SplitItem)cf);
                    temp.RequestPackage.Columns.Add(psf);
                }
            }

            // IncompatibleFields is reset only when geo packages are off; with them on, the list
            // from before is kept.
            if (!FetchGeoPackages)
            {
                this.IncompatibleFields = new System.Collections.Generic.List<uint>();
            }

            return temp;
        }

        /// <summary>
        /// The package carries the active cube's LastUpdated as CubeBrowserProcessVersion, plus
        /// every filter packed by packSplitField.
        /// </summary>
        public TableRequestPackage getRequestPackageWithoutValues()
        {
            TableRequestPackage trp = new TableRequestPackage();
            trp.CubeBrowserProcessVersion = License.UserLicense.Instance.ActiveCube.LastUpdated;


            foreach (CubeField cf in this.Filters)
            {
                PackedSplitField psf = packSplitField(cf as SplitItem);
                trp.Filters.Add(psf);
            }

            return trp;
        }

        /// <summary>
        /// A measure interface field, or one with all members included, is sent as just its Id.
        /// Otherwise the shorter list is sent. For 10 members with 8 included, 8 &gt; 5, so the 2
        /// excluded Ids go into IncludedMembers with IncludeAll unchanged. With 4 included,
        /// IncludeAll is set to false and the 4 included Ids are listed.
        /// </summary>
        private static PackedSplitField packSplitField(SplitItem f)
        {
            PackedSplitField psf = new PackedSplitField(f.Id);
            if (f is MeasureInterfaceSplitField == false &&
                f.IncludedMembersCount < f.Members.Count)
            {
                if (f.IncludedMembersCount > f.Members.Count / 2)
                {
                    foreach (MemberField m in f.ExcludedMembers)
                    {
                        psf.IncludedMembers.Add(new PackedMemberField(m.Id));
                    }
                }
                else
                {
                    psf.IncludeAll = false;
                    foreach (MemberField m in f.IncludedMembers)
                    {
                        psf.IncludedMembers.Add(new PackedMemberField(m.Id));
                    }
                }
            }
            return psf;
        }


        /// <summary>
        /// A convinience method for getting the right fieldlist from a fieldposition.
        /// </summary>
        /// <param name="fieldPosition"></param>
        private FieldList fieldListFromPosition(FieldPosition fieldPosition)
        {
            // NotActive maps to the inactive list. Any other value returns null, which the calling
            // methods dereference at once.
            switch (fieldPosition)
            {
                case FieldPosition.Rows:
                    return this.Rows;
                case FieldPosition.Columns:
                    return this.Cols;
                case FieldPosition.Filters:
                    return this.Filters;
                case FieldPosition.Datas:
                    return this.Datas;
                case FieldPosition.NotActive:
                    return this.inactive;
                default:
                    return null;
            }
        }

        public CubeField AddField(FieldPosition fieldPosition, CubeField field)
        {
            return AddField(fieldPosition, field, false);
        }

        /// <summary>
        /// Fills the empty placeholder first. Otherwise, unless forceLast is set, it inserts in
        /// front of a trailing MeasureInterfaceSplitField; for example, cols [Country, MI] plus
        /// Year gives [Country, Year, MI]. Otherwise it appends.
        /// </summary>
        public CubeField AddField(FieldPosition fieldPosition, CubeField field, bool forceLast)
        {
            FieldList fields = fieldListFromPosition(fieldPosition);

            if (fields.Count == 1 && fields[0].Empty)
            {
                return InsertField(fieldPosition, 0, field);
            }
            if (!forceLast && fields.Count > 0 && fields[fields.Count - 1] is MeasureInterfaceSplitField)
            {
                return InsertField(fieldPosition, fields.Count - 1, field);
            }
            return InsertField(fieldPosition, fields.Count, field);
        }

        /// <summary>
        /// Returns the instance that actually ends up in the list. This can be an existing field
        /// that was moved, a field reused from inactive, or a clone of the argument.
        /// </summary>
        public CubeField InsertField(FieldPosition fieldPosition, int index, CubeField field)
        {
            FieldList fields = fieldListFromPosition(fieldPosition);


            // A value sort on a row, column or filter field is kept only if its measure is one of
            // the current data fields, compared by reference. Otherwise it goes back to Default.
            if (fieldPosition == FieldPosition.Columns || fieldPosition == FieldPosition.Rows || fieldPosition == FieldPosition.Filters)
            {
                if (field.Sorting.Type == SortingType.AscendingValue || field.Sorting.Type == SortingType.DescendingValue)
                {
                    bool foundField = false;
                    foreach (MeasureField mf in this.Datas)
                    {
                        if(Object.ReferenceEquals(mf,field.Sorting.ValueSortData as MeasureField))
                        {
                            foundField = true;
                        }
                    }
                    if (!foundField)
                    {
                        field.Sorting.Type = SortingType.Default;
                    }
                }
                // A field with a non-zero Id, or the measure interface, that is already in
                // columns, rows or filters is moved with MoveField instead of being added twice.
                // The existing instance is returned.
                if (field.Id != 0 || ((SplitItem)field).MeasureInterface)
                {
                    for (int i = 0; i < cols.Count; i++)
                    {
                        if (!cols[i].Empty && cols[i].Equals(field))
                        {
                            CubeField temp = cols[i];
                            this.MoveField(cols[i], FieldPosition.Columns, fieldPosition, index);
                            return temp;
                        }
                    }
                    for (int i = 0; i < rows.Count; i++)
                    {
                        if (!rows[i].Empty && rows[i].Equals(field))
                        {
                            CubeField temp = rows[i];
                            this.MoveField(rows[i], FieldPosition.Rows, fieldPosition, index);
                            return temp;

                        }
                    }
                    for (int i = 0; i < filters.Count; i++)
                    {
                        if (filters[i].Equals(field))
                        {
                            string caption = field.Caption;
                            CubeField temp = filters[i];
                            MoveField(filters[i], FieldPosition.Filters, fieldPosition, index);
                            return temp;
                        }
                    }
                }
            }

            // Inserting into a list that holds only the placeholder replaces it, and the index is
            // forced to 0.
            if (fieldPosition == FieldPosition.Columns || fieldPosition == FieldPosition.Rows)
                if (fields.Count == 1 && ((SplitItem)fields[0]).Empty)
                {
                    fields.RemoveAt(0);
                    index = 0;
                }


            // A field that is not FromClone either takes the place of a stored inactive field with
            // the same non-zero Id or is cloned. The caller's own instance is then never put into
            // a list.
            bool foundfield = false;
            if (!field.FromClone)
            {
                foreach (CubeField remField in inactive)
                {
                    if (remField.Id == field.Id && remField.Id != 0)
                    {
                        field = remField;
                        foundfield = true;
                        break;
                    }
                }

                if (foundfield)
                    inactive.Remove(field);
                else
                {
                    field = field.Clone();

                    if (field is SplitItem)
                    {
                        // A freshly cloned Year field excludes members whose names parse as
                        // integers outside DefaultYearRangeStart to DefaultYearRangeEnd. With 2000
                        // to 2010, "1999" is excluded, "2005" stays, and names that are not
                        // numbers stay.
                        if (field.Name == "Year")
                        {
                            SplitItem tempField = (SplitItem)field;

                            for (int i = 0; i < tempField.Members.Count; i++)
                            {
                                int value = 0;
                                int start = Properties.General.Default.DefaultYearRangeStart;
                                int end = Properties.General.Default.DefaultYearRangeEnd;
                                if (int.TryParse(tempField.Members[i].Name, out value))
                                {
                                    if (value < start || value > end)
                                    {
                                        tempField.ExcludeMember(i, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // We might sort ourselves into an incompatible state!
            if (fieldPosition == FieldPosition.Datas)
            {
                // Each new data field gets a proxy member in dataSplitField. The list is written
                // back through the Members setter instead of relying only on the in-place Add.
                System.Collections.Generic.List<MemberField> mis = dataSplitField.Members;
                MemberMeasureFieldProxy mmf = new MemberMeasureFieldProxy((MeasureField)field);
		mmf.SplitField = dataSplitField;
                mis.Add(mmf);
                dataSplitField.Members = mis;
            }

            // A new filter is inserted with refresh and validation suspended, and the list's
            // earlier Validation is put back. Adding a filter therefore does not by itself require
            // a request. Restoring SuspendValidation to false runs one validation pass.
            if (fieldPosition == FieldPosition.Filters && !foundfield)
            {
                bool sus = Suspended;
                bool sva = suspendValidation;
                FieldListDataValidation validation = fields.Validation;
                Suspended = true;
                SuspendValidation = true;
                fields.Insert(index, field);
                fields.Validation = validation;
                SuspendValidation = sva;
                Suspended = sus;
              
            }
            else
            {
                // The other cases attach recalculation handlers for unit conversion and variable
                // changes. Fields entering filters lose their value filter.
                if (fieldPosition == FieldPosition.Datas && field is MeasureField && ((MeasureField)field).HasUnits)
                {
                    ((MeasureField)field).ActiveConversionChanged += ActiveConversionChanged_MeasureField;
                }

                //not clone, smells like problem
                if (fieldPosition == FieldPosition.Datas && field is CustomCalculatedMeasureField)
                {
                    ((CustomCalculatedMeasureField)field).Changed += CustomField_Changed;
                }

                if (field is CalculatedMeasureField)
                {
                    ((CalculatedMeasureField)field).VariablesChanged += DataManager_VariablesChanged;
                    if (field is PrBblMeasureField && (((PrBblMeasureField)field).Measures[0] is EpvMeasureField))
                    {
                        ((EpvMeasureField)((PrBblMeasureField)field).Measures[0]).VariablesChanged += DataManager_VariablesChanged;
                    }
                }


                if (fieldPosition == FieldPosition.Filters)
                {
                    field.Sorting.ValueFilterType = ValueFilterType.None;
                }

                fields.Insert(index, field);
            }

            // Keeps the order of the proxy members in line with the new Datas order.
            if (fieldPosition == FieldPosition.Datas)
            {
                updateDataSort();
            }
            return field;
        }

        /// <summary>
        /// Sets each proxy's ManualSort.Value to the index of its measure in Datas, compared by
        /// reference. For example, with Datas [A, B], A's proxy gets 0 and B's gets 1. A proxy
        /// whose measure is not found keeps its earlier value.
        /// </summary>
        private void updateDataSort()
        {
            foreach (MemberField mf in dataSplitField.Members)
            {
                for (int i = 0; i < Datas.Count; i++)
                {
                    if (object.ReferenceEquals(((MemberMeasureFieldProxy)mf).MeasureField, Datas[i]))
                    {
                        mf.ManualSort.Value = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Recalculates from the replies already in, without a server request.
        /// </summary>
        void DataManager_VariablesChanged(object sender, EventArgs e)
        {
            CalculateResultTable();
        }

        void ActiveConversionChanged_MeasureField(object sender, EventArgs e)
        {
            CalculateResultTable();
        }

        /// <summary>
        /// A custom field that now has units gets the conversion handler, so later unit switches
        /// recalculate.
        /// </summary>
        void CustomField_Changed(CustomCalculatedMeasureField ccmf)
        {
            if (ccmf.HasUnits)
            {
                ccmf.ActiveConversionChanged += ActiveConversionChanged_MeasureField;
            }
        }

        public void RemoveField(FieldPosition fieldPosition, CubeField field)
        {
            RemoveField(fieldPosition, field, false);
        }
        /// <summary>
        /// The measure interface field is kept unless overrideMI is set, as MoveField does. Empty
        /// placeholders are ignored.
        /// </summary>
        public void RemoveField(FieldPosition fieldPosition, CubeField field, bool overrideMI)
        {
            if (field is SplitItem && ((SplitItem)field).MeasureInterface && !overrideMI)
            {
                return;
            }
            if (field.Empty)
            {
                return;
            }

            FieldList fields = fieldListFromPosition(fieldPosition);
            bool calculate = false;
            {
                // Removing a data field first clears value filters and value sorts that point at
                // it on rows and columns, and value sorts on filters, with calculation suspended.
                // It then removes its proxy from dataSplitField.
                if (fieldPosition == FieldPosition.Datas)
                {
                    bool artificialMI = false;
                    this.SuspendCalculate = true;
                    foreach (CubeField cf in rows)
                    {
                        if (cf.Sorting.ValueFilterData == field)
                            cf.Sorting.ValueFilterType = ValueFilterType.None;
                        if (cf.Sorting.ValueSortData == field)
                            cf.Sorting.Type = SortingType.Default;
                        if (cf is MeasureInterfaceSplitField)
                        {
                            artificialMI = true;
                        }
                    }
                    foreach (CubeField cf in cols)
                    {
                        if (cf.Sorting.ValueFilterData == field)
                            cf.Sorting.ValueFilterType = ValueFilterType.None;
                        if (cf.Sorting.ValueSortData == field)
                            cf.Sorting.Type = SortingType.Default;
                    }
                    foreach (CubeField cf in filters)
                        if (cf.Sorting.ValueSortData == field)
                            cf.Sorting.Type = SortingType.Default;
                    this.SuspendCalculate = false;
                    System.Collections.Generic.List<MemberField> mis = dataSplitField.Members;
                    for (int i = 0; i < mis.Count; i++)
                    {
                        if (object.ReferenceEquals(((MemberMeasureFieldProxy)mis[i]).MeasureField, field))
                        {
                            mis.RemoveAt(i);
                            break;
                        }
                    }
                    // With one proxy left, dataSplitField is moved to the end of the columns, out
                    // of rows if a measure interface was found there.
                    if (mis.Count == 1)
                    {
                        if (artificialMI)
                        {
                            this.MoveField(dataSplitField, FieldPosition.Rows, FieldPosition.Columns, cols.Count);
                        }
                        else
                        {
                            this.MoveField(dataSplitField, FieldPosition.Columns, FieldPosition.Columns, cols.Count);
                        }
                    }
                    dataSplitField.Members = mis;
                }
                // While more than one data field exists, removal marks Datas as at least
                // LocalChange. The next RefreshData then settles it locally instead of sending a
                // request. The last data field takes the else branch below.
                if (fieldPosition == FieldPosition.Datas && fields.Count > 1)
                {
                    bool sus = Suspended;
                    Suspended = true;
                    bool sva = suspendValidation;
                    // The field is written directly and restored through the setter. Restoring to
                    // false therefore runs one validation pass after the removal.
                    suspendValidation = true;
                    fields.Remove(field);
                    // A list that is already further than LocalChange keeps its value.
                    if (fields.Validation < FieldListDataValidation.LocalChange)
                        fields.Validation = FieldListDataValidation.LocalChange;
                    Suspended = sus;
                    SuspendValidation = sva;
                    calculate = true;
                }

                // When not suspended, views are told at once with a Full DataChanged. Otherwise
                // the layout is only marked UpdateNeeded.
                if (calculate)
                {
                    if (!suspended)
                    {
                        fireDataChanged(new DataChangedArgs(DataChangedType.Full));
                    }
                    else
                        this.ValidationState = ValidationState.UpdateNeeded;
                }
                else
                {
                    // The field will not be deleted, but added to the inactive fields. 
                    // When removing a field from filters, cols and rows - we don't want to save it.
                    fields.Remove(field);

                    // Remove duplicates from inactive field list
                    for (int i = 0; i < inactive.Count; i++)
                        if (inactive[i].Id == field.Id)
                        {
                            // Stepping i back after RemoveAt keeps the entry that shifted into
                            // slot i from being skipped.
                            inactive.RemoveAt(i);
                            i--;
                        }

                    // Data fields are dropped completely; only dimension fields are kept for
                    // reuse.
                    if (fieldPosition != FieldPosition.Datas)
                        inactive.Add(field);

                    // A field reused later comes back fully expanded.
                    if (field is SplitItem)
                        ((SplitItem)field).CollapseMode = WelleLia.CubeBrowser.Data.CollapseMode.ExpandAll;
                }
            }
            // Rows and columns never stay empty: an empty one gets a new placeholder.
            if (fieldPosition == FieldPosition.Columns || fieldPosition == FieldPosition.Rows)
                if (fields.Count == 0)
                    fields.Add(new SplitItem());

            if (fieldPosition == FieldPosition.Datas && field is MeasureField && ((MeasureField)field).HasUnits)
            {
                ((MeasureField)field).ActiveConversionChanged -= ActiveConversionChanged_MeasureField;
            }
            if (field is CalculatedMeasureField)
            {
                ((CalculatedMeasureField)field).VariablesChanged -= DataManager_VariablesChanged;
            }

            this.Locker.Done();
        }

        /// <param name="index">When the fieldlists are rebuilt</param>
        public void MoveField(CubeField field, FieldPosition from, FieldPosition to, int index)
        {
            // The measure interface cannot be placed in filters, and the call returns without any
            // event.
            if (to == FieldPosition.Filters && field is SplitItem && ((SplitItem)field).MeasureInterface)
            {
                return;
            }

            // Keeps the caller's index for FieldMoved, since index is adjusted below.
            int toIndex = index;

            // Refreshes and FieldMoved are held back for nested calls, so only the outermost move
            // refreshes once and raises the event.
            bool oldSus = Suspended;
            Suspended = true;
            
            bool oldFieldEvents = this.suspendFieldEvents;
            this.suspendFieldEvents = true;

            // A measure field is only reordered within Datas, whatever from and to say. Removing
            // it before the target shifts the index down by one: Datas [A, B, C] with A moved to 2
            // gives index 1 and [B, A, C].
            if (field is MeasureField)
            {
                bool oldSuspendEvents = this.SuspendEvents;
                bool oldSuspendValidation = this.suspendValidation;
                this.SuspendEvents = true;
                this.suspendValidation = true;
                this.Locker.WaitToWrite();
                // This should count no matter where the order of datafields are
                for (int i = 0; i < Datas.Count; i++)
                {
                    if (Datas[i] == field)
                    {
                        if (i < index)
                            index--;
                        Datas.RemoveAt(i);
                        break;
                    }
                }
                Datas.Insert(index, field);
                this.Locker.Done();
                updateDataSort();
                this.SuspendEvents = oldSuspendEvents;
                this.suspendValidation = oldSuspendValidation;
                // This path raises FieldMoved whatever suspendFieldEvents is, then a Full
                // DataChanged, and refreshes if not suspended.
                if (this.FieldMoved != null)
                {
                    this.FieldMoved(this, field, from, to, toIndex);
                }                
                fireDataChanged(new DataChangedArgs(DataChangedType.Full));
                Suspended = oldSus;
                if (!Suspended)
                    RefreshData();

                this.suspendFieldEvents = oldFieldEvents;
                return;
            }

            bool skip = false;
            // Within one list, a target equal to the field's own index or the next one is no move.
            // A later target drops by one: a field at 2 with index 5 goes to 4. A skipped move
            // still raises FieldMoved below.
            if (from == to)
            {
                FieldList fl = fieldListFromPosition(from);

                for (int i = 0; i < fl.Count; i++)
                {
                    if (fl[i] == field)
                    {
                        if (i == index || i + 1 == index)
                        {
                            skip = true;
                            break;
                        }
                        else if (i < index)
                        {
                            index--;
                            break;
                        }
                    }
                }
            }
            if (skip)
            {
                this.Suspended = oldSus;
            }
            else
            {
                // RemoveField puts a dimension field into inactive. InsertField then finds it
                // there by its non-zero Id and reinserts the same instance instead of a clone.
                RemoveField(from, field, true);

                //Added this so the sorting and filtering only happens for dimensions that are moved from rows/columns -> filter
                //or filter -> rows/columns
                if (to == FieldPosition.Filters || to == FieldPosition.NotActive)
                    ((SplitItem)field).Sorting.ValueFilterType = ValueFilterType.None;

                // A negative index appends using AddField's placement rules.
                if (index < 0)
                    AddField(to, field);
                else
                    InsertField(to, index, field);

                Suspended = oldSus;
                if (!this.Suspended)
                    RefreshData();
            }

            // Only the outermost MoveField call, where the saved flag was false, raises
            // FieldMoved.
            this.suspendFieldEvents = oldFieldEvents;
            if (!this.suspendFieldEvents)
            {
                if (this.FieldMoved != null)
                {
                    this.FieldMoved(this, field, from, to, toIndex);
                }
            }
        }
        /// <summary>
        /// Used for cloning different controls
        /// </summary>
        internal DataManager Clone()
        {
            // Copies the layout into a new manager built without start-up fields, with refresh and
            // validation held back. Datas are cloned first because the split field clones take
            // both data lists.
            DataManager result = new DataManager(false);
            bool susDM = result.Suspended;
            result.Suspended = true;
            result.suspendValidation = true;
            foreach (CubeField cf in this.Datas)
            {
                result.AddField(FieldPosition.Datas, cf.Clone());
            }
            // Columns and rows go back to their original indices; empty placeholders are skipped.
            for (int i = 0; i < this.Cols.Count; i++)
            {
                if (!((SplitItem)this.Cols[i]).Empty)
                {
                    result.InsertField(FieldPosition.Columns, i, ((SplitItem)this.Cols[i]).Clone(this.datas, result.datas));
                }
            }
            for (int i = 0; i < this.Rows.Count; i++)
            {
                if (!((SplitItem)this.Rows[i]).Empty)
                {
                    result.InsertField(FieldPosition.Rows, i, ((SplitItem)this.Rows[i]).Clone(this.datas, result.datas));
                }
            }
            foreach (CubeField cf in this.Filters)
            {
                result.AddField(FieldPosition.Filters, ((SplitItem)cf).Clone(this.datas, result.datas));

            }
            // Releasing validation through the setter runs one validation pass for the whole
            // copied layout.
            result.SuspendValidation = false;
            result.Suspended = susDM;
            return result;
        }
        /// <summary>
        /// cloner
        /// </summary>
        /// <param name="datas">datas</param>
        /// <param name="filters">filters</param>
        /// <param name="cols">cols</param>
        /// <param name="rows">rows</param>
        /// <param name="cloneFalse">false;falsie not bool</param>
        internal DataManager CloneSlave(bool datas, bool filters, bool cols, bool rows, bool cloneFalse)
        {
            // This manager's own layout changes first: a MeasureInterfaceSplitField found in rows
            // is removed from rows and added to columns.
            CubeField misf = null;
            foreach (CubeField cf in this.Rows)
            {
                if (cf is MeasureInterfaceSplitField)
                {
                    misf = cf;
                    break;
                }
            }
            if (misf != null)
            {
                this.RemoveField(FieldPosition.Rows, misf);
                this.AddField(FieldPosition.Columns, misf);
            }

            // A true flag passes this manager's FieldList itself, so both managers edit and listen
            // to the same list. A false flag gives the new manager a fresh list, which cloneFalse
            // fills with clones of this manager's fields.
            DataManager result = new DataManager(false, datas ? this.datas : null,
                filters ? this.filters : null, cols ? this.cols : null, rows ? this.rows : null);

            bool resSus = result.Suspended;

            result.Suspended = true;
            result.suspendValidation = true;

            if (!cols && cloneFalse)
            {
                foreach (CubeField cf in this.Cols)
                {
                    result.AddField(FieldPosition.Columns, cf.Clone());
                }
            }
            if (!rows && cloneFalse)
            {
                foreach (CubeField cf in this.Rows)
                {
                    result.AddField(FieldPosition.Rows, cf.Clone());
                }
            }
            if (!filters && cloneFalse)
            {
                foreach (CubeField cf in this.Filters)
                {
                    result.AddField(FieldPosition.Filters, cf.Clone());
                }
            }
            if (!datas && cloneFalse)
            {
                foreach (CubeField cf in this.Datas)
                {
                    result.AddField(FieldPosition.Datas, cf.Clone());
                }
            }

            result.Suspended = resSus;
            result.SuspendValidation = false;

            return result;
        }

        /// <summary>
        /// Call this when a manager is discarded. Afterwards, server replies, settings changes,
        /// option changes and field list changes no longer reach this instance.
        /// </summary>
        public void Close()
        {
            ClientConnection.Connection.PackageReceived -= Connection_OnReceive;
            Properties.General.Default.PropertyChanged -= Default_PropertyChanged;
            tableContent.RequestRecalculation -= tableContent_RequestRecalculation;
            Options.DataManagerOptionsChanged -= Options_DataManagerOptionsChanged;
            this.Rows.OnFieldListChanged -= All_OnFieldListChanged;
            this.Cols.OnFieldListChanged -= All_OnFieldListChanged;
            this.Datas.OnFieldListChanged -= All_OnFieldListChanged;
            this.Filters.OnFieldListChanged -= All_OnFieldListChanged;
        }
    }
}
