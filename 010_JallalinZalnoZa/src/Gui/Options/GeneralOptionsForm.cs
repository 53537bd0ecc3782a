/*
 * Keeps at most one options window open, reached through the static ShowDialog. That method either
 * creates the form or brings the open one forward, then shows the last-used page. The window
 * follows TabPanel.MainInstance: it listens to the main panel's ActiveTabChanged and to the active
 * tab's GeneralOptions.OptionsChanged. It moves the latter subscription whenever the tab changes
 * and drops both when the form closes. An option change refreshes the hosted OptionsPanel in
 * place, or rebuilds the page when the hosted control is not one. The form height comes from the
 * page panel, which is sized from the primary monitor height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.Preferences;
using Jallalin.ZalnoZa.Hotspots;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Controls;
using Jallalin.ZalnoZa.Preferences;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.Options
{
    public class GeneralOptionsForm : Form
    {
        /// <summary>
        /// Holds the single page control shown on the right; setPanel swaps its contents and its
        /// height drives the form layout.
        /// </summary>
        private Panel preferencePanel;
        private Button btnClose;

        private PreferencesButtonPanel buttonPanel;
        private PreferencesButton generalButton = new PreferencesButton("Calculation");

        /// <summary>
        /// The open form, or null; set by showDialog and cleared in the FormClosed handler so the
        /// next call builds a new form.
        /// </summary>
        private static GeneralOptionsForm instance = null;
        /// <summary>
        /// Static, so the chosen page survives closing the form and is reopened by the
        /// parameterless ShowDialog.
        /// </summary>
        private static GeneralOptionsAvailablePanels lastPanel = GeneralOptionsAvailablePanels.Calculation;
        /// <summary>
        /// The tab whose GeneralOptions this form listens to, kept so the handler can later be
        /// removed from that same tab.
        /// </summary>
        private TabBase tab;
        private System.ComponentModel.IContainer components;

        public GeneralOptionsForm()
            : base()
        {
            InitializeComponent();
            this.Text = "Options";
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(460, 520);
            this.Icon = Resources.CubeIcon;
            int screenHeight = SystemInformation.PrimaryMonitorSize.Height;

            this.StartPosition = FormStartPosition.Manual;
            // Places the form's right edge 20 pixels inside the main panel's right edge and 112
            // pixels below its top, converted to screen coordinates.
            this.Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - this.Width - 20, 112));
            // On monitors 720 pixels high or less the form is moved to 10 pixels from the screen
            // top so its content has room.
            if(screenHeight <= 720)
            {
                this.Location = new Point(this.Location.X, 10);
            }
            this.FormClosed += GeneralOptions_FormClosed;

            generalButton.PreferencesButtonClick += generalButton_PreferencesButtonClick;

            buttonPanel = new PreferencesButtonPanel();
            buttonPanel.Location = new Point(8, 8);
            this.Controls.Add(buttonPanel);
            buttonPanel.AddButton(new PreferencesHeader("General", 0));
            buttonPanel.AddButton(generalButton);
            buttonPanel.GotFocus += buttonPanel_GotFocus;

            preferencePanel = new Panel();
            preferencePanel.Location = new Point(116, 8);
            // Example: at 1080 pixels the panel is 620 high; at 700 it becomes 600, leaving 100
            // pixels of screen for borders and the close button row.
            if(screenHeight > 720)
            {
                preferencePanel.Size = new Size(330, 620);
            }
            else
            {
                preferencePanel.Size = new Size(330, screenHeight - 100);
            }
            preferencePanel.AutoScroll = true;
            preferencePanel.BorderStyle = BorderStyle.FixedSingle;
            preferencePanel.BackColor = Color.White;
            // Subscribed after the initial size is set; the initial size is applied to the form
            // and the close button once the button exists.
            preferencePanel.SizeChanged += preferencePanel_SizeChanged;
            this.Controls.Add(preferencePanel);

            // This handler and the one added below are removed in GeneralOptions_FormClosed;
            // otherwise the main panel and tab would keep calling into the closed form.
            TabPanel.MainInstance.ActiveTabChanged += MainInstance_ActiveTabChanged;
            this.tab = TabPanel.MainInstance.ActiveTab;
            this.tab.GeneralOptions.OptionsChanged += GeneralOptions_OptionsChanged;

            btnClose = new Button();
            btnClose.Text = "Close";
            btnClose.Location = new Point(343, 465);
            btnClose.Click += btnClose_Click;
            this.Controls.Add(btnClose);
            preferencePanel_SizeChanged(preferencePanel, EventArgs.Empty);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // KeyPreview is on, so releasing Escape while the form has focus closes it.
            if(e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void GeneralOptions_OptionsChanged(OptionsChangedType change)
        {
            // Events may be raised off the UI thread; BeginInvoke re-posts the same call to the
            // form's thread without blocking the caller.
            if(InvokeRequired)
            {
                BeginInvoke(new OptionsChangedHandler(GeneralOptions_OptionsChanged), change);
                return;
            }

            // Only the first child is checked because changePanel leaves exactly one control in
            // the page panel.
            if(preferencePanel.Controls.Count > 0 && preferencePanel.Controls[0] is OptionsPanel)
            {
                ((OptionsPanel)preferencePanel.Controls[0]).ConfigurationChanged();
            }
            else
            {
                setPanel(GeneralOptionsForm.lastPanel);
            }
        }

        private void MainInstance_ActiveTabChanged(TabBase tab)
        {
            if(InvokeRequired)
            {
                BeginInvoke(new ActiveTabChangedHandler(MainInstance_ActiveTabChanged), tab);
                return;
            }

            // Unsubscribes from the old tab before switching, so changes in a tab that is no
            // longer active stop reaching this form.
            if(this.tab != null)
            {
                this.tab.GeneralOptions.OptionsChanged -= GeneralOptions_OptionsChanged;
            }
            this.tab = tab;
            tab.GeneralOptions.OptionsChanged += GeneralOptions_OptionsChanged;

            setPanel(GeneralOptionsForm.lastPanel);
        }

        /// <summary>
        /// Despite its name, the window opens modeless through Show; a second call reuses the open
        /// instance.
        /// </summary>
        public static void ShowDialog()
        {
            GeneralOptionsForm.showDialog(lastPanel);
        }

        private static void showDialog(GeneralOptionsAvailablePanels panel)
        {
            GeneralOptionsForm.showDialog(panel, null);
        }

        private static void showDialog(GeneralOptionsAvailablePanels panel, CubeField field)
        {
            // isNew separates the first show from later calls: Show runs once per instance, and
            // later calls only raise the window.
            bool isNew = false;
            if(GeneralOptionsForm.instance == null)
            {
                isNew = true;
                instance = new GeneralOptionsForm();
            }

            // The page is set before Show, so a new form appears with its content already in
            // place.
            instance.setPanel(panel, field);
            if(isNew)
            {
                instance.Show();
            }
            else
            {
                instance.BringToFront();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void preferencePanel_SizeChanged(object sender, EventArgs e)
        {
            // Layout is suspended so the three size changes are applied in one pass.
            this.SuspendLayout();
            Control c = (Control)sender;
            // Client height is panel height plus 16 for the gap and 28 for the button row; a
            // 620-pixel panel gives 664, with the close button at top 636.
            this.ClientSize = new Size(this.ClientSize.Width, c.Height + 16 + 28);
            buttonPanel.Height = c.Height;
            btnClose.Top = c.Height + 16;
            this.ResumeLayout(true);
        }

        private void buttonPanel_GotFocus(object sender, EventArgs e)
        {
            // Focus is passed into the page panel so the button list does not keep keyboard focus.
            preferencePanel.Focus();
        }

        private void generalButton_PreferencesButtonClick(PreferencesButton button)
        {
            setPanel(GeneralOptionsAvailablePanels.Calculation);
        }

        private void GeneralOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the static reference makes the next ShowDialog create a fresh form instead
            // of reusing this closed one.
            GeneralOptionsForm.instance = null;
            TabPanel.MainInstance.ActiveTabChanged -= MainInstance_ActiveTabChanged;
            if(this.tab != null)
            {
                this.tab.GeneralOptions.OptionsChanged -= GeneralOptions_OptionsChanged;
            }
        }

        private void changePanel(UserControl newPanel)
        {
            // Removing the old page first keeps the single-child rule that
            // GeneralOptions_OptionsChanged relies on.
            preferencePanel.Controls.Clear();
            preferencePanel.Controls.Add(newPanel);
        }

        private void setPanel(GeneralOptionsAvailablePanels panel)
        {
            setPanel(panel, null);
        }

        private void setPanel(GeneralOptionsAvailablePanels panel, CubeField field)
        {
            // Only Calculation has a case; any other value leaves the page unchanged but is still
            // recorded as lastPanel.
            switch(panel)
            {
                case GeneralOptionsAvailablePanels.Calculation:
                    // A new CalculationType is built on every call, so the page is rebuilt from
                    // current options; field is null unless passed through showDialog.
                    changePanel(new CalculationType(field));
                    buttonPanel.SelectButton(generalButton);
                    break;
            }

            lastPanel = panel;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            this.SuspendLayout();
            // 
            // GeneralOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneralOptionsForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        
        #endregion
    }
}
