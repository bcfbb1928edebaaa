/*
 * One form edits three kinds of map element. Each constructor loads a single element's current
 * values into its controls and unhides only the group box for that kind. The other two element
 * fields stay null, and okButton_Click writes back only the element whose field is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;

namespace GrapeCity.Competition.Maze.Engine.Visiters
{
	/// <summary>
	/// Edits one door, trigger or transport of the manual maze editor. OK writes the values into
	/// the element itself; Cancel leaves it as it was.
	/// </summary>
	public class ElementEditorDialog : Form
	{
		private GroupBox doorGroupBox;
		private CheckBox lockedCheckBox;
		private GroupBox triggerGroupBox;
		private Label styleLabel;
		private ComboBox styleComboBox;
		private Label doorsLabel;
		private CheckedListBox doorsCheckedListBox;
		private GroupBox transportGroupBox;
		private Label xLabel;
		private NumericUpDown xNumericUpDown;
		private Label yLabel;
		private NumericUpDown yNumericUpDown;
		private Button okButton;
		private Button cancelButton;

		/// <summary>
		/// Only the field set by the constructor that ran is non-null, so okButton_Click uses these
		/// fields to choose what to update.
		/// </summary>
		private readonly Door m_door;
		private readonly Trigger m_trigger;
		private readonly Transport m_transport;

		private IContainer components = null;

		public ElementEditorDialog(Door door)
		{
			InitializeComponent();

			m_door = door;
			lockedCheckBox.Checked = door.IsLocked;

			Text = "Door Editor";
			doorGroupBox.Visible = true;
		}

		public ElementEditorDialog(Trigger trigger, IMazeMapEditor map)
		{
			InitializeComponent();

			m_trigger = trigger;
			styleComboBox.Items.AddRange(new object[] { TriggerStyle.AlwaysOpen, TriggerStyle.AlwaysClose, TriggerStyle.OpenOrClose });
			// The items are boxed TriggerStyle values, and those compare by value, so the
			// trigger's current style is preselected.
			styleComboBox.SelectedItem = trigger.Style;

			// Every door of the map is listed, and the ones the trigger is linked to are checked.
			for (int y = 0; y < map.Height; y++)
			{
				for (int x = 0; x < map.Width; x++)
				{
					if (map.GetElement(x, y) is Door)
					{
						Position position = new Position(x, y);
						doorsCheckedListBox.Items.Add(position, trigger.Doors.Contains(position));
					}
				}
			}

			Text = "Trigger Editor";
			triggerGroupBox.Visible = true;
		}

		public ElementEditorDialog(Transport transport, IMazeMapEditor map)
		{
			InitializeComponent();

			m_transport = transport;
			// Maximum is set before Value because NumericUpDown throws when Value is above
			// Maximum. For example, a width of 10 gives the range 0..9, so a stored X of 9 is
			// accepted.
			xNumericUpDown.Maximum = map.Width - 1;
			yNumericUpDown.Maximum = map.Height - 1;
			xNumericUpDown.Value = transport.TransportTo.X;
			yNumericUpDown.Value = transport.TransportTo.Y;

			Text = "Transport Editor";
			transportGroupBox.Visible = true;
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
		/// All three group boxes share the same location and size, and they start hidden. OK and
		/// Cancel carry DialogResult values, so either button closes the dialog; OK closes it after
		/// its Click handler runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.doorGroupBox = new System.Windows.Forms.GroupBox();
			this.lockedCheckBox = new System.Windows.Forms.CheckBox();
			this.triggerGroupBox = new System.Windows.Forms.GroupBox();
			this.styleLabel = new System.Windows.Forms.Label();
			this.styleComboBox = new System.Windows.Forms.ComboBox();
			this.doorsLabel = new System.Windows.Forms.Label();
			this.doorsCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.transportGroupBox = new System.Windows.Forms.GroupBox();
			this.xLabel = new System.Windows.Forms.Label();
			this.xNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.yLabel = new System.Windows.Forms.Label();
			this.yNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.doorGroupBox.SuspendLayout();
			this.triggerGroupBox.SuspendLayout();
			this.transportGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// doorGroupBox
			// 
			this.doorGroupBox.Controls.Add(this.lockedCheckBox);
			this.doorGroupBox.Location = new System.Drawing.Point(12, 12);
			this.doorGroupBox.Name = "doorGroupBox";
			this.doorGroupBox.Size = new System.Drawing.Size(260, 170);
			this.doorGroupBox.TabIndex = 0;
			this.doorGroupBox.TabStop = false;
			this.doorGroupBox.Text = "Door";
			this.doorGroupBox.Visible = false;
			// 
			// lockedCheckBox
			// 
			this.lockedCheckBox.AutoSize = true;
			this.lockedCheckBox.Location = new System.Drawing.Point(15, 25);
			this.lockedCheckBox.Name = "lockedCheckBox";
			this.lockedCheckBox.Size = new System.Drawing.Size(62, 17);
			this.lockedCheckBox.TabIndex = 0;
			this.lockedCheckBox.Text = "Locked";
			this.lockedCheckBox.UseVisualStyleBackColor = true;
			// 
			// triggerGroupBox
			// 
			this.triggerGroupBox.Controls.Add(this.styleLabel);
			this.triggerGroupBox.Controls.Add(this.styleComboBox);
			this.triggerGroupBox.Controls.Add(this.doorsLabel);
			this.triggerGroupBox.Controls.Add(this.doorsCheckedListBox);
			this.triggerGroupBox.Location = new System.Drawing.Point(12, 12);
			this.triggerGroupBox.Name = "triggerGroupBox";
			this.triggerGroupBox.Size = new System.Drawing.Size(260, 170);
			this.triggerGroupBox.TabIndex = 0;
			this.triggerGroupBox.TabStop = false;
			this.triggerGroupBox.Text = "Trigger";
			this.triggerGroupBox.Visible = false;
			// 
			// styleLabel
			// 
			this.styleLabel.AutoSize = true;
			this.styleLabel.Location = new System.Drawing.Point(15, 25);
			this.styleLabel.Name = "styleLabel";
			this.styleLabel.Size = new System.Drawing.Size(33, 13);
			this.styleLabel.TabIndex = 0;
			this.styleLabel.Text = "Style:";
			// 
			// styleComboBox
			// 
			this.styleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.styleComboBox.Location = new System.Drawing.Point(70, 22);
			this.styleComboBox.Name = "styleComboBox";
			this.styleComboBox.Size = new System.Drawing.Size(175, 21);
			this.styleComboBox.TabIndex = 1;
			// 
			// doorsLabel
			// 
			this.doorsLabel.AutoSize = true;
			this.doorsLabel.Location = new System.Drawing.Point(15, 55);
			this.doorsLabel.Name = "doorsLabel";
			this.doorsLabel.Size = new System.Drawing.Size(38, 13);
			this.doorsLabel.TabIndex = 2;
			this.doorsLabel.Text = "Doors:";
			// 
			// doorsCheckedListBox
			// 
			this.doorsCheckedListBox.CheckOnClick = true;
			this.doorsCheckedListBox.Location = new System.Drawing.Point(70, 55);
			this.doorsCheckedListBox.Name = "doorsCheckedListBox";
			this.doorsCheckedListBox.Size = new System.Drawing.Size(175, 100);
			this.doorsCheckedListBox.TabIndex = 3;
			// 
			// transportGroupBox
			// 
			this.transportGroupBox.Controls.Add(this.xLabel);
			this.transportGroupBox.Controls.Add(this.xNumericUpDown);
			this.transportGroupBox.Controls.Add(this.yLabel);
			this.transportGroupBox.Controls.Add(this.yNumericUpDown);
			this.transportGroupBox.Location = new System.Drawing.Point(12, 12);
			this.transportGroupBox.Name = "transportGroupBox";
			this.transportGroupBox.Size = new System.Drawing.Size(260, 170);
			this.transportGroupBox.TabIndex = 0;
			this.transportGroupBox.TabStop = false;
			this.transportGroupBox.Text = "Transport To";
			this.transportGroupBox.Visible = false;
			// 
			// xLabel
			// 
			this.xLabel.AutoSize = true;
			this.xLabel.Location = new System.Drawing.Point(15, 25);
			this.xLabel.Name = "xLabel";
			this.xLabel.Size = new System.Drawing.Size(17, 13);
			this.xLabel.TabIndex = 0;
			this.xLabel.Text = "X:";
			// 
			// xNumericUpDown
			// 
			this.xNumericUpDown.Location = new System.Drawing.Point(70, 23);
			this.xNumericUpDown.Name = "xNumericUpDown";
			this.xNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.xNumericUpDown.TabIndex = 1;
			// 
			// yLabel
			// 
			this.yLabel.AutoSize = true;
			this.yLabel.Location = new System.Drawing.Point(15, 55);
			this.yLabel.Name = "yLabel";
			this.yLabel.Size = new System.Drawing.Size(17, 13);
			this.yLabel.TabIndex = 2;
			this.yLabel.Text = "Y:";
			// 
			// yNumericUpDown
			// 
			this.yNumericUpDown.Location = new System.Drawing.Point(70, 53);
			this.yNumericUpDown.Name = "yNumericUpDown";
			this.yNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.yNumericUpDown.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(116, 190);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(197, 190);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// ElementEditorDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 225);
			this.Controls.Add(this.doorGroupBox);
			this.Controls.Add(this.triggerGroupBox);
			this.Controls.Add(this.transportGroupBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElementEditorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.doorGroupBox.ResumeLayout(false);
			this.doorGroupBox.PerformLayout();
			this.triggerGroupBox.ResumeLayout(false);
			this.triggerGroupBox.PerformLayout();
			this.transportGroupBox.ResumeLayout(false);
			this.transportGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Writes the edited values into the element; a trigger is linked to every checked door and
		/// unlinked from every other door listed.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			if (m_door != null)
			{
				m_door.IsLocked = lockedCheckBox.Checked;
			}

			if (m_trigger != null)
			{
				m_trigger.Style = (TriggerStyle)styleComboBox.SelectedItem;

				for (int i = 0; i < doorsCheckedListBox.Items.Count; i++)
				{
					Position door = (Position)doorsCheckedListBox.Items[i];
					// Only doors found when the dialog opened are listed, so the links of any
					// other position are left unchanged.
					if (doorsCheckedListBox.GetItemChecked(i))
						m_trigger.Link(door);
					else
						m_trigger.UnLink(door);
				}
			}

			if (m_transport != null)
			{
				m_transport.TransportTo = new Position((int)xNumericUpDown.Value, (int)yNumericUpDown.Value);
			}
		}
	}
}
