using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ShaleWellModel
{
    partial class ShaleWellModelDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblLeadText;
        private Panel pnlPdp;
        private Label lblPdp;
        private Label lblLastPdpForecastYear;
        private Label lblHistoryCutOffMonth;
        private Label lblTimelineForWellLevelAggregation;
        private Panel pnlPudTypeCurve;
        private Label lblPud;
        private Label lblMonthsForWellLevelAggregation;
        private Label lblMinimumReportedProductionMonths;
        private Label lblPopVintagesFromTo;
        private Panel pnlDrillingActivityHistory;
        private Label lblDrillingActivityHistory;
        private Label lblDrillingHistoryCutOffMonth;
        private NumericUpDown numPdpYearFrom;
        private NumericUpDown numPdpYearTo;
        private Label lblTo;
        private NumericUpDown numPdpLastForecastYear;
        private DateTimePicker dtpHistoryMonth;
        private Label lblPudTo;
        private NumericUpDown numMonthsForWellAggregation;
        private NumericUpDown numMinProdMonths;
        private DateTimePicker dtpPopVintagesTo;
        private DateTimePicker dtpPopVintagesFrom;
        private DateTimePicker dtpdrillingHistoryCutOffMonth;
        private Button btnReadMe;
        private Button btnCancel;
        private Button btnCreate;
        private Label lblStatus;
        private ToolTip toolTip1;
        private Label label1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblLeadText = new System.Windows.Forms.Label();
            this.pnlPdp = new System.Windows.Forms.Panel();
            this.numPdpLastForecastYear = new System.Windows.Forms.NumericUpDown();
            this.dtpHistoryMonth = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.numPdpYearTo = new System.Windows.Forms.NumericUpDown();
            this.numPdpYearFrom = new System.Windows.Forms.NumericUpDown();
            this.lblLastPdpForecastYear = new System.Windows.Forms.Label();
            this.lblHistoryCutOffMonth = new System.Windows.Forms.Label();
            this.lblTimelineForWellLevelAggregation = new System.Windows.Forms.Label();
            this.lblPdp = new System.Windows.Forms.Label();
            this.pnlPudTypeCurve = new System.Windows.Forms.Panel();
            this.dtpPopVintagesTo = new System.Windows.Forms.DateTimePicker();
            this.dtpPopVintagesFrom = new System.Windows.Forms.DateTimePicker();
            this.numMonthsForWellAggregation = new System.Windows.Forms.NumericUpDown();
            this.numMinProdMonths = new System.Windows.Forms.NumericUpDown();
            this.lblPudTo = new System.Windows.Forms.Label();
            this.lblMonthsForWellLevelAggregation = new System.Windows.Forms.Label();
            this.lblMinimumReportedProductionMonths = new System.Windows.Forms.Label();
            this.lblPopVintagesFromTo = new System.Windows.Forms.Label();
            this.lblPud = new System.Windows.Forms.Label();
            this.pnlDrillingActivityHistory = new System.Windows.Forms.Panel();
            this.dtpdrillingHistoryCutOffMonth = new System.Windows.Forms.DateTimePicker();
            this.lblDrillingHistoryCutOffMonth = new System.Windows.Forms.Label();
            this.lblDrillingActivityHistory = new System.Windows.Forms.Label();
            this.btnReadMe = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.pnlPdp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPdpLastForecastYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPdpYearTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPdpYearFrom)).BeginInit();
            this.pnlPudTypeCurve.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMonthsForWellAggregation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinProdMonths)).BeginInit();
            this.pnlDrillingActivityHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLeadText
            // 
            this.lblLeadText.AutoSize = true;
            this.lblLeadText.Location = new System.Drawing.Point(13, 13);
            this.lblLeadText.Name = "lblLeadText";
            this.lblLeadText.Size = new System.Drawing.Size(666, 13);
            this.lblLeadText.TabIndex = 0;
            this.lblLeadText.Text = "Please specify parameters to generate PDP forecast, PUD type curve and the latest history month with complete coverage of drilling activity.";
            // 
            // pnlPdp
            // 
            this.pnlPdp.Controls.Add(this.numPdpLastForecastYear);
            this.pnlPdp.Controls.Add(this.dtpHistoryMonth);
            this.pnlPdp.Controls.Add(this.lblTo);
            this.pnlPdp.Controls.Add(this.numPdpYearTo);
            this.pnlPdp.Controls.Add(this.numPdpYearFrom);
            this.pnlPdp.Controls.Add(this.lblLastPdpForecastYear);
            this.pnlPdp.Controls.Add(this.lblHistoryCutOffMonth);
            this.pnlPdp.Controls.Add(this.lblTimelineForWellLevelAggregation);
            this.pnlPdp.Controls.Add(this.lblPdp);
            this.pnlPdp.Location = new System.Drawing.Point(12, 53);
            this.pnlPdp.Name = "pnlPdp";
            this.pnlPdp.Size = new System.Drawing.Size(648, 106);
            this.pnlPdp.TabIndex = 1;
            // 
            // numPdpLastForecastYear
            // 
            this.numPdpLastForecastYear.Location = new System.Drawing.Point(280, 78);
            this.numPdpLastForecastYear.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPdpLastForecastYear.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPdpLastForecastYear.Name = "numPdpLastForecastYear";
            this.numPdpLastForecastYear.Size = new System.Drawing.Size(61, 20);
            this.numPdpLastForecastYear.TabIndex = 8;
            this.numPdpLastForecastYear.Value = new decimal(new int[] {
            2060,
            0,
            0,
            0});
            // 
            // dtpHistoryMonth
            // 
            this.dtpHistoryMonth.CustomFormat = "MM/yyyy";
            this.dtpHistoryMonth.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpHistoryMonth.Location = new System.Drawing.Point(280, 52);
            this.dtpHistoryMonth.Name = "dtpHistoryMonth";
            this.dtpHistoryMonth.Size = new System.Drawing.Size(94, 20);
            this.dtpHistoryMonth.TabIndex = 7;
            this.dtpHistoryMonth.Value = System.DateTime.Now.AddMonths(-2);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(348, 28);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(16, 13);
            this.lblTo.TabIndex = 6;
            this.lblTo.Text = "to";
            // 
            // numPdpYearTo
            // 
            this.numPdpYearTo.Location = new System.Drawing.Point(374, 25);
            this.numPdpYearTo.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPdpYearTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPdpYearTo.Name = "numPdpYearTo";
            this.numPdpYearTo.Size = new System.Drawing.Size(61, 20);
            this.numPdpYearTo.TabIndex = 5;
            this.numPdpYearTo.Value = new decimal(new int[] {
            System.DateTime.Now.Year + 3,
            0,
            0,
            0});
            // 
            // numPdpYearFrom
            // 
            this.numPdpYearFrom.Location = new System.Drawing.Point(280, 25);
            this.numPdpYearFrom.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPdpYearFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPdpYearFrom.Name = "numPdpYearFrom";
            this.numPdpYearFrom.Size = new System.Drawing.Size(61, 20);
            this.numPdpYearFrom.TabIndex = 4;
            this.numPdpYearFrom.Value = new decimal(new int[] {
            2017,
            0,
            0,
            0});
            // 
            // lblLastPdpForecastYear
            // 
            this.lblLastPdpForecastYear.AutoSize = true;
            this.lblLastPdpForecastYear.Location = new System.Drawing.Point(4, 75);
            this.lblLastPdpForecastYear.Name = "lblLastPdpForecastYear";
            this.lblLastPdpForecastYear.Size = new System.Drawing.Size(119, 13);
            this.lblLastPdpForecastYear.TabIndex = 3;
            this.lblLastPdpForecastYear.Text = "Last PDP forecast year:";
            // 
            // lblHistoryCutOffMonth
            // 
            this.lblHistoryCutOffMonth.AutoSize = true;
            this.lblHistoryCutOffMonth.Location = new System.Drawing.Point(4, 52);
            this.lblHistoryCutOffMonth.Name = "lblHistoryCutOffMonth";
            this.lblHistoryCutOffMonth.Size = new System.Drawing.Size(107, 13);
            this.lblHistoryCutOffMonth.TabIndex = 2;
            this.lblHistoryCutOffMonth.Text = "History cut-off month:";
            // 
            // lblTimelineForWellLevelAggregation
            // 
            this.lblTimelineForWellLevelAggregation.AutoSize = true;
            this.lblTimelineForWellLevelAggregation.Location = new System.Drawing.Point(4, 28);
            this.lblTimelineForWellLevelAggregation.Name = "lblTimelineForWellLevelAggregation";
            this.lblTimelineForWellLevelAggregation.Size = new System.Drawing.Size(270, 13);
            this.lblTimelineForWellLevelAggregation.TabIndex = 1;
            this.lblTimelineForWellLevelAggregation.Text = "Timeline for well-level aggregation (history and forecast):";
            this.toolTip1.SetToolTip(this.lblTimelineForWellLevelAggregation, "To be provided by John Smith");
            // 
            // lblPdp
            // 
            this.lblPdp.AutoSize = true;
            this.lblPdp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPdp.Location = new System.Drawing.Point(4, 4);
            this.lblPdp.Name = "lblPdp";
            this.lblPdp.Size = new System.Drawing.Size(32, 13);
            this.lblPdp.TabIndex = 0;
            this.lblPdp.Text = "PDP";
            // 
            // pnlPudTypeCurve
            // 
            this.pnlPudTypeCurve.Controls.Add(this.dtpPopVintagesTo);
            this.pnlPudTypeCurve.Controls.Add(this.dtpPopVintagesFrom);
            this.pnlPudTypeCurve.Controls.Add(this.numMonthsForWellAggregation);
            this.pnlPudTypeCurve.Controls.Add(this.numMinProdMonths);
            this.pnlPudTypeCurve.Controls.Add(this.lblPudTo);
            this.pnlPudTypeCurve.Controls.Add(this.lblMonthsForWellLevelAggregation);
            this.pnlPudTypeCurve.Controls.Add(this.lblMinimumReportedProductionMonths);
            this.pnlPudTypeCurve.Controls.Add(this.lblPopVintagesFromTo);
            this.pnlPudTypeCurve.Controls.Add(this.lblPud);
            this.pnlPudTypeCurve.Location = new System.Drawing.Point(12, 177);
            this.pnlPudTypeCurve.Name = "pnlPudTypeCurve";
            this.pnlPudTypeCurve.Size = new System.Drawing.Size(648, 106);
            this.pnlPudTypeCurve.TabIndex = 2;
            // 
            // dtpPopVintagesTo
            // 
            this.dtpPopVintagesTo.CustomFormat = "MM/yyyy";
            this.dtpPopVintagesTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPopVintagesTo.Location = new System.Drawing.Point(402, 21);
            this.dtpPopVintagesTo.Name = "dtpPopVintagesTo";
            this.dtpPopVintagesTo.Size = new System.Drawing.Size(94, 20);
            this.dtpPopVintagesTo.TabIndex = 12;
            this.dtpPopVintagesTo.Value = new System.DateTime(System.DateTime.Now.Year + 1, 12, 1, 0, 0, 0, 0);
            // 
            // dtpPopVintagesFrom
            // 
            this.dtpPopVintagesFrom.CustomFormat = "MM/yyyy";
            this.dtpPopVintagesFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPopVintagesFrom.Location = new System.Drawing.Point(280, 21);
            this.dtpPopVintagesFrom.Name = "dtpPopVintagesFrom";
            this.dtpPopVintagesFrom.Size = new System.Drawing.Size(94, 20);
            this.dtpPopVintagesFrom.TabIndex = 9;
            this.dtpPopVintagesFrom.Value = new System.DateTime(System.DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
            // 
            // numMonthsForWellAggregation
            // 
            this.numMonthsForWellAggregation.Location = new System.Drawing.Point(280, 74);
            this.numMonthsForWellAggregation.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numMonthsForWellAggregation.Name = "numMonthsForWellAggregation";
            this.numMonthsForWellAggregation.Size = new System.Drawing.Size(61, 20);
            this.numMonthsForWellAggregation.TabIndex = 11;
            this.numMonthsForWellAggregation.Value = new decimal(new int[] {
            47,
            0,
            0,
            0});
            // 
            // numMinProdMonths
            // 
            this.numMinProdMonths.Location = new System.Drawing.Point(280, 48);
            this.numMinProdMonths.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numMinProdMonths.Name = "numMinProdMonths";
            this.numMinProdMonths.Size = new System.Drawing.Size(61, 20);
            this.numMinProdMonths.TabIndex = 10;
            this.numMinProdMonths.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // lblPudTo
            // 
            this.lblPudTo.AutoSize = true;
            this.lblPudTo.Location = new System.Drawing.Point(380, 25);
            this.lblPudTo.Name = "lblPudTo";
            this.lblPudTo.Size = new System.Drawing.Size(16, 13);
            this.lblPudTo.TabIndex = 9;
            this.lblPudTo.Text = "to";
            // 
            // lblMonthsForWellLevelAggregation
            // 
            this.lblMonthsForWellLevelAggregation.AutoSize = true;
            this.lblMonthsForWellLevelAggregation.Location = new System.Drawing.Point(4, 78);
            this.lblMonthsForWellLevelAggregation.Name = "lblMonthsForWellLevelAggregation";
            this.lblMonthsForWellLevelAggregation.Size = new System.Drawing.Size(165, 13);
            this.lblMonthsForWellLevelAggregation.TabIndex = 6;
            this.lblMonthsForWellLevelAggregation.Text = "Months for well-level aggregation:";
            // 
            // lblMinimumReportedProductionMonths
            // 
            this.lblMinimumReportedProductionMonths.AutoSize = true;
            this.lblMinimumReportedProductionMonths.Location = new System.Drawing.Point(4, 55);
            this.lblMinimumReportedProductionMonths.Name = "lblMinimumReportedProductionMonths";
            this.lblMinimumReportedProductionMonths.Size = new System.Drawing.Size(183, 13);
            this.lblMinimumReportedProductionMonths.TabIndex = 5;
            this.lblMinimumReportedProductionMonths.Text = "Minimum reported production months:";
            // 
            // lblPopVintagesFromTo
            // 
            this.lblPopVintagesFromTo.AutoSize = true;
            this.lblPopVintagesFromTo.Location = new System.Drawing.Point(4, 31);
            this.lblPopVintagesFromTo.Name = "lblPopVintagesFromTo";
            this.lblPopVintagesFromTo.Size = new System.Drawing.Size(110, 13);
            this.lblPopVintagesFromTo.TabIndex = 4;
            this.lblPopVintagesFromTo.Text = "POP vintages from to:";
            // 
            // lblPud
            // 
            this.lblPud.AutoSize = true;
            this.lblPud.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPud.Location = new System.Drawing.Point(4, 6);
            this.lblPud.Name = "lblPud";
            this.lblPud.Size = new System.Drawing.Size(102, 13);
            this.lblPud.TabIndex = 1;
            this.lblPud.Text = "PUD Type Curve";
            // 
            // pnlDrillingActivityHistory
            // 
            this.pnlDrillingActivityHistory.Controls.Add(this.dtpdrillingHistoryCutOffMonth);
            this.pnlDrillingActivityHistory.Controls.Add(this.lblDrillingHistoryCutOffMonth);
            this.pnlDrillingActivityHistory.Controls.Add(this.lblDrillingActivityHistory);
            this.pnlDrillingActivityHistory.Location = new System.Drawing.Point(12, 306);
            this.pnlDrillingActivityHistory.Name = "pnlDrillingActivityHistory";
            this.pnlDrillingActivityHistory.Size = new System.Drawing.Size(648, 62);
            this.pnlDrillingActivityHistory.TabIndex = 3;
            // 
            // dtpdrillingHistoryCutOffMonth
            // 
            this.dtpdrillingHistoryCutOffMonth.CustomFormat = "MM/yyyy";
            this.dtpdrillingHistoryCutOffMonth.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpdrillingHistoryCutOffMonth.Location = new System.Drawing.Point(280, 25);
            this.dtpdrillingHistoryCutOffMonth.Name = "dtpdrillingHistoryCutOffMonth";
            this.dtpdrillingHistoryCutOffMonth.Size = new System.Drawing.Size(94, 20);
            this.dtpdrillingHistoryCutOffMonth.TabIndex = 10;
            // 
            // lblDrillingHistoryCutOffMonth
            // 
            this.lblDrillingHistoryCutOffMonth.AutoSize = true;
            this.lblDrillingHistoryCutOffMonth.Location = new System.Drawing.Point(4, 32);
            this.lblDrillingHistoryCutOffMonth.Name = "lblDrillingHistoryCutOffMonth";
            this.lblDrillingHistoryCutOffMonth.Size = new System.Drawing.Size(107, 13);
            this.lblDrillingHistoryCutOffMonth.TabIndex = 8;
            this.lblDrillingHistoryCutOffMonth.Text = "History cut-off month:";
            // 
            // lblDrillingActivityHistory
            // 
            this.lblDrillingActivityHistory.AutoSize = true;
            this.lblDrillingActivityHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDrillingActivityHistory.Location = new System.Drawing.Point(4, 9);
            this.lblDrillingActivityHistory.Name = "lblDrillingActivityHistory";
            this.lblDrillingActivityHistory.Size = new System.Drawing.Size(135, 13);
            this.lblDrillingActivityHistory.TabIndex = 7;
            this.lblDrillingActivityHistory.Text = "Drilling Activity History";
            // 
            // btnReadMe
            // 
            this.btnReadMe.Location = new System.Drawing.Point(395, 384);
            this.btnReadMe.Name = "btnReadMe";
            this.btnReadMe.Size = new System.Drawing.Size(75, 23);
            this.btnReadMe.TabIndex = 4;
            this.btnReadMe.Text = "Read me";
            this.btnReadMe.UseVisualStyleBackColor = true;
            this.btnReadMe.Click += new System.EventHandler(this.btnReadMe_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(487, 384);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(585, 384);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 6;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(14, 384);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(37, 13);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "Status";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Timeline for well-level aggregation (history and forecast)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(269, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "The parameters will be applied to your current selection.";
            // 
            // ShaleWellModelDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 428);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnReadMe);
            this.Controls.Add(this.pnlDrillingActivityHistory);
            this.Controls.Add(this.pnlPudTypeCurve);
            this.Controls.Add(this.pnlPdp);
            this.Controls.Add(this.lblLeadText);
            this.Name = "ShaleWellModelDialog";
            this.Text = "PDP and Type Curve Analysis";
            this.pnlPdp.ResumeLayout(false);
            this.pnlPdp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPdpLastForecastYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPdpYearTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPdpYearFrom)).EndInit();
            this.pnlPudTypeCurve.ResumeLayout(false);
            this.pnlPudTypeCurve.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMonthsForWellAggregation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinProdMonths)).EndInit();
            this.pnlDrillingActivityHistory.ResumeLayout(false);
            this.pnlDrillingActivityHistory.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
