/*
 * A dialog for editing map options of the active tab, showing one settings panel at a time in a
 * host area beside a column of buttons. The constructor adds two headers and eight buttons to the
 * button panel, wires each click to a handler, and opens on the point panel. Every handler and
 * SetPanel go through changePanel, which swaps the hosted control, resizes the dialog around it
 * and clears every button's Selected flag. That is why each caller sets its own button's Selected
 * only after changePanel returns. Escape closes the form.
 */
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.Options;
using Jallalin.ZalnoZa.Gui.Preferences;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.Preferences
{
    class MapPreferencesForm : PreferencesForm
    {
        /// <summary>
        /// The buttons are kept as fields so changePanel can reset all their Selected flags, not
        /// only the one that was clicked.
        /// </summary>
        private PreferencesButton pointButton = new PreferencesButton("Point");
        private PreferencesButton mapPaletteButton = new PreferencesButton("Map palette");
        private PreferencesButton paletteButton = new PreferencesButton("Pie palette");
        private PreferencesButton legendButton = new PreferencesButton("Legend");
        private PreferencesButton layersButton = new PreferencesButton("Layers");
        private PreferencesButton projectionsButton = new PreferencesButton("Projections");
        private PreferencesButton generalOptionsButton = new PreferencesButton("Calculation");
        private PreferencesButton otherButton = new PreferencesButton("Other");

        public MapPreferencesForm()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces the designer title "Map Options"
            // with "Options".
            this.Text = "Options";
            this.Icon = Jallalin.ZalnoZa.Properties.Resources.CubeIcon;

            buttonPanel.AddButton(new PreferencesHeader("Map", 0));
            pointButton.PreferencesButtonClick += new PreferencesButtonClickHandler(pointButton_PreferencesButtonClick);
            buttonPanel.AddButton(pointButton);

            mapPaletteButton.PreferencesButtonClick += new PreferencesButtonClickHandler(mapPaletteButton_PreferencesButtonClick);
            buttonPanel.AddButton(mapPaletteButton);

            paletteButton.PreferencesButtonClick += new PreferencesButtonClickHandler(paletteButton_PreferencesButtonClick);
            buttonPanel.AddButton(paletteButton);

            legendButton.PreferencesButtonClick += new PreferencesButtonClickHandler(legendButton_PreferencesButtonClick);
            buttonPanel.AddButton(legendButton);

            layersButton.PreferencesButtonClick += new PreferencesButtonClickHandler(layersButton_PreferencesButtonClick);
            buttonPanel.AddButton(layersButton);

            projectionsButton.PreferencesButtonClick += new PreferencesButtonClickHandler(projectionsButton_PreferencesButtonClick);
            buttonPanel.AddButton(projectionsButton);

            otherButton.PreferencesButtonClick += new PreferencesButtonClickHandler(otherButton_PreferencesButtonClick);
            buttonPanel.AddButton(otherButton);

            // General options
            buttonPanel.AddButton(new PreferencesHeader("General", 30));

            generalOptionsButton.PreferencesButtonClick += new PreferencesButtonClickHandler(generalOptionsButton_PreferencesButtonClick);
            buttonPanel.AddButton(generalOptionsButton);

            // The starting panel reads the active tab's MapConfiguration when the form is built.
            // Selected is set afterwards because changePanel just cleared it.
            changePanel(new PointPanel(TabPanel.MainInstance.ActiveTab.MapConfiguration));
            pointButton.Selected = true;
            this.buttonPanel.GotFocus += new EventHandler(buttonPanel_GotFocus);
        }

        private void generalOptionsButton_PreferencesButtonClick(PreferencesButton button)
        {
            // The cast tells the compiler which CalculationType constructor overload receives the
            // null argument.
            changePanel(new CalculationType((CubeField)null));
            generalOptionsButton.Selected = true;
        }

        void buttonPanel_GotFocus(object sender, EventArgs e)
        {
            // Focus arriving on the button column is passed on to the hosted panel.
            preferencePanel.Focus();
        }

        private void otherButton_PreferencesButtonClick(PreferencesButton button)
        {
            changePanel(new MapGeneral());
            otherButton.Selected = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base call runs first so other KeyDown subscribers still see the key. KeyPreview,
            // set in InitializeComponent, lets the form receive Escape even while a child control
            // has focus.
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void changePanel(UserControl newPanel)
        {
            // The host area holds exactly one panel: the previous one is removed before the new
            // one is added.
            preferencePanel.Controls.Clear();
            preferencePanel.Controls.Add(newPanel);
            preferencePanel.Size = newPanel.Size;
            // The content height never drops below 352. For a 300x200 panel, contentHeight is 352,
            // ClientSize becomes 420x396, and the close button goes to top 368. That leaves a
            // 28-pixel band under the 16-pixel gap for the button.
            int contentHeight = Math.Max(newPanel.Height, 352);
            ClientSize = new System.Drawing.Size(newPanel.Width + 120, contentHeight + 16 + 28);
            buttonPanel.Height = contentHeight;
            btnClose.Top = contentHeight + 16;
            // The close button is right-aligned 25 pixels from the new client width, so it follows
            // the panel's width.
            btnClose.Left = ClientSize.Width - btnClose.Width - 25;
            // Clearing all eight flags keeps at most one button highlighted once the caller marks
            // its own.
            pointButton.Selected = false;
            mapPaletteButton.Selected = false;
            paletteButton.Selected = false;
            otherButton.Selected = false;
            layersButton.Selected = false;
            legendButton.Selected = false;
            projectionsButton.Selected = false;
            generalOptionsButton.Selected = false;

        }

        private void pointButton_PreferencesButtonClick(PreferencesButton button)
        {
            changePanel(new PointPanel(TabPanel.MainInstance.ActiveTab.MapConfiguration));
            pointButton.Selected = true;
        }

        private void mapPaletteButton_PreferencesButtonClick(PreferencesButton button)
        {
            // Both palette buttons use ColorPanel. They differ only in which palette object is
            // passed and in the boolean argument, true here and false for the pie palette.
            changePanel(new ColorPanel(TabPanel.MainInstance.ActiveTab.MapConfiguration.MapPalette, true));
            mapPaletteButton.Selected = true;
        }

        private void paletteButton_PreferencesButtonClick(PreferencesButton button)
        {
            changePanel(new ColorPanel(TabPanel.MainInstance.ActiveTab.MapConfiguration.Palette, false));
            paletteButton.Selected = true;
        }

        private void legendButton_PreferencesButtonClick(PreferencesButton button)
        {
            changePanel(new MapLegendPanel());
            this.legendButton.Selected = true;
        }

        private void layersButton_PreferencesButtonClick(PreferencesButton button)
        {
            // This handler reuses one shared MapLayers instance instead of building a new panel,
            // so its state persists across switches and across dialog openings.
            changePanel(MapLayers.SingletonInstance);
            this.layersButton.Selected = true;
        }

        private void projectionsButton_PreferencesButtonClick(PreferencesButton button)
        {
            changePanel(new MapProjections());
            this.projectionsButton.Selected = true;
        }

        /// <summary>
        /// SetPanel lets callers open the dialog straight on the legend, layers or projections
        /// panel. It uses the same steps as the matching click handlers.
        /// </summary>
        internal void SetPanel(MapPreferencesFormAvailablePanels panel)
        {
            switch (panel)
            {
                case MapPreferencesFormAvailablePanels.LegendOptions:
                    this.changePanel(new MapLegendPanel());
                    this.legendButton.Selected = true;
                    break;
                case MapPreferencesFormAvailablePanels.Layers:
                    this.changePanel(MapLayers.SingletonInstance);
                    this.layersButton.Selected = true;
                    break;

                case MapPreferencesFormAvailablePanels.Projections:
                    this.changePanel(new MapProjections());
                    this.projectionsButton.Selected = true;
                    break;
                // Any other enum value leaves the current panel and selection unchanged.
                default:
                    break;
            }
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
            // MapPreferencesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ClientSize = new System.Drawing.Size(424, 520);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "MapPreferencesForm";
            this.ShowIcon = true;
            this.Text = "Map Options";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
