/*
 * Single-instance, non-modal options window: a button panel on the left picks the page shown in a
 * scrollable panel on the right, and setPanel's switch handles only the Calculation page. The
 * static ShowDialog builds the form on first use or brings the open one forward, and closing the
 * form clears the static instance. The form follows the main tab panel: it listens to the active
 * tab's OptionsChanged, moves that subscription when the active tab changes, and refreshes or
 * rebuilds the page. Both event handlers re-post themselves to the UI thread with BeginInvoke. The
 * last chosen page is kept in a static field and reused on the next open.
 */
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.Preferences.Chart;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Jallalin.ZalnoZa.Gui.Preferences.Table
{
    public class GeneralOptionsForm : Form
    {
        private Panel preferencePanel;
        private Button btnClose;

        /// <summary>
        /// The open form or null; cleared in GeneralOptions_FormClosed so the next showDialog
        /// builds a new one.
        /// </summary>
        private static GeneralOptionsForm instance;
        /// <summary>
        /// Static so the page shown last survives closing and reopening the form.
        /// </summary>
        private static GeneralOptionsAvailablePanels lastPanel = GeneralOptionsAvailablePanels.Calculation;
        private PreferencesButton generalButton = new PreferencesButton("Calculation");
        private PreferencesButtonPanel buttonPanel;

        /// <summary>
        /// Tab whose OptionsChanged this form is subscribed to, kept so the handler can be removed
        /// again.
        /// </summary>
        private TabBase tab;

        private System.ComponentModel.IContainer components = null;

        public GeneralOptionsForm()
        {
            InitializeComponent();
            Text = "Options";
            ShowInTaskbar = false;
            ClientSize = new Size(460, 520);

            Icon = Properties.Resources.AppIcon;

            int screenHeight = SystemInformation.PrimaryMonitorSize.Height;

            StartPosition = FormStartPosition.Manual;
            // Places the form from the main tab panel's right edge, 20 pixels in and 112 down,
            // converted to screen coordinates; on screens 720 pixels high or less it moves up to
            // 10.
            Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - Width - 20, 112));
            if (screenHeight <= 720)
                Location = new Point(Location.X, 10);

            FormClosed += new FormClosedEventHandler(GeneralOptions_FormClosed);

            generalButton.PreferencesButtonClick += new PreferencesButtonClickHandler(generalButton_PreferencesButtonClick);
            buttonPanel = new PreferencesButtonPanel();
            buttonPanel.Location = new Point(8, 8);
            this.Controls.Add(buttonPanel);
            buttonPanel.AddButton(new PreferencesHeader("General", 0));
            buttonPanel.AddButton(generalButton);
            buttonPanel.GotFocus += new EventHandler(buttonPanel_GotFocus);
            preferencePanel = new Panel();
            preferencePanel.Location = new Point(116, 8);
            // Panel height is 620 on tall screens, otherwise screen height minus 100: a 600-pixel
            // screen gives 500.
            if (screenHeight > 720)
                preferencePanel.Size = new Size(330, 620);
            else
                preferencePanel.Size = new Size(330, screenHeight - 100);

            preferencePanel.AutoScroll = true;
            preferencePanel.BorderStyle = BorderStyle.FixedSingle;
            preferencePanel.BackColor = Color.White;
            preferencePanel.SizeChanged += new EventHandler(preferencePanel_SizeChanged);
            this.Controls.Add(preferencePanel);

            // TabPanel.MainInstance outlives this form, so this subscription is removed again on
            // close.
            TabPanel.MainInstance.ActiveTabChanged += new ActiveTabChangedHandler(MainInstance_ActiveTabChanged);
            this.tab = TabPanel.MainInstance.ActiveTab;
            this.tab.GeneralOptions.OptionsChanged += new OptionsChangedHandler(GeneralOptions_OptionsChanged);

            btnClose = new Button();
            btnClose.Text = "Close";
            btnClose.Location = new Point(343, 465);
            btnClose.Click += new EventHandler(btnClose_Click);
            this.Controls.Add(btnClose);
            // Fits the form and the Close button to the panel's height set above.
            preferencePanel_SizeChanged(preferencePanel, EventArgs.Empty);
        }

        /// <summary>
        /// KeyPreview is on, so releasing Escape, even in a child control, closes the form.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void GeneralOptions_OptionsChanged(ZalnoZa.DataView.OptionsChangedType change)
        {
            // OptionsChanged may be raised off the UI thread; the call is re-posted with
            // BeginInvoke and this invocation ends.
            if (this.InvokeRequired)
            {
                BeginInvoke(new OptionsChangedHandler(GeneralOptions_OptionsChanged), change);
                return;
            }

            // The page sits at index 0; an OptionsPanel is told to refresh itself, anything else
            // is rebuilt from lastPanel.
            if (preferencePanel.Controls.Count > 0 && preferencePanel.Controls[0] is OptionsPanel)
                ((OptionsPanel)preferencePanel.Controls[0]).ConfigurationChanged();
            else
                setPanel(lastPanel);

        }

        private void MainInstance_ActiveTabChanged(TabBase tab)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new ActiveTabChangedHandler(MainInstance_ActiveTabChanged), tab);
                return;
            }

            // Unsubscribes from the old tab so it no longer calls into this form.
            if (this.tab != null)
                this.tab.GeneralOptions.OptionsChanged -= GeneralOptions_OptionsChanged;

            this.tab = tab;

            tab.GeneralOptions.OptionsChanged += new OptionsChangedHandler(GeneralOptions_OptionsChanged);

            // Rebuilds the page so it reflects the newly active tab.
            setPanel(lastPanel);
        }

        /// <summary>
        /// Opens or focuses the form on the last page; measureField, possibly null, is handed on to
        /// that page.
        /// </summary>
        public static void ShowDialog(MeasureField measureField = null)
        {
            showDialog(lastPanel, measureField);
        }

        private static void showDialog(GeneralOptionsAvailablePanels panel, CubeField field)
        {
            bool isnew = false;

            if (instance == null)
            {
                instance = new GeneralOptionsForm();
                isnew = true;
            }

            // Runs on both paths, so an already open form also switches to the requested page and
            // field.
            instance.setPanel(panel, field);

            if (isnew)
                instance.Show();
            else
                instance.BringToFront();


        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void preferencePanel_SizeChanged(object sender, EventArgs e)
        {
            SuspendLayout();

            var control = (Control)sender;
            // Client height is panel height plus 16 and 28 for the Close button row: a 620-high
            // panel gives 664.
            ClientSize = new Size(ClientSize.Width, control.Height + 16 + 28);

            buttonPanel.Height = control.Height;
            // The panel starts at 8, so the Close button sits 8 pixels below its bottom edge.
            btnClose.Top = control.Height + 16;

            PerformLayout();
        }

        private void buttonPanel_GotFocus(object sender, EventArgs e)
        {
            // Focus reaching the button panel is handed on to the page panel.
            preferencePanel.Focus();
        }

        private void generalButton_PreferencesButtonClick(PreferencesButton button)
        {
            setPanel(GeneralOptionsAvailablePanels.Calculation);
        }

        private void GeneralOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing instance lets the next ShowDialog create a fresh form; the unsubscriptions
            // stop events reaching the closed form.
            instance = null;
            TabPanel.MainInstance.ActiveTabChanged -= MainInstance_ActiveTabChanged;
            if (this.tab != null)
                this.tab.GeneralOptions.OptionsChanged -= GeneralOptions_OptionsChanged;
        }

        private void changePanel(UserControl newPanel)
        {
            // The page panel holds one page at a time, which GeneralOptions_OptionsChanged relies
            // on when it reads index 0.
            preferencePanel.Controls.Clear();
            preferencePanel.Controls.Add(newPanel);
        }

        private void setPanel(GeneralOptionsAvailablePanels panel)
        {
            setPanel(panel, null);
        }

        private void setPanel(GeneralOptionsAvailablePanels panel, CubeField field)
        {
            // Any value other than Calculation leaves the current page unchanged but is still
            // stored in lastPanel.
            switch (panel)
            {
                case GeneralOptionsAvailablePanels.Calculation:
                    // A new page is built on every call, taking the given field or null.
                    changePanel(new CalculationType(field));
                    buttonPanel.SelectButton(generalButton);
                    break;
            }
            lastPanel = panel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// TopMost keeps the window above the main window; KeyPreview lets OnKeyUp see Escape from
        /// any child control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneralOptionsForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
