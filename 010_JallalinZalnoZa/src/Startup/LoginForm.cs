/*
 * Collects a username and password, rejects an empty username or password on the form itself, then
 * disables every input and hands the trimmed username and the password to the LoginRequested
 * handler. The inputs stay disabled until ShowMessage turns them back on, so the handler must
 * answer with ShowMessage or SoftClose. Both of these can be called from any thread because they
 * re-post themselves onto the form's thread. Only SoftClose clears exitOnClose, which OnClosing
 * checks before it exits the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Startup
{
    internal delegate void LoginRequestedHandler(string username, string password);

    /// <summary>
    /// The first window. Log in raises LoginRequested; ApplicationLoader connects and answers
    /// through ShowMessage (refused) or SoftClose (accepted). Closing the form any other way ends
    /// the application, as the other start-up forms do.
    /// </summary>
    public class LoginForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label messageLabel;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox inputUsername;
        private TextBox inputPassword;
        private Button login;
        private LinkLabel forgotPassword;
        private Label infoConnection;
        private GeneralImages images = GeneralImages.LoadImages();
        bool exitOnClose = true;

        internal event LoginRequestedHandler LoginRequested;

        public LoginForm(string lastUsername)
        {
            InitializeComponent();
            inputUsername.Text = lastUsername ?? string.Empty;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The constructor has already filled in the remembered username when there is one, so
            // the user only needs to type the password and focus goes there.
            if (inputUsername.Text.Length > 0)
                inputPassword.Focus();
            else
                inputUsername.Focus();
        }

        /// <summary>
        /// Shows why the login did not go through and lets the user try again.
        /// </summary>
        public void ShowMessage(string message)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the same call and returns at once, and the queued call then
                // runs on the form's thread where InvokeRequired is false.
                BeginInvoke((MethodInvoker)(() => ShowMessage(message)));
                return;
            }

            messageLabel.Text = message;
            infoConnection.Text = ClientConnection.Connection.ConnectionText;
            setInputEnabled(true);
            // Selecting the rejected password lets the user type over it straight away.
            inputPassword.SelectAll();
            inputPassword.Focus();
        }

        public void SoftClose()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SoftClose()));
                return;
            }

            exitOnClose = false;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (exitOnClose)
            {
                Application.Exit();
            }
        }

        private void setInputEnabled(bool enabled)
        {
            inputUsername.Enabled = enabled;
            inputPassword.Enabled = enabled;
            login.Enabled = enabled;
            forgotPassword.Enabled = enabled;
        }

        private void login_Click(object sender, EventArgs e)
        {
            // Only the username is trimmed, so a password made only of spaces counts as filled in
            // and is sent exactly as typed.
            if (inputUsername.Text.Trim().Length == 0 || inputPassword.Text.Length == 0)
            {
                messageLabel.Text = "Fill in your username and password.";
                return;
            }

            messageLabel.Text = "Logging in...";
            setInputEnabled(false);
            LoginRequested?.Invoke(inputUsername.Text.Trim(), inputPassword.Text);
        }

        private void forgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var form = new ForgotPassword();
            // The handler is attached before Show, so this form reappears however the
            // ForgotPassword window is closed.
            form.FormClosed += (s, args) => Show();
            form.Show();
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // When LoginIcon is null only the background image shows; otherwise the icon is drawn
            // at 361,134 and scaled to 110×110 pixels.
            if (images.LoginIcon != null)
                e.Graphics.DrawImage(images.LoginIcon, 361, 134, 110, 110);
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            Icon = Resources.AppIcon;
            infoConnection.Text = ClientConnection.Connection.ConnectionText;
        }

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
            label5 = new Label();
            label6 = new Label();
            inputUsername = new TextBox();
            inputPassword = new TextBox();
            login = new Button();
            forgotPassword = new LinkLabel();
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
            messageLabel.Size = new Size(200, 14);
            messageLabel.TabIndex = 7;
            messageLabel.Text = "Log in with the username and password of your license.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = Color.FromArgb(255, 124, 0);
            label3.Location = new Point(22, 104);
            label3.Name = "label3";
            label3.Size = new Size(40, 14);
            label3.TabIndex = 8;
            label3.Text = "Log in";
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
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label5.ForeColor = Color.FromArgb(119, 119, 119);
            label5.Location = new Point(22, 148);
            label5.Name = "label5";
            label5.Size = new Size(63, 14);
            label5.TabIndex = 12;
            label5.Text = "Username";
            // 
            // inputUsername
            // 
            inputUsername.Location = new Point(25, 165);
            inputUsername.Name = "inputUsername";
            inputUsername.Size = new Size(258, 20);
            inputUsername.TabIndex = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = Color.Transparent;
            label6.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label6.ForeColor = Color.FromArgb(119, 119, 119);
            label6.Location = new Point(22, 192);
            label6.Name = "label6";
            label6.Size = new Size(61, 14);
            label6.TabIndex = 13;
            label6.Text = "Password";
            // 
            // inputPassword
            // 
            inputPassword.Location = new Point(25, 209);
            inputPassword.Name = "inputPassword";
            inputPassword.Size = new Size(258, 20);
            inputPassword.TabIndex = 1;
            inputPassword.UseSystemPasswordChar = true;
            // 
            // login
            // 
            login.Location = new Point(205, 240);
            login.Name = "login";
            login.Size = new Size(78, 22);
            login.TabIndex = 2;
            login.Text = "Log in";
            login.UseVisualStyleBackColor = true;
            login.Click += login_Click;
            // 
            // forgotPassword
            // 
            forgotPassword.AutoSize = true;
            forgotPassword.BackColor = Color.Transparent;
            forgotPassword.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            forgotPassword.Location = new Point(22, 244);
            forgotPassword.Name = "forgotPassword";
            forgotPassword.Size = new Size(100, 14);
            forgotPassword.TabIndex = 3;
            forgotPassword.TabStop = true;
            forgotPassword.Text = "Forgot password?";
            forgotPassword.LinkClicked += forgotPassword_LinkClicked;
            // 
            // infoConnection
            // 
            infoConnection.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            infoConnection.BackColor = Color.Transparent;
            infoConnection.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            infoConnection.ForeColor = Color.FromArgb(119, 119, 119);
            infoConnection.Location = new Point(221, 296);
            infoConnection.Name = "infoConnection";
            infoConnection.Size = new Size(293, 14);
            infoConnection.TabIndex = 16;
            infoConnection.Text = "No connection";
            infoConnection.TextAlign = ContentAlignment.TopRight;
            // 
            // LoginForm
            // 
            AcceptButton = login;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(253, 243, 232);
            BackgroundImage = Resources.StartupBack;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(526, 319);
            Controls.Add(infoConnection);
            Controls.Add(forgotPassword);
            Controls.Add(login);
            Controls.Add(inputPassword);
            Controls.Add(label6);
            Controls.Add(inputUsername);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(messageLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LoginForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Jallalin Cube log in";
            Load += LoginForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
