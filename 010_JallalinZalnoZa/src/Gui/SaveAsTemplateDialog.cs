/*
 * Asks for a template name and leaves it in NewName for the caller to read once the dialog closes;
 * a null NewName means nothing should be saved. OK builds the path Templates\<name>.ret under the
 * user data folder. If that file already exists, OK asks before accepting. Cancel just closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Gui;

public class SaveAsTemplateDialog : Form
{
    private IContainer components;
    private TextBox infoName;
    private Label label1;
    private Button actionOk;
    private Button actionCancel;
    private Label label2;
    /// <summary>
    /// Null after Cancel or the window's close box; otherwise holds the text that OK accepted.
    /// </summary>
    internal string NewName;

    public SaveAsTemplateDialog()
    {
        InitializeComponent();
    }

    public SaveAsTemplateDialog(string name)
        : this()
    {
        infoName.Text = name;
        // Stays null until OK accepts a name, so closing by any other route reports no name.
        NewName = null;
    }

    private void actionOk_Click(object sender, EventArgs e)
    {
        NewName = infoName.Text;
        // The name is used exactly as typed; for example "Daily" gives Templates\Daily.ret under
        // the user data folder.
        var filePath = FilePath.UserData + "\\Templates\\" + NewName + ".ret";
        if (File.Exists(filePath))
        {
            // Answering No keeps the dialog open so another name can be typed, and drops the name,
            // so that closing the dialog then saves nothing.
            if (MessageBox.Show("This will overwrite a previous template with the same name. Are you sure?", "ZalnoZa", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Close();
            }
            else
            {
                NewName = null;
            }
        }
        else
        {
            // No file with that name exists, so the name is accepted without asking.
            Close();
        }
    }

    private void actionCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        infoName = new TextBox();
        label1 = new Label();
        actionOk = new Button();
        actionCancel = new Button();
        label2 = new Label();
        SuspendLayout();
        infoName.Location = new Point(15, 25);
        infoName.Name = "infoName";
        infoName.Size = new Size(194, 20);
        infoName.TabIndex = 0;
        label1.AutoSize = true;
        label1.Location = new Point(12, 9);
        label1.Name = "label1";
        label1.Size = new Size(83, 13);
        label1.TabIndex = 1;
        label1.Text = "Template name:";
        actionOk.Location = new Point(134, 85);
        actionOk.Name = "actionOk";
        actionOk.Size = new Size(75, 23);
        actionOk.TabIndex = 3;
        actionOk.Text = "OK";
        actionOk.UseVisualStyleBackColor = true;
        actionOk.Click += actionOk_Click;
        actionCancel.Location = new Point(53, 85);
        actionCancel.Name = "actionCancel";
        actionCancel.Size = new Size(75, 23);
        actionCancel.TabIndex = 4;
        actionCancel.Text = "Cancel";
        actionCancel.UseVisualStyleBackColor = true;
        actionCancel.Click += actionCancel_Click;
        label2.Location = new Point(12, 48);
        label2.Name = "label2";
        label2.Size = new Size(197, 34);
        label2.TabIndex = 5;
        label2.Text = "(Use preferences to remove the templates)";
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(227, 112);
        Controls.Add(label2);
        Controls.Add(actionCancel);
        Controls.Add(actionOk);
        Controls.Add(label1);
        Controls.Add(infoName);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "SaveAsTemplateDialog";
        Text = "Save as template";
        ResumeLayout(false);
        PerformLayout();
    }
}
