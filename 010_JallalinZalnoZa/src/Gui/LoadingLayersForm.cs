/*
 * Shows a borderless loading panel with an image and a label at a caller-given screen position,
 * and closes it once the given MapLayers raises LoadingLayerFinished. The constructor takes the
 * requested size but grows it so the image and label both fit with margin. It then centres the
 * image and puts the label below it. The form subscribes to the caller's event and unsubscribes in
 * the handler before closing.
 */
using Jallalin.ZalnoZa.Gui.Preferences;
using Jallalin.ZalnoZa.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui {
    public class LoadingLayersForm : Form {
        private MapLayers mapLayersCaller;

        public LoadingLayersForm(MapLayers caller, System.Drawing.Size idealSize, System.Drawing.Point location) {
            InitializeComponent();

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;

            this.loadingPictureBox.Image = Jallalin.ZalnoZa.Properties.Resources.LoadingImage;
            this.loadingPictureBox.Size = new System.Drawing.Size(this.loadingPictureBox.Image.Width, this.loadingPictureBox.Image.Height);
            this.Size = idealSize;
            // Size is only ever increased to fit the image or label plus a 20 px margin, never
            // shrunk; e.g. a 100 px wide request with a 155 px image and 84 px label becomes 175
            // px.
            this.Width = Math.Max(this.Width, (Math.Max(this.loadingPictureBox.Width, this.loadingLayersLabel.Width)) + 20);
            this.Height = Math.Max(this.Height, this.loadingPictureBox.Height + this.loadingLayersLabel.Height + 20);

            // The image is centred both ways, with float halves rounded so odd sizes split evenly.
            this.loadingPictureBox.Location = new System.Drawing.Point((int)Math.Round(this.Width / 2f - this.loadingPictureBox.Width / 2f), (int)Math.Round(this.Height / 2f - this.loadingPictureBox.Height / 2f));
            // The label is centred horizontally using integer division and sits 5 px below the
            // image.
            this.loadingLayersLabel.Location = new System.Drawing.Point(this.Width / 2 - this.loadingLayersLabel.Width / 2, this.loadingPictureBox.Location.Y + this.loadingPictureBox.Height + 5);

            this.mapLayersCaller = caller;

            this.mapLayersCaller.LoadingLayerFinished += LoadingLayerFinishedHandler;
        }

        private void LoadingLayerFinishedHandler() {
            // Unsubscribing first means a later raise of the event no longer reaches this closed
            // form.
            this.mapLayersCaller.LoadingLayerFinished -= LoadingLayerFinishedHandler;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.loadingLayersLabel = new System.Windows.Forms.Label();
            this.loadingPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // loadingLayersLabel
            // 
            this.loadingLayersLabel.AutoSize = true;
            this.loadingLayersLabel.Location = new System.Drawing.Point(82, 182);
            this.loadingLayersLabel.Name = "loadingLayersLabel";
            this.loadingLayersLabel.Size = new System.Drawing.Size(84, 13);
            this.loadingLayersLabel.TabIndex = 0;
            this.loadingLayersLabel.Text = "Loading layers...";
            // 
            // loadingPictureBox
            // 
            this.loadingPictureBox.Location = new System.Drawing.Point(33, 34);
            this.loadingPictureBox.Name = "loadingPictureBox";
            this.loadingPictureBox.Size = new System.Drawing.Size(155, 113);
            this.loadingPictureBox.TabIndex = 1;
            this.loadingPictureBox.TabStop = false;
            // 
            // LoadingLayersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.loadingPictureBox);
            this.Controls.Add(this.loadingLayersLabel);
            this.Name = "LoadingLayersForm";
            this.ShowInTaskbar = false;
            this.Text = "LoadingLayersForm";
            ((System.ComponentModel.ISupportInitialize)(this.loadingPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label loadingLayersLabel;
        private System.Windows.Forms.PictureBox loadingPictureBox;
    }
}
