/*
 * Turns the finished data request held by the session's data manager into chart series, axis
 * labels, per-series settings and merged value ranges, then hands them to the configured chart to
 * process and draw. RefreshTable must run before either RefreshSeries overload, because makeSeries
 * throws while the compound data table is null. makeSeries builds labels with makeLabels, picks
 * the level and side that split the series, creates each series through preGenerateSeries and
 * generateSeries, and keys series settings on each series' cross array in a dictionary shared
 * through the configuration. Configuration changes, series line changes and field insertions or
 * removals come back through handlers that either clear that dictionary or raise Changed with a
 * relayout flag.
 */
using System;
using System.Collections.Generic;
using System.Text;

using WelleLia.CubeBrowser;
using WelleLia.CubeBrowser.Data;

using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// This class contains everything that is necessary to visualize a chart.
    /// Num of categories, series, cross labels..
    /// </summary>
    internal class ChartHolder
    { 
        #region eventhandling
        /// <summary>
        /// Fires an event when the chart has to get relayouted
        /// </summary>
        public event ChartHolderChangedHandler Changed;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by makeSeries, so it stays null until the first RefreshSeries;
        /// setLineMarkerType and the change handler treat null as meaning no series exist yet.
        /// </summary>
        public SplitFieldSeries SplitFieldSeries { get; private set; }

        /// <summary>
        /// Gets or sets the indices. [0] is inner and [IndicesCount-1] is outer.
        /// </summary>
        /// <value>
        /// The indices.
        /// </value>
        public List<ChartIndex> ChartIndices { get; set; }
        /// <summary>
        /// Gets or sets the chart configuration.
        /// </summary>
        /// <value>
        /// The chart configuration.
        /// </value>
        public ChartTypes.ChartConfiguration ChartConfiguration { get; set; }
        /// <summary>
        /// Gets or sets the cross labels. [0] is inner and [LabelCount-1] is outer.
        /// </summary>
        /// <value>
        /// The cross labels.
        /// </value>
        public List<ChartLabel> ChartLabels { get; set; }
        /// <summary>
        /// Gets or sets the axis labels. [0] is inner and [LabelCount-1] is outer.
        /// </summary>
        /// <value>
        /// The axis labels.
        /// </value>
        public List<List<AxisLabel>> AxisLabels { get; set; }
        /// <summary>
        /// Gets or sets the chart entities.
        /// </summary>
        /// <value>
        /// The chart entities.
        /// </value>
        public List<ChartEntity> ChartEntities { get; set; }
        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        public List<List<float>> Values { get; set; }
        /// <summary>
        /// Gets or sets the ranges.
        /// </summary>
        /// <value>
        /// The ranges.
        /// </value>
        public List<Series.Range> Ranges { get; set; }
        /// <summary>
        /// Gets or sets the parent's  data manager.
        /// </summary>
        /// <value>
        /// The parent's  data manager.
        /// </value>
        public DataManager DataManager
        {
            // Assigned only in the constructor from the session, so it stays null when the holder
            // is built without a session; series and label building read its Rows, Cols, Filters
            // and Datas.
            get;
        }
        /// <summary>
        /// Gets or sets the compound data table.
        /// </summary>
        /// <value>
        /// The compound data table.
        /// </value>
        public CompoundDataTable CompoundDataTable { get; private set; }
        /// <summary>
        /// Returns the session passed to the constructor; makeSeries and generateSeries read
        /// measure fields and their categories from it.
        /// </summary>
        public Session Session
        {
            get { return session; }
        }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Subscribes to the configuration and the data manager only when each argument is
        /// non-null, but always creates empty index, label, entity and range lists so later code
        /// can clear and fill them.
        /// </summary>
        public ChartHolder(ChartTypes.ChartConfiguration chartConfiguration, Session session)
        {
            if (chartConfiguration != null)
            {
                ChartConfiguration = chartConfiguration;
                // Routes every configuration change into
                // ChartConfiguration_ChartConfigurationChanged, which decides whether a relayout
                // is needed and raises Changed.
                ChartConfiguration.ChartConfigurationChanged += new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged);
            }
            if (session != null)
            {
                this.session = session;
                DataManager = session.DataManager;
                // Both handlers empty the shared series settings dictionary, so the next
                // makeSeries creates fresh settings for every cross array instead of reusing
                // stored ones.
                DataManager.FieldInserted += manager_FieldInserted;
                DataManager.FieldRemoved += manager_FieldRemoved;
            }
            ChartIndices = new List<ChartIndex>();
            ChartLabels = new List<ChartLabel>();
            AxisLabels = new List<List<AxisLabel>>();
            ChartEntities = new List<ChartEntity>();
            Ranges = new List<Series.Range>();
        }
        #endregion

        #region AddFields (from DataManager)

        /// <summary>
        /// Handles the FieldRemoved event of the DataManager object.
        /// </summary>
        private void manager_FieldRemoved(DataManager source, FieldPosition fieldPosition, CubeField field)
        {
            // Locks on the dictionary itself, the same object makeSeries locks while it reads and
            // replaces settings, so clearing cannot interleave with that loop.
            lock (ChartConfiguration.SeriesSettingsDictNew)
            {
                ChartConfiguration.SeriesSettingsDictNew.Clear();
            }
        }

        /// <summary>
        /// Handles the FieldInserted event of the DataManager object.
        /// </summary>
        private void manager_FieldInserted(DataManager source, FieldPosition fieldPosition, int index, CubeField field)
        {
            lock (ChartConfiguration.SeriesSettingsDictNew)
            {
                ChartConfiguration.SeriesSettingsDictNew.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Gives each series a marker and a line style from the configuration flags, cycling both
        /// through the enum values starting at numeric value 1; does nothing before makeSeries has
        /// created SplitFieldSeries.
        /// </summary>
        private void setLineMarkerType()
        {
            if (SplitFieldSeries == null)
                return;

            // The name counts mark where each cycle wraps: with four names, a counter takes 1, 2,
            // 3 and is reset to 1 once it reaches 4, so value 0 is never handed out by the cycle.
            int nrOfMarkers = Enum.GetNames(typeof(LineMarkerType)).Length;
            int nrOfLinetypes = Enum.GetNames(typeof(LineTypeType)).Length;

            // Each counter advances only for series that actually receive that style, so markers
            // and line types cycle independently of each other.
            int lineTypeCounter = 1;
            int markerCounter = 1;

            // Missing line type and marker objects are created first so the assignments below can
            // set their fields.
            foreach (Series series in SplitFieldSeries.AllSeries)
            {
                if (series.SeriesSettings.SeriesBrushLine.LineType == null)
                {
                    series.SeriesSettings.SeriesBrushLine.LineType = new LineType();
                }

                if (series.SeriesSettings.SeriesBrushLine.LineMarker == null)
                {
                    series.SeriesSettings.SeriesBrushLine.LineMarker = new LineMarker();
                }

                if (ChartConfiguration.UseLineMarker)
                {
                    series.SeriesSettings.SeriesBrushLine.LineMarker.Type = (LineMarkerType)markerCounter;
                    series.SeriesSettings.SeriesBrushLine.LineMarker.MarkerScale = ChartConfiguration.MarkerScale;
                    markerCounter++;
                }
                else
                {
                    series.SeriesSettings.SeriesBrushLine.LineMarker.Type = LineMarkerType.None;
                    // With markers off, the type is None and the scale is reset to 10 rather than
                    // taken from MarkerScale.
                    series.SeriesSettings.SeriesBrushLine.LineMarker.MarkerScale = 10;
                }

                //line type (in saved view)
                if (ChartConfiguration.UseLineTypes && !ChartConfiguration.UseMarkersOnly)
                {
                    // Line types cycle only when enabled and markers-only mode is off;
                    // markers-only forces None, and with line types disabled a solid line is used.
                    series.SeriesSettings.SeriesBrushLine.LineType.Type = (LineTypeType)lineTypeCounter;

                    lineTypeCounter++;
                }
                else if (ChartConfiguration.UseMarkersOnly)
                {
                    series.SeriesSettings.SeriesBrushLine.LineType.Type = LineTypeType.None;
                }
                else if (!ChartConfiguration.UseLineTypes)
                {
                    //solid
                    series.SeriesSettings.SeriesBrushLine.LineType.Type = LineTypeType.Solid;
                }

                // IsChanged records whether marker or line type styling is active for this series.
                if (ChartConfiguration.UseLineMarker || ChartConfiguration.UseLineTypes)
                    series.SeriesSettings.IsChanged = true;
                else
                    series.SeriesSettings.IsChanged = false;

                // The wrap checks run after every series but only change a counter right after it
                // reached the enum's name count.
                if (lineTypeCounter == nrOfLinetypes )
                    lineTypeCounter = 1;
                if (markerCounter == nrOfMarkers )
                    markerCounter = 1;
            }
        }

        /// <summary>
        /// Handles the ChartConfigurationChanged event of the ChartConfiguration object.
        /// </summary>
        private void ChartConfiguration_ChartConfigurationChanged(ChartConfigurationChangedType changeType)
        {
            // relayout starts true when no series exist yet, so any change before the first
            // refresh asks for a full relayout.
            bool relayout = false;
            if (SplitFieldSeries == null)
            {
                relayout = true;
            }

            // These change types alter spacing, legend placement, defaults or split levels, so the
            // chart must be laid out again; PatternStyle below does the same.
            if (changeType == ChartConfigurationChangedType.Gap ||
                changeType == ChartConfigurationChangedType.InlineGap ||
                changeType == ChartConfigurationChangedType.Init ||
                changeType == ChartConfigurationChangedType.DefaultLoaded ||
                changeType == ChartConfigurationChangedType.LegendAlignment ||
                changeType == ChartConfigurationChangedType.SplitMultipleLevels)
            {
                relayout = true;
            }

            if (changeType == ChartConfigurationChangedType.PatternStyle)
                relayout = true;

            // Marker changes are applied straight to the existing series; the Changed event below
            // then fires for every change type whenever it has subscribers, carrying the relayout
            // flag computed above.
            if (changeType == ChartConfigurationChangedType.LineMarkerType)
                setLineMarkerType();


            //Fire a variable to say that the data is the same, but the LAYOUT is changed!
            if (Changed != null)
                Changed(this, new ChartHolderChangedArgs(relayout));
        }

        #region processing and loading data
        /// <summary>
        /// The default comparer for series.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int compareSeriesSortValueDesc(Series x, Series y)
        {
            // Orders by SortValue descending: x = 5 and y = 3 returns -1, so 5 comes first; equal
            // values return 0 and get no guaranteed order under List.Sort.
            if (x == y) 
                return 0; // If they're the same object, they're equal
            if (x.SortValue == y.SortValue)
                return 0; // Same sort value, they're equal
            
            // If the left's is less than the right's, return 1
            if (x.SortValue < y.SortValue) 
                return 1;
            
            // Otherwise the left goes first
            return -1;
        }

        /// <summary>
        /// Splitfied items with nested members needs to be drilled down to a pure measure or a single member split item.
        /// </summary>
        /// <param name="sf"></param>
        /// <returns></returns>
        private CubeField drillSplitFieldForBitmap(SplitItem sf)
        {
            // Walks down while exactly one member is included, following each member's nested
            // split field; a member without a split field ends the walk, returning the measure
            // field behind a measure proxy or else the member itself, and any other member count
            // yields null.
            if (sf.IncludedMembers.Count == 1)
            {
                if (sf.IncludedMembers[0].SplitField == null)
                {
                    if (sf.IncludedMembers[0] is MemberMeasureFieldProxy)
                        return ((MemberMeasureFieldProxy)sf.IncludedMembers[0]).MeasureField;
                    else
                        return (sf.IncludedMembers[0]);
                }
                else
                {
                    return drillSplitFieldForBitmap(sf.IncludedMembers[0].SplitField);
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Builds one series with generateSeries, then gives it a full caption and a cross array;
        /// makeSeries uses that cross array as the key into the shared series settings dictionary.
        /// </summary>
        private Series preGenerateSeries(
            bool multiCategories, 
            int level, 
            int ci,
            MeasureField measureField,
            int filterFrom, int filterTo, MemberItem actionMember, bool useCol, int originalIndex)
        {
            Series series = generateSeries(AxisLabels, multiCategories, level, ci, measureField, filterFrom, filterTo, actionMember);
            // Line setting edits on a series feed the same handler as configuration changes, so
            // they can trigger setLineMarkerType and a Changed event.
            series.LineSettingsChanged += new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged);
            List<uint> crossMembers = new List<uint>();
            StringBuilder sb = new StringBuilder();

            // Collects one member per level from level 0 down to the action level, taken from the
            // column header at ci or from the row header at originalIndex.
            for (int iLevel = 0; iLevel <= level; iLevel++)
            {
                MemberItem colMem;
                if (useCol)
                {
                    colMem = CompoundDataTable.ColDim[iLevel, ci].Item;
                }
                else
                {
                    colMem = CompoundDataTable.RowDim[iLevel, originalIndex].Item;
                }

                // No actual col mem, probably the actual value series where we simulated a level/depth
                // (MeasureInterfaceSplitField should be one level deeper by default, but we want the values up one level so we can reach them with split field from the left!)
                if (colMem == null && measureField == null)
                {
                    // When neither a header member nor a measure exists, uses the measure of the
                    // first label at this level whose position is at or past filterFrom, wrapped
                    // as a proxy member.
                    foreach (AxisLabel al in AxisLabels[level]) // Finds the Y Axis of the value
                    {
                        if (al.Index >= filterFrom)
                        {
                            colMem = new MemberItem(new MemberMeasureFieldProxy(al.MeasureField));
                            break;
                        }
                    }
                }
                else if (colMem == null && measureField != null)
                {
                    // Members built here as measure proxies add an id to the cross array but
                    // nothing to the caption.
                    colMem = new MemberItem(new MemberMeasureFieldProxy(measureField));
                }

                else
                {
                    // Only real header members reach the caption, joined with " - ": members A
                    // then B give "A - B".
                    if (sb.Length > 0)
                        sb.Append(" - ");
                    sb.Append(colMem.Caption);
                }

                // Every level adds one member field id, so the cross array holds level + 1 ids
                // before the optional measure entry.
                crossMembers.Add(colMem.MemberField.Id);
            }
            series.CaptionFull = sb.ToString();

            if (measureField != null)
            {
                // The measure's calculation type is appended as a number, so the same members
                // under different calculations get different cross arrays and therefore separate
                // settings.
                crossMembers.Add((uint)measureField.Calculations.CalculationType);
            }

            UintArray crossarray = new UintArray(crossMembers.ToArray());
            series.Crossarray = crossarray;

            return series;
        }

        private void makeSeries()
        {
            // Needs RefreshTable to have built the table from a finished data request.
            if (CompoundDataTable == null)
                throw new Exception("dataTable is null");

            try
            {
                List<Series> series = new List<Series>();

                // Rebuilt on each run with one inner list per row level; makeLabels fills them so
                // the last list holds the leaf labels every series is measured against.
                AxisLabels = new List<List<AxisLabel>>();

                //get list of value fields
                List<MeasureField> valueFields = new List<MeasureField> ();
                
                // Values, Size and GantSize category measures together form the measure list
                // passed to makeLabels.
                valueFields.AddRange(session.GetMeasureFieldsByCategory(MeasureFieldCategories.Values));
                valueFields.AddRange(session.GetMeasureFieldsByCategory(MeasureFieldCategories.Size));
                valueFields.AddRange(session.GetMeasureFieldsByCategory(MeasureFieldCategories.GantSize));

                MeasureField[] valueMfs = valueFields.ToArray();

                for (int iLevel = 0; iLevel < CompoundDataTable.RowDim.LevelCount; iLevel++)
                {
                    AxisLabels.Add(new List<AxisLabel>());
                }
                // Labels the whole row dimension, from index 0 to IndexCount, starting at level 0
                // and position 0.
                makeLabels(AxisLabels, CompoundDataTable.RowDim, valueMfs, null, 0, 0, CompoundDataTable.RowDim.IndexCount, 0);

                bool multiCategories = false;
                List<MeasureField> multiCategoriesMfs = new List<MeasureField>();

                // Only when the active category is exactly Values does each series carry a single
                // field; any other combination switches to multi-category series, where every data
                // field contributes a value per label.
                if (session.ActiveMeasureFieldCategories == MeasureFieldCategories.Values)
                {
                    foreach (MeasureField mf in DataManager.Datas)
                    {
                        multiCategoriesMfs.Add(mf);
                    }
                }
                else
                {
                    if ((session.ActiveMeasureFieldCategories & MeasureFieldCategories.Size) == MeasureFieldCategories.Size)
                    {
                       // An XyBox chart without any Size measure falls back to the first data
                       // field, so Datas must not be empty on this path or the one below.
                       if (ChartConfiguration.ChartType == ChartType.XyBox && session.GetMeasureFieldsByCategory(MeasureFieldCategories.Size).Length == 0) // If no size added, default size is on values
                       {
                            multiCategories = true;
                            multiCategoriesMfs.Add(DataManager.Datas[0] as MeasureField);
                        }
                        else
                        {
                            multiCategories = true;
                             multiCategoriesMfs.AddRange(session.GetMeasureFieldsByCategory(MeasureFieldCategories.Size));
                        }                       
                    }
                    else
                    {
                        multiCategories = true;
                        multiCategoriesMfs.Add(DataManager.Datas[0] as MeasureField);
                    }
                }
                
                bool useCol = false;
                
                int actionLevel = -1;

                // Scans column splits from the last one backwards for one that is non-empty,
                // includes more than one member and is not collapsed; a measure split is skipped
                // when it would only repeat a single multi-category measure. A hit means series
                // are split along columns at that level.
                for (int j = DataManager.Cols.Count - 1; j >= 0; j--)
                {
                    SplitItem sf = DataManager.Cols[j] as SplitItem;
                    if (!sf.Empty && sf.IncludedMembersCount > 1 && sf.CollapseMode == CollapseMode.None)
                    {
                        if (!(sf is MeasureInterfaceSplitField && multiCategories && multiCategoriesMfs.Count == 1))
                        {
                            useCol = true;
                            actionLevel = j;
                            break;
                        }
                    }
                }

                bool breakOutPut = false;
                // breakOutPut is set when a text axis breaks multilevel labels, or both axes are
                // linear, or both are pie; it lets the row scan below choose a row split level.
                if (((ChartConfiguration.XAxis.Type == AxisType.TextList && ChartConfiguration.XAxis.BreakMultilevel) ||
                    (ChartConfiguration.YAxis.Type == AxisType.TextList && ChartConfiguration.YAxis.BreakMultilevel)) ||
                    (ChartConfiguration.XAxis.Type == AxisType.LinearAxis && ChartConfiguration.YAxis.Type == AxisType.LinearAxis) | 
                    (ChartConfiguration.XAxis.Type == AxisType.Pie && ChartConfiguration.YAxis.Type == AxisType.Pie))
                {
                    breakOutPut = true;
                }
                // Without the alternate logic, series fall back to column level 0 whenever no
                // column split qualified.
                if (!ChartConfiguration.UseAlternateBitmapLogic)
                {
                    if (actionLevel < 0)
                    {
                        actionLevel = 0;
                        useCol = true;
                    }                   
                }
                else if (ChartConfiguration.ChartType == ChartType.XyBox && !useCol && ChartConfiguration.UseBottomPointBitmapLogic)
                {
                    // For XyBox with bottom-point logic, the last non-empty row split that is not
                    // a lone repeated measure split becomes the action level while useCol stays
                    // false.
                    for (int j = DataManager.Rows.Count - 1; j >= 0; j--)
                    {
                        SplitItem sf = DataManager.Rows[j] as SplitItem;
                        if (!sf.Empty)
                        {
                            if (!(sf is MeasureInterfaceSplitField && multiCategories && multiCategoriesMfs.Count == 1))
                            {
                                actionLevel = j;
                                break;
                            }
                        }
                    }
                }

               else
                {
                    // This row scan runs from the first row split and stops before the last one,
                    // taking the first non-empty split that is not a lone repeated measure split.
                    if (!useCol & breakOutPut)
                    {
                        for (int j = 0; j < DataManager.Rows.Count - 1; j++)
                        {
                            SplitItem sf = DataManager.Rows[j] as SplitItem;
                            if (!sf.Empty)
                            {
                                if (!(sf is MeasureInterfaceSplitField && multiCategories && multiCategoriesMfs.Count == 1))
                                {
                                    actionLevel = j;
                                    break;
                                }
                            }
                        }
                    }


                    // If no level was found, or there is a single row split while series neither
                    // use columns nor carry multiple categories, falls back to the last non-empty
                    // non-measure column split, and failing that to the table's own values level
                    // and orientation.
                    if (actionLevel == -1 || (DataManager.Rows.Count == 1 && !useCol  && !multiCategories ))
                    {
                        for (int j = DataManager.Cols.Count - 1; j >= 0; j--)
                        {
                            SplitItem sf = DataManager.Cols[j] as SplitItem;
                            if (!sf.Empty && !(sf is MeasureInterfaceSplitField))
                            {
                                useCol = true;
                                actionLevel = j;
                                break;
                            }
                        }

                        if (actionLevel == -1 || (DataManager.Rows.Count == 1 && !useCol && !multiCategories))
                        {
                            actionLevel = CompoundDataTable.ValuesLevel;
                            useCol = CompoundDataTable.ValuesOnColumns;
                        }
                    }
                }
                #region Prepares series
                // One pass per column index; with values on columns each measure of
                // multiCategoriesMfs gets its own series, otherwise the measure comes from the
                // labels.
                for (int ci = 0; ci < CompoundDataTable.ColDim.IndexCount; ci++)
                {
                    if (CompoundDataTable.ValuesOnColumns)
                    {
                        foreach (MeasureField mf in multiCategoriesMfs)
                        {
                            if (useCol)
                            {
                                // Column-split series cover every row, so the filter range is the
                                // full row index count and the member comes from the column
                                // header.
                                series.Add(preGenerateSeries(multiCategories, actionLevel, ci, mf, 0, CompoundDataTable.RowDim.IndexCount, null, useCol, 0));
                            }
                            else
                            {
                                // Row-split series get one series per header block at the action
                                // level: blocks spanning 2 and 3 rows give filters [0, 2) and [2,
                                // 5), and i jumps from 0 to 2 to 5.
                                for (int i = 0; i < CompoundDataTable.RowDim.IndexCount; i++)
                                {
                                    DataAxisItem<MemberItem> axisItem = CompoundDataTable.RowDim[actionLevel, i];
                                    series.Add(preGenerateSeries(multiCategories, actionLevel, ci, mf, i, i + axisItem.SpanAlong, axisItem.Item, useCol, i));
                                    i += axisItem.SpanAlong - 1; // We are already at next index after the loop, so add -1 to avoid one is skipped
                                }
                            }
                        }
                    }
                    else
                    {
                        if (useCol)
                        {
                            // With values on rows and a column split, one series spans all leaf
                            // labels; passing no measure makes each label supply its own.
                            List<AxisLabel> rowLabels = AxisLabels[AxisLabels.Count - 1];
                            series.Add(preGenerateSeries(multiCategories, actionLevel, ci, null, 0, rowLabels.Count, null, useCol, 0));
                        }
                        else
                        {
                            // Otherwise one series per action-level label, filtered to that
                            // label's position range and reading rows through its original index.
                            foreach (AxisLabel row in AxisLabels[actionLevel])
                            {
                                series.Add(preGenerateSeries(multiCategories, actionLevel, ci, null, row.Index, row.Index + row.Span, row.Member, useCol, row.OriginalIndex));
                            }
                        }
                    }
                }
                #endregion
                // SplitFieldSeries receives the last split on the chosen side, the split at the
                // action level and all series in creation order.
                if (useCol)
                {
                    SplitItem splitItem = (SplitItem)DataManager.Cols[actionLevel];
                    SplitFieldSeries = new SplitFieldSeries((SplitItem)DataManager.Cols[DataManager.Cols.Count - 1], splitItem, series, this.DataManager, ChartConfiguration.ValueLabelformatPercent);
                }
                else
                {
                    SplitItem splitItem = (SplitItem)DataManager.Rows[actionLevel];
                    SplitFieldSeries = new SplitFieldSeries((SplitItem)DataManager.Rows[DataManager.Rows.Count - 1], splitItem, series, DataManager, ChartConfiguration.ValueLabelformatPercent);

                }

                // Sorting a copy keeps series in creation order while SortIndex records the rank
                // by descending SortValue: values 3, 10, 7 give SortIndex 2, 0, 1.
                List<Series> sortedSeries = new List<Series>(series);
                sortedSeries.Sort(this.compareSeriesSortValueDesc);

                for (int s = 0; s < sortedSeries.Count; s++)
                {
                    sortedSeries[s].SortIndex = s;
                }

                #region Repopulation of Axis field lists.

                Axis axis1 = null;
                Axis axis2 = null;

                // axis1 receives value measures: the X axis when it is linear or pie, otherwise Y.
                // axis2 receives row splits: the Y axis when it is a text list, otherwise X. Both
                // can resolve to the same axis.
                if (ChartConfiguration.XAxis.Type == AxisType.LinearAxis || ChartConfiguration.XAxis.Type == AxisType.Pie)
                    axis1 = ChartConfiguration.XAxis;
                else
                    axis1 = ChartConfiguration.YAxis;

                if (ChartConfiguration.YAxis.Type == AxisType.TextList)
                    axis2 = ChartConfiguration.YAxis;
                else
                    axis2 = ChartConfiguration.XAxis;

                // All name and field lists are cleared first so repeated refreshes rebuild them
                // instead of appending duplicates.
                ChartConfiguration.XAxis.ConversionNames.Clear();
                ChartConfiguration.XAxis.FieldNames.Clear();
                ChartConfiguration.YAxis.ConversionNames.Clear();
                ChartConfiguration.YAxis.FieldNames.Clear();
                ChartConfiguration.ColumnFieldNames.Clear();
                ChartConfiguration.RowFieldNames.Clear();
                ChartConfiguration.FilterFieldNames.Clear();
                ChartConfiguration.ValueFieldNames.Clear();
                ChartConfiguration.UnitNames.Clear();
                ChartConfiguration.XAxis.FieldList.Clear();
                ChartConfiguration.YAxis.FieldList.Clear();

                // TitleExtras may be null on an axis, so it is created here before the collapse
                // mode is appended below.
                if (ChartConfiguration.XAxis.TitleExtras == null)
                    ChartConfiguration.XAxis.TitleExtras = new List<string>();
                else
                    ChartConfiguration.XAxis.TitleExtras.Clear();

                if (ChartConfiguration.YAxis.TitleExtras == null)
                    ChartConfiguration.YAxis.TitleExtras = new List<string>();
                else
                    ChartConfiguration.YAxis.TitleExtras.Clear();




                //Values are added to the left axis.
                //Rows are added to the right axis.

                foreach (SplitItem splitField in DataManager.Rows)
                {
                    // Measure splits and empty splits stay off the row axis; a split with one
                    // included member is named by that member's caption, otherwise by the split's
                    // name.
                    if (!(splitField is MeasureInterfaceSplitField) && !splitField.Empty)
                    {
                        axis2.FieldList.Add(splitField);
                        if (splitField.IncludedMembersCount == 1)
                        {
                            ChartConfiguration.RowFieldNames.Add(splitField.IncludedMembers[0].Caption);
                        }
                        else
                        {
                            ChartConfiguration.RowFieldNames.Add(splitField.Name);
                        }
                    }
                }
                
                // Column splits only add names; they are not put into any axis field list.
                foreach (SplitItem splitField in DataManager.Cols)
                {
                    if (!(splitField is MeasureInterfaceSplitField) && !splitField.Empty)
                    {
                        if (splitField.IncludedMembersCount == 1)
                        {
                            ChartConfiguration.ColumnFieldNames.Add(splitField.IncludedMembers[0].Caption);
                        }
                        else
                        {
                            ChartConfiguration.ColumnFieldNames.Add(splitField.Name);
                        }
                    }
                }

                // Filters are named without an Empty check, so every filter split contributes a
                // name.
                foreach (SplitItem splitField in DataManager.Filters)
                {
                    if (splitField.IncludedMembersCount == 1)
                    {
                        ChartConfiguration.FilterFieldNames.Add(splitField.IncludedMembers[0].Caption);
                    }
                    else
                    {
                        ChartConfiguration.FilterFieldNames.Add(splitField.Name);
                    }
                }

                // Each data field goes to an axis list by its category: Values and unlisted
                // categories to axis1, XAxis and Size to the X axis, YAxis to the Y axis.
                foreach (MeasureField mf in DataManager.Datas)
                {
                    MeasureFieldCategories category;
                    category = Session.GetCategoryFromMeasureField(mf);
                    switch (category)
                    {
                        case MeasureFieldCategories.Values:
                            axis1.FieldList.Add(mf);
                            break;
                        case MeasureFieldCategories.XAxis:
                            ChartConfiguration.XAxis.FieldList.Add(mf);
                            break;
                        case MeasureFieldCategories.YAxis:
                            ChartConfiguration.YAxis.FieldList.Add(mf);
                            break;
                        case MeasureFieldCategories.Size:
                            ChartConfiguration.XAxis.FieldList.Add(mf);
                            break;
                        default:
                            axis1.FieldList.Add(mf);
                            break;
                        // continue moves on to the next data field, so NotUsed measures get
                        // neither a value name nor a unit name.
                        case MeasureFieldCategories.NotUsed:
                            continue;
                    }
                    ChartConfiguration.ValueFieldNames.Add(mf.Name);
                    if (mf.HasUnits)
                        ChartConfiguration.UnitNames.Add(mf.UnitsName);
                }


                // A collapse mode on the columns is shown as extra title text on the value axis.
                CollapseMode collapseMode = DataManager.Cols.HasCollapse();
                if (collapseMode != CollapseMode.None)
                {
                    axis1.TitleExtras.Add(collapseMode.ToString());
                }

                #endregion

                #region Process Series SplitField stuff

                // Series are visited in creation order, so s is the creation index used to pick
                // each pattern out of series.Count.
                for (int s = 0; s < series.Count; s++)
                {
                    // A failure skips only the current series, which then does not get the
                    // settings assignment below.
                    try // Errors for a single series are silently ignored
                    {
                        Series currentSeries = series[s];
                        SeriesSettings ss = null;
                        // The dictionary is shared through the configuration and cleared by the
                        // field handlers under the same lock.
                        lock (ChartConfiguration.SeriesSettingsDictNew)
                        {
                            // A cross array seen for the first time gets new settings whose
                            // pattern is derived from its creation index.
                            if (!ChartConfiguration.SeriesSettingsDictNew.TryGetValue(currentSeries.Crossarray, out ss))
                            {
                                ss = new SeriesSettings(currentSeries.ActionField, ChartConfiguration);
                                ss.SetPattern(s, series.Count, ChartConfiguration);
                                ss.SetLineSettings(ChartConfiguration);

                                ChartConfiguration.SeriesSettingsDictNew.Add(currentSeries.Crossarray, ss);
                            }
                            else if (ss.Member == null)
                            {
                                // Stored settings without a member are replaced by settings for
                                // the current action member that keep the old marker and line
                                // type; the dirty flags checked next are those of the new object.
                                ChartConfiguration.SeriesSettingsDictNew.Remove(currentSeries.Crossarray);
                                ss = new SeriesSettings(currentSeries.ActionField, ChartConfiguration, ss.SeriesBrushLine.LineMarker, ss.SeriesBrushLine.LineType);
                                if (ss.IsPatternDirty)
                                {
                                    ss.SetPattern(s, series.Count, ChartConfiguration);
                                    ss.IsPatternDirty = false;
                                }
                                if (ss.IsLineSettingsDirty)
                                {
                                    ss.SetLineSettings(ChartConfiguration);
                                    ss.IsLineSettingsDirty = false;
                                }

                                ChartConfiguration.SeriesSettingsDictNew.Add(currentSeries.Crossarray, ss);
                            }
                            else if (ss.IsPatternDirty && ss.IsLineSettingsDirty)
                            {
                                // In the remaining cases the stored object is kept, only its dirty
                                // parts are recomputed, and it is put back under the same key.
                                ChartConfiguration.SeriesSettingsDictNew.Remove(currentSeries.Crossarray);
                                ss.SetPattern(s, series.Count, ChartConfiguration);
                                ss.IsPatternDirty = false;
                                ss.SetLineSettings(ChartConfiguration);
                                ss.IsLineSettingsDirty = false;

                                ChartConfiguration.SeriesSettingsDictNew.Add(currentSeries.Crossarray, ss);
                            }
                            else if (ss.IsPatternDirty)
                            {
                                ChartConfiguration.SeriesSettingsDictNew.Remove(currentSeries.Crossarray);
                                ss.SetPattern(s, series.Count, ChartConfiguration);
                                ss.IsPatternDirty = false;

                                ChartConfiguration.SeriesSettingsDictNew.Add(currentSeries.Crossarray, ss);
                            }
                            else if (ss.IsLineSettingsDirty)
                            {
                                ChartConfiguration.SeriesSettingsDictNew.Remove(currentSeries.Crossarray);
                                ss.SetLineSettings(ChartConfiguration);
                                ss.IsLineSettingsDirty = false;

                                ChartConfiguration.SeriesSettingsDictNew.Add(currentSeries.Crossarray, ss);
                            }
                        }
                        // SeriesIndex and SeriesCount place the series inside its split: the
                        // member's index and the member count of its split field.
                        MemberItem member = currentSeries.ActionField;
                        if (member.MemberField.SplitField == null)
                        {
                            ss.SeriesIndex = 0;
                            ss.SeriesCount = 0; // SeriesCount is used to calculate how large inner Bar width should the be, so set to zero to not draw inner bars
                        }
                        else
                        {
                            ss.SeriesIndex = member.MemberField.Index;
                            ss.SeriesCount = member.MemberField.SplitField.Members.Count;
                        }
                        currentSeries.SeriesSettings = ss;
                    }
                    catch (Exception)
                    {
                    }
                }

                #endregion

                #region Range making
                // Ranges merges the value ranges of all series into spans of consecutive leaf
                // positions, measured against the last label level.
                Ranges = new List<Series.Range>();
                bool startRange = false;
                int from = 0;
                int to = 0;
                int maxj = AxisLabels[AxisLabels.Count - 1].Count;
                for (int j = 0; j < maxj; j++)
                {
                    bool hadSeries = false;
                    // hasSomeMore stays true only when every range covering j ends at j; one range
                    // reaching past j keeps the current span open.
                    bool hasSomeMore = true;
                    foreach (Series series1 in series)
                    {
                        foreach (Series.Range range in series1.Ranges)
                        {
                            if (range.From <= j && range.To >= j)
                            {
                                if (!startRange)
                                {
                                    startRange = true;
                                    from = range.From;
                                }
                                to = j;
                                hadSeries = true;
                                if (range.To > j)
                                {
                                    hasSomeMore = false;
                                }
                            }
                        }
                    }
                    // A span closes at j when nothing covers j or all covering ranges end there.
                    // Series ranges [0,2] and [2,4] give one span (0,4) because the second range
                    // continues past 2; ranges [0,2] and [4,5] give (0,2) and (4,5).
                    if (startRange && (!hadSeries || hasSomeMore))
                    {
                        startRange = false;
                        Ranges.Add(new Series.Range(from, to));
                    }
                }
                // A span still open after the last position is closed here.
                if (startRange)
                {
                    Ranges.Add(new Series.Range(from, to));
                }
                #endregion
    }
            catch (Exception ex)
            {
                // Any failure while building series, labels or settings is rethrown with the
                // original as inner exception.
                throw new Exception("Failed to create series.", ex);
            }
        }


        private Session session;


        /// <summary>
        /// Recursively iterate every member in every dimension to make a big list of labels.
        /// </summary>
        private int makeLabels(List<List<AxisLabel>> labels, DataDimension<SplitItem, MemberItem> dim, MeasureField[] valueMfs, MeasureField mf, int level, int from, int to, int lpx)
        {
            // Returns how many leaf positions the items in [from, to) at this level cover; past
            // the last level each call counts as one leaf.
            if (level >= dim.LevelCount)
            {
                return 1;
            }
            int axisLabelPosition = lpx; //Caches lpx as it is going to be changed.
            // Steps from block to block by SpanAlong, so i is always the first row index of a
            // header block, and axisLabelPosition advances by each block's leaf count.
            for (int i = from; i < to; i += dim[level, i].SpanAlong)
            {
                DataAxisItem<MemberItem> member = dim[level, i];

                if (!(dim.AxisList[level].Item is MeasureInterfaceSplitField))
                {
                    MemberItem mi = dim[level, i].Item;
                    // Children are labelled before their parent, yet each level's list still grows
                    // in position order because siblings are visited left to right.
                    int span = (makeLabels(labels, dim, valueMfs, mf, level + 1, i, i + member.SpanAlong, axisLabelPosition));
                    labels[level].Add(new AxisLabel(axisLabelPosition, i, mi, mf, span));
                    axisLabelPosition += span;
                }
                else
                {
                    // A measure split level repeats the whole lower subtree once per measure, in
                    // sorted order, and passes that measure down to the leaves. If level 0 is such
                    // a split with measures M1 and M2 over a block of two rows, leaves get
                    // positions 0 to 3 with row indices 0, 1, 0, 1, and the level-0 labels sit at
                    // positions 0 and 2, each with span 2.
                    List<MemberItem> axisFields = new List<MemberItem>(dim.AxisList[level].Item.Members.Count);
                    foreach (MemberField mf1 in dim.AxisList[level].Item.Members)
                    {
                        axisFields.Add(new MemberItem(mf1));                        
                    }
                    axisFields.Sort(); // Sorts the items based on field name (MemberItem >> compareTo) 
                    foreach (MemberItem axisField in axisFields)
                    { 
                        MeasureField mf1 = (axisField.MemberField as MemberMeasureFieldProxy).MeasureField;
                        int span = makeLabels(labels, dim, valueMfs, mf1, level + 1, i, i + member.SpanAlong, axisLabelPosition);
                        labels[level].Add(new AxisLabel(axisLabelPosition, i, new MemberItem(axisField.MemberField), mf1, span));
                        axisLabelPosition += span;
                    }
                }                
            }
            // The end position minus the start position is the number of leaves produced, which
            // the caller uses as the parent label's span.
            return axisLabelPosition - lpx;
        }
        /// <summary>
        /// Sometimes a blank cell in the middle of a series should just be duplicated.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private float handleBlankCellRepeat(StructuredDataTable table, int x, int y)
        {
            // Scans the same column x backwards from row y - 1 and returns the nearest non-blank
            // value: rows 4, NaN, NaN queried at y = 2 give 4; with no earlier value the result
            // stays NaN.
            float val = float.NaN;
            for (int yy = y - 1; yy >= 0; yy--)
            {
                if (!float.IsNaN(table[x, yy]))
                {
                    return table[x, yy];
                }
            }
            return val;
        }
        /// <summary>
        /// Sometimes a blank cell in the middle of a series should be able to be smoothed out.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private float handleBlankCellInterpolate(StructuredDataTable table, int x, int y)
        {
            // Needs a non-blank value before y; without one the result is NaN even if a later
            // value exists.
            float val0 = float.NaN;
            int at0 = -1;

            //Find the closest non blank value with a smaller y coordinate.
            for (int yy = y - 1; yy >= 0; yy--)
            {
                if (!float.IsNaN(table[x, yy]))
                {
                    val0 = table[x, yy];
                    at0 = yy;
                    break;
                }
            }
            if (!float.IsNaN(val0))
            {
                float val1 = float.NaN;
                int at1 = -1;

                //Find the closest non blank value with a greater y coordinate.
                for (int yy = y + 1; yy < table.Height; yy++)
                {
                    if (!float.IsNaN(table[x, yy]))
                    {
                        val1 = table[x, yy];
                        at1 = yy;
                        break;
                    }
                }
                //If it couldn't be found just return val0.
                if (float.IsNaN(val1))
                {
                    // With only an earlier value, that value is repeated as in Connect mode.
                    return val0;
                }
                //Otherwise interpolate.
                return interpolate(y, at0, val0, at1, val1);
            }
            return float.NaN;
        }

        /// <summary>
        /// Linear interpolation of the value at x between (x0, y0) and (x1, y1): x = 2 between (0,
        /// 4) and (4, 12) gives 4 + 2 * 8 / 4 = 8; equal x0 and x1 return the average of the two
        /// values instead of dividing by zero.
        /// </summary>
        private float interpolate(int x, int x0, float y0, int x1, float y1)
        {
            if ((x1 - x0) == 0)
                return (y0 + y1) / 2;
            else
                return y0 + ((x - x0) * (y1 - y0) / (x1 - x0));
        }
        /// <summary>
        /// Performs the logic needed to solve blank cells.
        /// </summary>
        /// <param name="mfc"></param>
        /// <param name="table"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private float handleBlankCell(MeasureFieldCalculations mfc, StructuredDataTable table, int x, int y)
        {
            // Chooses the fill by the measure's blank mode: Connect repeats the previous value,
            // Interpolate bridges the gap, and Zero yields 0 only for the Default calculation
            // type; every other case leaves NaN, which later ends a series range.
            switch (mfc.HandleBlanksMode)
            {
                case HandleBlanksModeType.Connect:
                    return handleBlankCellRepeat(table, x, y);
                case HandleBlanksModeType.Interpolate:
                    return handleBlankCellInterpolate(table, x, y);
                case HandleBlanksModeType.Zero:
                    if (mfc.CalculationType == MeasureFieldCalculationType.Default)
                        return 0;
                    break;
            }
            return float.NaN;
        }

        private Series generateSeries(
            List<List<AxisLabel>> axisLabels, 
            bool multiCategories, 
            int level, int ci, 
            MeasureField measureField, 
            int filterFrom, int filterTo,
             MemberItem actionMember)
        {
            Series series = new Series();
            series.MeasureField = measureField;

            #region This is to make sure that series get correct members
            // A missing action member comes from the column header at (level, ci); when that
            // header has no member either, the measure itself is wrapped as the member.
            if (actionMember == null)
            {
                actionMember = CompoundDataTable.ColDim[level, ci].Item;
                if (actionMember == null) // Implicit value field, add new member item for the measure field here
                    actionMember = new MemberItem(new MemberMeasureFieldProxy(measureField));
            }
            series.ActionField = actionMember;
            #endregion

            #region Ranges
            int rangeFrom = 0;
            int rangeTo = 0;
            bool startNumericalRange = false;

            // Ranges are cut at group boundaries only when a text axis is set to break multilevel
            // labels.
            bool breakRanges = false;
            if ((ChartConfiguration.XAxis.Type == AxisType.TextList && ChartConfiguration.XAxis.BreakMultilevel) ||
                (ChartConfiguration.YAxis.Type == AxisType.TextList && ChartConfiguration.YAxis.BreakMultilevel))
            {
                breakRanges = true;
            }
            #endregion

            // Values are produced per leaf label, so series length follows the last label level
            // rather than the raw row count.
            List<AxisLabel> axisLabelRows = axisLabels[axisLabels.Count - 1];

            List<int> labelSplitOnLevels = new List<int>();
            for (int i = 0; i < axisLabelRows.Count; i++)
            {
                AxisLabel label = axisLabelRows[i];
                // Records for each leaf the split level reported by the row dimension, used below
                // to cut ranges at group boundaries.
                labelSplitOnLevels.Add(CompoundDataTable.RowDim.GetSplitOnIndex(label.OriginalIndex));
                #region Values
                if (multiCategories)
                {
                    //Add the values along with descriptors to the series.
                    foreach (MeasureField mf in DataManager.Datas)
                    {
                        MeasureFieldCategories cat = session.GetCategoryFromMeasureField(mf);

                        float pureVal = float.NaN;
                        
                        // Positions outside [filterFrom, filterTo) stay NaN, so a row-split series
                        // shows only its own block while keeping the full label length.
                        if (i >= filterFrom && i < filterTo)
                        {
                            // Tables are looked up by the measure's CloneID and indexed by column
                            // ci and the label's original row index; blanks in that column are
                            // filled by handleBlankCell.
                            pureVal = CompoundDataTable.Tables[mf.CloneID][ci, label.OriginalIndex];
                            if (float.IsNaN(pureVal))
                            {
                                pureVal = handleBlankCell(mf.Calculations, CompoundDataTable.Tables[mf.CloneID], ci, label.OriginalIndex);
                            }

                            if (!float.IsNaN(pureVal))
                            {
                                // For XY charts only Size values add to SortValue; for other
                                // charts any used category does, so SortValue is the series total
                                // used for ranking.
                                if (ChartConfiguration.ChartType == ChartType.XyChart ||
                                    ChartConfiguration.ChartType == ChartType.XyBox)
                                {
                                    if (cat == MeasureFieldCategories.Size)
                                    {
                                        series.SortValue += pureVal;
                                    }
                                }

                                if (ChartConfiguration.ChartType != ChartType.XyChart &&
                                    ChartConfiguration.ChartType != ChartType.XyBox &&
                                    cat != MeasureFieldCategories.NotUsed)
                                {
                                    series.SortValue += pureVal;
                                }
                            }
                        }                        
                        // Every data field adds an entry for this label, NaN included, tagged with
                        // its category.
                        series.Values.Add(cat, pureVal);                        
                    }
                }
                    #endregion
                #region Only one field
                else
                {
                    // With no measure given, each label supplies its own, which is how series
                    // spanning measure split rows read values.
                    MeasureField measureFieldQuery = measureField == null ? label.MeasureField : measureField;
                    float pureVal = float.NaN;
                    if (i >= filterFrom && i < filterTo)
                    {
                        pureVal = CompoundDataTable.Tables[measureFieldQuery.CloneID][ci, label.OriginalIndex];
                        if (float.IsNaN(pureVal))
                        {
                            pureVal = handleBlankCell(measureFieldQuery.Calculations, CompoundDataTable.Tables[measureFieldQuery.CloneID], ci, label.OriginalIndex);
                        }
                        if (!float.IsNaN(pureVal))
                        {
                            series.SortValue += pureVal;
                        }
                    }

                    MeasureFieldCategories cat = session.GetCategoryFromMeasureField(measureFieldQuery);
                    series.Values.Add(cat, pureVal);
                }
                #endregion
            }
            // Builds ranges of consecutive non-NaN values: values 1, 2, NaN, 5 give (0,1) and
            // (3,3).
            for (int i = 0; i < series.Values.Count; i++)
            {
                float val = series.Values[i];
                // When breaking applies, an open range is closed before any index whose split
                // level is above 1, so a run never crosses that boundary even if values continue.
                if (startNumericalRange && labelSplitOnLevels[i] > 1 && breakRanges)
                {
                    series.Ranges.Add(new Series.Range(rangeFrom, rangeTo));
                    startNumericalRange = false;
                }

                if (!float.IsNaN(val))
                {
                    if (!startNumericalRange)
                    {
                        rangeFrom = i;
                        startNumericalRange = true;
                    }
                    rangeTo = i;
                }
                else if (startNumericalRange)
                {
                    series.Ranges.Add(new Series.Range(rangeFrom, rangeTo));
                    startNumericalRange = false;
                }
            }
            if (startNumericalRange)
            {
                series.Ranges.Add(new Series.Range(rangeFrom, rangeTo));
            }
            return series;
        }
        #endregion

        /// <summary>
        /// Rebuilds the series from the current table, passes offset through the chart's processing
        /// and returns what VisualizeSeries produces.
        /// </summary>
        public float[] RefreshSeries(float[] offset)
        {
            makeSeries();
            return this.processSeries(offset);
        }

        /// <summary>
        /// Same rebuild without an offset; the chart receives a null cache that ProcessSeries may
        /// fill for VisualizeSeries.
        /// </summary>
        public void RefreshSeries()
        {
            makeSeries();
            this.processSeries();
        }
        
        #region Process the series (organize, set positions..)
        /// <summary>
        /// This method takes the series created by makeSeries and processes them according to the chart type.
        /// </summary>
        private void processSeries()
        {
            // Entities from the previous pass are dropped before the chart produces new ones.
            this.ChartEntities.Clear();
            // Suspending change events keeps configuration writes made during processing from
            // re-entering ChartConfiguration_ChartConfigurationChanged and raising Changed
            // mid-pass; the finally block resumes them even on failure.
            this.ChartConfiguration.SuspendChangedEvent();
            try
            {
                float[] cache = null;
                // ProcessSeries may replace the cache by reference, and that array is what
                // VisualizeSeries receives.
                ChartConfiguration.Chart.ProcessSeries(this, ref cache);
                ChartConfiguration.Chart.VisualizeSeries(this, cache);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to proccess series", ex);
            }
            finally
            {
                ChartConfiguration.ResumeChangedEvent();
            }

            // The percentage format is copied after processing so SplitFieldSeries matches the
            // configuration's current setting.
            if (this.SplitFieldSeries != null)
            {
                this.SplitFieldSeries.PercentageFormat = this.ChartConfiguration.ValueLabelformatPercent;
            }
        }
        /// <summary>
        /// This method takes the series created by makeSeries and processes them according to the chart type.
        /// </summary>
        private float[] processSeries(float[] offset)
        {
            this.ChartEntities.Clear();

            this.ChartConfiguration.SuspendChangedEvent();

            float[] ret;
            try
            {
                // The caller's offset goes by reference to ProcessSeries, and whatever array it
                // ends up as is handed to VisualizeSeries.
                ChartConfiguration.Chart.ProcessSeries(this, ref offset);
                ret = ChartConfiguration.Chart.VisualizeSeries(this, offset);
                this.ChartConfiguration.ResumeChangedEvent();
            }
            finally
            {
                // Resumes change events even when processing throws; exceptions in this overload
                // propagate unwrapped.
                this.ChartConfiguration.ResumeChangedEvent();
            }

            if (this.SplitFieldSeries != null)
            {
                this.SplitFieldSeries.PercentageFormat = this.ChartConfiguration.ValueLabelformatPercent;
            }

            return ret;
            
        }
        #endregion


        /// <summary>
        /// Rebuilds the compound data table from the finished data request.
        /// </summary>
        public void RefreshTable()
        {
            // Requires a request that exists, has a result and reports Done; otherwise it throws
            // and the previous table stays in place.
            if (DataManager.InputDataRequest == null || DataManager.InputDataRequest.Result == null || !DataManager.InputDataRequest.Done)
                throw new Exception("Table not initialized.");

            // Replaces the table that makeSeries reads; RefreshSeries must run afterwards for the
            // chart to show the new data.
            CompoundDataTable = new CompoundDataTable(DataManager.InputDataRequest.Result);
        }
    }
}
