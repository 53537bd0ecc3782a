/*
 * Preferences panel that lets the user pick the active tab's chart type from a list, and hosts a
 * ChartStyleControlsManager for the style options of that type. Picking an entry writes the type
 * into the active tab's ChartConfiguration and has the manager refresh. ConfigurationChanged works
 * the other way: it reloads the manager and selects the list entry that matches the stored type.
 * The suspended flag keeps that selection from being written back, and the panel's height follows
 * the manager's height.
 */
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.Preferences;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls;

namespace Jallalin.ZalnoZa.Controls.Preferences {
    public class ChartStylePanel :  OptionsPanel {
        private IContainer components;
        private GroupBox groupBox1;
        private Label lblHeader;
        private ListBox lstChartType;
        private ChartStyleControlsManager chartStyleControlsManager1;
        /// <summary>
        /// Starts true so no selection is acted on until the constructor's ConfigurationChanged
        /// call has selected the stored type; that call clears it.
        /// </summary>
        private bool suspended = true;
        
        
        public ChartStylePanel() {
            this.InitializeComponent();
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.Line));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.LineStacked));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.LineStacked100));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.Area));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.AreaStacked));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.AreaStacked100));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnClustred));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnStacked));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnStacked100));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnGant));
            this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnWaterfall));
            // Bar, pie, XY and scatter types are listed only when the active tab is a Tab with no
            // slave tabs; otherwise the list ends at the column types.
            if (TabPanel.MainInstance.ActiveTab is Tab && ((Tab)TabPanel.MainInstance.ActiveTab).SlaveTabs.Count == 0) {
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarClustred));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarStacked));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarStacked100));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarGant));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarWaterfall));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.Pie));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.XyChart));
                this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.Scatter));

                // XyBox is added only for an internal user license, and only inside the branch
                // above.
                if (Datastructure.License.UserLicense.Instance.Internal){
                    this.lstChartType.Items.Add(new ChartTypeListItem(ChartType.XyBox));
                }
            }

            // Subscribed before ConfigurationChanged so that any resize of the manager is followed
            // by the panel.
            chartStyleControlsManager1.SizeChanged += chartStyleControlsManager1_SizeChanged;
            
            this.ConfigurationChanged();
        }

        private void chartStyleControlsManager1_SizeChanged(object sender, EventArgs e)
        {
            // Keeps 350 pixels above the manager for the header and chart type group; for example,
            // a manager 215 high gives a panel height of 565.
            Size = new System.Drawing.Size(Width, 350 + chartStyleControlsManager1.Height);
        }

        /// <summary>
        /// The manager rebuilds for the current chart type first, so the resize uses its new
        /// height.
        /// </summary>
        void SetGroupboxOptions() {
            this.chartStyleControlsManager1.ChartTypeChanged();
            this.Size = new System.Drawing.Size(this.Width, 350 + this.chartStyleControlsManager1.Height);
        }
        
        void lstChartType_SelectedIndexChanged(object sender, EventArgs e) {
            // Ignores selections made by ConfigurationChanged, so loading a configuration doesn't
            // write the same chart type back.
            if (this.suspended)
                return;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType = ((ChartTypeListItem)this.lstChartType.SelectedItem).ChartType;
            
            this.SetGroupboxOptions();
        }
        
        public override void ConfigurationChanged() {
            base.ConfigurationChanged();
            this.SetGroupboxOptions();
            // Setting SelectedIndex below raises SelectedIndexChanged; this flag makes that
            // handler return at once.
            this.suspended = true;
            this.chartStyleControlsManager1.ConfigurationChanged();
            ChartConfiguration cc = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            // Linear search for the stored type: the first match wins, and if none matches, the
            // previous selection stays as it was.
            for (int n = 0; n < this.lstChartType.Items.Count; n++) {
                if (((ChartTypeListItem)this.lstChartType.Items[n]).ChartType == cc.ChartType) {
                    this.lstChartType.SelectedIndex = n;
                    break;
                }
            }
            this.suspended = false;
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        
        /// <summary>
        /// The manager is placed at y 334, just under the chart type group, and the list's
        /// SelectedIndexChanged handler is wired here.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstChartType = new System.Windows.Forms.ListBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.chartStyleControlsManager1 = new ChartStyleControlsManager();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstChartType);
            this.groupBox1.Location = new System.Drawing.Point(17, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(263, 281);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chart type";
            // 
            // lstChartType
            // 
            this.lstChartType.FormattingEnabled = true;
            this.lstChartType.Location = new System.Drawing.Point(23, 33);
            this.lstChartType.Name = "lstChartType";
            this.lstChartType.Size = new System.Drawing.Size(210, 225);
            this.lstChartType.TabIndex = 0;
            this.lstChartType.SelectedIndexChanged += new System.EventHandler(this.lstChartType_SelectedIndexChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(84, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Chart style";
            // 
            // chartStyleControlsManager1
            // 
            this.chartStyleControlsManager1.Location = new System.Drawing.Point(13, 334);
            this.chartStyleControlsManager1.Name = "chartStyleControlsManager1";
            this.chartStyleControlsManager1.Size = new System.Drawing.Size(290, 215);
            this.chartStyleControlsManager1.TabIndex = 6;
            // 
            // ChartStylePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chartStyleControlsManager1);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.groupBox1);
            this.Name = "ChartStylePanel";
            this.Size = new System.Drawing.Size(310, 558);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
