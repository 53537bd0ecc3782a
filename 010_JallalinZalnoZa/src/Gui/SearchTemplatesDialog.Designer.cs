using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Jallalin.ZalnoZa.Gui
{
    partial class SearchTemplatesDialog
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components;
        private RadTreeView twTemplates;
        private Label lblQuickSearch;
        private TextBox tbSearch;
        private Button btnOpenTemplate;
        private Button btnExpandAll;
        private Button btnCollapseAll;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.twTemplates = new RadTreeView();
            this.lblQuickSearch = new Label();
            this.tbSearch = new TextBox();
            this.btnOpenTemplate = new Button();
            this.btnExpandAll = new Button();
            this.btnCollapseAll = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.twTemplates)).BeginInit();
            this.SuspendLayout();
            // 
            // twTemplates
            // 
            this.twTemplates.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.twTemplates.Location = new System.Drawing.Point(12, 53);
            this.twTemplates.Name = "twTemplates";
            // 
            // 
            // 
            this.twTemplates.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 150, 250);
            this.twTemplates.Size = new System.Drawing.Size(554, 333);
            this.twTemplates.SpacingBetweenNodes = -1;
            this.twTemplates.TabIndex = 0;
            // 
            // lblQuickSearch
            // 
            this.lblQuickSearch.AutoSize = true;
            this.lblQuickSearch.Location = new System.Drawing.Point(246, 23);
            this.lblQuickSearch.Name = "lblQuickSearch";
            this.lblQuickSearch.Size = new System.Drawing.Size(58, 13);
            this.lblQuickSearch.TabIndex = 2;
            this.lblQuickSearch.Text = "Quick find:";
            // 
            // tbSearch
            // 
            this.tbSearch.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tbSearch.Location = new System.Drawing.Point(310, 20);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(256, 20);
            this.tbSearch.TabIndex = 3;
            this.tbSearch.Text = "Search templates...";
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOpenTemplate.AutoSize = true;
            this.btnOpenTemplate.Location = new System.Drawing.Point(247, 408);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new System.Drawing.Size(86, 30);
            this.btnOpenTemplate.TabIndex = 4;
            this.btnOpenTemplate.Text = "Open template";
            this.btnOpenTemplate.UseVisualStyleBackColor = true;
            this.btnOpenTemplate.Click += new System.EventHandler(this.btnApplyTemplate_Click);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Location = new System.Drawing.Point(13, 14);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(83, 30);
            this.btnExpandAll.TabIndex = 5;
            this.btnExpandAll.Text = "Expand all";
            this.btnExpandAll.UseVisualStyleBackColor = true;
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Location = new System.Drawing.Point(102, 14);
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(83, 30);
            this.btnCollapseAll.TabIndex = 7;
            this.btnCollapseAll.Text = "Collapse all";
            this.btnCollapseAll.UseVisualStyleBackColor = true;
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // SearchTemplatesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 450);
            this.Controls.Add(this.btnCollapseAll);
            this.Controls.Add(this.btnExpandAll);
            this.Controls.Add(this.btnOpenTemplate);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lblQuickSearch);
            this.Controls.Add(this.twTemplates);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800,700);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(594, 489);
            this.Name = "SearchTemplatesDialog";
            this.Text = "Search templates";
            this.Load += new System.EventHandler(this.SearchTemplatesDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.twTemplates)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

    }
}
