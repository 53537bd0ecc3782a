/*
 * Provides a single non-modal, topmost options window for editing the active tab's chart settings,
 * one section page at a time. The static ShowD creates the form on its first call, or brings the
 * open form to the front on later calls. In both cases SetPanel then builds a fresh page for the
 * chosen section, swaps it into the scrolling right-hand area, highlights the matching button in
 * the left-hand list and stores the section in lastPanel. The form is subscribed to the active
 * tab's chart configuration and field list, and moves those subscriptions whenever the main
 * panel's active tab changes. A configuration or field-list change is passed to the current page
 * if it is an OptionsPanel; otherwise the page is rebuilt. TitlePanel is one such page: it loads
 * the title settings when it is built and writes each user edit straight back to the
 * configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.Preferences;
using Jallalin.ZalnoZa.Gui.Options;
using Jallalin.ZalnoZa.Controls.Charts;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.Datastructure.Pivot;

namespace Jallalin.ZalnoZa.Controls.Preferences
{
    /// <summary>
    /// ShowD keeps the open form in the static instance field, so at most one form is opened
    /// through it at a time.
    /// </summary>
    internal class ChartPreferencesForm : System.Windows.Forms.Form
    {
        #region  Designer Generated Code
        /// <summary>
        /// Holds exactly one page at a time, because changePanel clears it before adding. The
        /// change handlers rely on this and treat Controls[0] as the current page.
        /// </summary>
        private System.Windows.Forms.Panel preferencePanel;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// The left-hand list of section buttons and headers. Its height is kept equal to the page
        /// area's height by preferencePanel_SizeChanged.
        /// </summary>
        private PreferencesButtonPanel buttonPanel;
        #endregion

        // start with the y-Axis...
        static PreferencesFormAvailablePanels lastPanel = PreferencesFormAvailablePanels.YAxisOptions;

        /// <summary>
        /// Null whenever no form is open. ShowD sets it, and ChartPreferencesForm_FormClosed clears
        /// it so that the next ShowD builds a new form.
        /// </summary>
        static ChartPreferencesForm instance;
        /// <summary>
        /// The tab whose events this form is subscribed to. It is kept so that the handlers can
        /// later be removed from that same tab. The pages themselves read
        /// TabPanel.MainInstance.ActiveTab when they are built.
        /// </summary>
        TabBase tab;

        // create one button for each panel currently available...
        PreferencesButton xaxisButton = new PreferencesButton("X-Axis");

        /// <summary>
        /// The text passed to each button is its label in the list. The constructor wires each
        /// button's click to a handler that calls SetPanel with its section.
        /// </summary>
        PreferencesButton yaxisButton = new PreferencesButton("Y-Axis");

        PreferencesButton axesTitleButton = new PreferencesButton("Axes titles");
        PreferencesButton titleButton = new PreferencesButton("Chart title");
        PreferencesButton legendButton = new PreferencesButton("Legend");
        PreferencesButton gridButton = new PreferencesButton("Gridlines");
        PreferencesButton chartButton = new PreferencesButton("Chart style");
        PreferencesButton colorButton = new PreferencesButton("Palette");
        PreferencesButton compoundButton = new PreferencesButton("Compound");
        PreferencesButton generalButton = new PreferencesButton("Other");

        /// <summary>
        /// Listed under the "General" header. It opens the calculation page, which is the only page
        /// that receives the CubeField given to ShowD.
        /// </summary>
        PreferencesButton generalOptionsButton = new PreferencesButton("Calculation");

        /// <summary>
        /// Show Options dialog by using default form size
        /// </summary>
        public static void ShowD()
        {
            // Reopens the section used last. lastPanel is static, so it outlives a closed form; it
            // starts at the Y-axis page.
            ShowD(lastPanel);
        }

        /// <summary>
        /// Show the Options dialog
        /// </summary>
        /// <param name="panel"></param>
        public static void ShowD(PreferencesFormAvailablePanels panel)
        {
            // No field is passed, so a calculation page opened this way receives null.
            ShowD(panel, null);
        }

        /// <summary>
        /// Show the Options dialog
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="field"></param>
        public static void ShowD(PreferencesFormAvailablePanels panel, CubeField field)
        {
            // Records whether this call created the form, so that a new form is shown and an
            // existing one is only brought to the front.
            bool show = false;
            if (instance == null)
            {
                show = true;
                instance = new ChartPreferencesForm();
            }

            // Runs before Show, so a new form first appears on the requested page. On an already
            // open form it replaces whatever page is showing.
            instance.SetPanel(panel, field);

            if (show)
            {
                instance.Show();
            }
            else
            {
                instance.BringToFront();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ChartPreferencesForm()
        {
            // Applies the base dialog settings. The constructor then overrides the client size
            // they set.
            InitializeComponent();

            // Height of the primary monitor, used to fit small screens. At 720 or less, the window
            // moves up to y = 10 and the page area shrinks.
            int height = SystemInformation.PrimaryMonitorSize.Height;
            this.Text = "Options";
            ShowInTaskbar = false;
            ClientSize = new Size(460, 520);
            Icon = Jallalin.ZalnoZa.Properties.Resources.CubeIcon;
            StartPosition = FormStartPosition.Manual;
            // The point is computed from the main panel's Right, minus the form's width and a
            // 20-pixel margin, with y fixed at 112. It is then converted from the main panel's
            // client coordinates to screen coordinates.
            Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - this.Width - 20, 112));
            if (height <= 720)
            {
                Location = new Point(Location.X, 10);
            }

            FormClosed += new FormClosedEventHandler(ChartPreferencesForm_FormClosed);

            // Requires an active tab when the form is built. MainInstance_ActiveTabChanged later
            // moves these subscriptions to each new tab.
            tab = TabPanel.MainInstance.ActiveTab;
            TabPanel.MainInstance.ActiveTabChanged += new ActiveTabChangedHandler(MainInstance_ActiveTabChanged);
            tab.ChartConfiguration.ChartConfigurationChanged += new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged);

            tab.Manager.Datas.OnFieldListChanged += new FieldListChangedHandler(Datas_OnFieldListChanged);

            // Each handler only calls SetPanel with its own section.
            xaxisButton.PreferencesButtonClick += new PreferencesButtonClickHandler(xaxesButton_PreferencesButtonClick);
            yaxisButton.PreferencesButtonClick += new PreferencesButtonClickHandler(yaxesButton_PreferencesButtonClick);
            axesTitleButton.PreferencesButtonClick += new PreferencesButtonClickHandler(axesTitleButton_PreferencesButtonClick);
            legendButton.PreferencesButtonClick += new PreferencesButtonClickHandler(legendButton_PreferencesButtonClick);
            titleButton.PreferencesButtonClick += new PreferencesButtonClickHandler(titleButton_PreferencesButtonClick);
            legendButton.PreferencesButtonClick += new PreferencesButtonClickHandler(legendButton_PreferencesButtonClick);
            gridButton.PreferencesButtonClick += new PreferencesButtonClickHandler(gridButton_PreferencesButtonClick);
            chartButton.PreferencesButtonClick += new PreferencesButtonClickHandler(chartButton_PreferencesButtonClick);
            colorButton.PreferencesButtonClick += new PreferencesButtonClickHandler(colorButton_PreferencesButtonClick);
            generalButton.PreferencesButtonClick += new PreferencesButtonClickHandler(generalButton_PreferencesButtonClick);
            compoundButton.PreferencesButtonClick += new PreferencesButtonClickHandler(compoundButton_PreferencesButtonClick);
            generalOptionsButton.PreferencesButtonClick += new PreferencesButtonClickHandler(generalCalculationButton_PreferencesButtonClick);

            // The buttons appear in the order they are added, grouped under the "Chart" and
            // "General" headers.
            buttonPanel = new PreferencesButtonPanel();
            buttonPanel.Location = new Point(8, 8);
            Controls.Add(buttonPanel);
            buttonPanel.AddButton(new PreferencesHeader("Chart", 0));
            buttonPanel.AddButton(chartButton);
            buttonPanel.AddButton(titleButton);
            buttonPanel.AddButton(legendButton);
            buttonPanel.AddButton(yaxisButton);
            buttonPanel.AddButton(xaxisButton);
            buttonPanel.AddButton(axesTitleButton);
            buttonPanel.AddButton(colorButton);
            buttonPanel.AddButton(gridButton);
            buttonPanel.AddButton(compoundButton);
            buttonPanel.AddButton(generalButton);

            buttonPanel.AddButton(new PreferencesHeader("General", 30));
            buttonPanel.AddButton(generalOptionsButton);

            // Focus that lands on the button list is passed on to the page area.
            buttonPanel.GotFocus += new EventHandler(buttonPanel_GotFocus);

            // add the main panel on the right for the preference panels currently implemented...
            preferencePanel = new System.Windows.Forms.Panel();
            preferencePanel.Location = new Point(116, 8);
            // Page area height: 620 on screens taller than 720, otherwise screen height minus 100.
            // A 720 screen also gives 620; a 600 screen gives 500.
            if (height > 720)
            {
                preferencePanel.Size = new Size(330, 620);
            }
            else
            {
                preferencePanel.Size = new Size(330, height-100);
            }
            // Lets pages taller than the area be scrolled.
            preferencePanel.AutoScroll = true;
            preferencePanel.BorderStyle = BorderStyle.FixedSingle;
            preferencePanel.BackColor = Color.White;
            // Attached after the initial Size is set. It is called once below for the initial
            // layout and then runs for later size changes of the page area.
            preferencePanel.SizeChanged += new EventHandler(preferencePanel_SizeChanged);

            Controls.Add(preferencePanel);

            // add a close-button
            this.btnClose = new System.Windows.Forms.Button();
            this.btnClose.Text = "Close";
            // Only the X position of 343 lasts. preferencePanel_SizeChanged overwrites Top.
            this.btnClose.Location = new Point(343, 465);
            this.btnClose.Click += new EventHandler(btnClose_Click);
            Controls.Add(this.btnClose);
            // Must run after btnClose and buttonPanel exist, because the handler resizes both.
            preferencePanel_SizeChanged(preferencePanel, EventArgs.Empty);

            // Builds the last-used page. When the form comes from ShowD, SetPanel is called again
            // right after with the requested section.
            SetPanel(ChartPreferencesForm.lastPanel);

        }

        /// <summary>
        /// Field-list events may arrive on another thread. The handler reposts itself to the UI
        /// thread with BeginInvoke and returns, so the body only ever runs on the UI thread.
        /// </summary>
        void Datas_OnFieldListChanged(object source, FieldListChangedArgs args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FieldListChangedHandler(Datas_OnFieldListChanged), new object[] { source, args });
                return;
            }

            // Only inserted, removed or moved fields matter here; every other detail is ignored.
            if (args.Detail == FieldListChangedDetail.Inserted ||
                args.Detail == FieldListChangedDetail.Removed ||
                args.Detail == FieldListChangedDetail.Moved)
            {

                // An OptionsPanel page refreshes itself in place through DataFieldListChanged. Any
                // other page is rebuilt from lastPanel.
                if (preferencePanel.Controls.Count > 0 && preferencePanel.Controls[0] is OptionsPanel)
                {
                    ((OptionsPanel)preferencePanel.Controls[0]).DataFieldListChanged();
                }
                else
                {
                    SetPanel(ChartPreferencesForm.lastPanel);
                }
            }
        }

        /// <summary>
        /// Gives every OptionsPanel page in the page area a Closing call before the form closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (Control ctrl in preferencePanel.Controls)
            {
                if (ctrl is OptionsPanel)
                {
                    ((OptionsPanel)ctrl).Closing();
                }
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // This sees Escape even when a child control has focus, because InitializeComponent
            // sets KeyPreview.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        void buttonPanel_GotFocus(object sender, EventArgs e)
        {
            preferencePanel.Focus();
        }

        void MainInstance_ActiveTabChanged(TabBase tab)
        {
            // Same UI-thread repost as in Datas_OnFieldListChanged.
            if (InvokeRequired)
            {
                BeginInvoke(new ActiveTabChangedHandler(MainInstance_ActiveTabChanged), new object[] { tab });
                return;
            }

            // Unsubscribing with a newly created delegate works because delegates compare equal
            // when their target and method match.
            if (this.tab != null)
            {
                this.tab.ChartConfiguration.ChartConfigurationChanged -= new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged);
                this.tab.Manager.Datas.OnFieldListChanged -= new FieldListChangedHandler(Datas_OnFieldListChanged);
            }
            this.tab = tab;
            tab.ChartConfiguration.ChartConfigurationChanged += new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged);
            tab.Manager.Datas.OnFieldListChanged += new FieldListChangedHandler(Datas_OnFieldListChanged);
            // Rebuilds the page so it edits the new tab, because pages read ActiveTab only when
            // they are built.
            SetPanel(ChartPreferencesForm.lastPanel);
        }

        void ChartConfiguration_ChartConfigurationChanged(ChartConfigurationChangedType change)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged), new object[] { change });
                return;
            }

            // An OptionsPanel page is notified in place, as for field-list changes.
            if (preferencePanel.Controls.Count > 0 && preferencePanel.Controls[0] is OptionsPanel)
            {
                ((OptionsPanel)preferencePanel.Controls[0]).ConfigurationChanged();
            }
            else
            {
                // A DefaultLoaded change leaves a non-OptionsPanel page as it is; every other
                // change type rebuilds it.
                if (change != ChartConfigurationChangedType.DefaultLoaded)
                {
                    SetPanel(ChartPreferencesForm.lastPanel);
                }
            }
        }

        void ChartPreferencesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaches from the main panel and the last subscribed tab, then clears instance so
            // the next ShowD creates a new form.
            TabPanel.MainInstance.ActiveTabChanged -= new ActiveTabChangedHandler(MainInstance_ActiveTabChanged);
            if (tab != null)
            {
                tab.ChartConfiguration.ChartConfigurationChanged -= new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged);
                tab.Manager.Datas.OnFieldListChanged -= new FieldListChangedHandler(Datas_OnFieldListChanged);
                tab = null;
            }
            instance = null;
        }

        void changePanel(UserControl newPanel)
        {
            // Clearing first keeps the new page as the only child, at Controls[0].
            preferencePanel.Controls.Clear();
            preferencePanel.Controls.Add(newPanel);
        }

        void preferencePanel_SizeChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            Control ctrl = (Control)sender;
            // The client height is the page area, plus a 16-pixel gap, plus 28 pixels for the
            // Close row. A 620 page area gives 664, and Close sits at Top 636.
            ClientSize = new Size(ClientSize.Width, ctrl.Height + 16 + 28);
            // Keeps the button list as tall as the page area.
            buttonPanel.Height = ctrl.Height;
            btnClose.Top = ctrl.Height + 16;
            this.PerformLayout();
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each button handler maps its button to one section. SetPanel does the rest, including
        /// selecting the button and storing lastPanel.
        /// </summary>
        void gridButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.GridlinesOptions);
        }

        void legendButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.LegendOptions);
        }

        void titleButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.TitleOptions);
        }

        void xaxesButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.XAxisOptions);
        }

        void yaxesButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.YAxisOptions);
        }

        void chartButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.ChartTypeOptions);
        }

        void axesTitleButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.AxisTitleOptions);
        }

        void colorButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.ColorPaletteOptions);
        }

        void generalButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.ChartGeneral);
        }

        void compoundButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.CompoundChartOptions);
        }

        void generalCalculationButton_PreferencesButtonClick(PreferencesButton button)
        {
            SetPanel(PreferencesFormAvailablePanels.GeneralCalculation);
        }

        /// <summary>
        /// A null field is only used by the calculation page.
        /// </summary>
        internal void SetPanel(PreferencesFormAvailablePanels panel)
        {
            this.SetPanel(panel, null);
        }

        internal void SetPanel(PreferencesFormAvailablePanels panel, CubeField field)
        {
            // Every case builds a new page object and selects its button. Pages are never reused,
            // so each one reflects the active tab's configuration at the moment it is built.
            switch (panel)
            {
                case PreferencesFormAvailablePanels.AxisTitleOptions:
                    changePanel(new AxisTitlePanel());
                    buttonPanel.SelectButton(axesTitleButton);
                    break;
                case PreferencesFormAvailablePanels.ChartTypeOptions:
                    ChartStylePanel panel2 = new ChartStylePanel();

                    changePanel(panel2);
                    buttonPanel.SelectButton(chartButton);
                    break;
                case PreferencesFormAvailablePanels.GridlinesOptions:
                    changePanel(new GridPanel());
                    buttonPanel.SelectButton(gridButton);
                    break;
                case PreferencesFormAvailablePanels.LegendOptions:
                    changePanel(new LegendPanel());
                    buttonPanel.SelectButton(legendButton);
                    break;
                case PreferencesFormAvailablePanels.TitleOptions:
                    changePanel(new TitlePanel());
                    buttonPanel.SelectButton(titleButton);
                    break;
                case PreferencesFormAvailablePanels.XAxisOptions:
                    // A text-list axis gets AxisPanel; any other axis type gets DataAxisPanel.
                    if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.Type == AxisType.TextList)
                    {
                        changePanel(new AxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    }
                    else
                    {
                        changePanel(new DataAxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    }
                    buttonPanel.SelectButton(xaxisButton);
                    break;
                case PreferencesFormAvailablePanels.YAxisOptions:
                    if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.Type == AxisType.TextList)
                    {
                        changePanel(new AxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis, "Y-Axis"));
                    }
                    else
                    {
                        changePanel(new DataAxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis, "Y-Axis"));
                    }
                    buttonPanel.SelectButton(yaxisButton);
                    break;
                case PreferencesFormAvailablePanels.ColorPaletteOptions:
                    changePanel(new ColorPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette, false));
                    buttonPanel.SelectButton(colorButton);
                    break;
                case PreferencesFormAvailablePanels.ChartGeneral:
                    changePanel(new ChartGeneral());
                    buttonPanel.SelectButton(generalButton);
                    break;
                case PreferencesFormAvailablePanels.CompoundChartOptions:
                    changePanel(new CompoundChartSettings());
                    buttonPanel.SelectButton(compoundButton);
                    break;
                case PreferencesFormAvailablePanels.GeneralCalculation:
                    // The only page built with the field argument.
                    changePanel(new CalculationType(field));
                    buttonPanel.SelectButton(generalOptionsButton);
                    break;
                // Any value not listed shows the X-axis page. Even then, lastPanel below still
                // stores the value that was passed in.
                default:
                    if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.Type == AxisType.TextList)
                    {
                        changePanel(new AxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    }
                    else
                    {
                        changePanel(new DataAxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    }
                    buttonPanel.SelectButton(xaxisButton);
                    break;
            }
            // Stored last. The parameterless ShowD and every event-driven rebuild reopen this
            // section.
            lastPanel = panel;
        }

        /// <summary>
        /// FixedDialog without maximize or minimize keeps the window at a fixed size. TopMost keeps
        /// it above the main window, and KeyPreview routes keys to OnKeyDown first.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PreferencesForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartPreferencesForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Option page for the chart title. It loads DrawTitle, Title and TitleAlignment from the
    /// active tab's chart configuration when built, then writes each user change back immediately.
    /// </summary>
    public class TitlePanel : OptionsPanel
    {
        /// <summary>
        /// False while the constructor loads values. This stops the change events raised by setting
        /// the controls from writing back to the configuration.
        /// </summary>
        private bool initialized = false;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.CheckBox chkDraw;
        private System.Windows.Forms.GroupBox grpAlign;
        private System.Windows.Forms.RadioButton rdoRight;
        private System.Windows.Forms.RadioButton rdoLeft;
        private System.Windows.Forms.RadioButton rdoCenter;
        private System.Windows.Forms.Label label1;
        private Gui.Controls.PreferenceTextBox txtTitle;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Constructor
        /// </summary>
        public TitlePanel()
        {
            InitializeComponent();
            // Suspended is raised during loading as well. txtTitle_TextChanged checks it in
            // addition to initialized.
            Suspended = true;
            chkDraw.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle;
            txtTitle.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Title;
            // The alignment group and text box are usable only while the title is drawn.
            // chkDraw_CheckedChanged applies the same rule to later clicks.
            if (chkDraw.Checked)
            {
                grpAlign.Enabled = true;
                txtTitle.Enabled = true;
            }
            else
            {
                grpAlign.Enabled = false;
                txtTitle.Enabled = false;
            }
            // Near, Center and Far map to the Left, Center and Right radios.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment)
            {
                case StringAlignment.Near:
                    rdoLeft.Checked = true;
                    break;
                case StringAlignment.Center:
                    rdoCenter.Checked = true;
                    break;
                case StringAlignment.Far:
                    rdoRight.Checked = true;
                    break;
            }

            // From here on, the change handlers write to the configuration.
            initialized = true;
            Suspended = false;
        }

        /// <summary>
        /// Notist the panel that the configuration changed from somewhere else
        /// </summary>
        public override void ConfigurationChanged()
        {
            base.ConfigurationChanged();

            Suspended = true;
            Suspended = false;
        }

        private void chkDraw_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            // Written immediately; the panel has no apply or cancel step.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle = chkDraw.Checked;
            if (chkDraw.Checked)
            {
                grpAlign.Enabled = true;
                txtTitle.Enabled = true;
            }
            else
            {
                grpAlign.Enabled = false;
                txtTitle.Enabled = false;
            }
        }

        private void rdoLeft_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            // Each alignment change fires this event on both the radio being unchecked and the
            // radio being checked. Only the checked one writes, so a click stores exactly one
            // alignment.
            if (rdoLeft.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Near;
            }
        }

        private void rdoCenter_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            if (rdoCenter.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Center;
            }
        }

        private void rdoRight_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            if (rdoRight.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Far;
            }
        }

        private void txtTitle_TextChanged(object sender, System.EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            // Text set while Suspended is true, including the initial load, is not written back.
            if (Suspended == true)
            {
                return;
            }

            // The text is stored as typed, including any placeholders listed in label2.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Title = txtTitle.Text;
        }

        /// <summary>
        /// Normally, Dispose() is called by the form that your component is
        /// a part of.  If you adding your component programmatically, you
        /// need to call Dispose().
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true and it is non-null; the base
            // class disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// The change handlers are attached here, before the constructor assigns values. This is
        /// why each handler checks initialized first.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.txtTitle = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.chkDraw = new System.Windows.Forms.CheckBox();
            this.grpAlign = new System.Windows.Forms.GroupBox();
            this.rdoRight = new System.Windows.Forms.RadioButton();
            this.rdoLeft = new System.Windows.Forms.RadioButton();
            this.rdoCenter = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpAlign.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(38, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Title";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(17, 134);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(258, 20);
            this.txtTitle.TabIndex = 2;
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            // 
            // chkDraw
            // 
            this.chkDraw.AutoSize = true;
            this.chkDraw.Location = new System.Drawing.Point(20, 43);
            this.chkDraw.Name = "chkDraw";
            this.chkDraw.Size = new System.Drawing.Size(76, 17);
            this.chkDraw.TabIndex = 1;
            this.chkDraw.Text = "Show Title";
            this.chkDraw.UseVisualStyleBackColor = true;
            this.chkDraw.CheckedChanged += new System.EventHandler(this.chkDraw_CheckedChanged);
            // 
            // grpAlign
            // 
            this.grpAlign.Controls.Add(this.rdoRight);
            this.grpAlign.Controls.Add(this.rdoLeft);
            this.grpAlign.Controls.Add(this.rdoCenter);
            this.grpAlign.Location = new System.Drawing.Point(17, 214);
            this.grpAlign.Name = "grpAlign";
            this.grpAlign.Size = new System.Drawing.Size(258, 81);
            this.grpAlign.TabIndex = 8;
            this.grpAlign.TabStop = false;
            this.grpAlign.Text = "Alignment";
            // 
            // rdoRight
            // 
            this.rdoRight.AutoSize = true;
            this.rdoRight.Location = new System.Drawing.Point(165, 20);
            this.rdoRight.Name = "rdoRight";
            this.rdoRight.Size = new System.Drawing.Size(50, 17);
            this.rdoRight.TabIndex = 5;
            this.rdoRight.TabStop = true;
            this.rdoRight.Text = "Right";
            this.rdoRight.UseVisualStyleBackColor = true;
            this.rdoRight.CheckedChanged += new System.EventHandler(this.rdoRight_CheckedChanged);
            // 
            // rdoLeft
            // 
            this.rdoLeft.AutoSize = true;
            this.rdoLeft.Location = new System.Drawing.Point(21, 20);
            this.rdoLeft.Name = "rdoLeft";
            this.rdoLeft.Size = new System.Drawing.Size(43, 17);
            this.rdoLeft.TabIndex = 3;
            this.rdoLeft.TabStop = true;
            this.rdoLeft.Text = "Left";
            this.rdoLeft.UseVisualStyleBackColor = true;
            this.rdoLeft.CheckedChanged += new System.EventHandler(this.rdoLeft_CheckedChanged);
            // 
            // rdoCenter
            // 
            this.rdoCenter.AutoSize = true;
            this.rdoCenter.Location = new System.Drawing.Point(88, 20);
            this.rdoCenter.Name = "rdoCenter";
            this.rdoCenter.Size = new System.Drawing.Size(56, 17);
            this.rdoCenter.TabIndex = 4;
            this.rdoCenter.TabStop = true;
            this.rdoCenter.Text = "Center";
            this.rdoCenter.UseVisualStyleBackColor = true;
            this.rdoCenter.CheckedChanged += new System.EventHandler(this.rdoCenter_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Title text";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(17, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(258, 39);
            this.label2.TabIndex = 10;
            this.label2.Text = "Use {x} for x-axis items,{s} for data split items,{v} for value items, {f} for fil" +
    "ter items and {u} for units";
            // 
            // TitlePanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.grpAlign);
            this.Controls.Add(this.chkDraw);
            this.Controls.Add(this.lblHeader);
            this.Name = "TitlePanel";
            this.Size = new System.Drawing.Size(302, 306);
            this.grpAlign.ResumeLayout(false);
            this.grpAlign.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



    }
}
