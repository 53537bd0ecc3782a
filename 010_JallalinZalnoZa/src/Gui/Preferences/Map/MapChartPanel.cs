/*
 * A WinForms preferences panel that edits the chart settings of a map configuration. Most controls
 * are bound through MapChartConfigBindingSource to the MapChartConfig object, so their checked,
 * enabled and visible states follow its boolean properties. The two track bars and the fixed-size
 * text box are not bound by value. The constructor seeds them, the input handlers write them back,
 * and MapChartConfigOnPropertyChanged pushes later config changes into them. The Configuration
 * setter moves that PropertyChanged subscription whenever the config object is replaced. Picking a
 * symbol copies default images into a per-user folder, and images chosen from elsewhere are
 * resized before their path is stored.
 */
using System.ComponentModel;
using System.Globalization;
using System.IO;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Gui.Preferences.Map {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Jallalin.ZalnoZa.Gui.TabElements;

    public class MapChartPanel : UserControl {
        #region Private Fields

        /// <summary>
        /// Set on mouse down over either track bar and cleared on mouse up, so a mouse up only
        /// commits a factor after a press that began on a track bar.
        /// </summary>
        private bool _isFactorInPressedMode;

        private WelleLia.CubeBrowser.Data.Configuration.MapConfiguration _config;

        #endregion Private Fields

        #region CONSTRUCTORS

        public MapChartPanel() {
            InitializeComponent();
        }


        /// <summary>
        /// Configuration is assigned first so the PropertyChanged subscription exists before the
        /// controls are seeded. A null factor falls back to the track bar Minimum: for example, a
        /// null RadiusScaleFactor gives tbRadiusScale.Value = 10. A stored factor outside 10..200
        /// makes the Value setter throw.
        /// </summary>
        internal MapChartPanel(MapConfiguration config) {
            InitializeComponent();
            Configuration = config;

            tbRadiusScale.Value = Configuration.MapChartConfig.RadiusScaleFactor != null
                ? (int) Configuration.MapChartConfig.RadiusScaleFactor
                : tbRadiusScale.Minimum;
            tbAreaScale.Value = Configuration.MapChartConfig.AreaScaleFactor != null
                ? (int) Configuration.MapChartConfig.AreaScaleFactor
                : tbAreaScale.Minimum;

            // A null Size shows as "0" here, while the change handler shows an empty string for
            // null.
            txtFixedSize.Text =
                Configuration.MapChartConfig.Size.GetValueOrDefault().ToString(CultureInfo.InvariantCulture);

            // The decimals value comes from the active tab's map configuration, not from the
            // config argument, and must lie within 0..6, the control's range.
            labelDecimalsNumericUpDown.Value = Convert.ToDecimal(TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DecimalDigitsLabel);

            // This reads the checkbox before the next line assigns it, so it sees the designer
            // default.
            labelDecimalsNumericUpDown.Enabled = cb_displayTotalAfterName.Checked;

            cb_displayTotalAfterName.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DisplayTotalNextToName;

            // Assigning the real object replaces the design-time type, so every designer binding
            // now reads and writes this configuration. ResetBindings(false) refreshes values
            // without rebuilding the property list.
            MapChartConfigBindingSource.DataSource = _config.MapChartConfig;
            MapChartConfigBindingSource.ResetBindings(false);
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// The reference check skips a needless unsubscribe and resubscribe for the same object.
        /// Unsubscribing the old config stops it from updating this panel. A null value leaves no
        /// subscription.
        /// </summary>
        public MapConfiguration Configuration {
            get => _config;
            set {
                if (!ReferenceEquals(_config, value)) {
                    if (_config != null) {
                        _config.MapChartConfig.PropertyChanged -= MapChartConfigOnPropertyChanged;
                    }
                    
                    _config = value;
                    
                    if (_config != null) {
                        _config.MapChartConfig.PropertyChanged += MapChartConfigOnPropertyChanged;
                    }
                }
            }
        }

        #endregion PROPERTIES

        #region PRIVATE METHODS

        /// <summary>
        /// Only these three properties need pushing by hand, because their controls have no value
        /// binding. The case strings must match the property names exactly or updates are silently
        /// dropped.
        /// </summary>
        private void MapChartConfigOnPropertyChanged(object sender,PropertyChangedEventArgs e) {  
            switch (e.PropertyName) {
                case "Size":
                    txtFixedSize.Text = Configuration.MapChartConfig.Size != null ? Configuration.MapChartConfig.Size.ToString() : string.Empty;
                    break;
                case "AreaScaleFactor":
                    tbAreaScale.Value = Configuration.MapChartConfig.AreaScaleFactor != null
                        ? (int)Configuration.MapChartConfig.AreaScaleFactor
                        : tbAreaScale.Minimum;
                    break;
                case "RadiusScaleFactor":
                    tbRadiusScale.Value = Configuration.MapChartConfig.RadiusScaleFactor != null
                        ? (int)Configuration.MapChartConfig.RadiusScaleFactor
                        : tbRadiusScale.Minimum;
                    break;
            }
        }

        /// <summary>
        /// The dialog starts at the current font, and the config changes only on OK.
        /// </summary>
        private void actionFontBrowse_Click(object sender,EventArgs e) {
            FontDialog fontDialog = new FontDialog { Font = _config.MapChartConfig.LabelConfig.Font };
            if (fontDialog.ShowDialog() == DialogResult.OK) {
                _config.MapChartConfig.LabelConfig.Font = fontDialog.Font;
            }
        }

     
        /// <summary>
        /// Commits only on Return with a whole number. For example, "12" sets Size to 12, while
        /// "12.5" is ignored and the text stays as typed.
        /// </summary>
        private void txtFixedSize_KeyDown(object sender,KeyEventArgs e) {
            int size;
            if (e.KeyCode == Keys.Return && int.TryParse(txtFixedSize.Text, out size)) {
                Configuration.MapChartConfig.Size = size;
            }
        }

        /// <summary>
        /// The sender is cast with as, so a non-TrackBar sender becomes null and SetFactorFrom
        /// writes nothing.
        /// </summary>
        private void tbScale_MouseUp(object sender,MouseEventArgs e) {
            if (_isFactorInPressedMode) {
                _isFactorInPressedMode = false;
                SetFactorFrom(sender as TrackBar);
            }
        }

        private void tbScale_MouseDown(object sender,MouseEventArgs e) {
            _isFactorInPressedMode = true;
        }

        /// <summary>
        /// Keyboard moves such as arrows or page keys commit on each key release.
        /// </summary>
        private void tbScale_KeyUp(object sender,KeyEventArgs e) {
            SetFactorFrom(sender as TrackBar);
        }

        /// <summary>
        /// The bar is identified by reference, so a null or unrelated control matches neither
        /// branch.
        /// </summary>
        private void SetFactorFrom(TrackBar trackBar) {

            if (tbRadiusScale.Equals(trackBar)) {
                Configuration.MapChartConfig.RadiusScaleFactor = tbRadiusScale.Value;
            }
            else if (tbAreaScale.Equals(trackBar)) {
                Configuration.MapChartConfig.AreaScaleFactor = tbAreaScale.Value;
            }
        }

        private void btnGetSymbol_Click(object sender,EventArgs e) {
            OpenFileDialog openFileDialog = new OpenFileDialog {
                Filter = "Image Files|*.png",
                Title = "Select an Image for the Map Symbol"
            };

            // The per-user symbol folder lives under FilePath.UserData.
            var userSymbolsDirectory = Path.Combine(FilePath.UserData, "My files", "My map symbols");
            
            // Defaults are copied only when the folder is first created. If it already exists,
            // nothing is copied again, even if it is empty.
            if (!Directory.Exists(userSymbolsDirectory)) {
                Directory.CreateDirectory(userSymbolsDirectory);
                
                // This relative path resolves against the process working directory.
                var defaultSymbolsDirectory = "Graphics/MapView/Default Map Symbols";

                if (Directory.Exists(defaultSymbolsDirectory)) {
                    
                    string[] files = Directory.GetFiles(defaultSymbolsDirectory);

                    foreach (var file in files) {
                        var fileName = Path.GetFileName(file);
                        var destFile = Path.Combine(userSymbolsDirectory, fileName);
                        // The overwrite flag replaces any same-named file.
                        File.Copy(file, destFile, true);
                    }
                }
            }

            openFileDialog.InitialDirectory = userSymbolsDirectory;
            
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                // The stored path always points inside the user folder and keeps the picked file's
                // name.
                var fileNameOnly = Path.Combine(userSymbolsDirectory, openFileDialog.SafeFileName ?? "map_symbol.png");
                
                // A substring test on the full path treats files already in the user folder as
                // usable as-is. Other files are resized to a DefaultSymbolSize square box and
                // written over any same-named file there.
                if (!openFileDialog.FileName.Contains(userSymbolsDirectory)) {
                    var resizedSymbol = ResizeSymbol(openFileDialog.FileName, Configuration.MapChartConfig.DefaultSymbolSize, Configuration.MapChartConfig.DefaultSymbolSize);
                    File.WriteAllBytes(fileNameOnly, resizedSymbol);
                }

                // pbSymbol's ImageLocation is bound to SymbolUri, so this also refreshes the
                // preview.
                Configuration.MapChartConfig.SymbolUri = fileNameOnly;
            }
        }

        /// <summary>
        /// Reads the file, turns the bytes into an image through the Images helpers, resizes it
        /// with ResizeWithAspectRatio to the given width and height, and returns the result as
        /// bytes.
        /// </summary>
        private static byte[] ResizeSymbol(string symbolPath,int width,int heigth) {
            return Images
                .ToByteArray(Images
                    .ResizeWithAspectRatio(Images
                        .ToImage(File.ReadAllBytes(symbolPath)),
                    width, heigth, true));
        }

        #region Visual Designer Code

        /// <summary>
        /// Disposing components also disposes the binding source it contains.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Until the constructor assigns a real object, bindings target the MapChartConfiguration
        /// type. Both track bars span 10..200 in steps of 10, which bounds the scale factors.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            gbChartSize = new GroupBox();
            tbAreaScale = new TrackBar();
            MapChartConfigBindingSource = new BindingSource(components);
            tbRadiusScale = new TrackBar();
            rbAreaScale = new RadioButton();
            rbRadiusScale = new RadioButton();
            txtFixedSize = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            rbSizeFixed = new RadioButton();
            rbSizeAuto = new RadioButton();
            lblHeader = new Label();
            groupBox2 = new GroupBox();
            tooltipDecimalsLabel = new Label();
            labelDecimalsNumericUpDown = new NumericUpDown();
            cb_displayTotalAfterName = new CheckBox();
            txtLabelTopN = new NumericUpDown();
            labelTopRadioButton = new RadioButton();
            rdoDrawNone = new RadioButton();
            rdoDrawAll = new RadioButton();
            rdoDrawLargest = new RadioButton();
            actionFontBrowse = new Button();
            lblFont = new Label();
            label1 = new Label();
            gbChartType = new GroupBox();
            gbColumnChartScale = new GroupBox();
            rbCommonScale = new RadioButton();
            rbZoomedScale = new RadioButton();
            btnGetSymbol = new Button();
            pbSymbol = new PictureBox();
            rbSymbol = new RadioButton();
            rbBarChart = new RadioButton();
            rbPieChart = new RadioButton();
            groupBox1 = new GroupBox();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            gbChartSize.SuspendLayout();
            ((ISupportInitialize)this.tbAreaScale).BeginInit();
            ((ISupportInitialize)this.MapChartConfigBindingSource).BeginInit();
            ((ISupportInitialize)this.tbRadiusScale).BeginInit();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)this.labelDecimalsNumericUpDown).BeginInit();
            ((ISupportInitialize)this.txtLabelTopN).BeginInit();
            gbChartType.SuspendLayout();
            gbColumnChartScale.SuspendLayout();
            ((ISupportInitialize)this.pbSymbol).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // gbChartSize
            // 
            gbChartSize.Controls.Add(tbAreaScale);
            gbChartSize.Controls.Add(tbRadiusScale);
            gbChartSize.Controls.Add(rbAreaScale);
            gbChartSize.Controls.Add(rbRadiusScale);
            gbChartSize.Controls.Add(txtFixedSize);
            gbChartSize.Controls.Add(rbSizeFixed);
            gbChartSize.Controls.Add(rbSizeAuto);
            gbChartSize.Location = new Point(17, 158);
            gbChartSize.Name = "gbChartSize";
            gbChartSize.Size = new Size(293, 159);
            gbChartSize.TabIndex = 0;
            gbChartSize.TabStop = false;
            gbChartSize.Text = "Chart size";
            // 
            // tbAreaScale
            // 
            tbAreaScale.AutoSize = false;
            tbAreaScale.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "AreaScaledSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            tbAreaScale.LargeChange = 50;
            tbAreaScale.Location = new Point(124, 82);
            tbAreaScale.Maximum = 200;
            tbAreaScale.Minimum = 10;
            tbAreaScale.Name = "tbAreaScale";
            tbAreaScale.Size = new Size(156, 26);
            tbAreaScale.SmallChange = 10;
            tbAreaScale.TabIndex = 15;
            tbAreaScale.TickFrequency = 10;
            tbAreaScale.Value = 10;
            tbAreaScale.KeyUp += tbScale_KeyUp;
            tbAreaScale.MouseDown += tbScale_MouseDown;
            tbAreaScale.MouseUp += tbScale_MouseUp;
            // 
            // MapChartConfigBindingSource
            // 
            this.MapChartConfigBindingSource.DataSource = typeof(MapChartConfiguration);
            // 
            // tbRadiusScale
            // 
            tbRadiusScale.AutoSize = false;
            tbRadiusScale.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "RadiusScaledSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            tbRadiusScale.LargeChange = 50;
            tbRadiusScale.Location = new Point(124, 48);
            tbRadiusScale.Maximum = 200;
            tbRadiusScale.Minimum = 10;
            tbRadiusScale.Name = "tbRadiusScale";
            tbRadiusScale.Size = new Size(156, 28);
            tbRadiusScale.SmallChange = 10;
            tbRadiusScale.TabIndex = 14;
            tbRadiusScale.TickFrequency = 10;
            tbRadiusScale.Value = 10;
            tbRadiusScale.KeyUp += tbScale_KeyUp;
            tbRadiusScale.MouseDown += tbScale_MouseDown;
            tbRadiusScale.MouseUp += tbScale_MouseUp;
            // 
            // rbAreaScale
            // 
            rbAreaScale.AutoSize = true;
            rbAreaScale.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "AreaScaledSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbAreaScale.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "ScalableChartSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbAreaScale.Location = new Point(15, 91);
            rbAreaScale.Name = "rbAreaScale";
            rbAreaScale.Size = new Size(88, 17);
            rbAreaScale.TabIndex = 13;
            rbAreaScale.TabStop = true;
            rbAreaScale.Text = "Scale to area";
            rbAreaScale.UseVisualStyleBackColor = true;
            // 
            // rbRadiusScale
            // 
            rbRadiusScale.AutoSize = true;
            rbRadiusScale.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "RadiusScaledSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbRadiusScale.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "ScalableChartSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbRadiusScale.Location = new Point(15, 59);
            rbRadiusScale.Name = "rbRadiusScale";
            rbRadiusScale.Size = new Size(95, 17);
            rbRadiusScale.TabIndex = 12;
            rbRadiusScale.TabStop = true;
            rbRadiusScale.Text = "Scale to radius";
            rbRadiusScale.UseVisualStyleBackColor = true;
            // 
            // txtFixedSize
            // 
            txtFixedSize.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource,
                "FixedSizeSelected", true));
            txtFixedSize.Location = new Point(132, 120);
            txtFixedSize.Name = "txtFixedSize";
            txtFixedSize.Size = new Size(140, 20);
            txtFixedSize.TabIndex = 11;
            txtFixedSize.KeyDown += txtFixedSize_KeyDown;
            // 
            // rbSizeFixed
            // 
            rbSizeFixed.AutoSize = true;
            rbSizeFixed.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "FixedSizeSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbSizeFixed.Location = new Point(15, 123);
            rbSizeFixed.Name = "rbSizeFixed";
            rbSizeFixed.Size = new Size(71, 17);
            rbSizeFixed.TabIndex = 10;
            rbSizeFixed.TabStop = true;
            rbSizeFixed.Text = "Fixed size";
            rbSizeFixed.UseVisualStyleBackColor = true;
            // 
            // rbSizeAuto
            // 
            rbSizeAuto.AutoSize = true;
            rbSizeAuto.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "AutoSizeSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbSizeAuto.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "PieChartSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbSizeAuto.Location = new Point(15, 29);
            rbSizeAuto.Name = "rbSizeAuto";
            rbSizeAuto.Size = new Size(59, 17);
            rbSizeAuto.TabIndex = 9;
            rbSizeAuto.TabStop = true;
            rbSizeAuto.Text = "Default";
            rbSizeAuto.UseVisualStyleBackColor = true;
            // 
            // lblHeader
            // 
            lblHeader.AutoSize = true;
            lblHeader.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblHeader.Location = new Point(13, 10);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(48, 20);
            lblHeader.TabIndex = 5;
            lblHeader.Text = "Chart";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(tooltipDecimalsLabel);
            groupBox2.Controls.Add(labelDecimalsNumericUpDown);
            groupBox2.Controls.Add(cb_displayTotalAfterName);
            groupBox2.Controls.Add(txtLabelTopN);
            groupBox2.Controls.Add(labelTopRadioButton);
            groupBox2.Controls.Add(rdoDrawNone);
            groupBox2.Controls.Add(rdoDrawAll);
            groupBox2.Controls.Add(rdoDrawLargest);
            groupBox2.Controls.Add(actionFontBrowse);
            groupBox2.Controls.Add(lblFont);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new Point(17, 323);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(293, 188);
            groupBox2.TabIndex = 7;
            groupBox2.TabStop = false;
            groupBox2.Text = "Label";
            // 
            // tooltipDecimalsLabel
            // 
            tooltipDecimalsLabel.AutoSize = true;
            tooltipDecimalsLabel.Location = new Point(156, 154);
            tooltipDecimalsLabel.Name = "tooltipDecimalsLabel";
            tooltipDecimalsLabel.Size = new Size(53, 13);
            tooltipDecimalsLabel.TabIndex = 57;
            tooltipDecimalsLabel.Text = "Decimals:";
            // 
            // labelDecimalsNumericUpDown
            // 
            labelDecimalsNumericUpDown.DataBindings.Add(new Binding("Value", this.MapChartConfigBindingSource, "DecimalDigitsLabel", true, DataSourceUpdateMode.OnPropertyChanged));
            labelDecimalsNumericUpDown.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "DisplayTotalNextToName", true, DataSourceUpdateMode.OnValidation, null, "N2"));
            labelDecimalsNumericUpDown.Location = new Point(213, 152);
            labelDecimalsNumericUpDown.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            labelDecimalsNumericUpDown.Name = "labelDecimalsNumericUpDown";
            labelDecimalsNumericUpDown.Size = new Size(51, 20);
            labelDecimalsNumericUpDown.TabIndex = 56;
            labelDecimalsNumericUpDown.TextAlign = HorizontalAlignment.Right;
            // 
            // cb_displayTotalAfterName
            // 
            cb_displayTotalAfterName.AutoSize = true;
            cb_displayTotalAfterName.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "DisplayTotalNextToName", true, DataSourceUpdateMode.OnPropertyChanged));
            cb_displayTotalAfterName.DataBindings.Add(new Binding("CheckState", this.MapChartConfigBindingSource, "DisplayTotalNextToName", true, DataSourceUpdateMode.OnPropertyChanged));
            cb_displayTotalAfterName.Location = new Point(19, 155);
            cb_displayTotalAfterName.Name = "cb_displayTotalAfterName";
            cb_displayTotalAfterName.Size = new Size(105, 17);
            cb_displayTotalAfterName.TabIndex = 54;
            cb_displayTotalAfterName.Text = "Show total value";
            cb_displayTotalAfterName.UseVisualStyleBackColor = true;
            // 
            // txtLabelTopN
            // 
            txtLabelTopN.DataBindings.Add(new Binding("Value", this.MapChartConfigBindingSource, "LabelConfig.DisplayTop", true, DataSourceUpdateMode.OnPropertyChanged));
            txtLabelTopN.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "LabelTopSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            txtLabelTopN.Enabled = false;
            txtLabelTopN.Location = new Point(94, 76);
            txtLabelTopN.Name = "txtLabelTopN";
            txtLabelTopN.Size = new Size(39, 20);
            txtLabelTopN.TabIndex = 14;
            txtLabelTopN.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // labelTopRadioButton
            // 
            labelTopRadioButton.AutoSize = true;
            labelTopRadioButton.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "LabelTopSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            labelTopRadioButton.Location = new Point(19, 76);
            labelTopRadioButton.Name = "labelTopRadioButton";
            labelTopRadioButton.Size = new Size(69, 17);
            labelTopRadioButton.TabIndex = 13;
            labelTopRadioButton.Text = "Label top";
            labelTopRadioButton.UseVisualStyleBackColor = true;
            // 
            // rdoDrawNone
            // 
            rdoDrawNone.AutoSize = true;
            rdoDrawNone.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "NoLabelSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rdoDrawNone.Location = new Point(19, 99);
            rdoDrawNone.Name = "rdoDrawNone";
            rdoDrawNone.Size = new Size(69, 17);
            rdoDrawNone.TabIndex = 12;
            rdoDrawNone.Text = "No labels";
            rdoDrawNone.UseVisualStyleBackColor = true;
            // 
            // rdoDrawAll
            // 
            rdoDrawAll.AutoSize = true;
            rdoDrawAll.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "LabelAllSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rdoDrawAll.Location = new Point(19, 30);
            rdoDrawAll.Name = "rdoDrawAll";
            rdoDrawAll.Size = new Size(64, 17);
            rdoDrawAll.TabIndex = 11;
            rdoDrawAll.Text = "Label all";
            rdoDrawAll.UseVisualStyleBackColor = true;
            // 
            // rdoDrawLargest
            // 
            rdoDrawLargest.AutoSize = true;
            rdoDrawLargest.Checked = true;
            rdoDrawLargest.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "LabelLargestSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rdoDrawLargest.Location = new Point(19, 53);
            rdoDrawLargest.Name = "rdoDrawLargest";
            rdoDrawLargest.Size = new Size(115, 17);
            rdoDrawLargest.TabIndex = 10;
            rdoDrawLargest.TabStop = true;
            rdoDrawLargest.Text = "Label largest (auto)";
            rdoDrawLargest.UseVisualStyleBackColor = true;
            // 
            // actionFontBrowse
            // 
            actionFontBrowse.Location = new Point(240, 121);
            actionFontBrowse.Name = "actionFontBrowse";
            actionFontBrowse.Size = new Size(24, 22);
            actionFontBrowse.TabIndex = 9;
            actionFontBrowse.Text = "...";
            actionFontBrowse.UseVisualStyleBackColor = true;
            actionFontBrowse.Click += actionFontBrowse_Click;
            // 
            // lblFont
            // 
            lblFont.AutoSize = true;
            lblFont.DataBindings.Add(new Binding("Text", this.MapChartConfigBindingSource, "LabelConfig", true));
            lblFont.Location = new Point(105, 126);
            lblFont.Name = "lblFont";
            lblFont.Size = new Size(45, 13);
            lblFont.TabIndex = 8;
            lblFont.Text = "(Arial, 8)";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 126);
            label1.Name = "label1";
            label1.Size = new Size(57, 13);
            label1.TabIndex = 7;
            label1.Text = "Label font:";
            // 
            // gbChartType
            // 
            gbChartType.Controls.Add(gbColumnChartScale);
            gbChartType.Controls.Add(btnGetSymbol);
            gbChartType.Controls.Add(pbSymbol);
            gbChartType.Controls.Add(rbSymbol);
            gbChartType.Controls.Add(rbBarChart);
            gbChartType.Controls.Add(rbPieChart);
            gbChartType.Location = new Point(17, 48);
            gbChartType.Name = "gbChartType";
            gbChartType.Size = new Size(293, 105);
            gbChartType.TabIndex = 12;
            gbChartType.TabStop = false;
            gbChartType.Text = "Chart type";
            // 
            // gbColumnChartScale
            // 
            gbColumnChartScale.Controls.Add(rbCommonScale);
            gbColumnChartScale.Controls.Add(rbZoomedScale);
            gbColumnChartScale.DataBindings.Add(new Binding("Visible", this.MapChartConfigBindingSource, "BarChartSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            gbColumnChartScale.Location = new Point(81, 38);
            gbColumnChartScale.Name = "gbColumnChartScale";
            gbColumnChartScale.Size = new Size(206, 30);
            gbColumnChartScale.TabIndex = 18;
            gbColumnChartScale.TabStop = false;
            // 
            // rbCommonScale
            // 
            rbCommonScale.AutoSize = true;
            rbCommonScale.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "ScaleCommonSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbCommonScale.Location = new Point(6, 10);
            rbCommonScale.Name = "rbCommonScale";
            rbCommonScale.Size = new Size(94, 17);
            rbCommonScale.TabIndex = 16;
            rbCommonScale.TabStop = true;
            rbCommonScale.Text = "Common scale";
            rbCommonScale.UseVisualStyleBackColor = true;
            // 
            // rbZoomedScale
            // 
            rbZoomedScale.AutoSize = true;
            rbZoomedScale.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "ScaleZoomedSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbZoomedScale.Location = new Point(105, 10);
            rbZoomedScale.Name = "rbZoomedScale";
            rbZoomedScale.Size = new Size(92, 17);
            rbZoomedScale.TabIndex = 17;
            rbZoomedScale.TabStop = true;
            rbZoomedScale.Text = "Zoomed scale";
            rbZoomedScale.UseVisualStyleBackColor = true;
            // 
            // btnGetSymbol
            // 
            btnGetSymbol.DataBindings.Add(new Binding("Enabled", this.MapChartConfigBindingSource, "SymbolSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            btnGetSymbol.Location = new Point(116, 74);
            btnGetSymbol.Name = "btnGetSymbol";
            btnGetSymbol.Size = new Size(75, 23);
            btnGetSymbol.TabIndex = 15;
            btnGetSymbol.Text = "Get Symbol";
            btnGetSymbol.UseVisualStyleBackColor = true;
            btnGetSymbol.Click += btnGetSymbol_Click;
            // 
            // pbSymbol
            // 
            pbSymbol.DataBindings.Add(new Binding("ImageLocation", this.MapChartConfigBindingSource, "SymbolUri", true, DataSourceUpdateMode.OnPropertyChanged));
            pbSymbol.ImageLocation = "";
            pbSymbol.Location = new Point(81, 72);
            pbSymbol.Name = "pbSymbol";
            pbSymbol.Size = new Size(29, 27);
            pbSymbol.SizeMode = PictureBoxSizeMode.Zoom;
            pbSymbol.TabIndex = 12;
            pbSymbol.TabStop = false;
            // 
            // rbSymbol
            // 
            rbSymbol.AutoSize = true;
            rbSymbol.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "SymbolSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbSymbol.Location = new Point(15, 77);
            rbSymbol.Name = "rbSymbol";
            rbSymbol.Size = new Size(59, 17);
            rbSymbol.TabIndex = 11;
            rbSymbol.TabStop = true;
            rbSymbol.Text = "Symbol";
            rbSymbol.UseVisualStyleBackColor = true;
            // 
            // rbBarChart
            // 
            rbBarChart.AutoSize = true;
            rbBarChart.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "BarChartSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbBarChart.Location = new Point(15, 50);
            rbBarChart.Name = "rbBarChart";
            rbBarChart.Size = new Size(60, 17);
            rbBarChart.TabIndex = 10;
            rbBarChart.TabStop = true;
            rbBarChart.Text = "Column";
            rbBarChart.UseVisualStyleBackColor = true;
            // 
            // rbPieChart
            // 
            rbPieChart.AutoSize = true;
            rbPieChart.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "PieChartSelected", true, DataSourceUpdateMode.OnPropertyChanged));
            rbPieChart.Location = new Point(15, 24);
            rbPieChart.Name = "rbPieChart";
            rbPieChart.Size = new Size(40, 17);
            rbPieChart.TabIndex = 9;
            rbPieChart.TabStop = true;
            rbPieChart.Text = "Pie";
            rbPieChart.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(radioButton2);
            groupBox1.Controls.Add(radioButton1);
            groupBox1.Location = new Point(17, 537);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(293, 67);
            groupBox1.TabIndex = 35;
            groupBox1.TabStop = false;
            groupBox1.Text = "When no Data split item";
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "KeepGeographicalColor", true, DataSourceUpdateMode.OnPropertyChanged));
            radioButton2.Location = new Point(15, 42);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(187, 17);
            radioButton2.TabIndex = 11;
            radioButton2.Text = "Map charts keep geographic color";
            radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.DataBindings.Add(new Binding("Checked", this.MapChartConfigBindingSource, "KeepValueItemColor", true, DataSourceUpdateMode.OnPropertyChanged));
            radioButton1.Location = new Point(15, 19);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(194, 17);
            radioButton1.TabIndex = 10;
            radioButton1.TabStop = true;
            radioButton1.Text = "Map charts have same color (faster)";
            radioButton1.UseVisualStyleBackColor = true;
            // 
            // MapChartPanel
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(groupBox1);
            Controls.Add(gbChartType);
            Controls.Add(groupBox2);
            Controls.Add(lblHeader);
            Controls.Add(gbChartSize);
            Name = "MapChartPanel";
            Size = new Size(354, 632);
            gbChartSize.ResumeLayout(false);
            gbChartSize.PerformLayout();
            ((ISupportInitialize)this.tbAreaScale).EndInit();
            ((ISupportInitialize)this.MapChartConfigBindingSource).EndInit();
            ((ISupportInitialize)this.tbRadiusScale).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((ISupportInitialize)this.labelDecimalsNumericUpDown).EndInit();
            ((ISupportInitialize)this.txtLabelTopN).EndInit();
            gbChartType.ResumeLayout(false);
            gbChartType.PerformLayout();
            gbColumnChartScale.ResumeLayout(false);
            gbColumnChartScale.PerformLayout();
            ((ISupportInitialize)this.pbSymbol).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Visual Designer Code

        private IContainer components;
        private GroupBox gbChartSize;
        private Label lblHeader;
        private RadioButton rbSizeFixed;
        private RadioButton rbSizeAuto;
        private GroupBox groupBox2;
        private Label lblFont;
        private Label label1;
        private Button actionFontBrowse;
        private RadioButton rdoDrawNone;
        private RadioButton rdoDrawAll;
        private RadioButton rdoDrawLargest;
        private Controls.PreferenceTextBox txtFixedSize;
        private RadioButton labelTopRadioButton;
        private NumericUpDown txtLabelTopN;
        private GroupBox gbChartType;
        private RadioButton rbBarChart;
        private RadioButton rbPieChart;
        /// <summary>
        /// Every data binding on this panel goes through this single source.
        /// </summary>
        private BindingSource MapChartConfigBindingSource;
        private RadioButton rbAreaScale;
        private RadioButton rbRadiusScale;
        private TrackBar tbRadiusScale;
        private TrackBar tbAreaScale;
        private RadioButton rbSymbol;
        private PictureBox pbSymbol;
        private Button btnGetSymbol;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private CheckBox cb_displayTotalAfterName;
        private NumericUpDown labelDecimalsNumericUpDown;
        private Label tooltipDecimalsLabel;
        private RadioButton rbZoomedScale;
        private RadioButton rbCommonScale;
        private GroupBox gbColumnChartScale;
        #endregion PRIVATE METHODS
    }
}
