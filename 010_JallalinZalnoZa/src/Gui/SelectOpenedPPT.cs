/*
 * Dialog that lists the presentations open in PowerPoint and hands the chosen one back through
 * formCallbackEvent. A background thread, started by the constructor and by Refresh, connects
 * through the PowerPoint interop if needed and rebuilds listItems. It then passes the list to
 * fillOpenedPPTListBox, which re-posts itself to the UI thread before filling the list box. Select
 * reads the entry at the list box's index from listItems, so the two must stay in the same order.
 * Select and Cancel both raise the event and then close and dispose the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using Jallalin.ZalnoZa.Properties;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Jallalin.ZalnoZa.Gui
{
    public class SelectOpenedPPT : System.Windows.Forms.Form
    {


        /// <summary>
        /// Each background load replaces this with a new list; entries are PresentationHolder
        /// wrappers or an error string, in list box order.
        /// </summary>
        private List<object> listItems = new List<object>();
        /// <summary>
        /// Kept for the form's lifetime, so the interop application object is created only once
        /// unless creation failed.
        /// </summary>
        PowerPoint.Application PPApp = null;
        private System.Windows.Forms.Label selectPPTLabel;
        private System.Windows.Forms.ListBox openedPPTListBox;
        private System.Windows.Forms.Button selectPPTButton;
        private System.Windows.Forms.Button cancelButton;
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button RefreshButton;

        /// <summary>
        /// Raised with the selected listItems entry on Select, or with null on Cancel.
        /// </summary>
        public event formCallbackHandler formCallbackEvent;
        public delegate void formCallbackHandler(object pSelectedValueBack);


        public SelectOpenedPPT()
        {
            InitializeComponent();

            Thread workerThread;
            workerThread = new Thread(getOpenedPPT);
            workerThread.Start();
        }

        private void getOpenedPPT()
        {
            if (PPApp == null)
            {
                connectToPP();
            }

            listItems = new List<object>();

            // Presentations are listed only while PowerPoint has at least one window; otherwise
            // the list box is emptied and stays disabled.
            if (PPApp != null && PPApp.Windows.Count > 0)
            {
                foreach (PowerPoint.Presentation p in PPApp.Presentations)
                {
                    // Reading Name throws for a presentation that cannot be accessed; such entries
                    // get a placeholder string so positions still line up with the list box.
                    try { string name = p.Name; }
                    catch (Exception)
                    {
                        listItems.Add("(Error loading presentation)");
                        continue;
                    }
                    listItems.Add(new PresentationHolder(p));
                }
            }
            fillOpenedPPTListBox(listItems);
        }

        private bool connectToPP()
        {

            try
            {
                // as yields null if the created object is not a PowerPoint.Application.
                // The interop's coclass, created as PowerPoint's class id 91493441-5A91-11CF-8700-00AA0060263B.
                PPApp = new PowerPoint.Application();
            }
            catch (Exception e)
            {
                // The exception text is written to OfficeLog.txt beside the executable,
                // overwriting any earlier log; failures while logging are ignored.
                MessageBox.Show("You need Microsoft Powerpoint 2007 to use this feature");
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(Application.StartupPath + "\\OfficeLog.txt", false);
                    sw.WriteLine(e.ToString());
                }
                catch { }
                finally
                {
                    if (sw != null) sw.Close();
                }
                return false;
            }
            return true;
        }

        private delegate void fillOpenedPPTListBoxHandler(List<object> pListItems);

        private void fillOpenedPPTListBox(List<object> pListItems)
        {
            // This is called from the worker thread, so the call is posted to the UI thread with
            // BeginInvoke; the worker does not wait for it.
            if (this.InvokeRequired)
            {
                fillOpenedPPTListBoxHandler Handler = new fillOpenedPPTListBoxHandler(fillOpenedPPTListBox);
                this.BeginInvoke(Handler, pListItems);
            }
            else
            {
                // Controls stay disabled unless at least one item is added, in which case the
                // first item is selected.
                openedPPTListBox.Enabled = false;
                selectPPTButton.Enabled = false;
                openedPPTListBox.Items.Clear();
                if (pListItems == null)
                {
                    MessageBox.Show("You need Microsoft Powerpoint 2007 to use this feature");
                    return;
                }
                foreach (object o in pListItems)
                {
                    openedPPTListBox.Items.Add(o);
                }

                if (openedPPTListBox.Items.Count > 0)
                {
                    openedPPTListBox.SelectedIndex = 0;
                    openedPPTListBox.Enabled = true;
                    selectPPTButton.Enabled = true;
                }
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            if (formCallbackEvent != null)
            {
                this.formCallbackEvent(null);
            }

            this.Close();
            this.Dispose();
        }

        private void RefreshButton_Click(object sender, System.EventArgs e)
        {
            Thread workerThread;
            workerThread = new Thread(getOpenedPPT);
            workerThread.Start();
        }

        private void selectPPTButton_Click(object sender, System.EventArgs e)
        {
            object pSelectedValue = null;
            if (openedPPTListBox.SelectedIndex < listItems.Count)
            {
                pSelectedValue = listItems[openedPPTListBox.SelectedIndex];
            }

            if (formCallbackEvent != null)
            {
                // Reading FullName checks that the presentation is still open. Any exception,
                // including the cast failing on a placeholder string, shows a message, reloads the
                // list on a new thread and leaves the dialog open.
                try
                {
                    string fullName = ((PresentationHolder)pSelectedValue).PPPres.FullName;
                    formCallbackEvent(pSelectedValue);
                }
                catch
                {
                    MessageBox.Show("Error because file chosen is already closed.");
                    Thread workerThread;
                    workerThread = new Thread(getOpenedPPT);
                    workerThread.Start();
                    return;
                }
            }


            this.Close();
            this.Dispose();
        }

        private void SelectOpenedPPT_Load(object sender, System.EventArgs e)
        {
            this.Icon = Resources.AppIcon;
        }

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container when disposing explicitly, then lets the
            // base form clean up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.selectPPTLabel = new System.Windows.Forms.Label();
            this.openedPPTListBox = new System.Windows.Forms.ListBox();
            this.selectPPTButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // selectPPTLabel
            // 
            this.selectPPTLabel.AutoSize = true;
            this.selectPPTLabel.Location = new System.Drawing.Point(12, 9);
            this.selectPPTLabel.Name = "selectPPTLabel";
            this.selectPPTLabel.Size = new System.Drawing.Size(207, 13);
            this.selectPPTLabel.TabIndex = 0;
            this.selectPPTLabel.Text = "Select one opened PowerPoint document:";
            // 
            // openedPPTListBox
            // 
            this.openedPPTListBox.Enabled = false;
            this.openedPPTListBox.FormattingEnabled = true;
            this.openedPPTListBox.Location = new System.Drawing.Point(15, 25);
            this.openedPPTListBox.Name = "openedPPTListBox";
            this.openedPPTListBox.Size = new System.Drawing.Size(257, 368);
            this.openedPPTListBox.TabIndex = 1;
            // 
            // selectPPTButton
            // 
            this.selectPPTButton.Enabled = false;
            this.selectPPTButton.Location = new System.Drawing.Point(197, 403);
            this.selectPPTButton.Name = "selectPPTButton";
            this.selectPPTButton.Size = new System.Drawing.Size(75, 23);
            this.selectPPTButton.TabIndex = 2;
            this.selectPPTButton.Text = "Select";
            this.selectPPTButton.UseVisualStyleBackColor = true;
            this.selectPPTButton.Click += new System.EventHandler(this.selectPPTButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(116, 403);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // RefreshButton
            // 
            this.RefreshButton.Location = new System.Drawing.Point(35, 403);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(75, 23);
            this.RefreshButton.TabIndex = 4;
            this.RefreshButton.Text = "Refresh";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // SelectOpenedPPT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(281, 438);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.selectPPTButton);
            this.Controls.Add(this.openedPPTListBox);
            this.Controls.Add(this.selectPPTLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectOpenedPPT";
            this.Text = "Select PowerPoint document";
            this.Load += new System.EventHandler(this.SelectOpenedPPT_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
