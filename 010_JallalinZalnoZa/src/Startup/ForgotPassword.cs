/*
 * A dialog that requests a key for a registered e-mail address. On construction it subscribes to
 * the shared connection's incoming packages and logs in as guest. Send checks the address and
 * posts a ForgotPasswordPackage for it. The response handler either opens RegisterKeyForm for the
 * returned username and hides this form, or shows an error and re-enables Send. The subscription
 * is removed when the form closes.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;
using Jallalin.MeldeRo.Package;
using WelleLia.CubeBrowser.Package;
using CubePackage = WelleLia.CubeBrowser.Package.CubePackage;
using System.ComponentModel;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Startup
{
    public class ForgotPassword : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelRegistration;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button registerKey;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox inputEmail;
        private GeneralImages images = GeneralImages.LoadImages();
        private ClientConnection connection = ClientConnection.Connection;

        public ForgotPassword()
        {
            InitializeComponent();
            // The handler is attached before Login is called, and it receives every package on the
            // shared connection.
            connection.PackageReceived += connection_OnReceive;
            connection.Login("Guest", "GUEST_PASSWORD");
        }
        
        #region server event handling

        private void connection_OnReceive(CubePackage package)
        {
            // Packages can arrive off the UI thread, so the handler re-posts itself through
            // BeginInvoke before touching any controls.
            if (InvokeRequired)
            {
                BeginInvoke(new ReceiveHandler(connection_OnReceive), package);
                return;
            }

            // Other package types from the shared connection are ignored.
            if (package is ForgotPasswordResponsePackage)
            {
                var response = (ForgotPasswordResponsePackage)package;
                if (response.Accepted)
                {
                    var form = new RegisterKeyForm(response.Username);
                    form.Show();
                    // When the key form closes, for any reason, this hidden form closes too, which
                    // also unsubscribes it in OnClosing.
                    form.FormClosing += ((sender, e) => Close());
                    Hide();
                }
                else
                {
                    messageLabel.Text = "The e-mail address does not exist.";
                    registerKey.Enabled = true;
                }
            } 
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Unsubscribing stops the shared connection from calling into this form after it has
            // closed.
            connection.PackageReceived -= connection_OnReceive;
        }

        #endregion

    
        #region userinput handling

        private void registerKey_Click(object sender, EventArgs e)
        {
            // The only check is for an '@'. For example, "a@" passes and "user.example" is
            // rejected.
            if (!inputEmail.Text.Contains("@"))
            {
                messageLabel.Text = "Fill in a valid e-mail address";
                inputEmail.BackColor = Color.Pink;
                return;
            }
            inputEmail.BackColor = Color.White;

            messageLabel.Text = "Checking e-mail address...";
            // Send stays disabled until a response arrives; only a rejected address turns it back
            // on.
            registerKey.Enabled = false;

            ClientConnection.Connection.Send(new ForgotPasswordPackage(inputEmail.Text));
        }

        private void inputKey_TextChanged(object sender, EventArgs e)
        {
            // Typing clears the pink highlight set by a failed check.
            inputEmail.BackColor = Color.White;
        }

        private void cancelRegistration_Click(object sender, EventArgs e)
        {
            Close();
        }
       
        #endregion


        #region UI

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(images.LoginIcon, 361, 134, 110, 110);
        }

        private void ForgotPassword_Load(object sender, EventArgs e)
        {
            Icon = Resources.AppIcon;
        }
        
        #endregion

     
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
            cancelRegistration = new Button();
            messageLabel = new Label();
            label3 = new Label();
            label4 = new Label();
            registerKey = new Button();
            label5 = new Label();
            inputEmail = new TextBox();
            SuspendLayout();
            // 
            // cancelRegistration
            // 
            cancelRegistration.Location = new Point(206, 231);
            cancelRegistration.Name = "cancelRegistration";
            cancelRegistration.Size = new Size(78, 22);
            cancelRegistration.TabIndex = 5;
            cancelRegistration.Text = "Cancel";
            cancelRegistration.UseVisualStyleBackColor = true;
            cancelRegistration.Click += cancelRegistration_Click;
            // 
            // messageLabel
            // 
            messageLabel.AutoSize = true;
            messageLabel.BackColor = Color.Transparent;
            messageLabel.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            messageLabel.ForeColor = Color.FromArgb(119, 119, 119);
            messageLabel.Location = new Point(22, 121);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new Size(263, 28);
            messageLabel.TabIndex = 7;
            messageLabel.Text = "Fill in the e-mail address registered with your license.\r\nYou will receive a key on this address.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = Color.FromArgb(255, 124, 0);
            label3.Location = new Point(22, 104);
            label3.Name = "label3";
            label3.Size = new Size(121, 14);
            label3.TabIndex = 8;
            label3.Text = "Fill in e-mail address";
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
            // registerKey
            // 
            registerKey.Location = new Point(122, 231);
            registerKey.Name = "registerKey";
            registerKey.Size = new Size(78, 22);
            registerKey.TabIndex = 4;
            registerKey.Text = "Send";
            registerKey.UseVisualStyleBackColor = true;
            registerKey.Click += registerKey_Click;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label5.ForeColor = Color.FromArgb(119, 119, 119);
            label5.Location = new Point(22, 175);
            label5.Name = "label5";
            label5.Size = new Size(89, 14);
            label5.TabIndex = 14;
            label5.Text = "E-mail address";
            // 
            // inputEmail
            // 
            inputEmail.Location = new Point(25, 194);
            inputEmail.Name = "inputEmail";
            inputEmail.Size = new Size(259, 20);
            inputEmail.TabIndex = 0;
            inputEmail.TextChanged += inputKey_TextChanged;
            // 
            // ForgotPassword
            // 
            AcceptButton = registerKey;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(253, 243, 232);
            BackgroundImage = Resources.StartupBack;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(526, 319);
            Controls.Add(label5);
            Controls.Add(inputEmail);
            Controls.Add(registerKey);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(messageLabel);
            Controls.Add(cancelRegistration);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ForgotPassword";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Forgot password";
            Load += ForgotPassword_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
