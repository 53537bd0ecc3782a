/*
 * Checks the key and the two password boxes on the form, then sends a RegisterKeyPackage with the
 * trimmed key, the username passed to the constructor and the new password over
 * ClientConnection.Connection. The answer comes back through the connection's PackageReceived
 * event. The form subscribes to it on construction and unsubscribes in OnClosing, and it ignores
 * packages of any other type. The Register button stays disabled after sending until a refusal
 * turns it back on, while an acceptance shows a message and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Startup
{
    /// <summary>
    /// Registers the key the user received by e-mail, together with a new password, for the given
    /// username (after ForgotPassword, or when the server reports the account as not active). The
    /// server decides: RegisterKeyResponsePackage.Accepted is 1 only for a key it accepts.
    /// </summary>
    public class RegisterKeyForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label messageLabel;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox inputKey;
        private TextBox inputPassword;
        private TextBox inputRepeatPassword;
        private Button registerKey;
        private Button cancelRegistration;
        private GeneralImages images = GeneralImages.LoadImages();
        private ClientConnection connection = ClientConnection.Connection;
        private readonly string username;

        public RegisterKeyForm(string username)
        {
            // This must be set before InitializeComponent, which writes the username into the
            // message label's text.
            this.username = username;
            InitializeComponent();
            connection.PackageReceived += connection_OnReceive;
        }

        private void connection_OnReceive(WelleLia.CubeBrowser.Package.CubePackage package)
        {
            if (InvokeRequired)
            {
                // When the event is raised on another thread, the package is posted to the form's
                // thread and handled there, because the label and button may only be changed from
                // that thread.
                BeginInvoke(new ReceiveHandler(connection_OnReceive), package);
                return;
            }

            if (package is RegisterKeyResponsePackage)
            {
                // Only the value 1 counts as success, and any other value is treated as a refusal.
                if (((RegisterKeyResponsePackage)package).Accepted == 1)
                {
                    // The message box is modal, so Close runs only after the user dismisses it.
                    MessageBox.Show(this, "Your key has been registered. Log in with your username and the new password.", Text);
                    Close();
                }
                else
                {
                    messageLabel.Text = "The key was not accepted.";
                    registerKey.Enabled = true;
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // This runs however the form is closed (Cancel, an accepted key or the close box), so
            // no package reaches the form after that.
            connection.PackageReceived -= connection_OnReceive;
        }

        private void registerKey_Click(object sender, EventArgs e)
        {
            if (inputKey.Text.Trim().Length == 0)
            {
                messageLabel.Text = "Fill in the key you have received.";
                return;
            }
            // The passwords are compared exactly as typed, so "abc" and "abc " do not match, while
            // the key is trimmed before sending.
            if (inputPassword.Text.Length == 0 || inputPassword.Text != inputRepeatPassword.Text)
            {
                messageLabel.Text = "The two passwords must be the same and not empty.";
                return;
            }

            messageLabel.Text = "Registering key...";
            registerKey.Enabled = false;
            connection.Send(new RegisterKeyPackage(inputKey.Text.Trim(), username, inputPassword.Text));
        }

        private void cancelRegistration_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (images.LoginIcon != null)
                e.Graphics.DrawImage(images.LoginIcon, 361, 134, 110, 110);
        }

        private void RegisterKeyForm_Load(object sender, EventArgs e)
        {
            Icon = Resources.AppIcon;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the transparent Arial 8.25 pt labels of this layout, bold or regular, sized
        /// automatically to their text.
        /// </summary>
        private static Label startupLabel(string text, int x, int y, bool bold, Color color)
        {
            return new Label
            {
                AutoSize = true,
                BackColor = Color.Transparent,
                Font = new Font("Arial", 8.25F, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                ForeColor = color,
                Location = new Point(x, y),
                Text = text
            };
        }

        private void InitializeComponent()
        {
            var grey = Color.FromArgb(119, 119, 119);
            label3 = startupLabel("Register key", 22, 88, true, Color.FromArgb(255, 124, 0));
            messageLabel = startupLabel("Fill in the key you have received for " + username + "\r\nand choose a new password.", 22, 104, false, grey);
            label5 = startupLabel("Key", 22, 136, true, grey);
            inputKey = new TextBox { Location = new Point(25, 152), Size = new Size(258, 20), TabIndex = 0 };
            label6 = startupLabel("New password", 22, 178, true, grey);
            inputPassword = new TextBox { Location = new Point(25, 194), Size = new Size(258, 20), TabIndex = 1, UseSystemPasswordChar = true };
            label7 = startupLabel("Repeat new password", 22, 218, true, grey);
            inputRepeatPassword = new TextBox { Location = new Point(25, 234), Size = new Size(258, 20), TabIndex = 2, UseSystemPasswordChar = true };
            label4 = startupLabel("Jallalin Energy, All rights reserved", 22, 296, false, grey);
            label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            registerKey = new Button { Location = new Point(122, 262), Size = new Size(78, 22), TabIndex = 3, Text = "Register", UseVisualStyleBackColor = true };
            registerKey.Click += registerKey_Click;
            cancelRegistration = new Button { Location = new Point(206, 262), Size = new Size(78, 22), TabIndex = 4, Text = "Cancel", UseVisualStyleBackColor = true };
            cancelRegistration.Click += cancelRegistration_Click;
            SuspendLayout();
            // 
            // RegisterKeyForm
            // 
            AcceptButton = registerKey;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(253, 243, 232);
            BackgroundImage = Resources.StartupBack;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(526, 319);
            Controls.AddRange(new Control[] { label3, messageLabel, label5, inputKey, label6, inputPassword, label7, inputRepeatPassword, label4, registerKey, cancelRegistration });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RegisterKeyForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Register key";
            Load += RegisterKeyForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
