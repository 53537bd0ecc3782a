/*
 * Turns an expression typed by the user, with value items written as {name} or {group:unit}, into
 * a custom calculated measure field, either creating a new one or editing one in place. On click,
 * the text is lowercased and each braced placeholder is matched to a cube measure, cloned and
 * rewritten to values[i], where i is that measure's position in the list handed to the field. The
 * edit constructor reverses this rewrite so the stored command can be shown again. During an edit,
 * the old measures, command, name and blank flag are captured first and put back if any step
 * throws. The unit conversion list is built once and shared by every later dialog.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using System.Drawing;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Library;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.Datastructure.License;

namespace Jallalin.ZalnoZa.Gui
{
	public class CustomCalcDialog : Form 
	{
		private bool selected = false;
        /// <summary>
        /// Shared by all dialogs: it starts at 2147483647, the largest Int32, and drops by one
        /// after each item is created, so new items get 2147483647, then 2147483646, and so on.
        /// </summary>
        private static uint nextID = 2147483647;
        /// <summary>
        /// Filled by the first constructor and reused afterwards. In cbUnits these items come after
        /// the "Custom" entry, so conversions start at index 1.
        /// </summary>
        private static List<ConversionComboBoxItem> conversions = null;
        private CustomCalculatedMeasureField exsistingField = null;

		private System.ComponentModel.IContainer components = null;
		private TextBox inputExpression;
		private Label label1;
		private Button actionCreate;
		private Label label2;
		private TextBox inputName;
		private Label label3;
		private TextBox inputUnit;
		private Label label4;
		private ComboBox cbUnits;
		private Label label5;
		private Label label6;
		private Label lblConsiderBlankAsZero;
		private CheckBox chbConsiderBlankAsZero;

		public CustomCalcDialog()
		{
			InitializeComponent();

			this.StartPosition = FormStartPosition.Manual;
			// Puts the dialog 20 pixels inside the right edge of the main tab panel, 112 pixels
			// down, in screen coordinates.
			this.Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - this.Width - 20, 112));

			this.TopMost = true;

			inputName.MouseUp += new MouseEventHandler(inputName_MouseUp);

			// Index 0 means "use the free-text unit". Both cbUnits_SelectedIndexChanged and
			// actionCreate_Click test for that index.
			cbUnits.Items.Add("Custom");
			cbUnits.SelectedIndex = 0;

			if (conversions == null)
			{
				loadConversionList();
			}
			cbUnits.Items.AddRange(conversions.ToArray());
		}

		/// <summary>
		/// Edit mode. It runs the default constructor first, then fills the controls from the field
		/// and relabels the button.
		/// </summary>
		internal CustomCalcDialog(CustomCalculatedMeasureField ccmf) : this()
		{
			exsistingField = ccmf;

			string control = ccmf.Command;
			for (var i = 0; i < exsistingField.Measures.Count; i++)
			{
				string measureName;
				if (exsistingField.Measures[i].HasUnits)
				{
					measureName = "{" + exsistingField.Measures[i].UnitsGroup_BigParent.Name.ToLower() + ":" + exsistingField.Measures[i].UnitsName.ToLower() + "}";
				}
				else
				{
					measureName = "{" + exsistingField.Measures[i].Name.ToLower() + "}";
				}
				// Undoes the values[i] rewrite. For example, with measures sales and cost,
				// "values[0]/values[1]" becomes "{sales}/{cost}", or "{group:unit}" for a measure
				// that has units.
				control = control.Replace("values[" + i.ToString() + "]", measureName);
			}

			inputExpression.Text = control;
			inputName.Text = ccmf.Name;
			inputUnit.Text = ccmf.UnitsName;
            chbConsiderBlankAsZero.Checked = ccmf.ConsiderBlankAsZero;

			// If the field's original unit name matches a conversion, that conversion is selected
			// and the free-text unit is cleared. Otherwise the unit name stays in the text box
			// under "Custom".
			if (ccmf.HasUnits)
			{
				for (var i = 0; i < cbUnits.Items.Count; i++)
				{
					if (cbUnits.Items[i] is ConversionComboBoxItem &&
						((ConversionComboBoxItem)cbUnits.Items[i]).Conversion.Name == ccmf.OriginalUnitsName)
					{
						cbUnits.SelectedIndex = i;
						inputUnit.Text = String.Empty;
						break;
					}
				}
			}

			actionCreate.Text = "Apply changes";
		}

		private void loadConversionList()
		{
			List<Conversion> cl = new List<Conversion>(UnitsSystem.GetAllConversions("Production", false));
			conversions = new List<ConversionComboBoxItem>();

			foreach (var l in cl)
			{
				conversions.Add(new ConversionComboBoxItem(l));
			}
		}

		/// <summary>
		/// Selects all text only on the first click, so later clicks place the cursor normally.
		/// </summary>
		private void inputName_MouseUp(object sender, MouseEventArgs e)
		{
			if (!this.selected)
			{
				this.inputName.SelectAll();
				this.selected = true;
			}
		}

		/// <summary>
		/// Searches only the top level of the list, with an exact, case-sensitive name match.
		/// Returns null if nothing matches.
		/// </summary>
		private Hierarchy getHierarchyByName(string name, FieldList list)
		{
			foreach (CubeField cf in list)
			{
				if (cf is Hierarchy && cf.Name == name)
				{
					return (Hierarchy)cf;
				}
			}
			return null;
		}

		/// <summary>
		/// Depth-first search that descends into hierarchies and compares names case-insensitively.
		/// Returns the first match, or null.
		/// </summary>
		private MeasureField getByName(string name, FieldList list)
		{
			foreach (CubeField cf in list)
			{
				if (cf is Hierarchy)
				{
					MeasureField returnedMf = getByName(name, ((Hierarchy)cf).SubFields);
					if (returnedMf != null)
					{
						return returnedMf;
					}
				}
				else if (cf is MeasureField)
				{
					if (cf.Name.ToLower() == name.ToLower())
					{
						return (MeasureField)cf;
					}
				}
			}

			return null;
		}

		private void actionCreate_Click(object sender, EventArgs e)
		{
			List<MeasureField> oldMfs = new List<MeasureField>();
			string oldCommand = "";
			string oldName = "";
            bool oldConsiderBlankAsZero = true;
            try
			{
				bool keepOpen = true;

				if (this.exsistingField != null) // Happens when we are editing an existing ccf
				{
					oldMfs.AddRange(this.exsistingField.Measures);
					oldCommand = exsistingField.Command;
					oldName = exsistingField.Name;
                    oldConsiderBlankAsZero = exsistingField.ConsiderBlankAsZero;

					// The measures are rebuilt from the expression below. oldMfs keeps the
					// previous list so the catch block can put it back.
					this.exsistingField.Measures.Clear();
				}

				string customCommand = inputExpression.Text.ToLower();
				List<MeasureField> foundMeasureFields = new List<MeasureField>();
				List<string> foundPlaceholders = new List<string>();

				// First get the value items in the expression
				Match match = Regex.Match(customCommand, @"((?:\{(?<value>[^\}]*)\})|.)*");

				var fieldLicenses = UserLicense.Instance.FieldLicenses;

				// The regex repeats "a braced group or any single character", so these captures
				// hold the text inside each {...} in order. For example, "{sales}*2+{cost:eur}"
				// gives "sales" and then "cost:eur".
				foreach (Capture capt in match.Groups["value"].Captures)
				{
					// Only the part before ':' is used for the lookup; any unit suffix is ignored
					// here.
					string measureName = capt.Value.Split(':')[0].Trim();
					MeasureField mf = this.getByName(measureName, CubeStructure.Structure.Measures);

					if (mf == null)
					{
						throw new Exception("Could not find Value Item by name: " + measureName);
					}

					// Custom calculated measure fields cannot be used in other custom calculated measure fields. 
					if (mf is CustomCalculatedMeasureField)
					{
						throw new Exception("Cannot use other custom items.");
					}

					MeasureField activeMf = mf.UnitsGroup_BigParent?.ActiveUnits?.MeasureField;
                    // Calculated measure fields cannot be used in other custom calculated measure fields.
                    if (activeMf is CalculatedMeasureField)
					{
						throw new Exception("Cannot use calculated items.");
					}

					// With licensing enabled, a non-zero-id field missing from FieldLicenses is
					// swapped for its group's active-unit measure. The next check throws if that
					// measure is also unlicensed.
					if (UserLicense.Instance.ActiveCube.LicenseEnabled && mf.Id != 0 &&
					    fieldLicenses.All(x => x.Key != mf.Id))
					{
						mf = activeMf;
					}

					if (UserLicense.Instance.ActiveCube.LicenseEnabled &&
					    mf?.Id != 0 &&
					    fieldLicenses.All(x => x.Key != mf?.Id))
					{
						throw new Exception("This item contains Value Item that you do not have access to.");
					}

					MeasureField clonedMf = (MeasureField)mf?.Clone();

					// A dummy units field is not used directly; a clone of its group's active-unit
					// measure is used instead.
					if (clonedMf is DummyUnitsMeasureField)
					{
						// replace field with the units group's active unit
						clonedMf = (MeasureField)clonedMf.UnitsGroup_BigParent.ActiveUnits.MeasureField.Clone();
					}

					foundMeasureFields.Add(clonedMf);
					// Keeps the placeholder exactly as typed, lowercased, so it is still replaced
					// when it differs from the canonical form built below.
					foundPlaceholders.Add("{" + capt.Value + "}");
				}

				// For measure i, the canonical {group:unit} form, or {name}, is replaced with
				// values[i]. If the canonical form is absent, {name} is replaced first, then the
				// typed placeholder. Example: "{sales}*2" where sales has group revenue and unit
				// eur gives "values[0]*2". A placeholder typed twice adds two entries, but the
				// first pass replaces every occurrence, so the command only uses values[0].
				for (int i = 0; i < foundMeasureFields.Count; i++)
				{
					string measureName;
					if (foundMeasureFields[i].HasUnits)
					{
						measureName = "{" + foundMeasureFields[i].UnitsGroup_BigParent.Name.ToLower() + ":" + foundMeasureFields[i].UnitsName.ToLower() + "}";
					}
					else
					{
						measureName = "{" + foundMeasureFields[i].Name.ToLower() + "}";
					}

					if (customCommand.IndexOf(measureName) < 0)
					{
						customCommand = customCommand.Replace("{" + foundMeasureFields[i].Name.ToLower() + "}", "values[" + i.ToString() + "]");
					}
					customCommand = customCommand.Replace(measureName, "values[" + i.ToString() + "]");
					customCommand = customCommand.Replace(foundPlaceholders[i], "values[" + i.ToString() + "]");
				}

				// A plain string unless a conversion is selected, in which case the selected
				// ConversionComboBoxItem is used.
				object units = inputUnit.Text.ToString();

				if (cbUnits.SelectedIndex != 0)
				{
					units = cbUnits.SelectedItem;
				}

				if (this.exsistingField != null) // Happens when we are editing an existing ccf
				{
					// The changes below sit between DelayUpdates and ApplyUpdates.
					this.exsistingField.DelayUpdates();

					this.exsistingField.Name = inputName.Text;
					this.exsistingField.FullName = inputName.Text;

					this.exsistingField.Command = customCommand;
                    this.exsistingField.ConsiderBlankAsZero = this.chbConsiderBlankAsZero.Checked;
                    this.exsistingField.Measures.AddRange(foundMeasureFields);

					if (units is ConversionComboBoxItem) // When a conversion is entered
					{
						Conversion c = ((ConversionComboBoxItem)units).Conversion;

						// Builds a new units group named after the field, holding one clone of the
						// conversion's units tied to this field's id.
						UnitsGroup ug = new UnitsGroup(exsistingField.FullName, true, false);

						Units u = c.Units.Clone(ug);
						u.MeasureFieldId = exsistingField.Id;
						ug.Units.Add(u);

						this.exsistingField.SetUnits(ug, u, c);
						this.exsistingField.OriginalUnitsName = c.Name;
					}
					else
					{
						exsistingField.ClearUnits();
						this.exsistingField.UnitsName = units.ToString();
						this.exsistingField.OriginalUnitsName = null;
					}

					this.exsistingField.ApplyUpdates();
                    ToolPanel.Instance.TestFetch();

                    // Looks up the field by its previous name in the active tab, so a renamed
                    // field is still found and swapped for the edited one in the session.
                    MeasureField removedField = (MeasureField)TabPanel.MainInstance.ActiveTab.Manager.Datas.GetFieldByName(oldName);
					if (removedField != null)
					{
                        TabPanel.MainInstance.ActiveTab.Session.ReplaceField(removedField, this.exsistingField);
                    }
				}
				else
				{
					// If creation returns null, keepOpen becomes false and the dialog is not
					// closed. The save below still runs.
					CustomCalculatedMeasureField ccmf = CubeStructure.CreateCustomCalculatedItem(customCommand, inputName.Text, nextID, units, foundMeasureFields, true, chbConsiderBlankAsZero.Checked);
					nextID--;

					if (ccmf == null)
					{
						keepOpen = false;
					}
				}

				if (keepOpen)
				{
					this.Close();
				}

				CubeStructure.SaveCustomCalculatedItems();
			}
			catch (Exception ex)
			{
				// Any failure shows its message and restores the four values captured at the start
				// of the edit.
				MessageBox.Show(ex.Message);

				if (this.exsistingField != null)
				{
					exsistingField.Measures.Clear();
					exsistingField.Measures.AddRange(oldMfs);
					exsistingField.Command = oldCommand;
					exsistingField.Name = oldName;
                    exsistingField.ConsiderBlankAsZero = oldConsiderBlankAsZero;
				}
			}

		}

		/// <summary>
		/// Appends a placeholder built from the dragged item's caption. Dummy units fields add
		/// ":unit" from the group's active unit. Anything that is not a measure is ignored.
		/// </summary>
		private void inputExpression_DragDrop(object sender, DragEventArgs e)
		{
			object draggedObject = DragAndDrop.DraggedObject;
			if (draggedObject == null)
			{
				return;
			}

			if (draggedObject is ToolPanelItem)
			{
				ToolPanelItem tpi = (ToolPanelItem)draggedObject;
				if (!(tpi.Field is MeasureField))
					return;

				MeasureField measureField = (MeasureField)tpi.Field;
				if (measureField is DummyUnitsMeasureField)
				{
					inputExpression.Text = inputExpression.Text + "{" + tpi.Field.Caption + ":" + measureField.UnitsGroup_BigParent.ActiveUnits.MeasureField.UnitsName + "}";
				}
				else
				{
					inputExpression.Text = inputExpression.Text + "{" + tpi.Field.Caption + "}";
				}

				inputExpression.Focus();
				// Moves the cursor to the end so typing continues after the inserted placeholder.
				inputExpression.Select(inputExpression.Text.Length, 0);
			}
		}

		private void inputExpression_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Only "Custom" allows a free-text unit; choosing a conversion clears and disables the
		/// text box.
		/// </summary>
		private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbUnits.SelectedIndex == 0) // "Custom"
			{
				inputUnit.Enabled = true;
			}
			else
			{
				inputUnit.Text = String.Empty;
				inputUnit.Enabled = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. AllowDrop on inputExpression enables the drag handlers, and the label3
		/// and label6 texts come from the form's resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomCalcDialog));
			this.inputExpression = new TextBox();
			this.label1 = new Label();
			this.actionCreate = new Button();
			this.label2 = new Label();
			this.inputName = new TextBox();
			this.label3 = new Label();
			this.inputUnit = new TextBox();
			this.label4 = new Label();
			this.cbUnits = new ComboBox();
			this.label5 = new Label();
			this.label6 = new Label();
			this.lblConsiderBlankAsZero = new Label();
			this.chbConsiderBlankAsZero = new CheckBox();
			this.SuspendLayout();
			// 
			// inputExpression
			// 
			this.inputExpression.AllowDrop = true;
			this.inputExpression.Location = new Point(12, 76);
			this.inputExpression.Name = "inputExpression";
			this.inputExpression.Size = new Size(528, 20);
			this.inputExpression.TabIndex = 0;
			this.inputExpression.DragDrop += new DragEventHandler(this.inputExpression_DragDrop);
			this.inputExpression.DragOver += new DragEventHandler(this.inputExpression_DragOver);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 60);
			this.label1.Name = "label1";
			this.label1.Size = new Size(267, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Expression (use {value item name} for value item value)";
			// 
			// actionCreate
			// 
			this.actionCreate.Location = new Point(419, 191);
			this.actionCreate.Name = "actionCreate";
			this.actionCreate.Size = new Size(121, 32);
			this.actionCreate.TabIndex = 2;
			this.actionCreate.Text = "Create";
			this.actionCreate.UseVisualStyleBackColor = true;
			this.actionCreate.Click += new EventHandler(this.actionCreate_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 115);
			this.label2.Name = "label2";
			this.label2.Size = new Size(38, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Name:";
			// 
			// inputName
			// 
			this.inputName.Location = new Point(116, 112);
			this.inputName.Name = "inputName";
			this.inputName.Size = new Size(135, 20);
			this.inputName.TabIndex = 4;
			this.inputName.Text = "My custom item";
			// 
			// label3
			// 
			this.label3.Location = new Point(10, 9);
			this.label3.Name = "label3";
			this.label3.Size = new Size(531, 35);
			this.label3.TabIndex = 5;
			this.label3.Text = resources.GetString("label3.Text");
			// 
			// inputUnit
			// 
			this.inputUnit.Location = new Point(116, 168);
			this.inputUnit.Name = "inputUnit";
			this.inputUnit.Size = new Size(135, 20);
			this.inputUnit.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 141);
			this.label4.Name = "label4";
			this.label4.Size = new Size(29, 13);
			this.label4.TabIndex = 6;
			this.label4.Tag = "+";
			this.label4.Text = "Unit:";
			// 
			// cbUnits
			// 
			this.cbUnits.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbUnits.FormattingEnabled = true;
			this.cbUnits.Location = new Point(116, 141);
			this.cbUnits.Name = "cbUnits";
			this.cbUnits.Size = new Size(135, 21);
			this.cbUnits.TabIndex = 8;
			this.cbUnits.SelectedIndexChanged += new EventHandler(this.cbUnits_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(12, 171);
			this.label5.Name = "label5";
			this.label5.Size = new Size(98, 13);
			this.label5.TabIndex = 9;
			this.label5.Tag = "+";
			this.label5.Text = "Custom Unit Name:";
			// 
			// label6
			// 
			this.label6.Location = new Point(257, 112);
			this.label6.Name = "label6";
			this.label6.Size = new Size(278, 76);
			this.label6.TabIndex = 10;
			this.label6.Text = resources.GetString("label6.Text");
			// 
			// lblConsiderBlankAsZero
			// 
			this.lblConsiderBlankAsZero.AutoSize = true;
			this.lblConsiderBlankAsZero.Location = new Point(12, 201);
			this.lblConsiderBlankAsZero.Name = "lblConsiderBlankAsZero";
			this.lblConsiderBlankAsZero.Size = new Size(114, 13);
			this.lblConsiderBlankAsZero.TabIndex = 11;
			this.lblConsiderBlankAsZero.Tag = "+";
			this.lblConsiderBlankAsZero.Text = "Consider blanks as zero";
			// 
			// chbConsiderBlankAsZero
			// 
			this.chbConsiderBlankAsZero.AutoSize = true;
			this.chbConsiderBlankAsZero.Location = new Point(132, 200);
			this.chbConsiderBlankAsZero.Name = "chbConsiderBlankAsZero";
			this.chbConsiderBlankAsZero.Size = new Size(15, 14);
			this.chbConsiderBlankAsZero.TabIndex = 12;
			this.chbConsiderBlankAsZero.UseVisualStyleBackColor = true;
			// 
			// CustomCalcDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(547, 227);
			this.Controls.Add(this.chbConsiderBlankAsZero);
			this.Controls.Add(this.lblConsiderBlankAsZero);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cbUnits);
			this.Controls.Add(this.inputUnit);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.inputName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.actionCreate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.inputExpression);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "CustomCalcDialog";
			this.Text = "Custom calculated item";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
