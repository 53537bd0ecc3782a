/*
 * Tool window that shows a MoreInfoPackage as label/value rows in a MoreInfoView inside an
 * auto-scrolling panel. Its Print and Copy buttons hand off to the view.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Package;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    public class MoreInfoForm : Form
    {
        private IContainer components;
        private MoreInfoView moreInfoView1;
        private Button actionPrint;
        private Panel panel1;
        private Button actionCopy;

        public MoreInfoForm()
        {
            this.InitializeComponent();
            this.StartPosition = FormStartPosition.Manual;

            // Placed near the top right of TabPanel.MainInstance, 20 px in from its right edge and
            // 112 px down, converted to screen coordinates; MainInstance must exist when the form
            // is built.
            this.Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - this.Width - 20, 112));
        }

        internal MoreInfoForm(MoreInfoPackage moreInfoPackage)
            : this()
        {
            this.ChangeInfo(moreInfoPackage);
        }

        /// <summary>
        /// Replaces the view's rows with the package's, pairing entries by index; Values needs at
        /// least as many entries as Labels. It can be called again while the form is open.
        /// </summary>
        internal void ChangeInfo(MoreInfoPackage moreInfoPackage)
        {
            moreInfoView1.Labels.Clear();
            moreInfoView1.Values.Clear();
            for (int i = 0; i < moreInfoPackage.Labels.Count; i++)
            {
                moreInfoView1.Labels.Add(moreInfoPackage.Labels[i]);
                moreInfoView1.Values.Add(moreInfoPackage.Values[i]);
            }
            moreInfoView1.Refresh();
        }

        private void actionPrint_Click(object sender, System.EventArgs e)
        {
            moreInfoView1.PrintInfo();
        }

        private void actionCopy_Click(object sender, System.EventArgs e)
        {
            this.moreInfoView1.CopyToClipboard();
        }

        /// <summary>
        /// Repaints so that long values re-wrap to the new width.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            this.moreInfoView1.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MoreInfoForm));
            this.actionPrint = new Button();
            this.panel1 = new Panel();
            this.actionCopy = new Button();
            this.moreInfoView1 = new MoreInfoView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            this.actionPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.actionPrint.Image = (Image)resources.GetObject("actionPrint.Image");
            this.actionPrint.Location = new Point(501, 12);
            this.actionPrint.Name = "actionPrint";
            this.actionPrint.Size = new Size(45, 45);
            this.actionPrint.TabIndex = 2;
            this.actionPrint.UseVisualStyleBackColor = true;
            this.actionPrint.Click += new System.EventHandler(this.actionPrint_Click);

            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.moreInfoView1);
            this.panel1.Location = new Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(483, 403);
            this.panel1.TabIndex = 3;

            this.actionCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.actionCopy.Image = (Image)resources.GetObject("actionCopy.Image");
            this.actionCopy.Location = new Point(501, 63);
            this.actionCopy.Name = "actionCopy";
            this.actionCopy.Size = new Size(45, 45);
            this.actionCopy.TabIndex = 4;
            this.actionCopy.UseVisualStyleBackColor = true;
            this.actionCopy.Click += new System.EventHandler(this.actionCopy_Click);

            this.moreInfoView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.moreInfoView1.Location = new Point(0, 0);
            this.moreInfoView1.Name = "moreInfoView1";
            this.moreInfoView1.Size = new Size(483, 403);
            this.moreInfoView1.TabIndex = 1;
            this.moreInfoView1.Text = "moreInfoView1";

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(558, 427);
            this.Controls.Add(this.actionCopy);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.actionPrint);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "MoreInfoForm";
            this.ShowInTaskbar = false;
            this.Text = "More Info";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
