/*
 * Shows one chart options window at a time for the active tab's chart. The window has a button
 * list on the left and a scrolling page area on the right. Each button click goes through
 * SetPanel, which builds a new page, swaps it into preferencePanel and highlights the matching
 * button. The static lastPanel remembers the page across openings. The form follows the active
 * tab: it moves its configuration and field list subscriptions whenever the tab changes. After a
 * configuration change, the current page is told to refresh itself when it is an OptionsPanel;
 * otherwise the page is rebuilt. The static ShowD methods create the single instance or bring it
 * to the front.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.Preferences.Chart;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.Preferences {
    internal class ChartPreferencesForm : Form {
        /// <summary>
        /// Written at the end of every SetPanel call and static, so it outlives the form. A later
        /// ShowD() reopens the same page, and tab or configuration changes rebuild that page.
        /// </summary>
        private static PreferencesFormAvailablePanels lastPanel = PreferencesFormAvailablePanels.YAxisOptions;
        private Panel preferencePanel;
        private Button btnClose;

        /// <summary>
        /// Kept as fields so SetPanel can pass the exact button to buttonPanel.SelectButton for the
        /// page it builds.
        /// </summary>
        PreferencesButton xaxisButton = new PreferencesButton("X-Axis");
        PreferencesButton yaxisButton = new PreferencesButton("Y-Axis");
        PreferencesButton axesTitleButton = new PreferencesButton("Axes titles");
        PreferencesButton titleButton = new PreferencesButton("Chart title");
        PreferencesButton legendButton = new PreferencesButton("Legend");
        PreferencesButton gridButton = new PreferencesButton("Gridlines");
        PreferencesButton chartButton = new PreferencesButton("Chart style");
        PreferencesButton colorButton = new PreferencesButton("Palette");
        PreferencesButton compoundButton = new PreferencesButton("Compound");
        PreferencesButton generalButton = new PreferencesButton("Other");
        PreferencesButton generalOptionsButton = new PreferencesButton("Calculation");


        private PreferencesButtonPanel buttonPanel;

        public ChartPreferencesForm() {
            InitializeComponent();
            this.Text = "Options";

            // Height of the primary monitor; 720 pixels is the cutoff for both placement and page
            // area height below.
            var screenHeight = SystemInformation.PrimaryMonitorSize.Height;
            
            // *** Borders/Constraints/Size 
            this.ShowInTaskbar = false;
            // Set before the preference panel is sized; preferencePanel_SizeChanged then fits it
            // to the panel.
            this.ClientSize = new Size(460, 520);
            this.Icon = Resources.AppIcon;
            this.StartPosition = FormStartPosition.Manual;
            // Right-aligns the window 20 pixels inside the main window's right edge and 112 pixels
            // down, converted from main window coordinates to screen coordinates.
            this.Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - Width - 20, 112));
            // On short screens, moves the window to 10 pixels from the top so the taller page area
            // fits.
            if (screenHeight <= 720) {
                this.Location = new Point(this.Location.X, 10);
            }

            // *** Events
            this.FormClosed += ChartPreferencesForm_FormClosed;
            // Removed again in ChartPreferencesForm_FormClosed; otherwise the main window would
            // keep calling into a closed form.
            TabPanel.MainInstance.ActiveTabChanged += MainInstance_ActiveTabChanged;
            // These subscriptions go to the tab active at construction, kept in tab so that a tab
            // switch or closing the form can take them off again.
            tab = TabPanel.MainInstance.ActiveTab;
            tab.ChartConfiguration.ChartConfigurationChanged += ChartConfiguration_ChartConfigurationChanged;
            tab.Manager.Datas.OnFieldListChanged += Datas_OnFieldListChanged;
            xaxisButton.PreferencesButtonClick += xaxesButton_PreferencesButtonClick;
            yaxisButton.PreferencesButtonClick += yaxesButton_PreferencesButtonClick;
            axesTitleButton.PreferencesButtonClick += axesTitleButton_PreferencesButtonClick;
            legendButton.PreferencesButtonClick += legendButton_PreferencesButtonClick;
            titleButton.PreferencesButtonClick += titleButton_PreferencesButtonClick;
            gridButton.PreferencesButtonClick += gridButton_PreferencesButtonClick;
            chartButton.PreferencesButtonClick += chartButton_PreferencesButtonClick;
            colorButton.PreferencesButtonClick += colorButton_PreferencesButtonClick;
            generalButton.PreferencesButtonClick += generalButton_PreferencesButtonClick;
            compoundButton.PreferencesButtonClick += compoundButton_PreferencesButtonClick;
            generalOptionsButton.PreferencesButtonClick += generalCalculationButton_PreferencesButtonClick;

            buttonPanel = new PreferencesButtonPanel();
            buttonPanel.Location = new Point(8, 8);
            Controls.Add(buttonPanel);

            // *** Buttons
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

            // Keep the selection visible all the time
            buttonPanel.GotFocus += new EventHandler(buttonPanel_GotFocus);

            preferencePanel = new Panel();

            preferencePanel.Location = new Point(116, 8);
            // Example: a 1080 pixel screen gets 620; a 600 pixel screen gets 600 - 100 = 500. At
            // exactly 720 both branches give 620.
            if (screenHeight > 720) {
                preferencePanel.Size = new Size(330, 620);
            }
            else {
                preferencePanel.Size = new Size(330, screenHeight - 100);
            }

            // Pages taller than the area get a scroll bar instead of being cut off.
            preferencePanel.AutoScroll = true;
            preferencePanel.BorderStyle = BorderStyle.FixedSingle;
            preferencePanel.BackColor = Color.White;

            // The handler is attached after the size above is set, so that assignment raises
            // nothing here.
            preferencePanel.SizeChanged += new EventHandler(preferencePanel_SizeChanged);

            Controls.Add(preferencePanel);

            // *** Close button
            btnClose = new Button();
            btnClose.Text = "Close";
            // Only X is final; Top is reset by preferencePanel_SizeChanged just below.
            btnClose.Location = new Point(343, 465);
            btnClose.Click += new EventHandler(btnClose_Click);
            Controls.Add(btnClose);
            // Called by hand because no SizeChanged was handled yet. It must come after btnClose
            // and buttonPanel exist, since the handler sets their Top and Height.
            preferencePanel_SizeChanged(preferencePanel, EventArgs.Empty);

            // *** Initial view
            SetPanel(lastPanel);
        }

        /// <summary>
        /// Field list events may arrive off the UI thread, so they are re-posted with BeginInvoke
        /// before any control is touched. Only inserts, removals and moves matter here. An
        /// OptionsPanel page refreshes itself; any other page is rebuilt through
        /// SetPanel(lastPanel).
        /// </summary>
        private void Datas_OnFieldListChanged(object source, FieldListChangedArgs args) {
            if (InvokeRequired) {
                BeginInvoke(new FieldListChangedHandler(Datas_OnFieldListChanged), new object[] { source, args });
                return;
            }
            if (args.Detail == FieldListChangedDetail.Inserted || args.Detail == FieldListChangedDetail.Removed || args.Detail == FieldListChangedDetail.Moved) {
                if (preferencePanel.Controls.Count > 0 && (preferencePanel.Controls[0] as OptionsPanel) != null) {
                    (preferencePanel.Controls[0] as OptionsPanel).DataFieldListChanged();
                } else {
                    SetPanel(lastPanel);
                }
            }
        }

        /// <summary>
        /// Gives each OptionsPanel page a Closing call before the form goes away.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            foreach (Control c in preferencePanel.Controls) {
                if (c as OptionsPanel != null) {
                    (c as OptionsPanel).Closing();
                }
            }
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);

            // KeyPreview is set in InitializeComponent, so Escape closes the window even while a
            // page control has focus.
            if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        private void buttonPanel_GotFocus(object sender, EventArgs e) {
            preferencePanel.Focus();
        }

       /// <summary>
       /// Moves the configuration and field list subscriptions from the previous tab to the new
       /// one. It then rebuilds the page, because the pages read the active tab's configuration
       /// when they are built.
       /// </summary>
       private void MainInstance_ActiveTabChanged(TabBase tab) {
            // Same UI thread marshalling as the other handlers; the call returns at once and the
            // work runs later on the form's thread.
            if (InvokeRequired) {
                BeginInvoke(new ActiveTabChangedHandler(MainInstance_ActiveTabChanged), new object[] { tab });
                return;
            }
            //unregister the event from the last tab
            if (this.tab != null) {
                this.tab.ChartConfiguration.ChartConfigurationChanged -= ChartConfiguration_ChartConfigurationChanged;
                this.tab.Manager.Datas.OnFieldListChanged -= Datas_OnFieldListChanged;
            }
            //register event to the new tab
            this.tab = tab;
            tab.ChartConfiguration.ChartConfigurationChanged += ChartConfiguration_ChartConfigurationChanged;
            tab.Manager.Datas.OnFieldListChanged += Datas_OnFieldListChanged;
            // The page is rebuilt because pages read the active tab's configuration when they are
            // built.
            SetPanel(lastPanel);
       }

        /// <summary>
        /// A DefaultLoaded change does not rebuild a page that is not an OptionsPanel; every other
        /// change does. OptionsPanel pages always get ConfigurationChanged instead.
        /// </summary>
        private void ChartConfiguration_ChartConfigurationChanged(ChartConfigurationChangedType change) {
            if (InvokeRequired) {
                BeginInvoke(new ChartConfigurationChangedHandler(ChartConfiguration_ChartConfigurationChanged), new object[] { change });
                return;
            }
            if (preferencePanel.Controls.Count > 0 && (preferencePanel.Controls[0] as OptionsPanel) != null) {
                (preferencePanel.Controls[0] as OptionsPanel).ConfigurationChanged();
            } else {
                if (change != ChartConfigurationChangedType.DefaultLoaded) {
                    SetPanel(lastPanel);
                }
            }
        }

        private void ChartPreferencesForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Lets go of the main window and the tab, and clears the single-instance slot so the
            // next ShowD builds a new form.
            TabPanel.MainInstance.ActiveTabChanged -= MainInstance_ActiveTabChanged;
            // this.tab is the latest tab after any switches, so these are the handlers that are
            // still attached.
            tab.ChartConfiguration.ChartConfigurationChanged -= ChartConfiguration_ChartConfigurationChanged;
            tab.Manager.Datas.OnFieldListChanged -= Datas_OnFieldListChanged;
            instance = null;
        }

        /// <summary>
        /// Only one page is ever in preferencePanel, which is why the other handlers can treat
        /// Controls[0] as the current page.
        /// </summary>
        private void changePanel(UserControl newPanel) {
            preferencePanel.Controls.Clear();
            preferencePanel.Controls.Add(newPanel);
        }

        /// <summary>
        /// Example: a 620 pixel page area gives a client height of 620 + 16 + 28 = 664, a button
        /// list 620 high and the Close button at top 636. The width stays as it was.
        /// </summary>
        private void preferencePanel_SizeChanged(object sender, EventArgs e) {
            SuspendLayout();
            Control c = (Control)sender;
            this.ClientSize = new Size(ClientSize.Width, c.Height + 16 + 28);
            buttonPanel.Height = c.Height;
            btnClose.Top = c.Height + 16;
            PerformLayout();
        }

        private TabBase tab;


        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        void gridButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.GridlinesOptions);
        }

        void legendButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.LegendOptions);
        }

        void titleButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.TitleOptions);
        }

        void xaxesButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.XAxisOptions);
        }

        void yaxesButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.YAxisOptions);
        }

        void chartButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.ChartTypeOptions);
        }

        void axesTitleButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.AxisTitleOptions);
        }

        void colorButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.ColorPaletteOptions);
        }

        void generalButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.ChartGeneral);
        }

        void compoundButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.CompoundChartOptions);
        }

        void generalCalculationButton_PreferencesButtonClick(PreferencesButton button) {
            SetPanel(PreferencesFormAvailablePanels.GeneralCalculation);
        }


        /// <summary>
        /// Used for every page except the calculation page opened with a field.
        /// </summary>
        internal void SetPanel(PreferencesFormAvailablePanels panel) {
            SetPanel(panel, null);
        }

        /// <summary>
        /// Always builds a fresh page, so its controls show the active tab's current configuration.
        /// The axis pages pick AxisPanel for a TextList axis and DataAxisPanel for any other axis
        /// type. field is only passed on to the GeneralCalculation page. Pages read
        /// TabPanel.MainInstance.ActiveTab, not the tab field.
        /// </summary>
        internal void SetPanel(PreferencesFormAvailablePanels panel, CubeField field) {
            switch (panel) {
                case PreferencesFormAvailablePanels.AxisTitleOptions:
                    changePanel(new AxisTitlePanel());
                    buttonPanel.SelectButton(axesTitleButton);
                    break;
                case PreferencesFormAvailablePanels.ChartTypeOptions:
                    ChartStylePanel cPanel = new ChartStylePanel();

                    changePanel(cPanel);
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
                    if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.Type == DataView.ChartEssentials.AxisType.TextList)
                        changePanel(new Preferences.AxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    else
                        changePanel(new DataAxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    buttonPanel.SelectButton(this.xaxisButton);
                    break;
                case PreferencesFormAvailablePanels.YAxisOptions:
                    if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.Type == DataView.ChartEssentials.AxisType.TextList) {
                        changePanel(new Preferences.AxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis, "Y-Axis"));
                    } else {
                        changePanel(new DataAxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis, "Y-Axis"));
                    }
                    buttonPanel.SelectButton(yaxisButton);
                    break;
                case PreferencesFormAvailablePanels.ColorPaletteOptions:
                    changePanel(new Preferences.ColorPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette));
                    buttonPanel.SelectButton(colorButton);
                    break;
                case PreferencesFormAvailablePanels.ChartGeneral:
                    changePanel(new Preferences.ChartGeneral());
                    buttonPanel.SelectButton(generalButton);
                    break;
                case PreferencesFormAvailablePanels.CompoundChartOptions:
                    changePanel(new CompoundChartSettings());
                    buttonPanel.SelectButton(compoundButton);
                    break;
                case PreferencesFormAvailablePanels.GeneralCalculation:
                    changePanel(new CalculationType(field));
                    buttonPanel.SelectButton(generalOptionsButton);
                    break;
                // Any other value falls back to the X-axis page, but lastPanel still records the
                // value that was passed in.
                default:
                    if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.Type == DataView.ChartEssentials.AxisType.TextList)
                        changePanel(new Preferences.AxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    else
                        changePanel(new DataAxisPanel(TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis, "X-Axis"));
                    buttonPanel.SelectButton(this.xaxisButton);
                    break;
            }
            lastPanel = panel;
        }

        /// <summary>
        /// The ClientSize set here is replaced in the constructor. TopMost keeps the window above
        /// the main window.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(284, 262);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartPreferencesForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #region static members:
        /// <summary>
        /// Set by ShowD and cleared in ChartPreferencesForm_FormClosed, so there is at most one
        /// open window.
        /// </summary>
        private static ChartPreferencesForm instance;

        /// <summary>
        /// Reopens the page that was shown last, or the Y-axis page the first time.
        /// </summary>
        public static void ShowD() {
            ShowD(lastPanel);
        }

        public static void ShowD(PreferencesFormAvailablePanels panel) {
            ShowD(panel, null);
        }

        /// <summary>
        /// A new form builds its lastPanel page in the constructor, then SetPanel here replaces it
        /// with the requested page. Example: with no instance, ShowD(TitleOptions) creates the
        /// form, shows the title page and calls Show. A second call only swaps the page and calls
        /// BringToFront.
        /// </summary>
        public static void ShowD(PreferencesFormAvailablePanels panel, CubeField field) {
            bool justCreated = false;
            if (ChartPreferencesForm.instance == null) {
                justCreated = true;
                ChartPreferencesForm.instance = new ChartPreferencesForm();
            }
            instance.SetPanel(panel, field);
            if (justCreated) {
                instance.Show();
            } else {
                instance.BringToFront();
            }

        }
        #endregion
    }
}
