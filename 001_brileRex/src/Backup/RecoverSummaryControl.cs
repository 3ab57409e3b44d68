/*
 * Summarizes the images to be recovered and copies them back from the chosen backups. The
 * constructor adds the list columns and calls UpdateSummary, which stores the items and fills the
 * labels and the list of sources. On Recover, the needed bytes per drive root are checked against
 * free space before anything is copied. RecoverItems then copies the files under a progress dialog
 * tied to the disc writer's cancel flag, and AskBeforeReplacing stops that dialog while the user
 * decides about a file already in place. The outcome is shown to the user, and
 * RecoverCompleteEvent is then raised.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	///   Wizard page for the recover summary (step 3): shows what will be recovered and from which
	///   backups, and recovers it: each image is copied back to the path it had when it was backed up.
	/// </summary>
	public class RecoverSummaryControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		#region Private Data
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RecoverSummaryHeadingLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _RecoverSummaryInnerPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RecoverCountLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RecoverSizeLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RecoverySourcesLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ListView _RecoverySourcesListView;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BottomPanel;
		private CommandButton _RecoverSummaryPreviousButton;
		private CommandButton _RecoverButton;
		/// <summary>
		/// Set by UpdateSummary, then read by the space check and the copy loop.
		/// </summary>
		private RecoverAsset[] _ItemsToRecover;
		/// <summary>
		/// Its IsCancelled flag is reset before a recovery and polled during it, and the progress
		/// dialog is built on it.
		/// </summary>
		private IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter _Dwriter;
		#endregion

		#region Construction
		/// <summary>
		/// Creates the page for the images to recover from the chosen backups.
		/// </summary>
		public RecoverSummaryControl(RecoverAsset[] itemsToRecover, BackupItem[] backupItems, IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter dwriter)
		{
			_Dwriter = dwriter;
			InitializeComponent();
			foreach (string header in BackupItem.RecoverSummaryHeaders)
			{
				_RecoverySourcesListView.Columns.Add(header, 130, HorizontalAlignment.Left);
			}
			// UpdateSummary replaces the stored items, so the page can be refreshed later with a
			// new selection.
			UpdateSummary(itemsToRecover, backupItems);
		}

		/// <summary>
		/// Builds the page.
		/// </summary>
		private void InitializeComponent()
		{
			this._RecoverSummaryHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._RecoverSummaryInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._RecoverCountLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._RecoverSizeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._RecoverySourcesLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._RecoverySourcesListView = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ListView();
			this._BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._RecoverSummaryPreviousButton = new CommandButton();
			this._RecoverButton = new CommandButton();
			this._RecoverSummaryInnerPanel.SuspendLayout();
			this._BottomPanel.SuspendLayout();
			this.SuspendLayout();
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			// 
			// _RecoverSummaryHeadingLabel
			// 
			this._RecoverSummaryHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._RecoverSummaryHeadingLabel.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
			this._RecoverSummaryHeadingLabel.Location = new Point(16, 0);
			this._RecoverSummaryHeadingLabel.Name = "_RecoverSummaryHeadingLabel";
			this._RecoverSummaryHeadingLabel.Size = new Size(728, 36);
			this._RecoverSummaryHeadingLabel.Text = strings.GetString(Resources.RecoverFromBackup);
			this._RecoverSummaryHeadingLabel.TextAlign = ContentAlignment.BottomLeft;
			// 
			// _RecoverCountLabel
			// 
			this._RecoverCountLabel.Location = new Point(10, 10);
			this._RecoverCountLabel.Name = "_RecoverCountLabel";
			this._RecoverCountLabel.Size = new Size(500, 20);
			// 
			// _RecoverSizeLabel
			// 
			this._RecoverSizeLabel.Location = new Point(10, 34);
			this._RecoverSizeLabel.Name = "_RecoverSizeLabel";
			this._RecoverSizeLabel.Size = new Size(500, 20);
			// 
			// _RecoverySourcesLabel
			// 
			this._RecoverySourcesLabel.Location = new Point(10, 66);
			this._RecoverySourcesLabel.Name = "_RecoverySourcesLabel";
			this._RecoverySourcesLabel.Size = new Size(500, 20);
			this._RecoverySourcesLabel.Text = strings.GetString(Resources.RecoverySources);
			// 
			// _RecoverySourcesListView
			// 
			this._RecoverySourcesListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			this._RecoverySourcesListView.FullRowSelect = true;
			this._RecoverySourcesListView.Location = new Point(10, 90);
			this._RecoverySourcesListView.Name = "_RecoverySourcesListView";
			this._RecoverySourcesListView.Size = new Size(708, 324);
			this._RecoverySourcesListView.TabIndex = 0;
			this._RecoverySourcesListView.View = View.Details;
			// 
			// _RecoverSummaryInnerPanel
			// 
			this._RecoverSummaryInnerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			this._RecoverSummaryInnerPanel.Controls.Add(this._RecoverCountLabel);
			this._RecoverSummaryInnerPanel.Controls.Add(this._RecoverSizeLabel);
			this._RecoverSummaryInnerPanel.Controls.Add(this._RecoverySourcesLabel);
			this._RecoverSummaryInnerPanel.Controls.Add(this._RecoverySourcesListView);
			this._RecoverSummaryInnerPanel.Location = new Point(16, 40);
			this._RecoverSummaryInnerPanel.Name = "_RecoverSummaryInnerPanel";
			this._RecoverSummaryInnerPanel.Size = new Size(728, 424);
			// 
			// _RecoverSummaryPreviousButton
			// 
			this._RecoverSummaryPreviousButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._RecoverSummaryPreviousButton.CommandButtonStyle = CommandButtonStyleEnum.Medium;
			this._RecoverSummaryPreviousButton.Location = new Point(560, 10);
			this._RecoverSummaryPreviousButton.Name = "_RecoverSummaryPreviousButton";
			this._RecoverSummaryPreviousButton.Size = new Size(88, 28);
			this._RecoverSummaryPreviousButton.TabIndex = 1;
			this._RecoverSummaryPreviousButton.Tag = "-1";
			this._RecoverSummaryPreviousButton.Text = strings.GetString(Resources.Previous);
			this._RecoverSummaryPreviousButton.Click += new EventHandler(this.Navigate);
			// 
			// _RecoverButton
			// 
			this._RecoverButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this._RecoverButton.CommandButtonStyle = CommandButtonStyleEnum.Medium;
			this._RecoverButton.Location = new Point(656, 10);
			this._RecoverButton.Name = "_RecoverButton";
			this._RecoverButton.Size = new Size(88, 28);
			this._RecoverButton.TabIndex = 2;
			this._RecoverButton.Text = strings.GetString(Resources.Recover);
			this._RecoverButton.Click += new EventHandler(this.RecoverButton_Click);
			// 
			// _BottomPanel
			// 
			this._BottomPanel.Controls.Add(this._RecoverSummaryPreviousButton);
			this._BottomPanel.Controls.Add(this._RecoverButton);
			this._BottomPanel.Dock = DockStyle.Bottom;
			this._BottomPanel.Name = "_BottomPanel";
			this._BottomPanel.Size = new Size(760, 48);
			// 
			// RecoverSummaryControl
			// 
			this.Controls.Add(this._RecoverSummaryInnerPanel);
			this.Controls.Add(this._RecoverSummaryHeadingLabel);
			this.Controls.Add(this._BottomPanel);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.Name = "RecoverSummaryControl";
			this.Size = new Size(760, 520);
			this._RecoverSummaryInnerPanel.ResumeLayout(false);
			this._BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised by the Previous button (-1): the containing form navigates.
		/// </summary>
		public event ButtonPressedEventHandler ButtonPressedEvent;

		/// <summary>
		/// Raised when the recovery is over, with false when it was cancelled or failed.
		/// </summary>
		public event BackupCompleteEventDelegate RecoverCompleteEvent;
		#endregion

		#region Public Methods
		/// <summary>
		/// Shows the number and size of the images to recover and the backups chosen.
		/// </summary>
		public void UpdateSummary(RecoverAsset[] itemsToRecover, BackupItem[] backupItems)
		{
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			long size = 0;
			_ItemsToRecover = itemsToRecover;
			foreach (RecoverAsset asset in itemsToRecover)
			{
				size += asset.Size;
			}
			_RecoverCountLabel.Text = String.Format(strings.GetString(Resources.NumberOfImagesRef), itemsToRecover.Length);
			// Total bytes are divided by BackupSession.ActualMegaByte and shown with one decimal
			// place.
			_RecoverSizeLabel.Text = String.Format(strings.GetString(Resources.RecoverSizeRef), ((float)size / BackupSession.ActualMegaByte).ToString("F1"), strings.GetString(Resources.MB));

			// Cleared first so that repeated calls do not add duplicate rows. Only backups marked
			// Chosen are listed.
			_RecoverySourcesListView.Items.Clear();
			foreach (BackupItem item in backupItems)
			{
				if (item.Chosen)
				{
					_RecoverySourcesListView.Items.Add(new ListViewItem(item.RecoverSummaryStrings));
				}
			}
			// With no items, Recover stays disabled.
			_RecoverButton.Enabled = itemsToRecover.Length > 0;
		}
		#endregion

		#region Recover
		/// <summary>
		/// Recovers the images, tells how it ended and how many were recovered, and raises
		/// RecoverCompleteEvent.
		/// </summary>
		private void RecoverButton_Click(object sender, EventArgs e)
		{
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			string caption = strings.GetString(Resources.Recover);
			// If any drive lacks room, the warning returns early: nothing is copied and
			// RecoverCompleteEvent is not raised.
			string fullDrive = FindDriveWithoutRoom();
			if (fullDrive != null)
			{
				MessageDialog.Show(this, String.Format(strings.GetString(Resources.NotEnoughHardDriveSpace), fullDrive), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			int recovered;
			bool complete = RecoverItems(out recovered);
			string result = strings.GetString(complete ? Resources.RecoveryComplete : Resources.RecoveryAborted);
			// Appends a line such as 7 of 10, giving files actually copied against files asked
			// for. Skipped files count as not recovered.
			result += Environment.NewLine + String.Format(strings.GetString(Resources.RecoverCountRef), recovered, _ItemsToRecover.Length);
			MessageDialog.Show(this, result, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Raised for both finished and aborted runs, with complete telling them apart.
			if (RecoverCompleteEvent != null)
			{
				RecoverCompleteEvent(complete);
			}
		}

		/// <summary>
		/// The first drive the images go to that has not room for them all, or null.
		/// </summary>
		private string FindDriveWithoutRoom()
		{
			Hashtable bytesNeeded = new Hashtable();
			foreach (RecoverAsset asset in _ItemsToRecover)
			{
				string root = Path.GetPathRoot(asset.Destination);
				// Sums sizes per root: two 2 MB images on C:\ and one on D:\ give C:\ 4 MB and D:\
				// 2 MB. The Hashtable stores boxed longs, hence the cast.
				bytesNeeded[root] = (bytesNeeded.Contains(root) ? (long)bytesNeeded[root] : 0L) + asset.Size;
			}
			// Hashtable order is not the order of the items, so which short drive is reported
			// depends on the table.
			foreach (DictionaryEntry entry in bytesNeeded)
			{
				if (new System.IO.DriveInfo((string)entry.Key).AvailableFreeSpace < (long)entry.Value)
				{
					return (string)entry.Key;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies each image from the backup to its path, asking first where a file is already there,
		/// and tells the catalog of each file recovered. Returns false when the recovery was cancelled
		/// or failed.
		/// </summary>
		private bool RecoverItems(out int recovered)
		{
			System.Resources.ResourceManager strings = ResourcesFactory.Resources.StringResourceManager;
			bool replaceAll = false;
			bool skipAll = false;
			bool aborted = false;
			recovered = 0;

			// Cleared so that a cancel from an earlier job does not stop this run at once.
			_Dwriter.IsCancelled = false;
			BackgroundThreadStatusDialog status = new BackgroundThreadStatusDialog(_Dwriter);
			status.CurrentJob = strings.GetString(Resources.RecoveringFiles);
			status.MaximumProgress = _ItemsToRecover.Length;
			try
			{
				for (int i = 0; i < _ItemsToRecover.Length && !aborted; i++)
				{
					// Checked before each file. Files already copied stay in place and are
					// counted.
					if (status.IsCanceled || _Dwriter.IsCancelled)
					{
						aborted = true;
						break;
					}
					RecoverAsset asset = _ItemsToRecover[i];
					string destination = asset.Destination;
					status.CurrentJobInfo = strings.GetString(Resources.CopyingFiles) + Environment.NewLine + destination;

					// Once Replace all is chosen, this block is skipped and existing files are
					// overwritten without asking.
					if (File.Exists(destination) && !replaceAll)
					{
						// After Skip all (LIMITEDRECOVERY), each later conflict is answered the
						// same way without showing the form.
						RecoverWarningForm.DlgResult answer = skipAll ? RecoverWarningForm.DlgResult.LIMITEDRECOVERY : AskBeforeReplacing(status, asset.Source, ref destination);
						replaceAll = (answer == RecoverWarningForm.DlgResult.REPLACEALL);
						skipAll = (answer == RecoverWarningForm.DlgResult.LIMITEDRECOVERY);
						// Cancel sets aborted, and the loop condition ends the run after the
						// continue below.
						aborted = (answer == RecoverWarningForm.DlgResult.CANCEL);
						// Only Replace, Save as or Replace all reach the copy. Every other answer
						// skips this file.
						if (answer != RecoverWarningForm.DlgResult.REPLACE && answer != RecoverWarningForm.DlgResult.SAVEAS && !replaceAll)
						{
							continue;
						}
					}

					// The folder is recreated if it is missing, since the destination may be a
					// Save as path.
					Directory.CreateDirectory(Path.GetDirectoryName(destination));
					// Overwrite must be true so that the Replace answers can replace the existing
					// file.
					File.Copy(asset.Source, destination, true);
					ImageManager.CatalogValidator.ValidateImage(destination);
					recovered++;
					// Progress jumps to the item's position, so skipped files are covered by the
					// next copy.
					status.CurrentProgress = i + 1;
				}
				status.CurrentJobInfo = strings.GetString(Resources.FinishedFileCopy);
			}
			catch (Exception ex)
			{
				// Any exception ends the whole run as aborted, and recovered still counts the
				// files copied before it.
				System.Diagnostics.Trace.WriteLine("Recover failed: " + ex.Message);
				aborted = true;
			}
			finally
			{
				// Closes the dialog on every path, including the exception path.
				status.Close();
			}
			return !aborted;
		}

		/// <summary>
		/// Asks what to do with the file already at the destination: the answer, and the path to
		/// recover to (another one when saved as). The progress dialog's thread ends while the
		/// warning asks and starts again after.
		/// </summary>
		private RecoverWarningForm.DlgResult AskBeforeReplacing(BackgroundThreadStatusDialog status, string source, ref string destination)
		{
			// The progress dialog is closed while the modal warning is up and shown again
			// afterwards.
			status.Close();
			using (RecoverWarningForm warning = new RecoverWarningForm())
			{
				warning.CurrentImage = destination;
				warning.RecoveryImage = source;
				RecoverWarningForm.DlgResult answer = warning.ShowDlg();
				// The caller's path is replaced by the form's FileName for every answer, not only
				// Save as.
				destination = warning.FileName;
				status.Show();
				return answer;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Yields navigation to the containing form.
		/// </summary>
		private void Navigate(object sender, EventArgs e)
		{
			if (ButtonPressedEvent != null)
			{
				// The button's Tag string is turned into the step, so Previous sends -1.
				ButtonPressedEvent(this, new ButtonPressedEventArgs(Convert.ToInt32(((CommandButton)sender).Tag)));
			}
		}

		/// <summary>
		/// Sets the colors of the OneVoice skin.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Skin colors are applied only at run time, not in the designer.
			if (!DesignMode)
			{
				BackColor = Skin.GetColor("White");
			}
		}
		#endregion
	}
}
