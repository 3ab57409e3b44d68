/*
 * Shows the backup reminder interval as a count from 1 to 12 with a unit of days, weeks or months,
 * or as never. The constructor fills both lists and selects entries from the preferences data, and
 * Amount and Unit read the choice back. The unit list's position is cast to and from
 * BackupPreferences.Unit in both directions, so the order of the list items must match the enum's
 * values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// The backup preferences page: how often to be reminded to back up, or never.
	/// </summary>
	public class PreferencesBackupControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		#region Private Data
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _RemindRadioButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox _AmountComboBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox _UnitComboBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _NeverRadioButton;
		#endregion

		#region Construction
		/// <summary>
		/// Creates the page showing the reminder interval of the preferences data.
		/// </summary>
		public PreferencesBackupControl(BackupPreferencesData backupPreferencesData)
		{
			InitializeComponent();
			for (int amount = 1; amount <= 12; amount++)
			{
				_AmountComboBox.Items.Add(amount);
			}
			_UnitComboBox.Items.AddRange(new object[] { "days", "weeks", "months" });

			bool never = (backupPreferencesData._Unit == BackupPreferences.Unit.Never);
			// The list holds 1 to 12 in order, so an amount of 3 selects index 2. With Never, the
			// first entry is selected so that the list is not left blank.
			_AmountComboBox.SelectedIndex = never ? 0 : backupPreferencesData._Amount - 1;
			// With Never, the unit list shows months as the choice offered if reminders are turned
			// back on.
			_UnitComboBox.SelectedIndex = never ? (int)BackupPreferences.Unit.Month : (int)backupPreferencesData._Unit;
			_NeverRadioButton.Checked = never;
			_RemindRadioButton.Checked = !never;
			// Called directly because setting Checked to the value it already has raises no
			// CheckedChanged event. Without this call, the combo boxes would stay enabled when
			// Never is chosen.
			Remind_CheckedChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Builds the page.
		/// </summary>
		private void InitializeComponent()
		{
			this._RemindRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this._AmountComboBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox();
			this._UnitComboBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox();
			this._NeverRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this.SuspendLayout();
			// 
			// _RemindRadioButton
			// 
			this._RemindRadioButton.Location = new Point(10, 10);
			this._RemindRadioButton.Name = "_RemindRadioButton";
			this._RemindRadioButton.Size = new Size(180, 22);
			this._RemindRadioButton.TabIndex = 0;
			this._RemindRadioButton.Text = "Remind me to back up every";
			this._RemindRadioButton.CheckedChanged += new EventHandler(this.Remind_CheckedChanged);
			// 
			// _AmountComboBox
			// 
			this._AmountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._AmountComboBox.Location = new Point(195, 10);
			this._AmountComboBox.Name = "_AmountComboBox";
			this._AmountComboBox.Size = new Size(50, 21);
			this._AmountComboBox.TabIndex = 1;
			// 
			// _UnitComboBox
			// 
			this._UnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._UnitComboBox.Location = new Point(250, 10);
			this._UnitComboBox.Name = "_UnitComboBox";
			this._UnitComboBox.Size = new Size(90, 21);
			this._UnitComboBox.TabIndex = 2;
			// 
			// _NeverRadioButton
			// 
			this._NeverRadioButton.Location = new Point(10, 40);
			this._NeverRadioButton.Name = "_NeverRadioButton";
			this._NeverRadioButton.Size = new Size(330, 22);
			this._NeverRadioButton.TabIndex = 3;
			this._NeverRadioButton.Text = "Never remind me to back up";
			// 
			// PreferencesBackupControl
			// 
			this.Controls.Add(this._RemindRadioButton);
			this.Controls.Add(this._AmountComboBox);
			this.Controls.Add(this._UnitComboBox);
			this.Controls.Add(this._NeverRadioButton);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.Name = "PreferencesBackupControl";
			this.Size = new Size(400, 80);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The number of units between reminders; 0 when never reminded.
		/// </summary>
		public int Amount
		{
			get
			{
				// This reverses the constructor's mapping, so index 2 gives 3. Never gives 0
				// whatever the list shows.
				return _NeverRadioButton.Checked ? 0 : _AmountComboBox.SelectedIndex + 1;
			}
		}

		/// <summary>
		/// The unit of the interval between reminders, or Never.
		/// </summary>
		public BackupPreferences.Unit Unit
		{
			get
			{
				// The selected position is cast back to the enum, and Never overrides it.
				return _NeverRadioButton.Checked ? BackupPreferences.Unit.Never : (BackupPreferences.Unit)_UnitComboBox.SelectedIndex;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The interval can be changed only while reminders are on.
		/// </summary>
		private void Remind_CheckedChanged(object sender, EventArgs e)
		{
			// Only the Remind button's handler is wired. Checking Never unchecks Remind, which
			// raises this same event.
			_AmountComboBox.Enabled = _RemindRadioButton.Checked;
			_UnitComboBox.Enabled = _RemindRadioButton.Checked;
		}
		#endregion
	}
}
