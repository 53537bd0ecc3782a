/*
 * Builds the contextual ribbon for a table view. It holds buttons for decimals, totals, freezing,
 * transposing, clipboard copy, calculated fields, options and export, plus up to two tool buttons
 * that appear only when their dialogs report IsValid. The constructor creates each button, puts it
 * into a RibbonGroup, routes its RibbonElementInvalidate to the ribbon's own handler, wires a
 * click handler and adds it to the ribbon in display order. Click handlers look up
 * TabPanel.MainInstance and its ActiveTab at click time, so they act on whichever tab is active
 * then. Totals and freeze fill the shared dropDownForm with freshly built items on every click,
 * and those items write their choice back to the active tab.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using Jallalin.ZalnoZa.Gui.Preferences.Table;
using Jallalin.ZalnoZa.Gui.ShaleWellModel;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ValuationTool;
using Jallalin.ZalnoZa.DataView;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    /// <summary>
    /// Ribbon shown for table tabs; every button acts on the table of the currently active tab
    /// rather than on a tab captured at construction.
    /// </summary>
    class RibbonTable : Ribbon
    {
        private RibbonButton copy;
        private RibbonButton copyWithHeaders;
        private RibbonGroup copyGroup;

        private RibbonButton increaseDecimals;
        private RibbonButton decreaseDecimals;

        /// <summary>
        /// Both stay null when the matching dialog's IsValid is false during construction, so any
        /// new code touching them must check for null first.
        /// </summary>
        private RibbonButton uCubeEM;
        private RibbonButton shaleWellModel;

        /// <summary>
        /// Group membership is separate from display order: customCalculatedField and exportTable
        /// join decimalGroup although they are added after the clipboard divider, and
        /// transposeTable joins no group at all.
        /// </summary>
        private RibbonGroup decimalGroup;
        private RibbonGroup otherGroup;
        private RibbonGroup uCubeEMGroup;

        private RibbonButton totalsButton;
        private RibbonButton freezeMode;

        private RibbonButton exportTable;
        private RibbonButton customCalculatedField;
        private RibbonButtonSimple transposeTable;

        internal RibbonTable()
            : base()
        {
            // Must be assigned first, because every icon below and the final Height are read from
            // design.
            design = DesignLibrary.RibbonContextualDesign;

            copyGroup = new RibbonGroup(false);
            decimalGroup = new RibbonGroup(false);
            otherGroup = new RibbonGroup(false);
            uCubeEMGroup = new RibbonGroup(false);

            //******************************************************************
            // Decimals
            //******************************************************************

            increaseDecimals = new RibbonButtonSimple("Increase", design.Icons.MoreDecimals);
            // Each button is added both to its group and, through Add, to the ribbon itself; the
            // order of the Add calls is the order the buttons appear in.
            decimalGroup.Add(increaseDecimals);
            // Forwarding the button's invalidate event lets the ribbon repaint when the button
            // changes, for example when the transpose handler swaps its icon.
            increaseDecimals.RibbonElementInvalidate += RibbonElementInvalidate;
            increaseDecimals.RibbonButtonClicked += increaseDecimals_RibbonButtonClicked;
            Add(increaseDecimals);

            decreaseDecimals = new RibbonButtonSimple("Decrease", design.Icons.LessDecimals);
            decimalGroup.Add(decreaseDecimals);
            decreaseDecimals.RibbonElementInvalidate += RibbonElementInvalidate;
            decreaseDecimals.RibbonButtonClicked += decreaseDecimals_RibbonButtonClicked;
            Add(decreaseDecimals);

            // HasDropDown marks this button as one whose click opens a menu, which
            // totals_RibbonButtonClicked builds.
            totalsButton = new RibbonButtonSimple("Totals", design.Icons.Totals)
            {
                HasDropDown = true,
                Enabled = true
            };
            otherGroup.Add(totalsButton);
            totalsButton.RibbonElementInvalidate += RibbonElementInvalidate;
            totalsButton.RibbonButtonClicked += totals_RibbonButtonClicked;
            Add(totalsButton);

            freezeMode = new RibbonButtonSimple("Freeze Rows", design.Icons.LockedRows)
            {
                HasDropDown = true,
                Enabled = true
            };
            otherGroup.Add(freezeMode);
            freezeMode.RibbonElementInvalidate += RibbonElementInvalidate;
            freezeMode.RibbonButtonClicked += freezeMode_RibbonButtonClicked;
            Add(freezeMode);

            // Transpose acts directly instead of opening a menu; its icon is swapped in the click
            // handler to show the resulting state.
            transposeTable = new RibbonButtonSimple("Transpose", design.Icons.Transpose)
            {
                HasDropDown = false,
                Enabled = true
            };
            transposeTable.RibbonElementInvalidate += RibbonElementInvalidate;
            transposeTable.RibbonButtonClicked += transposeTable_RibbonButtonClicked;
            Add(transposeTable);

            Add(new RibbonDivider());

            //******************************************************************
            // Clipboard
            //******************************************************************

            copy = new RibbonButtonSimple("Copy", design.Icons.Copy);
            copyGroup.Add(copy);
            copy.RibbonElementInvalidate += RibbonElementInvalidate;
            copy.RibbonButtonClicked += copy_RibbonButtonClicked;
            Add(copy);

            copyWithHeaders = new RibbonButtonSimple("Copy with headers", design.Icons.CopyWithHeaders);
            copyGroup.Add(copyWithHeaders);
            copyWithHeaders.RibbonElementInvalidate += RibbonElementInvalidate;
            copyWithHeaders.RibbonButtonClicked += copyWithHeaders_RibbonButtonClicked;
            Add(copyWithHeaders);

            Add(new RibbonDivider());

            //******************************************************************
            // Other
            //******************************************************************

            customCalculatedField = new RibbonButtonSimple("Calculated", design.Icons.CustomCalculatedField);
            // Priorities differ across buttons: Hide here, Lowest for Options and Low for the two
            // tool buttons.
            customCalculatedField.Priority = RibbonButtonPriority.Hide;
            decimalGroup.Add(customCalculatedField);
            customCalculatedField.RibbonElementInvalidate += RibbonElementInvalidate;
            customCalculatedField.RibbonButtonClicked += customCalculatedField_RibbonButtonClicked;
            Add(customCalculatedField);

            RibbonButtonSimple genearlOptions = new RibbonButtonSimple("Options", design.Icons.Preferences);
            genearlOptions.Priority = RibbonButtonPriority.Lowest;
            otherGroup.Add(genearlOptions);
            genearlOptions.RibbonElementInvalidate += RibbonElementInvalidate;
            genearlOptions.RibbonButtonClicked += generalOptions_RibbonButtonClicked;
            Add(genearlOptions);

            exportTable = new RibbonButtonSimple("Export", design.Icons.ExportToExcel)
            {
                HasDropDown = false,
                Enabled = true
            };
            decimalGroup.Add(exportTable);
            exportTable.RibbonElementInvalidate += RibbonElementInvalidate;
            exportTable.RibbonButtonClicked += exportTable_RibbonButtonClicked;
            Add(exportTable);

            //******************************************************************
            // UCube EM
            //******************************************************************

            if (ValuationToolDialog.IsValid)
            {
                // The divider is added inside the check, so no divider appears when the tool is
                // unavailable.
                Add(new RibbonDivider());
                
                uCubeEM = new RibbonButtonSimple("UCube EM", design.Icons.UCubeEM);
                uCubeEM.Priority = RibbonButtonPriority.Low;
                uCubeEMGroup.Add(uCubeEM);
                uCubeEM.RibbonElementInvalidate += RibbonElementInvalidate;
                uCubeEM.RibbonButtonClicked += uCubeEM_RibbonButtonClicked;
                Add(uCubeEM);
            }

            // When both tools are valid, each gets its own leading divider and both buttons share
            // uCubeEMGroup.
            if (ShaleWellModelDialog.IsValid)
            {
                Add(new RibbonDivider());
                // The label is the same in both cases and only the icon shows forecast access; the
                // click handler checks access again at click time.
                shaleWellModel = ShaleWellModelDialog.HasForecastAccess ? new RibbonButtonSimple("AOI Model", design.Icons.ShaleWellModelEnabled) : new RibbonButtonSimple("AOI Model", design.Icons.ShaleWellModelDisabled);
                shaleWellModel.Priority = RibbonButtonPriority.Low;
                uCubeEMGroup.Add(shaleWellModel);
                shaleWellModel.RibbonElementInvalidate += RibbonElementInvalidate;
                shaleWellModel.RibbonButtonClicked += shaleWellModel_RibbonButtonClicked;
                Add(shaleWellModel);
            }

            Height = design.RibbonHeight;
            // The width is fixed at 196, while the height comes from the design.
            Width = 196;
        }

        void generalOptions_RibbonButtonClicked(RibbonButton source)
        {
            // Opened modally through a static call, with null passed as its argument.
            GeneralOptionsForm.ShowDialog(null);
        }

        void customCalculatedField_RibbonButtonClicked(RibbonButton source)
        {
            // A new non-modal dialog is created on every click, so repeated clicks open separate
            // windows.
            CustomCalcDialog dialog = new CustomCalcDialog();
            dialog.Show();
        }

        void transposeTable_RibbonButtonClicked(RibbonButton source)
        {
            // The icon is chosen by reading Transposed after the call, so it reflects the
            // session's state once Transpose has run.
            TabPanel.MainInstance.ActiveTab.Session.Transpose();

            if(TabPanel.MainInstance.ActiveTab.Session.Transposed)
                transposeTable.setIcon(design.Icons.TransposeAlternate);
            else
                transposeTable.setIcon(design.Icons.Transpose);
        }

        void copy_RibbonButtonClicked(RibbonButton source)
        {
            // The argument chooses whether headers are copied, matching the "Copy" label here and
            // "Copy with headers" below.
            TabPanel.MainInstance.TableView.CopyToClipboard(false);
        }

        void copyWithHeaders_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.TableView.CopyToClipboard(true);
        }

        void uCubeEM_RibbonButtonClicked(RibbonButton source)
        {
            ValuationToolDialog valuationToolDialog = new ValuationToolDialog();
            // Passing this as the owner ties the dialog window to the ribbon.
            valuationToolDialog.Show(this);
        }

        void shaleWellModel_RibbonButtonClicked(RibbonButton source)
        {
            // Users without forecast access get the readme instead of the model dialog, even
            // though the button itself is shown.
            if (!ShaleWellModelDialog.HasForecastAccess)
            {
                ShaleWellModelDialog.OpenReadme();
            }
            else
            {
                ShaleWellModelDialog shaleWellModelDialog = new ShaleWellModelDialog();
                shaleWellModelDialog.Show(this);
            }

        }

        void increaseDecimals_RibbonButtonClicked(RibbonButton source)
        {
            // The change goes to the active tab's TableViewConfiguration; nothing here redraws the
            // table.
            TabPanel.MainInstance.ActiveTab.TableViewConfiguration.IncreaseNumberOfDecimals();
        }

        void decreaseDecimals_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.ActiveTab.TableViewConfiguration.DecreaseNumberOfDecimals();
        }

        void totals_RibbonButtonClicked(RibbonButton source)
        {
            // If the base ribbon refuses to open a dropdown for this button, the method returns
            // before building any items.
            if (!source.AllowDropDownOpen())
                return;

            // Items are created anew on each opening, so their state always comes from the table's
            // current flags, not from an earlier menu.
            DropDownSingleLineButton columnTotalsButton = new DropDownSingleLineButton("Display column totals", false);
            DropDownSingleLineButton columnGrandTotalsButton = new DropDownSingleLineButton("Display column grand totals", false);
            DropDownSingleLineButton rowTotalsButton = new DropDownSingleLineButton("Display row totals", false);
            DropDownSingleLineButton rowGrandTotalsButton = new DropDownSingleLineButton("Display row grand totals", false);

            // As toggles, each item's Selected value is what the item handlers below copy into
            // TableContent.
            columnTotalsButton.ToggleButton = true;
            columnGrandTotalsButton.ToggleButton = true;
            rowTotalsButton.ToggleButton = true;
            rowGrandTotalsButton.ToggleButton = true;

            columnTotalsButton.DropDownButtonClicked += columnTotals_DropDownButtonClicked;
            rowTotalsButton.DropDownButtonClicked += rowTotals_DropDownButtonClicked;
            columnGrandTotalsButton.DropDownButtonClicked += columnGrandTotals_DropDownButtonClicked;
            rowGrandTotalsButton.DropDownButtonClicked += rowGrandTotals_DropDownButtonClicked;

            // Display order is column totals, row totals, then a header followed by the two grand
            // totals; this differs from the order the variables are declared in.
            dropDownForm.AddElement(new DropDownHeader("Totals"));
            dropDownForm.AddElement(columnTotalsButton);
            dropDownForm.AddElement(rowTotalsButton);
            dropDownForm.AddElement(new DropDownHeader("Grand Totals"));
            dropDownForm.AddElement(columnGrandTotalsButton);
            dropDownForm.AddElement(rowGrandTotalsButton);

            // Naming is crossed: the "totals" items map to the ShowSubTotals flags and the "grand
            // totals" items map to the ShowTotals flags. An item gets SetFocus only when its flag
            // is currently true.
            if (TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsCols)
                columnTotalsButton.SetFocus();

            if (TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsCols)
                columnGrandTotalsButton.SetFocus();

            if (TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsRows)
                rowTotalsButton.SetFocus();

            if (TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsRows)
                rowGrandTotalsButton.SetFocus();

            // Opens just below the button, overlapping it by one pixel: a button at Left 10, Top 5
            // and Height 60 gives ribbon point (10, 64), which is then converted to screen
            // coordinates.
            dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));

            dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            dropDownForm.DropDownParent = source;
            // The button is marked open before the form is shown, together with DropDownParent, so
            // the form is linked to the button that opened it.
            source.DropDownOpen = true;
            dropDownForm.Show();
        }

        void freezeMode_RibbonButtonClicked(RibbonButton source)
        {
            if (!source.AllowDropDownOpen())
                return;

            // The three freeze options share one DropDownGroup, and the group's SetFocus picks the
            // single current option.
            DropDownGroup freezeGroup = new DropDownGroup(true);
            // The item labelled "Freeze only columns" is bound to FreezeType.None by
            // none_DropDownButtonClicked.
            DropDownSingleLineButton none = new DropDownSingleLineButton("Freeze only columns", false);
            DropDownSingleLineButton full = new DropDownSingleLineButton("Freeze rows and columns", false);
            DropDownSingleLineButton intelligent = new DropDownSingleLineButton("IntelligentFreezing ®", false);

            none.DropDownButtonClicked += none_DropDownButtonClicked;
            full.DropDownButtonClicked += full_DropDownButtonClicked;
            intelligent.DropDownButtonClicked += intelligent_DropDownButtonClicked;

            freezeGroup.Add(none);
            freezeGroup.Add(full);
            freezeGroup.Add(intelligent);

            dropDownForm.AddElement(none);
            dropDownForm.AddElement(full);
            dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));
            dropDownForm.AddElement(intelligent);

            // If Freezed holds none of these three values, no option is focused when the menu
            // opens.
            if (TabPanel.MainInstance.ActiveTab.TableViewConfiguration.Freezed == TableViewConfiguration.FreezeType.None)
                freezeGroup.SetFocus(none);
            else if (TabPanel.MainInstance.ActiveTab.TableViewConfiguration.Freezed == TableViewConfiguration.FreezeType.Full)
                freezeGroup.SetFocus(full);
            else if (TabPanel.MainInstance.ActiveTab.TableViewConfiguration.Freezed == TableViewConfiguration.FreezeType.Intelligent)
                freezeGroup.SetFocus(intelligent);

            // Same placement and opening sequence as the totals dropdown.
            dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));

            dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            dropDownForm.Show();
        }

        void exportTable_RibbonButtonClicked(RibbonButton source)
        {
            // Export goes through the main TableView rather than through the active tab.
            TabPanel.MainInstance.TableView.OpenExcelExporter();
        }

        void columnTotals_DropDownButtonClicked(DropDownButton source)
        {
            // Every totals handler sets its flag and then calls RefreshTable, so the visible table
            // picks up the change at once.
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsCols = source.Selected;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.RefreshTable();
        }

        void columnGrandTotals_DropDownButtonClicked(DropDownButton source)
        {
            // The "grand totals" column item sets ShowTotalsCols, while the plain column item sets
            // ShowSubTotalsCols.
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsCols = source.Selected;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.RefreshTable();
        }

        void rowTotals_DropDownButtonClicked(DropDownButton source)
        {
            // Row items follow the same mapping: the plain item sets ShowSubTotalsRows.
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsRows = source.Selected;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.RefreshTable();
        }

        void rowGrandTotals_DropDownButtonClicked(DropDownButton source)
        {
            // The row grand totals item sets ShowTotalsRows.
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsRows = source.Selected;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.RefreshTable();
        }

        void none_DropDownButtonClicked(DropDownButton source)
        {
            // Unlike the totals handlers, the freeze handlers only assign Freezed and make no
            // RefreshTable call.
            TabPanel.MainInstance.ActiveTab.TableViewConfiguration.Freezed = TableViewConfiguration.FreezeType.None;
        }

        void full_DropDownButtonClicked(DropDownButton source)
        {
            // Chosen through the "Freeze rows and columns" item.
            TabPanel.MainInstance.ActiveTab.TableViewConfiguration.Freezed = TableViewConfiguration.FreezeType.Full;
        }

        void intelligent_DropDownButtonClicked(DropDownButton source)
        {
            // Chosen through the third item, which comes after the full divider.
            TabPanel.MainInstance.ActiveTab.TableViewConfiguration.Freezed = TableViewConfiguration.FreezeType.Intelligent;
        }
    }
}
