/*
 * Lists the presentations open in the PowerPoint application reached through COM interop, and runs
 * or clears the CUBEAUTO boxes of the selected one. A run subscribes to the presentation's
 * SlideCount, SlideProccessed and Finished events, then starts its Run method on a background
 * thread. Each handler reposts itself to the UI thread before it touches controls. SlideCount
 * sizes the progress bar, SlideProccessed moves it on, and Finished restores the controls. During
 * a run the list and action buttons are disabled and only Cancel can be used.
 */
namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Jallalin.ZalnoZa.Datastructure.License;
    using PowerPoint = Microsoft.Office.Interop.PowerPoint;
    using System.Threading;

    public class PowerpointAutoFiller : System.Windows.Forms.Form
    {
        private PowerPoint.Application PPApp;
        private System.Windows.Forms.Button actionRunAuto;
        private System.Windows.Forms.ListBox presentationList;
        private System.Windows.Forms.Button actionClear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button actionClearAll;
        private Button actionCancel;
        private Thread thread;
        private System.Windows.Forms.GroupBox gbProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblProgressText;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Dictionary<string, string> variables = new Dictionary<string, string>();

        public PowerpointAutoFiller()
        {
            InitializeComponent();
            // Replaces the designer's <cube> placeholder with the name of the active cube from the
            // license singleton.
            actionClear.Text = "Clear all " + UserLicense.Instance.ActiveCube.Name + " CUBEAUTO boxes";
            gbProgress.Enabled = false;
        }

        /// <summary>
        /// Any exception while creating the COM application is shown in a message box and returns
        /// false, which makes OnShown close the form.
        /// </summary>
        private bool connectToPP()
        {
            try
            {
                this.PPApp = new PowerPoint.Application();
                return true;
            }
            catch
            {
                MessageBox.Show("You need Microsoft Powerpoint 2007 to use this feature");
            }
            return false;
        }

        /// <summary>
        /// One-based number of the slide shown as running; it is reset to 1 by pres_SlideCount and
        /// raised by one with each processed slide.
        /// </summary>
        private int slideCounter = 1;

        /// <summary>
        /// The list is filled only when PowerPoint has a window open; otherwise, or if connecting
        /// fails, the form closes.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (connectToPP() && PPApp != null && PPApp.Windows.Count > 0)
            {
                foreach (PowerPoint.Presentation pres in PPApp.Presentations)
                {
                    presentationList.Items.Add(new CubeAutoPresentation(pres));
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Handlers are attached before the thread starts so that no event is missed. Controls are
        /// disabled so that no second run or clear overlaps this one, and pres_Finished or
        /// actionCancel_Click enable them again.
        /// </summary>
        private void actionRunAuto_Click(object sender, System.EventArgs e)
        {
            object selectedItem = presentationList.SelectedItem;
            if (selectedItem != null && selectedItem is CubeAutoPresentation)
            {
                CubeAutoPresentation pres = (CubeAutoPresentation)selectedItem;
                pres.SlideCount += pres_SlideCount;
                pres.SlideProccessed += pres_SlideProccessed;
                pres.Finished += pres_Finished;

                gbProgress.Enabled = true;
                actionClear.Enabled = false;
                actionClearAll.Enabled = false;
                actionRunAuto.Enabled = false;
                presentationList.Enabled = false;
                thread = new Thread(pres.Run);
                thread.Name = "CubeAutoThread";
                thread.Start();
            }
        }

        /// <summary>
        /// Events arrive on the worker thread, so the handler queues itself on the UI thread with
        /// BeginInvoke and returns there. The two handlers below use the same pattern.
        /// </summary>
        private void pres_Finished(int count)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new AutoCubeFinishedHandle(pres_Finished), new object[] { count });
                return;
            }
            string progressText = count.ToString() + " shapes filled.";
            progressText += "\r\nFinished!";
            this.lblProgressText.Text = progressText;
            gbProgress.Enabled = false;
            actionClear.Enabled = true;
            actionClearAll.Enabled = true;
            actionRunAuto.Enabled = true;
            presentationList.Enabled = true;
        }

        private void pres_SlideProccessed(int count)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SlideProccessedHandle(pres_SlideProccessed), new object[] { count });
                return;
            }
            // Holds the bar at Maximum, because setting Value above it would throw; with Maximum
            // 10 and Value 10, it stays at 10.
            if (progressBar1.Value + 1 <= progressBar1.Maximum)
            {
                progressBar1.Value++;
            }
            slideCounter++;
            string progressText = count.ToString() + " shapes filled.";
            progressText += "\r\nRunning " + slideCounter.ToString() + ". slide";
            this.lblProgressText.Text = progressText;
        }

        /// <summary>
        /// Sets the bar to span count slides and restarts the counter for a new run.
        /// </summary>
        private void pres_SlideCount(int count)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SlideCountHandle(pres_SlideCount), new object[] { count });
                return;
            }
            progressBar1.Maximum = count;
            progressBar1.Value = 0;
            slideCounter = 1;
            this.lblProgressText.Text = "Running " + slideCounter.ToString() + ". slide";
        }

        private void actionClear_Click(object sender, System.EventArgs e)
        {
            object selectedItem = presentationList.SelectedItem;
            if (selectedItem != null && selectedItem is CubeAutoPresentation)
            {
                ((CubeAutoPresentation)selectedItem).Clear(false);
            }
        }

        private void actionClearAll_Click(object sender, System.EventArgs e)
        {
            object selectedItem = presentationList.SelectedItem;
            if (selectedItem != null && selectedItem is CubeAutoPresentation)
            {
                ((CubeAutoPresentation)selectedItem).Clear(true);
            }
        }

        /// <summary>
        /// Keeps the three action buttons enabled exactly while something is selected.
        /// </summary>
        private void presentationList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (presentationList.SelectedItems.Count > 0)
            {
                if (!actionClear.Enabled)
                {
                    actionClear.Enabled = true;
                }
                if (!actionClearAll.Enabled)
                {
                    actionClearAll.Enabled = true;
                }
                if (!actionRunAuto.Enabled)
                {
                    actionRunAuto.Enabled = true;
                }
            }
            else
            {
                if (actionClear.Enabled)
                {
                    actionClear.Enabled = false;
                }
                if (actionClearAll.Enabled)
                {
                    actionClearAll.Enabled = false;
                }
                if (actionRunAuto.Enabled)
                {
                    actionRunAuto.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Cancel sits inside gbProgress, which is enabled only while a run is active, so a thread
        /// exists when this runs. After the thread is aborted, the controls come back as in
        /// pres_Finished but without a shape count.
        /// </summary>
        private void actionCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to cancel?", "Cancel", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                thread.Abort();
                thread = null;
                gbProgress.Enabled = false;
                actionClear.Enabled = true;
                actionClearAll.Enabled = true;
                actionRunAuto.Enabled = true;
                presentationList.Enabled = true;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A worker that is still running is aborted before the components are disposed.
            if (disposing && thread != null && thread.IsAlive)
            {
                thread.Abort();
                thread = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// actionCancel is added to gbProgress, not to the form, so it is enabled and disabled with
        /// that group.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerpointAutoFiller));
            this.actionRunAuto = new System.Windows.Forms.Button();
            this.presentationList = new System.Windows.Forms.ListBox();
            this.actionClear = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.actionClearAll = new System.Windows.Forms.Button();
            this.actionCancel = new System.Windows.Forms.Button();
            this.gbProgress = new System.Windows.Forms.GroupBox();
            this.lblProgressText = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.gbProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // actionRunAuto
            // 
            this.actionRunAuto.Enabled = false;
            this.actionRunAuto.Location = new System.Drawing.Point(652, 424);
            this.actionRunAuto.Name = "actionRunAuto";
            this.actionRunAuto.Size = new System.Drawing.Size(198, 30);
            this.actionRunAuto.TabIndex = 0;
            this.actionRunAuto.Text = "Run auto";
            this.actionRunAuto.UseVisualStyleBackColor = true;
            this.actionRunAuto.Click += new System.EventHandler(this.actionRunAuto_Click);
            // 
            // presentationList
            // 
            this.presentationList.FormattingEnabled = true;
            this.presentationList.Location = new System.Drawing.Point(12, 12);
            this.presentationList.Name = "presentationList";
            this.presentationList.Size = new System.Drawing.Size(219, 147);
            this.presentationList.TabIndex = 1;
            this.presentationList.SelectedIndexChanged += new System.EventHandler(this.presentationList_SelectedIndexChanged);
            // 
            // actionClear
            // 
            this.actionClear.Enabled = false;
            this.actionClear.Location = new System.Drawing.Point(652, 379);
            this.actionClear.Name = "actionClear";
            this.actionClear.Size = new System.Drawing.Size(198, 30);
            this.actionClear.TabIndex = 2;
            this.actionClear.Text = "Clear all <cube> CUBEAUTO boxes";
            this.actionClear.UseVisualStyleBackColor = true;
            this.actionClear.Click += new System.EventHandler(this.actionClear_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 174);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(219, 139);
            this.label1.TabIndex = 3;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 338);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Example";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 354);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(174, 100);
            this.textBox1.TabIndex = 5;
            this.textBox1.Text = "CUBEAUTO(UCube) Chart\r\nS(ChartType:AreaStacked)\r\nF(Continent:Europe)\r\nC(Country)\r" +
    "\nR(Year:2000-2025)\r\nV(Production)\r\n";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(272, 241);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(350, 64);
            this.label3.TabIndex = 6;
            this.label3.Text = "F() - Filter\r\nC() - Columns\r\nR() - Rows\r\nV() - Values";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(272, 300);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(374, 99);
            this.label4.TabIndex = 7;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(272, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(500, 229);
            this.label5.TabIndex = 8;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(272, 388);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(340, 69);
            this.label6.TabIndex = 9;
            this.label6.Text = "For V only:\r\n    - Default unit\r\n        V(<Value>) e.g.: V(Production)\r\n    " +
    "- Spesific unit\r\n        V(<Value>:<Unit>) e.g.: V(Production:Mill. bbl)";
            // 
            // actionClearAll
            // 
            this.actionClearAll.Enabled = false;
            this.actionClearAll.Location = new System.Drawing.Point(652, 343);
            this.actionClearAll.Name = "actionClearAll";
            this.actionClearAll.Size = new System.Drawing.Size(198, 30);
            this.actionClearAll.TabIndex = 10;
            this.actionClearAll.Text = "Clear all CUBEAUTO boxes";
            this.actionClearAll.UseVisualStyleBackColor = true;
            this.actionClearAll.Click += new System.EventHandler(this.actionClearAll_Click);
            // 
            // actionCancel
            // 
            this.actionCancel.Location = new System.Drawing.Point(117, 113);
            this.actionCancel.Name = "actionCancel";
            this.actionCancel.Size = new System.Drawing.Size(75, 23);
            this.actionCancel.TabIndex = 11;
            this.actionCancel.Text = "Cancel";
            this.actionCancel.UseVisualStyleBackColor = true;
            this.actionCancel.Click += new System.EventHandler(this.actionCancel_Click);
            // 
            // gbProgress
            // 
            this.gbProgress.Controls.Add(this.lblProgressText);
            this.gbProgress.Controls.Add(this.progressBar1);
            this.gbProgress.Controls.Add(this.actionCancel);
            this.gbProgress.Location = new System.Drawing.Point(652, 198);
            this.gbProgress.Name = "gbProgress";
            this.gbProgress.Size = new System.Drawing.Size(198, 139);
            this.gbProgress.TabIndex = 12;
            this.gbProgress.TabStop = false;
            this.gbProgress.Text = "Progress status";
            // 
            // lblProgressText
            // 
            this.lblProgressText.Location = new System.Drawing.Point(6, 16);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(186, 65);
            this.lblProgressText.TabIndex = 14;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 84);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(186, 23);
            this.progressBar1.TabIndex = 12;
            // 
            // PowerpointAutoFiller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 466);
            this.Controls.Add(this.gbProgress);
            this.Controls.Add(this.actionClearAll);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.actionRunAuto);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.actionClear);
            this.Controls.Add(this.presentationList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PowerpointAutoFiller";
            this.Text = "CUBEAUTO";
            this.gbProgress.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
