/*
 * Runs the map options dialog, which shows one settings page at a time beside a column of buttons.
 * The constructor adds a "Map" header and four buttons to the inherited button panel, and each
 * button's click calls Activate with its option. Activate builds a fresh page, reading the active
 * tab's map configuration where one is needed, and hands it to ChangePanel. ChangePanel sizes the
 * dialog to the page and clears every button's selection, so Activate marks its button only after
 * that call returns. Escape closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelleLia.ArcGISMap.Enums;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.TabElements;


namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    internal partial class MapPreferencesForm : PreferencesForm
    {
        /// <summary>
        /// The header, all four buttons and the button panel itself (set in InitializeComponent)
        /// share this width, so they line up in one column.
        /// </summary>
        private const int MAP_PREFERENCE_BUTTON_WIDTH = 120;

        private readonly PreferencesButton _chartButton = new PreferencesButton("Chart");
        private readonly PreferencesButton _chartPaletteButton = new PreferencesButton("Palette");
        private readonly PreferencesButton _legendButton = new PreferencesButton("Legend");
        private readonly PreferencesButton _otherButton = new PreferencesButton("Other");

        public MapPreferencesForm()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so it replaces the "Map Options" caption set
            // there.
            Text = "Options";
            Icon = ZalnoZa.Properties.Resources.AppIcon;

            var mapHeader = new PreferencesHeader("Map", 0);
            mapHeader.Width = MAP_PREFERENCE_BUTTON_WIDTH;
            // Focus that lands on the button column is passed on to the page area.
            buttonPanel.GotFocus += buttonPanel_GotFocus;
            buttonPanel.AddButton(mapHeader);

            _chartButton.Width = MAP_PREFERENCE_BUTTON_WIDTH;
            _chartButton.PreferencesButtonClick += chartButton_PreferencesButtonClick;
            buttonPanel.AddButton(_chartButton);

            _chartPaletteButton.Width = MAP_PREFERENCE_BUTTON_WIDTH;
            _chartPaletteButton.PreferencesButtonClick += chartPaletteButton_PreferencesButtonClick;
            buttonPanel.AddButton(_chartPaletteButton);

            _legendButton.Width = MAP_PREFERENCE_BUTTON_WIDTH;
            _legendButton.PreferencesButtonClick += legendButton_PreferencesButtonClick;
            buttonPanel.AddButton(_legendButton);

            _otherButton.Width = MAP_PREFERENCE_BUTTON_WIDTH;
            _otherButton.PreferencesButtonClick += otherButton_PreferencesButtonClick;
            buttonPanel.AddButton(_otherButton);
        }

        /// <summary>
        /// Because the property is sealed, no subclass override can run when the constructor
        /// assigns Text.
        /// </summary>
        public override sealed string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        private void chartButton_PreferencesButtonClick(PreferencesButton button)
        {
            Activate(EMapOption.Chart);
        }

        private void chartPaletteButton_PreferencesButtonClick(PreferencesButton button)
        {
            Activate(EMapOption.ChartPalette);
        }

        private void legendButton_PreferencesButtonClick(PreferencesButton button)
        {
            Activate(EMapOption.ChartLegend);
        }

        private void otherButton_PreferencesButtonClick(PreferencesButton button)
        {
            Activate(EMapOption.General);
        }

        private void buttonPanel_GotFocus(object sender, EventArgs e)
        {
            preferencePanel.Focus();
        }

        /// <summary>
        /// An option outside these four cases matches no branch, so the current page and button
        /// selection stay as they were.
        /// </summary>
        public void Activate(EMapOption mapOption)
        {
            switch (mapOption)
            {
                case EMapOption.Chart:
                    // A new page is built on each activation from whichever tab is active at that
                    // moment, so switching tabs between calls edits a different configuration.
                    ChangePanel(new MapChartPanel(TabPanel.MainInstance.ActiveTab.MapConfiguration));
                    _chartButton.Selected = true;
                    break;
                case EMapOption.ChartPalette:
                    ChangePanel(new ColorPanel(TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.ChartPalette));
                    _chartPaletteButton.Selected = true;
                    break;
                case EMapOption.ChartLegend:
                    ChangePanel(new MapLegendPanel());
                    _legendButton.Selected = true;
                    break;
                case EMapOption.General:
                    ChangePanel(new MapGeneralPanel());
                    _otherButton.Selected = true;
                    break;
            }
        }

        private void ChangePanel(UserControl newPanel)
        {
            preferencePanel.Controls.Clear();
            preferencePanel.Controls.Add(newPanel);
            preferencePanel.Size = newPanel.Size;
            // The page area gets at least 352 pixels of height. A 200-pixel page gives 352, a
            // client height of 352+16+28=396, and a Close button at top 368. A 400-pixel page
            // gives 400, 444 and 416.
            int tmpMinHeight = Math.Max(newPanel.Height, 352);
            ClientSize = new Size(newPanel.Width + 143, (tmpMinHeight + 16 + 28));
            buttonPanel.Height = tmpMinHeight;
            btnClose.Top = tmpMinHeight + 16;
            btnClose.Left = ClientSize.Width - btnClose.Width - 25;
            _chartButton.Selected = false;
            _chartPaletteButton.Selected = false;
            _legendButton.Selected = false;
            _otherButton.Selected = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyPreview is set in InitializeComponent, so the form sees Escape even while a child
            // control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
    }
}
