/*
 * A startup dialog that lists the cubes in the user's license in a drop-down. Pressing Use makes
 * the chosen cube the license's active cube and sends a version-verify package for it over the
 * shared client connection. Closing the form exits the whole application unless SoftClose was
 * called first. SoftClose clears the exit flag on the UI thread before closing. When the form is
 * shown, the connection's status text is copied into the bottom-right label.
 */
using System;
using System.Windows.Forms;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Properties;
using WelleLia.CubeBrowser.Package;
using System.ComponentModel;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Startup
{
    public class CubeSelector : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button useCube;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox inputCube;
        private System.Windows.Forms.Label infoConnection;
        private GeneralImages images = GeneralImages.LoadImages();
        private ClientConnection connection = ClientConnection.Connection;
        /// <summary>
        /// Starts true, so a close by the user shuts the application down; only SoftClose sets it
        /// to false.
        /// </summary>
        bool exitOnClose = true;
 
        public CubeSelector()
        {           
            InitializeComponent();
            foreach (CubeAccess cube in UserLicense.Instance.Cubes)
            {
                inputCube.Items.Add(cube);
            }
            // The license must list at least one cube, because index 0 is out of range on an empty
            // list and the assignment throws.
            inputCube.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets the focus when form is visible
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            inputCube.Focus();
            setMessageText();
        }

        public void SoftClose()
        {
            // SoftClose may be called off the UI thread. In that case it re-posts itself with
            // BeginInvoke and returns, so the flag change and Close both run on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SoftClose()));
                return;
            }

            exitOnClose = false;
            Close();
        }
        
        /// <summary>
        /// Closing the form will cause the client to shut down
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {           
            if (exitOnClose)
            {
                Application.Exit();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The icon is drawn at fixed pixels (x 361, 110×110) on every repaint, to the right of
            // the controls, which end near x 283.
            e.Graphics.DrawImage(images.LoginIcon, 361, 134, 110, 110);
        }
     
        private void useCube_Click(object sender, EventArgs e)
        {
            // Both inputs are locked so the selection cannot change or be sent twice while the
            // verify request is pending; nothing in this form unlocks them.
            useCube.Enabled = false;
            inputCube.Enabled = false;
            UserLicense.Instance.ActiveCube = (CubeAccess)inputCube.SelectedItem;

            // The package is built from the ActiveCube assigned just above, so it carries exactly
            // the cube chosen in the list.
            ClientConnection.Connection.Send(new VersionVerifyPackage(UserLicense.Instance.ActiveCube));
        }

        private void setMessageText()
        {
            // The status text is read once, when the form is shown, and is not refreshed here
            // afterwards.
            infoConnection.Text = ClientConnection.Connection.ConnectionText;
        }

        private void CubeSelector_Load(object sender, EventArgs e)      
        {
            Icon = Resources.AppIcon;
        }
    
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            messageLabel = new Label();
            label3 = new Label();
            label4 = new Label();
            useCube = new Button();
            label5 = new Label();
            inputCube = new ComboBox();
            infoConnection = new Label();
            SuspendLayout();
            // 
            // messageLabel
            // 
            messageLabel.AutoSize = true;
            messageLabel.BackColor = Color.Transparent;
            messageLabel.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            messageLabel.ForeColor = Color.FromArgb(119, 119, 119);
            messageLabel.Location = new Point(22, 121);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new Size(267, 28);
            messageLabel.TabIndex = 7;
            messageLabel.Text = "Your license includes multiple cubes.\r\nPlease select the one you want to use in this session.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = Color.FromArgb(255, 124, 0);
            label3.Location = new Point(22, 104);
            label3.Name = "label3";
            label3.Size = new Size(146, 14);
            label3.TabIndex = 8;
            label3.Text = "Select cube to connect to";
            // 
            // label4
            // 
            label4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label4.ForeColor = Color.FromArgb(119, 119, 119);
            label4.Location = new Point(22, 296);
            label4.Name = "label4";
            label4.Size = new Size(171, 14);
            label4.TabIndex = 11;
            label4.Text = "Jallalin Energy, All rights reserved";
            // 
            // useCube
            // 
            useCube.Location = new Point(205, 232);
            useCube.Name = "useCube";
            useCube.Size = new Size(78, 22);
            useCube.TabIndex = 4;
            useCube.Text = "Use";
            useCube.UseVisualStyleBackColor = true;
            useCube.Click += useCube_Click;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label5.ForeColor = Color.FromArgb(119, 119, 119);
            label5.Location = new Point(22, 175);
            label5.Name = "label5";
            label5.Size = new Size(71, 14);
            label5.TabIndex = 14;
            label5.Text = "Select cube";
            // 
            // inputCube
            // 
            inputCube.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            inputCube.AutoCompleteSource = AutoCompleteSource.ListItems;
            inputCube.DropDownStyle = ComboBoxStyle.DropDownList;
            inputCube.FormattingEnabled = true;
            inputCube.Location = new Point(25, 192);
            inputCube.Name = "inputCube";
            inputCube.Size = new Size(258, 21);
            inputCube.TabIndex = 15;
            // 
            // infoConnection
            // 
            infoConnection.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            infoConnection.BackColor = Color.Transparent;
            infoConnection.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            infoConnection.ForeColor = Color.FromArgb(119, 119, 119);
            infoConnection.Location = new Point(321, 296);
            infoConnection.Name = "infoConnection";
            infoConnection.Size = new Size(193, 14);
            infoConnection.TabIndex = 16;
            infoConnection.Text = "No connection";
            infoConnection.TextAlign = ContentAlignment.TopRight;
            // 
            // CubeSelector
            // 
            AcceptButton = useCube;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(253, 243, 232);
            BackgroundImage = Resources.StartupBack;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(526, 319);
            Controls.Add(infoConnection);
            Controls.Add(inputCube);
            Controls.Add(label5);
            Controls.Add(useCube);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(messageLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CubeSelector";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Select cube";
            Load += CubeSelector_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
