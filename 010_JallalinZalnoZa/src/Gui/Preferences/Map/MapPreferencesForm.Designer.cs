namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    partial class MapPreferencesForm
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.preferencePanel.Location = new System.Drawing.Point(135, 8);

            this.buttonPanel.Width = MAP_PREFERENCE_BUTTON_WIDTH;
            // 
            // MapPreferencesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(500, 600);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "MapPreferencesForm";
            this.ShowIcon = true;
            this.Text = "Map Options";
            this.ResumeLayout(false);
        }
    }
}
