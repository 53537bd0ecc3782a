using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    public partial class ExcelExporter : Form
    {
        /// <summary>
        /// Excel and CSV settings panels overlap at one spot; CSV starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnExport = new System.Windows.Forms.Button();
            this.lblWorksheet = new System.Windows.Forms.Label();
            this.chkColorHeaders = new System.Windows.Forms.CheckBox();
            this.chkReplaceBlanks = new System.Windows.Forms.CheckBox();
            this.lblDestination = new System.Windows.Forms.Label();
            this.txtDestinationRow = new System.Windows.Forms.TextBox();
            this.txtDestinationCol = new System.Windows.Forms.TextBox();
            this.lblLoopOnTabs = new System.Windows.Forms.Label();
            this.lblLoopFilter = new System.Windows.Forms.Label();
            this.chkSetTableName = new System.Windows.Forms.CheckBox();
            this.txtTableName = new System.Windows.Forms.TextBox();
            this.lblLoopFilterDescription = new System.Windows.Forms.Label();
            this.cbLoopFilter = new System.Windows.Forms.ComboBox();
            this.lblCopyMode = new System.Windows.Forms.Label();
            this.lblExportSettings = new System.Windows.Forms.Label();
            this.grbMultipleTables = new System.Windows.Forms.GroupBox();
            this.chkCreateSheetPerTable = new System.Windows.Forms.CheckBox();
            this.btnLoopFilter = new System.Windows.Forms.Button();
            this.btnLoopFilterItem = new System.Windows.Forms.Button();
            this.chkMultipleTables = new System.Windows.Forms.CheckBox();
            this.btnChooseColor = new System.Windows.Forms.Button();
            this.tvWorksheet = new System.Windows.Forms.TreeView();
            this.prbProgress = new System.Windows.Forms.ProgressBar();
            this.chkExportInfoTable = new System.Windows.Forms.CheckBox();
            this.chkSetSheetName = new System.Windows.Forms.CheckBox();
            this.txtSheetName = new System.Windows.Forms.TextBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.rbSourceWholeTable = new System.Windows.Forms.RadioButton();
            this.rbSourceCurrentSelection = new System.Windows.Forms.RadioButton();
            this.rbSourceFromCell = new System.Windows.Forms.RadioButton();
            this.txtFromCellRow = new System.Windows.Forms.TextBox();
            this.txtFromCellCol = new System.Windows.Forms.TextBox();
            this.pnlSource = new System.Windows.Forms.Panel();
            this.pnlSourceTabWarning = new System.Windows.Forms.Label();
            this.btnExportAllTabs = new System.Windows.Forms.Button();
            this.chkAutomaticUpdate = new System.Windows.Forms.CheckBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.chkInOtherSheet = new System.Windows.Forms.CheckBox();
            this.chkCubeScriptBelowTable = new System.Windows.Forms.CheckBox();
            this.pnlCopyMode = new System.Windows.Forms.Panel();
            this.rbCopyModePivotableTable = new System.Windows.Forms.RadioButton();
            this.rbCopyModeFlatTable = new System.Windows.Forms.RadioButton();
            this.rbCopyModeCubeBrowser = new System.Windows.Forms.RadioButton();
            this.lblFormat = new System.Windows.Forms.Label();
            this.pnlFormat = new System.Windows.Forms.Panel();
            this.rbFormatCsv = new System.Windows.Forms.RadioButton();
            this.rbFormatExcel = new System.Windows.Forms.RadioButton();
            this.pnlExportSettingsExcel = new System.Windows.Forms.Panel();
            this.pnlExportSettingsCsv = new System.Windows.Forms.Panel();
            this.lblDelimiter = new System.Windows.Forms.Label();
            this.grbMultipleTables.SuspendLayout();
            this.pnlSource.SuspendLayout();
            this.pnlCopyMode.SuspendLayout();
            this.pnlFormat.SuspendLayout();
            this.pnlExportSettingsExcel.SuspendLayout();
            this.pnlExportSettingsCsv.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(473, 597);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(83, 30);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblWorksheet
            // 
            this.lblWorksheet.AutoSize = true;
            this.lblWorksheet.Location = new System.Drawing.Point(13, 13);
            this.lblWorksheet.Name = "lblWorksheet";
            this.lblWorksheet.Size = new System.Drawing.Size(148, 13);
            this.lblWorksheet.TabIndex = 17;
            this.lblWorksheet.Text = "Select worksheet to export to:";
            // 
            // chkColorHeaders
            // 
            this.chkColorHeaders.AutoSize = true;
            this.chkColorHeaders.Location = new System.Drawing.Point(87, 3);
            this.chkColorHeaders.Name = "chkColorHeaders";
            this.chkColorHeaders.Size = new System.Drawing.Size(93, 17);
            this.chkColorHeaders.TabIndex = 1;
            this.chkColorHeaders.Text = "Color Headers";
            this.chkColorHeaders.UseVisualStyleBackColor = true;
            this.chkColorHeaders.CheckedChanged += new System.EventHandler(this.chkColorHeaders_CheckedChanged);
            // 
            // chkReplaceBlanks
            // 
            this.chkReplaceBlanks.AutoSize = true;
            this.chkReplaceBlanks.Location = new System.Drawing.Point(392, 219);
            this.chkReplaceBlanks.Name = "chkReplaceBlanks";
            this.chkReplaceBlanks.Size = new System.Drawing.Size(148, 17);
            this.chkReplaceBlanks.TabIndex = 4;
            this.chkReplaceBlanks.Text = "Replace blanks by zeroes";
            this.chkReplaceBlanks.UseVisualStyleBackColor = true;
            // 
            // lblDestination
            // 
            this.lblDestination.Location = new System.Drawing.Point(84, 121);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(66, 13);
            this.lblDestination.TabIndex = 21;
            this.lblDestination.Text = "Destination:";
            // 
            // txtDestinationRow
            // 
            this.txtDestinationRow.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtDestinationRow.Location = new System.Drawing.Point(154, 118);
            this.txtDestinationRow.Name = "txtDestinationRow";
            this.txtDestinationRow.Size = new System.Drawing.Size(53, 20);
            this.txtDestinationRow.TabIndex = 8;
            this.txtDestinationRow.Text = "Row";
            this.txtDestinationRow.GotFocus += new System.EventHandler(this.TextBoxRowCol_GotFocus);
            this.txtDestinationRow.LostFocus += new System.EventHandler(this.TextBoxRowCol_LostFocus);
            // 
            // txtDestinationCol
            // 
            this.txtDestinationCol.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtDestinationCol.Location = new System.Drawing.Point(213, 118);
            this.txtDestinationCol.Name = "txtDestinationCol";
            this.txtDestinationCol.Size = new System.Drawing.Size(53, 20);
            this.txtDestinationCol.TabIndex = 9;
            this.txtDestinationCol.Text = "Col";
            this.txtDestinationCol.GotFocus += new System.EventHandler(this.TextBoxRowCol_GotFocus);
            this.txtDestinationCol.LostFocus += new System.EventHandler(this.TextBoxRowCol_LostFocus);
            // 
            // lblLoopOnTabs
            // 
            this.lblLoopOnTabs.AutoSize = true;
            this.lblLoopOnTabs.Location = new System.Drawing.Point(45, 84);
            this.lblLoopOnTabs.Name = "lblLoopOnTabs";
            this.lblLoopOnTabs.Size = new System.Drawing.Size(72, 13);
            this.lblLoopOnTabs.TabIndex = 4;
            this.lblLoopOnTabs.Text = "Loop on tabs:";
            // 
            // lblLoopFilter
            // 
            this.lblLoopFilter.AutoSize = true;
            this.lblLoopFilter.Location = new System.Drawing.Point(45, 62);
            this.lblLoopFilter.Name = "lblLoopFilter";
            this.lblLoopFilter.Size = new System.Drawing.Size(59, 13);
            this.lblLoopFilter.TabIndex = 2;
            this.lblLoopFilter.Text = "Loop Filter:";
            // 
            // chkSetTableName
            // 
            this.chkSetTableName.AutoSize = true;
            this.chkSetTableName.Location = new System.Drawing.Point(30, 135);
            this.chkSetTableName.Name = "chkSetTableName";
            this.chkSetTableName.Size = new System.Drawing.Size(97, 17);
            this.chkSetTableName.TabIndex = 6;
            this.chkSetTableName.Text = "Set table name";
            this.chkSetTableName.UseVisualStyleBackColor = true;
            this.chkSetTableName.CheckedChanged += new System.EventHandler(this.chkSetTableName_CheckedChanged);
            // 
            // txtTableName
            // 
            this.txtTableName.Enabled = false;
            this.txtTableName.Location = new System.Drawing.Point(131, 133);
            this.txtTableName.Name = "txtTableName";
            this.txtTableName.Size = new System.Drawing.Size(196, 20);
            this.txtTableName.TabIndex = 7;
            // 
            // lblLoopFilterDescription
            // 
            this.lblLoopFilterDescription.Location = new System.Drawing.Point(25, 20);
            this.lblLoopFilterDescription.Name = "lblLoopFilterDescription";
            this.lblLoopFilterDescription.Size = new System.Drawing.Size(302, 31);
            this.lblLoopFilterDescription.TabIndex = 1;
            this.lblLoopFilterDescription.Text = "The exporter will loop through one of the filters and make one table for each sel" +
    "ected filter item.";
            // 
            // cbLoopFilter
            // 
            this.cbLoopFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLoopFilter.FormattingEnabled = true;
            this.cbLoopFilter.Location = new System.Drawing.Point(126, 59);
            this.cbLoopFilter.Name = "cbLoopFilter";
            this.cbLoopFilter.Size = new System.Drawing.Size(196, 21);
            this.cbLoopFilter.TabIndex = 3;
            this.cbLoopFilter.SelectedIndexChanged += new System.EventHandler(this.cbLoopFilter_SelectedIndexChanged);
            // 
            // lblCopyMode
            // 
            this.lblCopyMode.Location = new System.Drawing.Point(288, 115);
            this.lblCopyMode.Name = "lblCopyMode";
            this.lblCopyMode.Size = new System.Drawing.Size(95, 13);
            this.lblCopyMode.TabIndex = 19;
            this.lblCopyMode.Text = "Copy mode:";
            this.lblCopyMode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblExportSettings
            // 
            this.lblExportSettings.Location = new System.Drawing.Point(288, 219);
            this.lblExportSettings.Name = "lblExportSettings";
            this.lblExportSettings.Size = new System.Drawing.Size(95, 13);
            this.lblExportSettings.TabIndex = 20;
            this.lblExportSettings.Text = "Export settings:";
            this.lblExportSettings.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // grbMultipleTables
            // 
            this.grbMultipleTables.Controls.Add(this.chkCreateSheetPerTable);
            this.grbMultipleTables.Controls.Add(this.btnLoopFilter);
            this.grbMultipleTables.Controls.Add(this.btnLoopFilterItem);
            this.grbMultipleTables.Controls.Add(this.lblLoopOnTabs);
            this.grbMultipleTables.Controls.Add(this.cbLoopFilter);
            this.grbMultipleTables.Controls.Add(this.lblLoopFilter);
            this.grbMultipleTables.Controls.Add(this.chkSetTableName);
            this.grbMultipleTables.Controls.Add(this.txtTableName);
            this.grbMultipleTables.Controls.Add(this.lblLoopFilterDescription);
            this.grbMultipleTables.Enabled = false;
            this.grbMultipleTables.Location = new System.Drawing.Point(4, 151);
            this.grbMultipleTables.Name = "grbMultipleTables";
            this.grbMultipleTables.Size = new System.Drawing.Size(336, 183);
            this.grbMultipleTables.TabIndex = 10;
            this.grbMultipleTables.TabStop = false;
            this.grbMultipleTables.Visible = false;
            // 
            // chkCreateSheetPerTable
            // 
            this.chkCreateSheetPerTable.AutoSize = true;
            this.chkCreateSheetPerTable.Location = new System.Drawing.Point(30, 110);
            this.chkCreateSheetPerTable.Name = "chkCreateSheetPerTable";
            this.chkCreateSheetPerTable.Size = new System.Drawing.Size(139, 17);
            this.chkCreateSheetPerTable.TabIndex = 5;
            this.chkCreateSheetPerTable.Text = "Create a sheet per table";
            this.chkCreateSheetPerTable.UseVisualStyleBackColor = true;
            // 
            // btnLoopFilter
            // 
            this.btnLoopFilter.Enabled = false;
            this.btnLoopFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoopFilter.Location = new System.Drawing.Point(238, 153);
            this.btnLoopFilter.Name = "btnLoopFilter";
            this.btnLoopFilter.Size = new System.Drawing.Size(89, 20);
            this.btnLoopFilter.TabIndex = 9;
            this.btnLoopFilter.Text = "Loop Filter";
            this.btnLoopFilter.UseVisualStyleBackColor = true;
            this.btnLoopFilter.Click += new System.EventHandler(this.btnLoopFilter_Click);
            // 
            // btnLoopFilterItem
            // 
            this.btnLoopFilterItem.Enabled = false;
            this.btnLoopFilterItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoopFilterItem.Location = new System.Drawing.Point(131, 153);
            this.btnLoopFilterItem.Name = "btnLoopFilterItem";
            this.btnLoopFilterItem.Size = new System.Drawing.Size(89, 20);
            this.btnLoopFilterItem.TabIndex = 8;
            this.btnLoopFilterItem.Text = "Loop Filter Item";
            this.btnLoopFilterItem.UseVisualStyleBackColor = true;
            this.btnLoopFilterItem.Click += new System.EventHandler(this.btnLoopFilterItem_Click);
            // 
            // chkMultipleTables
            // 
            this.chkMultipleTables.AutoSize = true;
            this.chkMultipleTables.Location = new System.Drawing.Point(13, 149);
            this.chkMultipleTables.Name = "chkMultipleTables";
            this.chkMultipleTables.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.chkMultipleTables.Size = new System.Drawing.Size(99, 17);
            this.chkMultipleTables.TabIndex = 10;
            this.chkMultipleTables.Text = "Multiple tables";
            this.chkMultipleTables.UseVisualStyleBackColor = true;
            this.chkMultipleTables.Visible = false;
            this.chkMultipleTables.CheckedChanged += new System.EventHandler(this.chkMultipleTables_CheckedChanged);
            // 
            // btnChooseColor
            // 
            this.btnChooseColor.Enabled = false;
            this.btnChooseColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChooseColor.Location = new System.Drawing.Point(193, 1);
            this.btnChooseColor.Name = "btnChooseColor";
            this.btnChooseColor.Size = new System.Drawing.Size(92, 20);
            this.btnChooseColor.TabIndex = 2;
            this.btnChooseColor.Text = "Choose color...";
            this.btnChooseColor.UseVisualStyleBackColor = true;
            this.btnChooseColor.Click += new System.EventHandler(this.btnChooseColor_Click);
            // 
            // tvWorksheet
            // 
            this.tvWorksheet.HideSelection = false;
            this.tvWorksheet.Location = new System.Drawing.Point(12, 36);
            this.tvWorksheet.Name = "tvWorksheet";
            this.tvWorksheet.Size = new System.Drawing.Size(270, 535);
            this.tvWorksheet.TabIndex = 0;
            // 
            // prbProgress
            // 
            this.prbProgress.Location = new System.Drawing.Point(295, 601);
            this.prbProgress.Name = "prbProgress";
            this.prbProgress.Size = new System.Drawing.Size(169, 23);
            this.prbProgress.TabIndex = 8;
            // 
            // chkExportInfoTable
            // 
            this.chkExportInfoTable.AutoSize = true;
            this.chkExportInfoTable.Location = new System.Drawing.Point(87, 26);
            this.chkExportInfoTable.Name = "chkExportInfoTable";
            this.chkExportInfoTable.Size = new System.Drawing.Size(102, 17);
            this.chkExportInfoTable.TabIndex = 3;
            this.chkExportInfoTable.Text = "Export info table";
            this.chkExportInfoTable.UseVisualStyleBackColor = true;
            this.chkExportInfoTable.CheckedChanged += new System.EventHandler(this.chkExportInfoTable_CheckedChanged);
            // 
            // chkSetSheetName
            // 
            this.chkSetSheetName.AutoSize = true;
            this.chkSetSheetName.Location = new System.Drawing.Point(87, 69);
            this.chkSetSheetName.Name = "chkSetSheetName";
            this.chkSetSheetName.Size = new System.Drawing.Size(100, 17);
            this.chkSetSheetName.TabIndex = 5;
            this.chkSetSheetName.Text = "Set sheet name";
            this.chkSetSheetName.UseVisualStyleBackColor = true;
            this.chkSetSheetName.CheckedChanged += new System.EventHandler(this.chkSetSheetName_CheckedChanged);
            // 
            // txtSheetName
            // 
            this.txtSheetName.Enabled = false;
            this.txtSheetName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtSheetName.Location = new System.Drawing.Point(193, 67);
            this.txtSheetName.Name = "txtSheetName";
            this.txtSheetName.Size = new System.Drawing.Size(146, 20);
            this.txtSheetName.TabIndex = 6;
            // 
            // lblSource
            // 
            this.lblSource.Location = new System.Drawing.Point(288, 40);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(95, 13);
            this.lblSource.TabIndex = 18;
            this.lblSource.Text = "Source:";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // rbSourceWholeTable
            // 
            this.rbSourceWholeTable.AutoSize = true;
            this.rbSourceWholeTable.Checked = true;
            this.rbSourceWholeTable.Location = new System.Drawing.Point(3, 3);
            this.rbSourceWholeTable.Name = "rbSourceWholeTable";
            this.rbSourceWholeTable.Size = new System.Drawing.Size(82, 17);
            this.rbSourceWholeTable.TabIndex = 0;
            this.rbSourceWholeTable.TabStop = true;
            this.rbSourceWholeTable.Text = "Whole table";
            this.rbSourceWholeTable.UseVisualStyleBackColor = true;
            // 
            // rbSourceCurrentSelection
            // 
            this.rbSourceCurrentSelection.AutoSize = true;
            this.rbSourceCurrentSelection.Location = new System.Drawing.Point(3, 26);
            this.rbSourceCurrentSelection.Name = "rbSourceCurrentSelection";
            this.rbSourceCurrentSelection.Size = new System.Drawing.Size(104, 17);
            this.rbSourceCurrentSelection.TabIndex = 1;
            this.rbSourceCurrentSelection.Text = "Current selection";
            this.rbSourceCurrentSelection.UseVisualStyleBackColor = true;
            // 
            // rbSourceFromCell
            // 
            this.rbSourceFromCell.AutoSize = true;
            this.rbSourceFromCell.Location = new System.Drawing.Point(3, 49);
            this.rbSourceFromCell.Name = "rbSourceFromCell";
            this.rbSourceFromCell.Size = new System.Drawing.Size(67, 17);
            this.rbSourceFromCell.TabIndex = 2;
            this.rbSourceFromCell.Text = "From cell";
            this.rbSourceFromCell.UseVisualStyleBackColor = true;
            this.rbSourceFromCell.CheckedChanged += new System.EventHandler(this.rbSourceFromCell_CheckedChanged);
            // 
            // txtFromCellRow
            // 
            this.txtFromCellRow.Enabled = false;
            this.txtFromCellRow.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtFromCellRow.Location = new System.Drawing.Point(76, 48);
            this.txtFromCellRow.Name = "txtFromCellRow";
            this.txtFromCellRow.Size = new System.Drawing.Size(53, 20);
            this.txtFromCellRow.TabIndex = 3;
            this.txtFromCellRow.Text = "Row";
            this.txtFromCellRow.GotFocus += new System.EventHandler(this.TextBoxRowCol_GotFocus);
            this.txtFromCellRow.LostFocus += new System.EventHandler(this.TextBoxRowCol_LostFocus);
            // 
            // txtFromCellCol
            // 
            this.txtFromCellCol.Enabled = false;
            this.txtFromCellCol.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtFromCellCol.Location = new System.Drawing.Point(135, 48);
            this.txtFromCellCol.Name = "txtFromCellCol";
            this.txtFromCellCol.Size = new System.Drawing.Size(53, 20);
            this.txtFromCellCol.TabIndex = 4;
            this.txtFromCellCol.Text = "Col";
            this.txtFromCellCol.GotFocus += new System.EventHandler(this.TextBoxRowCol_GotFocus);
            this.txtFromCellCol.LostFocus += new System.EventHandler(this.TextBoxRowCol_LostFocus);
            // 
            // pnlSource
            // 
            this.pnlSource.Controls.Add(this.pnlSourceTabWarning);
            this.pnlSource.Controls.Add(this.rbSourceWholeTable);
            this.pnlSource.Controls.Add(this.txtFromCellCol);
            this.pnlSource.Controls.Add(this.rbSourceCurrentSelection);
            this.pnlSource.Controls.Add(this.txtFromCellRow);
            this.pnlSource.Controls.Add(this.rbSourceFromCell);
            this.pnlSource.Location = new System.Drawing.Point(389, 36);
            this.pnlSource.Name = "pnlSource";
            this.pnlSource.Size = new System.Drawing.Size(262, 72);
            this.pnlSource.TabIndex = 1;
            // 
            // pnlSourceTabWarning
            // 
            this.pnlSourceTabWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.pnlSourceTabWarning.Location = new System.Drawing.Point(110, 5);
            this.pnlSourceTabWarning.Name = "pnlSourceTabWarning";
            this.pnlSourceTabWarning.Size = new System.Drawing.Size(150, 38);
            this.pnlSourceTabWarning.TabIndex = 5;
            this.pnlSourceTabWarning.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnExportAllTabs
            // 
            this.btnExportAllTabs.Location = new System.Drawing.Point(561, 597);
            this.btnExportAllTabs.Name = "btnExportAllTabs";
            this.btnExportAllTabs.Size = new System.Drawing.Size(83, 30);
            this.btnExportAllTabs.TabIndex = 10;
            this.btnExportAllTabs.Text = "Export all tabs";
            this.btnExportAllTabs.UseVisualStyleBackColor = true;
            this.btnExportAllTabs.Click += new System.EventHandler(this.btnExportAllTabs_Click);
            // 
            // chkAutomaticUpdate
            // 
            this.chkAutomaticUpdate.AutoSize = true;
            this.chkAutomaticUpdate.Checked = true;
            this.chkAutomaticUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutomaticUpdate.Location = new System.Drawing.Point(12, 605);
            this.chkAutomaticUpdate.Name = "chkAutomaticUpdate";
            this.chkAutomaticUpdate.Size = new System.Drawing.Size(109, 17);
            this.chkAutomaticUpdate.TabIndex = 6;
            this.chkAutomaticUpdate.Text = "Automatic update";
            this.chkAutomaticUpdate.UseVisualStyleBackColor = true;
            this.chkAutomaticUpdate.CheckedChanged += new System.EventHandler(this.chkAutomaticUpdate_CheckedChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(127, 597);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(83, 30);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // chkInOtherSheet
            // 
            this.chkInOtherSheet.AutoSize = true;
            this.chkInOtherSheet.Enabled = false;
            this.chkInOtherSheet.Location = new System.Drawing.Point(107, 45);
            this.chkInOtherSheet.Name = "chkInOtherSheet";
            this.chkInOtherSheet.Size = new System.Drawing.Size(106, 17);
            this.chkInOtherSheet.TabIndex = 4;
            this.chkInOtherSheet.Text = "In an other sheet";
            this.chkInOtherSheet.UseVisualStyleBackColor = true;
            // 
            // chkCubeScriptBelowTable
            // 
            this.chkCubeScriptBelowTable.AutoSize = true;
            this.chkCubeScriptBelowTable.Location = new System.Drawing.Point(87, 93);
            this.chkCubeScriptBelowTable.Name = "chkCubeScriptBelowTable";
            this.chkCubeScriptBelowTable.Size = new System.Drawing.Size(173, 17);
            this.chkCubeScriptBelowTable.TabIndex = 7;
            this.chkCubeScriptBelowTable.Text = "Include CubeScript below table";
            this.chkCubeScriptBelowTable.UseVisualStyleBackColor = true;
            // 
            // pnlCopyMode
            // 
            this.pnlCopyMode.Controls.Add(this.rbCopyModePivotableTable);
            this.pnlCopyMode.Controls.Add(this.rbCopyModeFlatTable);
            this.pnlCopyMode.Controls.Add(this.rbCopyModeCubeBrowser);
            this.pnlCopyMode.Location = new System.Drawing.Point(389, 111);
            this.pnlCopyMode.Name = "pnlCopyMode";
            this.pnlCopyMode.Size = new System.Drawing.Size(262, 69);
            this.pnlCopyMode.TabIndex = 2;
            // 
            // rbCopyModePivotableTable
            // 
            this.rbCopyModePivotableTable.AutoSize = true;
            this.rbCopyModePivotableTable.Location = new System.Drawing.Point(3, 49);
            this.rbCopyModePivotableTable.Name = "rbCopyModePivotableTable";
            this.rbCopyModePivotableTable.Size = new System.Drawing.Size(162, 17);
            this.rbCopyModePivotableTable.TabIndex = 3;
            this.rbCopyModePivotableTable.Text = "Pivotable table (ignore Sums)";
            this.rbCopyModePivotableTable.UseVisualStyleBackColor = true;
            this.rbCopyModePivotableTable.CheckedChanged += new System.EventHandler(this.rbCopyMode_CheckedChanged);
            // 
            // rbCopyModeFlatTable
            // 
            this.rbCopyModeFlatTable.AutoSize = true;
            this.rbCopyModeFlatTable.Location = new System.Drawing.Point(3, 26);
            this.rbCopyModeFlatTable.Name = "rbCopyModeFlatTable";
            this.rbCopyModeFlatTable.Size = new System.Drawing.Size(142, 17);
            this.rbCopyModeFlatTable.TabIndex = 2;
            this.rbCopyModeFlatTable.Text = "Flat table (unmerge cells)";
            this.rbCopyModeFlatTable.UseVisualStyleBackColor = true;
            this.rbCopyModeFlatTable.CheckedChanged += new System.EventHandler(this.rbCopyMode_CheckedChanged);
            // 
            // rbCopyModeCubeBrowser
            // 
            this.rbCopyModeCubeBrowser.AutoSize = true;
            this.rbCopyModeCubeBrowser.Location = new System.Drawing.Point(3, 3);
            this.rbCopyModeCubeBrowser.Name = "rbCopyModeCubeBrowser";
            this.rbCopyModeCubeBrowser.Size = new System.Drawing.Size(120, 17);
            this.rbCopyModeCubeBrowser.TabIndex = 1;
            this.rbCopyModeCubeBrowser.Text = "CubeBrowser format";
            this.rbCopyModeCubeBrowser.UseVisualStyleBackColor = true;
            this.rbCopyModeCubeBrowser.CheckedChanged += new System.EventHandler(this.rbCopyMode_CheckedChanged);
            // 
            // lblFormat
            // 
            this.lblFormat.Location = new System.Drawing.Point(288, 188);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(95, 13);
            this.lblFormat.TabIndex = 22;
            this.lblFormat.Text = "Format:";
            this.lblFormat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlFormat
            // 
            this.pnlFormat.Controls.Add(this.rbFormatCsv);
            this.pnlFormat.Controls.Add(this.rbFormatExcel);
            this.pnlFormat.Location = new System.Drawing.Point(389, 184);
            this.pnlFormat.Name = "pnlFormat";
            this.pnlFormat.Size = new System.Drawing.Size(262, 24);
            this.pnlFormat.TabIndex = 3;
            // 
            // rbFormatCsv
            // 
            this.rbFormatCsv.AutoSize = true;
            this.rbFormatCsv.Location = new System.Drawing.Point(70, 4);
            this.rbFormatCsv.Name = "rbFormatCsv";
            this.rbFormatCsv.Size = new System.Drawing.Size(46, 17);
            this.rbFormatCsv.TabIndex = 1;
            this.rbFormatCsv.Text = "CSV";
            this.rbFormatCsv.UseVisualStyleBackColor = true;
            this.rbFormatCsv.CheckedChanged += new System.EventHandler(this.rbFormat_CheckedChanged);
            // 
            // rbFormatExcel
            // 
            this.rbFormatExcel.AutoSize = true;
            this.rbFormatExcel.Checked = true;
            this.rbFormatExcel.Location = new System.Drawing.Point(3, 4);
            this.rbFormatExcel.Name = "rbFormatExcel";
            this.rbFormatExcel.Size = new System.Drawing.Size(51, 17);
            this.rbFormatExcel.TabIndex = 0;
            this.rbFormatExcel.TabStop = true;
            this.rbFormatExcel.Text = "Excel";
            this.rbFormatExcel.UseVisualStyleBackColor = true;
            this.rbFormatExcel.CheckedChanged += new System.EventHandler(this.rbFormat_CheckedChanged);
            // 
            // pnlExportSettingsExcel
            // 
            this.pnlExportSettingsExcel.Controls.Add(this.chkColorHeaders);
            this.pnlExportSettingsExcel.Controls.Add(this.lblDestination);
            this.pnlExportSettingsExcel.Controls.Add(this.txtDestinationRow);
            this.pnlExportSettingsExcel.Controls.Add(this.txtDestinationCol);
            this.pnlExportSettingsExcel.Controls.Add(this.btnChooseColor);
            this.pnlExportSettingsExcel.Controls.Add(this.chkCubeScriptBelowTable);
            this.pnlExportSettingsExcel.Controls.Add(this.chkExportInfoTable);
            this.pnlExportSettingsExcel.Controls.Add(this.chkInOtherSheet);
            this.pnlExportSettingsExcel.Controls.Add(this.chkSetSheetName);
            this.pnlExportSettingsExcel.Controls.Add(this.txtSheetName);
            this.pnlExportSettingsExcel.Controls.Add(this.chkMultipleTables);
            this.pnlExportSettingsExcel.Controls.Add(this.grbMultipleTables);
            this.pnlExportSettingsExcel.Location = new System.Drawing.Point(305, 237);
            this.pnlExportSettingsExcel.Name = "pnlExportSettingsExcel";
            this.pnlExportSettingsExcel.Size = new System.Drawing.Size(346, 337);
            this.pnlExportSettingsExcel.TabIndex = 5;
            // 
            // pnlExportSettingsCsv
            // 
            this.pnlExportSettingsCsv.Controls.Add(this.lblDelimiter);
            this.pnlExportSettingsCsv.Location = new System.Drawing.Point(305, 237);
            this.pnlExportSettingsCsv.Name = "pnlExportSettingsCsv";
            this.pnlExportSettingsCsv.Size = new System.Drawing.Size(346, 43);
            this.pnlExportSettingsCsv.TabIndex = 5;
            this.pnlExportSettingsCsv.Visible = false;
            // 
            // lblDelimiter
            // 
            this.lblDelimiter.Location = new System.Drawing.Point(84, 6);
            this.lblDelimiter.Margin = new System.Windows.Forms.Padding(0);
            this.lblDelimiter.Name = "lblDelimiter";
            this.lblDelimiter.Size = new System.Drawing.Size(256, 31);
            this.lblDelimiter.TabIndex = 0;
            this.lblDelimiter.Text = "To alter delimiter, use \"List separator\" region setting\r\nin Control Panel";
            // 
            // ExcelExporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 640);
            this.Controls.Add(this.pnlExportSettingsCsv);
            this.Controls.Add(this.pnlFormat);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.pnlCopyMode);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.chkAutomaticUpdate);
            this.Controls.Add(this.btnExportAllTabs);
            this.Controls.Add(this.pnlSource);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.prbProgress);
            this.Controls.Add(this.tvWorksheet);
            this.Controls.Add(this.lblExportSettings);
            this.Controls.Add(this.lblCopyMode);
            this.Controls.Add(this.chkReplaceBlanks);
            this.Controls.Add(this.lblWorksheet);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.pnlExportSettingsExcel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelExporter";
            this.Text = "Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExcelExporter_Close);
            this.Load += new System.EventHandler(this.ExcelExporter_Load);
            this.grbMultipleTables.ResumeLayout(false);
            this.grbMultipleTables.PerformLayout();
            this.pnlSource.ResumeLayout(false);
            this.pnlSource.PerformLayout();
            this.pnlCopyMode.ResumeLayout(false);
            this.pnlCopyMode.PerformLayout();
            this.pnlFormat.ResumeLayout(false);
            this.pnlFormat.PerformLayout();
            this.pnlExportSettingsExcel.ResumeLayout(false);
            this.pnlExportSettingsExcel.PerformLayout();
            this.pnlExportSettingsCsv.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
