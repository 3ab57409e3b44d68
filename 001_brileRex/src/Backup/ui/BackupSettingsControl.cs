/*
 * Shows a backup session's settings as two radio buttons and two check boxes, copies each user
 * change back into the session and redraws what the backup would hold. GetStatusFromBackupSession
 * asks the session to recount and pick a type, then reads the last backup dates from
 * BackupHistory.dat in the user's local application data folder and loads the controls while
 * _Updating holds off the change handlers. Every path ends in ShowCounts, which fills the labels,
 * enables Next only when there is at least one file, and raises SettingsChangedEvent. Next passes
 * its Tag, "1", to the containing form as the button value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Utilities.InteropServices.ContextManager;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	///   Wizard page for the backup settings (step 1): full or incremental backup, with or without
	///   the audio/video files and the Image Vault's originals; shows what the backup will hold.
	/// </summary>
	public class BackupSettingsControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		#region Private Data
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _SettingsHeadingLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _SettingsInnerPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _FullBackupRadioButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _FullBackupLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _IncrementalBackupRadioButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _IncrementalBackupLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox _AudioVideoCheckBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox _ImageVaultCheckBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _NumberOfImagesLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _SizeLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _NoChangesLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BottomPanel;
		private CommandButton _BackupSettingsNextButton;
		private BackupSession _BackupSession;
		/// <summary>
		/// True only while GetStatusFromBackupSession copies session values into the controls, so
		/// the CheckedChanged handlers don't write half-loaded values back into the session.
		/// </summary>
		private bool _Updating;
		#endregion

		#region Construction
		/// <summary>
		/// Creates the page and counts what the backup session would back up.
		/// </summary>
		public BackupSettingsControl(BackupSession backupSession)
		{
			// The session and the controls must both exist before GetStatusFromBackupSession runs.
			// No form has subscribed yet, so its first ShowCounts raises no event.
			_BackupSession = backupSession;
			InitializeComponent();
			GetStatusFromBackupSession();
		}

		/// <summary>
		/// Builds the page.
		/// </summary>
		private void InitializeComponent()
		{
			this._SettingsHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._SettingsInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._FullBackupRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this._FullBackupLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._IncrementalBackupRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this._IncrementalBackupLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._AudioVideoCheckBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox();
			this._ImageVaultCheckBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox();
			this._NumberOfImagesLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._SizeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._NoChangesLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._BackupSettingsNextButton = new CommandButton();
			this._SettingsInnerPanel.SuspendLayout();
			this._BottomPanel.SuspendLayout();
			this.SuspendLayout();
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			// 
			// _SettingsHeadingLabel
			// 
			this._SettingsHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._SettingsHeadingLabel.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
			this._SettingsHeadingLabel.Location = new Point(16, 0);
			this._SettingsHeadingLabel.Name = "_SettingsHeadingLabel";
			this._SettingsHeadingLabel.Size = new Size(728, 36);
			this._SettingsHeadingLabel.Text = strings.GetString(Resources.BackupType);
			this._SettingsHeadingLabel.TextAlign = ContentAlignment.BottomLeft;
			// 
			// _FullBackupRadioButton
			// 
			this._FullBackupRadioButton.Location = new Point(10, 10);
			this._FullBackupRadioButton.Name = "_FullBackupRadioButton";
			this._FullBackupRadioButton.Size = new Size(500, 22);
			this._FullBackupRadioButton.TabIndex = 0;
			this._FullBackupRadioButton.Text = strings.GetString(Resources.Full);
			this._FullBackupRadioButton.CheckedChanged += new EventHandler(this.BackupType_CheckedChanged);
			// 
			// _FullBackupLabel
			// 
			this._FullBackupLabel.Location = new Point(30, 34);
			this._FullBackupLabel.Name = "_FullBackupLabel";
			this._FullBackupLabel.Size = new Size(540, 48);
			// 
			// _IncrementalBackupRadioButton
			// 
			this._IncrementalBackupRadioButton.Location = new Point(10, 88);
			this._IncrementalBackupRadioButton.Name = "_IncrementalBackupRadioButton";
			this._IncrementalBackupRadioButton.Size = new Size(500, 22);
			this._IncrementalBackupRadioButton.TabIndex = 1;
			this._IncrementalBackupRadioButton.Text = strings.GetString(Resources.Incremental);
			this._IncrementalBackupRadioButton.CheckedChanged += new EventHandler(this.BackupType_CheckedChanged);
			// 
			// _IncrementalBackupLabel
			// 
			this._IncrementalBackupLabel.Location = new Point(30, 112);
			this._IncrementalBackupLabel.Name = "_IncrementalBackupLabel";
			this._IncrementalBackupLabel.Size = new Size(540, 48);
			// 
			// _AudioVideoCheckBox
			// 
			this._AudioVideoCheckBox.Location = new Point(10, 170);
			this._AudioVideoCheckBox.Name = "_AudioVideoCheckBox";
			this._AudioVideoCheckBox.Size = new Size(500, 22);
			this._AudioVideoCheckBox.TabIndex = 2;
			this._AudioVideoCheckBox.CheckedChanged += new EventHandler(this.Include_CheckedChanged);
			// 
			// _ImageVaultCheckBox
			// 
			this._ImageVaultCheckBox.Location = new Point(10, 196);
			this._ImageVaultCheckBox.Name = "_ImageVaultCheckBox";
			this._ImageVaultCheckBox.Size = new Size(500, 22);
			this._ImageVaultCheckBox.TabIndex = 3;
			this._ImageVaultCheckBox.CheckedChanged += new EventHandler(this.Include_CheckedChanged);
			// 
			// _NumberOfImagesLabel
			// 
			this._NumberOfImagesLabel.Location = new Point(10, 236);
			this._NumberOfImagesLabel.Name = "_NumberOfImagesLabel";
			this._NumberOfImagesLabel.Size = new Size(500, 20);
			// 
			// _SizeLabel
			// 
			this._SizeLabel.Location = new Point(10, 258);
			this._SizeLabel.Name = "_SizeLabel";
			this._SizeLabel.Size = new Size(500, 20);
			// 
			// _NoChangesLabel
			// 
			this._NoChangesLabel.Font = new Font("Arial", 11F, FontStyle.Bold, GraphicsUnit.Pixel);
			this._NoChangesLabel.Location = new Point(10, 286);
			this._NoChangesLabel.Name = "_NoChangesLabel";
			this._NoChangesLabel.Size = new Size(540, 36);
			// 
			// _SettingsInnerPanel
			// 
			this._SettingsInnerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			this._SettingsInnerPanel.AutoScroll = true;
			this._SettingsInnerPanel.Controls.Add(this._FullBackupRadioButton);
			this._SettingsInnerPanel.Controls.Add(this._FullBackupLabel);
			this._SettingsInnerPanel.Controls.Add(this._IncrementalBackupRadioButton);
			this._SettingsInnerPanel.Controls.Add(this._IncrementalBackupLabel);
			this._SettingsInnerPanel.Controls.Add(this._AudioVideoCheckBox);
			this._SettingsInnerPanel.Controls.Add(this._ImageVaultCheckBox);
			this._SettingsInnerPanel.Controls.Add(this._NumberOfImagesLabel);
			this._SettingsInnerPanel.Controls.Add(this._SizeLabel);
			this._SettingsInnerPanel.Controls.Add(this._NoChangesLabel);
			this._SettingsInnerPanel.Location = new Point(16, 40);
			this._SettingsInnerPanel.Name = "_SettingsInnerPanel";
			this._SettingsInnerPanel.Size = new Size(728, 424);
			// 
			// _BackupSettingsNextButton
			// 
			this._BackupSettingsNextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._BackupSettingsNextButton.CommandButtonStyle = CommandButtonStyleEnum.Medium;
			this._BackupSettingsNextButton.Location = new Point(656, 10);
			this._BackupSettingsNextButton.Name = "_BackupSettingsNextButton";
			this._BackupSettingsNextButton.Size = new Size(88, 28);
			this._BackupSettingsNextButton.TabIndex = 4;
			this._BackupSettingsNextButton.Tag = "1";
			this._BackupSettingsNextButton.Text = strings.GetString(Resources.Next);
			this._BackupSettingsNextButton.Click += new EventHandler(this.Navigate);
			// 
			// _BottomPanel
			// 
			this._BottomPanel.Controls.Add(this._BackupSettingsNextButton);
			this._BottomPanel.Dock = DockStyle.Bottom;
			this._BottomPanel.Name = "_BottomPanel";
			this._BottomPanel.Size = new Size(760, 48);
			// 
			// BackupSettingsControl
			// 
			this.Controls.Add(this._SettingsInnerPanel);
			this.Controls.Add(this._SettingsHeadingLabel);
			this.Controls.Add(this._BottomPanel);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.Name = "BackupSettingsControl";
			this.Size = new Size(760, 520);
			this._SettingsInnerPanel.ResumeLayout(false);
			this._BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised by the Next button (ButtonValue +1): the containing form navigates.
		/// </summary>
		public event ButtonPressedEventHandler ButtonPressedEvent;

		/// <summary>
		/// Raised when the settings change, with the number of files the backup would hold.
		/// </summary>
		public event SettingsChangedEventHandler SettingsChangedEvent;
		#endregion

		#region Public Methods
		/// <summary>
		/// Counts the catalog's files again, lets the session choose the backup type and shows the
		/// session's settings, the last backups and what the backup would hold.
		/// </summary>
		public void GetStatusFromBackupSession()
		{
			// The session counts first and then chooses a type. The radio buttons below show that
			// choice.
			_BackupSession.CountAssetsToBackup();
			_BackupSession.SetBackupType();

			BackupHistory history = null;
			ContextManager context = new ContextManager();
			context.ContextID = null;
			string historyPath = Path.Combine(context.GetPath(MacroStrings.UserLocalAppDataDir), "BackupHistory.dat");
			if (File.Exists(historyPath))
			{
				// A history file that can't be read leaves history null, so both labels show only
				// their definitions, with no date.
				try
				{
					history = BackupHistory.DeserializeFromFile(historyPath);
				}
				catch
				{
				}
			}
			_FullBackupLabel.Text = Describe(Resources.FullBackupDefinition, Resources.LastFullBackupRef, history == null ? null : history.GetLastFullBackup());
			_IncrementalBackupLabel.Text = Describe(Resources.IncrementalBackupDefinition, Resources.LastIncrementalBackupRef, history == null ? null : history.GetLastIncrementalBackup());

			// Without this flag, setting _AudioVideoCheckBox.Checked would fire
			// Include_CheckedChanged. That handler would copy the still-stale _ImageVaultCheckBox
			// value into the session before the next line loads it.
			_Updating = true;
			_FullBackupRadioButton.Checked = _BackupSession.FullBackup;
			_IncrementalBackupRadioButton.Checked = _BackupSession.IncrementalBackup;
			_AudioVideoCheckBox.Checked = _BackupSession.IncludeAudioVideoFiles;
			_ImageVaultCheckBox.Checked = _BackupSession.IncludeImageVaultFiles;
			_Updating = false;
			// Runs once after all four controls are set, rather than once for each change.
			ShowCounts();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The definition of a backup type, and the date of the last backup of that type if any.
		/// </summary>
		private static string Describe(string definitionKey, string lastBackupKey, BackupItem lastBackup)
		{
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			string text = strings.GetString(definitionKey);
			if (lastBackup != null)
			{
				// The last-backup string's {0} receives the date, which follows below the
				// definition on its own line.
				text += Environment.NewLine + String.Format(strings.GetString(lastBackupKey), lastBackup.DateCreated.ToShortDateString());
			}
			return text;
		}

		/// <summary>
		/// Shows the counts and size of the files the backup would hold and tells the containing form.
		/// </summary>
		private void ShowCounts()
		{
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			// The audio/video count follows the chosen type: the incremental count for an
			// incremental backup, otherwise the full count.
			int audioVideoCount = _BackupSession.IncrementalBackup ? _BackupSession.IncrementalAudioVideoFileCount : _BackupSession.FullAudioVideoFileCount;
			int totalCount = _BackupSession.GetCurrentTotalFileCount();

			_AudioVideoCheckBox.Text = String.Format(strings.GetString(Resources.AudioVideoFilesRef), audioVideoCount);
			_ImageVaultCheckBox.Text = String.Format(strings.GetString(Resources.ImageVaultFilesRef), _BackupSession.ImageVaultFileCount);
			_NumberOfImagesLabel.Text = String.Format(strings.GetString(Resources.NumberOfImagesRef), _BackupSession.GetCurrentStillImageFileCount());
			// The megabytes show one decimal, so 12.345 becomes "12.3" in an English culture.
			_SizeLabel.Text = String.Format(strings.GetString(Resources.SizeRef), _BackupSession.GetCurrentTotalFileSizeInMegaBytes().ToString("F1"), strings.GetString(Resources.MB));
			// A total of zero shows the no-changes message and disables Next, so the wizard can't
			// go on to an empty backup.
			_NoChangesLabel.Text = totalCount > 0 ? " " : strings.GetString(Resources.NoChangesFound);
			_BackupSettingsNextButton.Enabled = totalCount > 0;

			if (SettingsChangedEvent != null)
			{
				SettingsChangedEvent(this, new ItemsSelectedEventArgs(totalCount));
			}
		}

		/// <summary>
		/// Sets the backup type chosen.
		/// </summary>
		private void BackupType_CheckedChanged(object sender, EventArgs e)
		{
			// Switching type fires this for both radio buttons, once for the one being cleared and
			// once for the one being checked. Only the checked one acts, so ShowCounts runs once.
			if (!_Updating && ((System.Windows.Forms.RadioButton)sender).Checked)
			{
				_BackupSession.FullBackup = (sender == _FullBackupRadioButton);
				ShowCounts();
			}
		}

		/// <summary>
		/// Sets whether audio/video files and the Image Vault's files are included.
		/// </summary>
		private void Include_CheckedChanged(object sender, EventArgs e)
		{
			if (!_Updating)
			{
				// Both boxes are copied, whichever one raised the event, so one handler serves
				// both.
				_BackupSession.IncludeAudioVideoFiles = _AudioVideoCheckBox.Checked;
				_BackupSession.IncludeImageVaultFiles = _ImageVaultCheckBox.Checked;
				ShowCounts();
			}
		}

		/// <summary>
		/// Yields navigation to the containing form.
		/// </summary>
		private void Navigate(object sender, EventArgs e)
		{
			if (ButtonPressedEvent != null)
			{
				// Convert.ToInt32 turns the button's Tag, "1", into 1.
				ButtonPressedEvent(this, new ButtonPressedEventArgs(Convert.ToInt32(((CommandButton)sender).Tag)));
			}
		}

		/// <summary>
		/// Sets the colors of the OneVoice skin.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Skin colors are only looked up at run time, not in the designer.
			if (!DesignMode)
			{
				BackColor = Skin.GetColor("White");
				_NoChangesLabel.ForeColor = Skin.GetColor("Color5");
			}
		}
		#endregion
	}
}
