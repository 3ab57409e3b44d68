/*
 * Runs the wizard page where the user picks a backup destination drive and sees its media details.
 * The page lists drives from the backup session's writer, leaving out any drive whose media info
 * reports a system drive. Picking a drive reads its media and write speeds and fills the labels.
 * The page decides whether the drive is valid, stores the results in the shared BackupSession and
 * tells listeners of the change. Enter attaches the media-change, write-speed and navigation
 * handlers, and Leave detaches them, so they stay live only while focus is inside the page.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Gallery.BurnWrapper;


namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	///   Wizard page for choosing the backup destination drive.
	/// </summary>
	public class BackupDestinationControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		private const long _MinimumCapacityInBytes = 2097152L;
		private const int _MinimumCapacityInMbytes = 2;
		/// <summary>
		/// Share of a fixed or removable drive's free space allowed as the backup file size limit;
		/// with 1000 MB free the limit becomes (long)(1000 * 0.9) = 900 MB.
		/// </summary>
		private const float _MaxPerFixedDrives = 0.9f;
		/// <summary>
		/// Share of an optical disc's total space allowed per backup file; a 702 MB CD gives
		/// (long)(702 * 0.5) = 351 MB.
		/// </summary>
		private const float _MaxPerCDDVD = 0.5f;

		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RequiredSpaceLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _DriveLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _FreeSpaceLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _CapacityLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox _DriveComboBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox _WriteSpeedComboBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _NumDiscsRequiredLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _WriteSpeedLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _UsedSpaceLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _DestinationHeadingLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _MediaTypeLabel;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _BackupDestinationPreviousButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _BackupDestinationNextButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupDestinationOuterPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupDestinationInnerPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BottomPanel;
		private BackupSession _BackupSession;
		private string _InsertBlankMessage;
		private string _NotEnoughSpaceMessage;
		private string _WriteProtectionMessage;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _MaxFileSizeLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _DiscErrorMsgLabel;
		/// <summary>
		/// Holds the drive letter of the last selected drive, starting at "D:". FindString matches
		/// it as a prefix of combo entries to select the same drive again after the list is
		/// rebuilt.
		/// </summary>
		private System.Text.StringBuilder _CurrentDrive = new System.Text.StringBuilder("D:");
		/// <summary>
		/// Extra speed list passed by ref to the two-list GetUnitSpeeds overload in the CD fallback
		/// path.
		/// </summary>
		private ArrayList _DVDWriteSpeeds = new ArrayList();
		/// <summary>
		/// Extra speed list passed by ref to the two-list GetUnitSpeeds overload in the DVD
		/// fallback path.
		/// </summary>
		private ArrayList _CDWriteSpeeds = new ArrayList();
		/// <summary>
		/// Speeds for the inserted media, refilled on every media read and copied into the write
		/// speed combo.
		/// </summary>
		private ArrayList _CurrentWriteSpeeds = new ArrayList();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Designer setup must come first because it creates the labels that the next lines move.
		/// The labels are then stacked 25 pixels apart from y=95 down to y=220.
		/// </summary>
		public BackupDestinationControl(
			BackupSession backupSession
			)
		{
			InitializeComponent();

      //Customized for each control.
      _MediaTypeLabel.Location			= new System.Drawing.Point(10, 60);
      _MediaTypeLabel.Size					= new System.Drawing.Size(375, 30);
      _UsedSpaceLabel.Location			= new System.Drawing.Point(10, 95);
			_FreeSpaceLabel.Location			= new System.Drawing.Point(10, 120);
			_CapacityLabel.Location				= new System.Drawing.Point(10, 145);
			_RequiredSpaceLabel.Location		= new System.Drawing.Point(10, 170);
			_NumDiscsRequiredLabel.Location			= new System.Drawing.Point(10, 195);

      //Position of the Max File Size label
      _MaxFileSizeLabel.Location= new System.Drawing.Point(10, 220);

			// Initialize only hooks events and loads strings; the session is read later by the
			// Load and selection handlers.
			_BackupSession				= backupSession;		
			Initialize();		
		}

		/// <summary>
		/// Rebuilds the drive list from the writer and then selects the remembered drive again.
		/// Passing forceSelect false means an unchanged selection is not re-read.
		/// </summary>
		public void UpdateDriveInformation()
		{
			//Must Be Done First.
			GetSupportedDrives();
			UpdateDriveComboBox();

			// Find the current drive
			int driveComboIndex = _DriveComboBox.FindString(_CurrentDrive.ToString());

			// When FindString finds no match it returns -1. SelectDrive then gets -1 and changes
			// nothing, because it ignores negative indexes and does not force a re-read.
			if (driveComboIndex >= -1)
			{
				// If there is >1 item, select the correct one
				if (driveComboIndex < _DriveComboBox.Items.Count)
				{
					// Setting a new index raises SelectedIndexChanged, which loads that drive's
					// details through GetCurrentDriveInformation.
					SelectDrive(driveComboIndex, false);
				}
				else
				{
					// Otherwise, just select #0
					if (_DriveComboBox.Items.Count >= 1)
					{
						SelectDrive(0, false);
					}
				}
			}
		}
	
		/// <summary>
		/// Skin colors are applied once a window handle exists, and never while the designer hosts
		/// the control.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{	
			base.OnHandleCreated(e);
			if (!DesignMode)
			{
				LoadOVColors();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard disposal pattern: designer components are released only on an explicit
			// Dispose.
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BackupDestinationControl));
			this._RequiredSpaceLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._DriveComboBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox();
			this._WriteSpeedComboBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox();
			this._DriveLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._FreeSpaceLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._NumDiscsRequiredLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._CapacityLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._WriteSpeedLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._UsedSpaceLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BackupDestinationOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._BackupDestinationInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._MaxFileSizeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._MediaTypeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._DestinationHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BackupDestinationPreviousButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._BackupDestinationNextButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._DiscErrorMsgLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BackupDestinationOuterPanel.SuspendLayout();
			this._BackupDestinationInnerPanel.SuspendLayout();
			this._BottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _RequiredSpaceLabel
			// 
			this._RequiredSpaceLabel.BackColor = System.Drawing.SystemColors.Control;
			this._RequiredSpaceLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._RequiredSpaceLabel.Font = ((System.Drawing.Font)(resources.GetObject("_RequiredSpaceLabel.Font")));
			this._RequiredSpaceLabel.Image = null;
			this._RequiredSpaceLabel.Location = ((System.Drawing.Point)(resources.GetObject("_RequiredSpaceLabel.Location")));
			this._RequiredSpaceLabel.Name = "_RequiredSpaceLabel";
			this._RequiredSpaceLabel.Size = ((System.Drawing.Size)(resources.GetObject("_RequiredSpaceLabel.Size")));
			this._RequiredSpaceLabel.TabIndex = 17;
			this._RequiredSpaceLabel.Text = resources.GetString("_RequiredSpaceLabel.Text");
			this._RequiredSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _DriveComboBox
			// 
			this._DriveComboBox.BackColor = System.Drawing.SystemColors.Control;
			this._DriveComboBox.Font = ((System.Drawing.Font)(resources.GetObject("_DriveComboBox.Font")));
			this._DriveComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_DriveComboBox.ImeMode")));
			this._DriveComboBox.ItemHeight = ((int)(resources.GetObject("_DriveComboBox.ItemHeight")));
			this._DriveComboBox.Location = ((System.Drawing.Point)(resources.GetObject("_DriveComboBox.Location")));
			this._DriveComboBox.Name = "_DriveComboBox";
			this._DriveComboBox.Size = ((System.Drawing.Size)(resources.GetObject("_DriveComboBox.Size")));
			this._DriveComboBox.TabIndex = 14;
			this._DriveComboBox.Text = resources.GetString("_DriveComboBox.Text");
			// 
			// _WriteSpeedComboBox
			// 
			this._WriteSpeedComboBox.BackColor = System.Drawing.SystemColors.Control;
			this._WriteSpeedComboBox.Font = ((System.Drawing.Font)(resources.GetObject("_WriteSpeedComboBox.Font")));
			this._WriteSpeedComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_WriteSpeedComboBox.ImeMode")));
			this._WriteSpeedComboBox.ItemHeight = ((int)(resources.GetObject("_WriteSpeedComboBox.ItemHeight")));
			this._WriteSpeedComboBox.Location = ((System.Drawing.Point)(resources.GetObject("_WriteSpeedComboBox.Location")));
			this._WriteSpeedComboBox.Name = "_WriteSpeedComboBox";
			this._WriteSpeedComboBox.Size = ((System.Drawing.Size)(resources.GetObject("_WriteSpeedComboBox.Size")));
			this._WriteSpeedComboBox.TabIndex = 22;
			this._WriteSpeedComboBox.Text = resources.GetString("_WriteSpeedComboBox.Text");
			// 
			// _DriveLabel
			// 
			this._DriveLabel.AutoSize = true;
			this._DriveLabel.BackColor = System.Drawing.SystemColors.Control;
			this._DriveLabel.Font = ((System.Drawing.Font)(resources.GetObject("_DriveLabel.Font")));
			this._DriveLabel.Image = null;
			this._DriveLabel.Location = ((System.Drawing.Point)(resources.GetObject("_DriveLabel.Location")));
			this._DriveLabel.Name = "_DriveLabel";
			this._DriveLabel.Size = ((System.Drawing.Size)(resources.GetObject("_DriveLabel.Size")));
			this._DriveLabel.TabIndex = 18;
			this._DriveLabel.Text = resources.GetString("_DriveLabel.Text");
			this._DriveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _FreeSpaceLabel
			// 
			this._FreeSpaceLabel.BackColor = System.Drawing.SystemColors.Control;
			this._FreeSpaceLabel.Font = ((System.Drawing.Font)(resources.GetObject("_FreeSpaceLabel.Font")));
			this._FreeSpaceLabel.Image = null;
			this._FreeSpaceLabel.Location = ((System.Drawing.Point)(resources.GetObject("_FreeSpaceLabel.Location")));
			this._FreeSpaceLabel.Name = "_FreeSpaceLabel";
			this._FreeSpaceLabel.Size = ((System.Drawing.Size)(resources.GetObject("_FreeSpaceLabel.Size")));
			this._FreeSpaceLabel.TabIndex = 7;
			this._FreeSpaceLabel.Text = resources.GetString("_FreeSpaceLabel.Text");
			this._FreeSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _NumDiscsRequiredLabel
			// 
			this._NumDiscsRequiredLabel.BackColor = System.Drawing.SystemColors.Control;
			this._NumDiscsRequiredLabel.Font = ((System.Drawing.Font)(resources.GetObject("_NumDiscsRequiredLabel.Font")));
			this._NumDiscsRequiredLabel.Image = null;
			this._NumDiscsRequiredLabel.Location = ((System.Drawing.Point)(resources.GetObject("_NumDiscsRequiredLabel.Location")));
			this._NumDiscsRequiredLabel.Name = "_NumDiscsRequiredLabel";
			this._NumDiscsRequiredLabel.Size = ((System.Drawing.Size)(resources.GetObject("_NumDiscsRequiredLabel.Size")));
			this._NumDiscsRequiredLabel.TabIndex = 12;
			this._NumDiscsRequiredLabel.Text = resources.GetString("_NumDiscsRequiredLabel.Text");
			this._NumDiscsRequiredLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _CapacityLabel
			// 
			this._CapacityLabel.BackColor = System.Drawing.SystemColors.Control;
			this._CapacityLabel.Font = ((System.Drawing.Font)(resources.GetObject("_CapacityLabel.Font")));
			this._CapacityLabel.Image = null;
			this._CapacityLabel.Location = ((System.Drawing.Point)(resources.GetObject("_CapacityLabel.Location")));
			this._CapacityLabel.Name = "_CapacityLabel";
			this._CapacityLabel.Size = ((System.Drawing.Size)(resources.GetObject("_CapacityLabel.Size")));
			this._CapacityLabel.TabIndex = 10;
			this._CapacityLabel.Text = resources.GetString("_CapacityLabel.Text");
			this._CapacityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _WriteSpeedLabel
			// 
			this._WriteSpeedLabel.AutoSize = true;
			this._WriteSpeedLabel.BackColor = System.Drawing.SystemColors.Control;
			this._WriteSpeedLabel.Font = ((System.Drawing.Font)(resources.GetObject("_WriteSpeedLabel.Font")));
			this._WriteSpeedLabel.Image = null;
			this._WriteSpeedLabel.Location = ((System.Drawing.Point)(resources.GetObject("_WriteSpeedLabel.Location")));
			this._WriteSpeedLabel.Name = "_WriteSpeedLabel";
			this._WriteSpeedLabel.Size = ((System.Drawing.Size)(resources.GetObject("_WriteSpeedLabel.Size")));
			this._WriteSpeedLabel.TabIndex = 29;
			this._WriteSpeedLabel.Text = resources.GetString("_WriteSpeedLabel.Text");
			this._WriteSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _UsedSpaceLabel
			// 
			this._UsedSpaceLabel.BackColor = System.Drawing.SystemColors.Control;
			this._UsedSpaceLabel.Font = ((System.Drawing.Font)(resources.GetObject("_UsedSpaceLabel.Font")));
			this._UsedSpaceLabel.Image = null;
			this._UsedSpaceLabel.Location = ((System.Drawing.Point)(resources.GetObject("_UsedSpaceLabel.Location")));
			this._UsedSpaceLabel.Name = "_UsedSpaceLabel";
			this._UsedSpaceLabel.Size = ((System.Drawing.Size)(resources.GetObject("_UsedSpaceLabel.Size")));
			this._UsedSpaceLabel.TabIndex = 30;
			this._UsedSpaceLabel.Text = resources.GetString("_UsedSpaceLabel.Text");
			this._UsedSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _BackupDestinationOuterPanel
			// 
			this._BackupDestinationOuterPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			this._BackupDestinationOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BackupDestinationOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BackupDestinationOuterPanel.Controls.Add(this._BackupDestinationInnerPanel);
			this._BackupDestinationOuterPanel.DockPadding.All = 1;
			this._BackupDestinationOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupDestinationOuterPanel.Font")));
			this._BackupDestinationOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupDestinationOuterPanel.Location")));
			this._BackupDestinationOuterPanel.Name = "_BackupDestinationOuterPanel";
			this._BackupDestinationOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupDestinationOuterPanel.Size")));
			this._BackupDestinationOuterPanel.TabIndex = 32;
			// 
			// _BackupDestinationInnerPanel
			// 
			this._BackupDestinationInnerPanel.AutoScroll = true;
			this._BackupDestinationInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BackupDestinationInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BackupDestinationInnerPanel.Controls.Add(this._DiscErrorMsgLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._MaxFileSizeLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._MediaTypeLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._RequiredSpaceLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._DriveComboBox);
			this._BackupDestinationInnerPanel.Controls.Add(this._WriteSpeedComboBox);
			this._BackupDestinationInnerPanel.Controls.Add(this._DriveLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._FreeSpaceLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._NumDiscsRequiredLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._CapacityLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._WriteSpeedLabel);
			this._BackupDestinationInnerPanel.Controls.Add(this._UsedSpaceLabel);
			this._BackupDestinationInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._BackupDestinationInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupDestinationInnerPanel.Font")));
			this._BackupDestinationInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupDestinationInnerPanel.Location")));
			this._BackupDestinationInnerPanel.Name = "_BackupDestinationInnerPanel";
			this._BackupDestinationInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupDestinationInnerPanel.Size")));
			this._BackupDestinationInnerPanel.TabIndex = 0;
			// 
			// _MaxFileSizeLabel
			// 
			this._MaxFileSizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_MaxFileSizeLabel.Font")));
			this._MaxFileSizeLabel.Image = null;
			this._MaxFileSizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_MaxFileSizeLabel.Location")));
			this._MaxFileSizeLabel.Name = "_MaxFileSizeLabel";
			this._MaxFileSizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_MaxFileSizeLabel.Size")));
			this._MaxFileSizeLabel.TabIndex = 38;
			this._MaxFileSizeLabel.Text = resources.GetString("_MaxFileSizeLabel.Text");
			this._MaxFileSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _MediaTypeLabel
			// 
			this._MediaTypeLabel.BackColor = System.Drawing.SystemColors.Control;
			this._MediaTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_MediaTypeLabel.Font")));
			this._MediaTypeLabel.Image = null;
			this._MediaTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_MediaTypeLabel.Location")));
			this._MediaTypeLabel.Name = "_MediaTypeLabel";
			this._MediaTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_MediaTypeLabel.Size")));
			this._MediaTypeLabel.TabIndex = 37;
			this._MediaTypeLabel.Text = resources.GetString("_MediaTypeLabel.Text");
			this._MediaTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _DestinationHeadingLabel
			// 
			this._DestinationHeadingLabel.BackColor = System.Drawing.SystemColors.Control;
			this._DestinationHeadingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_DestinationHeadingLabel.Font")));
			this._DestinationHeadingLabel.Image = null;
			this._DestinationHeadingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_DestinationHeadingLabel.Location")));
			this._DestinationHeadingLabel.Name = "_DestinationHeadingLabel";
			this._DestinationHeadingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_DestinationHeadingLabel.Size")));
			this._DestinationHeadingLabel.TabIndex = 33;
			this._DestinationHeadingLabel.Text = resources.GetString("_DestinationHeadingLabel.Text");
			this._DestinationHeadingLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _BackupDestinationPreviousButton
			// 
			this._BackupDestinationPreviousButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this._BackupDestinationPreviousButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Medium;
			this._BackupDestinationPreviousButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupDestinationPreviousButton.Font")));
			this._BackupDestinationPreviousButton.Image = null;
			this._BackupDestinationPreviousButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupDestinationPreviousButton.Location")));
			this._BackupDestinationPreviousButton.Name = "_BackupDestinationPreviousButton";
			this._BackupDestinationPreviousButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupDestinationPreviousButton.Size")));
			this._BackupDestinationPreviousButton.TabIndex = 34;
			this._BackupDestinationPreviousButton.Tag = "-1";
			this._BackupDestinationPreviousButton.Text = resources.GetString("_BackupDestinationPreviousButton.Text");
			// 
			// _BackupDestinationNextButton
			// 
			this._BackupDestinationNextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this._BackupDestinationNextButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Medium;
			this._BackupDestinationNextButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupDestinationNextButton.Font")));
			this._BackupDestinationNextButton.Image = null;
			this._BackupDestinationNextButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupDestinationNextButton.Location")));
			this._BackupDestinationNextButton.Name = "_BackupDestinationNextButton";
			this._BackupDestinationNextButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupDestinationNextButton.Size")));
			this._BackupDestinationNextButton.TabIndex = 35;
			this._BackupDestinationNextButton.Tag = "1";
			this._BackupDestinationNextButton.Text = resources.GetString("_BackupDestinationNextButton.Text");
			// 
			// _BottomPanel
			// 
			this._BottomPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BottomPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BottomPanel.Controls.Add(this._BackupDestinationPreviousButton);
			this._BottomPanel.Controls.Add(this._BackupDestinationNextButton);
			this._BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._BottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BottomPanel.Font")));
			this._BottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BottomPanel.Location")));
			this._BottomPanel.Name = "_BottomPanel";
			this._BottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BottomPanel.Size")));
			this._BottomPanel.TabIndex = 36;
			// 
			// _DiscErrorMsgLabel
			// 
			this._DiscErrorMsgLabel.Font = ((System.Drawing.Font)(resources.GetObject("_DiscErrorMsgLabel.Font")));
			this._DiscErrorMsgLabel.Image = null;
			this._DiscErrorMsgLabel.Location = ((System.Drawing.Point)(resources.GetObject("_DiscErrorMsgLabel.Location")));
			this._DiscErrorMsgLabel.Name = "_DiscErrorMsgLabel";
			this._DiscErrorMsgLabel.Size = ((System.Drawing.Size)(resources.GetObject("_DiscErrorMsgLabel.Size")));
			this._DiscErrorMsgLabel.TabIndex = 39;
			this._DiscErrorMsgLabel.Text = resources.GetString("_DiscErrorMsgLabel.Text");
			this._DiscErrorMsgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BackupDestinationControl
			// 
			this.Controls.Add(this._BottomPanel);
			this.Controls.Add(this._DestinationHeadingLabel);
			this.Controls.Add(this._BackupDestinationOuterPanel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "BackupDestinationControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this._BackupDestinationOuterPanel.ResumeLayout(false);
			this._BackupDestinationInnerPanel.ResumeLayout(false);
			this._BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		///<summary>
		///   Wired to the Form that contains this BackupDestinationControl.  Permits the onus of
		///   navigating the wizard pages to reside in the containing form.
		///</summary>
		public event ButtonPressedEventHandler NextPrevButtonPressedEvent;

		///<summary>
		///   Invoked by our "Previous" or "Next" button pressed events.  Yields navigation to the 
		///   containing form.
		///</summary>
		private void Navigate(
			object sender,
			EventArgs e
			)
		{
			// The buttons carry their direction in Tag, set in InitializeComponent: "-1" for
			// Previous and "1" for Next.
			IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton currentButton;
			currentButton = sender as IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton;

			if (currentButton != null)
			{
				// Convert.ToInt32 parses the string Tag, so any other Tag value matches neither
				// branch and is ignored.
				int nextPrevFlag = Convert.ToInt32(currentButton.Tag);

				if (nextPrevFlag == -1)
				{
					ButtonPressedEventArgs nextPrevEvent = new ButtonPressedEventArgs(nextPrevFlag);
					NextPrevButtonPressedEvent(this, nextPrevEvent);
				}
				else if (nextPrevFlag == 1)
				{
					// Next is passed on to the form only when the session marks the drive valid.
					// Otherwise Next is disabled and the insert-blank message is shown instead.
					if (_BackupSession.DriveIsValid)
					{
						_BackupDestinationNextButton.Enabled = true;

						ButtonPressedEventArgs nextPrevEvent = new ButtonPressedEventArgs(nextPrevFlag);
						NextPrevButtonPressedEvent(this, nextPrevEvent);
					}
					else
					{
						_BackupDestinationNextButton.Enabled = false;
						_DiscErrorMsgLabel.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.InsertBlank);
					}
				}
			}
		}

		private void BackupDestinationControl_Load(
			object sender,
			EventArgs e
			)
		{
			// The first display of the page builds the drive list and selects a drive.
			UpdateDriveInformation();			
		}

		private void BackupDestinationControl_Leave(
			object sender,
			EventArgs e
			)
		{
			// Removes exactly the handlers that the Enter handler adds, so repeated focus changes
			// never stack duplicate subscriptions.
			_BackupSession.Dwriter.MediaChanged -= new NotifyMediaChange(this.OnMediaChanged);
			this._WriteSpeedComboBox.SelectedIndexChanged -= new System.EventHandler(this.WriteSpeed_SelectedIndexChanged);
			this._BackupDestinationPreviousButton.Click -= new System.EventHandler(this.Navigate);
			this._BackupDestinationNextButton.Click -= new System.EventHandler(this.Navigate);
		}

		private void BackupDestinationControl_Enter(
			object sender,
			EventArgs e
			)
		{			
			// Media notifications and button clicks are handled only between Enter and Leave.
			_BackupSession.Dwriter.MediaChanged += new NotifyMediaChange(this.OnMediaChanged);
			this._WriteSpeedComboBox.SelectedIndexChanged += new System.EventHandler(this.WriteSpeed_SelectedIndexChanged);
			this._BackupDestinationPreviousButton.Click += new System.EventHandler(this.Navigate);
			this._BackupDestinationNextButton.Click += new System.EventHandler(this.Navigate);
		}

		public void OnMediaChanged (string drive,MediaEventKinds eventKind)
		{
			// Locks on the control so that overlapping media notifications rebuild the list and
			// the selection one at a time.
			lock (this)
			{			
				string currentDriveString = _CurrentDrive.ToString();

                // Only insertion or removal changes which drives exist. Other event kinds keep the
                // list and just re-read the current drive below.
                if (eventKind == MediaEventKinds.MEDIA_INSERTION ||
                   eventKind == MediaEventKinds.MEDIA_REMOVAL)
                {
                    GetSupportedDrives();
                    UpdateDriveComboBox();
                }
			
				// See if the enabled drive is still ok...
				int driveComboIndex		  = _DriveComboBox.FindString(currentDriveString, 0);

				if (driveComboIndex >= 0)
				{
					// If there is >1 item, select the correct one
					if (driveComboIndex < this._DriveComboBox.Items.Count)
					{
						// forceSelect true re-reads the media even when the index is unchanged, so
						// new free space or a newly inserted disc appears.
						SelectDrive(_DriveComboBox.FindString(currentDriveString, 0), true);
					}
					else
					{
						// Otherwise, just select #0
						this._DriveComboBox.SelectedIndex = 0;
					}
				}
				else if (_DriveComboBox.Items.Count > 0)
				{
					// The remembered drive is gone, so the first drive is chosen. Setting the
					// index raises the selection handler that loads its details.
					this._DriveComboBox.SelectedIndex = 0;
				}
			}
		}

		private void _DriveComboBox_SelectedIndexChanged(object sender,EventArgs e)
		{
			IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox currentComboBox = sender as IXVEVO.CUE.Windows.Controls.LimitedL10N.ComboBox;

			if (currentComboBox != null && this._BackupSession.Dwriter != null)
			{
				// Combo indexes match DrivesInfo indexes because UpdateDriveComboBox sorts
				// DrivesInfo before it adds the items.
				GetCurrentDriveInformation(currentComboBox.SelectedIndex);
			}
		}

		private void WriteSpeed_SelectedIndexChanged(object sender,EventArgs e)
		{
			// Uses 1x when nothing is selected or the selected speed is not positive. The cast
			// requires that the combo items are boxed ints.
			int discWriteSpeed = 1;
			if (_WriteSpeedComboBox.SelectedItem != null && (int)_WriteSpeedComboBox.SelectedItem > 0)
			{
				discWriteSpeed = (int) _WriteSpeedComboBox.SelectedItem;
			}
			_BackupSession.DiscWriteSpeed = discWriteSpeed;
		}

		///<summary>
		/// Raised when the selected drive changes.
		///</summary>
		public event DriveSelectedEventDelegate DriveSelectionChangedEvent;
		
		private void Initialize()
		{
			Load += new System.EventHandler(this.BackupDestinationControl_Load);

			// A single space clears each label's text.
			_CapacityLabel.Text = " ";
			_FreeSpaceLabel.Text = " ";
			_UsedSpaceLabel.Text = " ";
			_RequiredSpaceLabel.Text = " ";
			_NumDiscsRequiredLabel.Text = " ";
			_MaxFileSizeLabel.Text = " ";

			// AutoSize is set before the labels' Right edges are read, so each combo is placed 5
			// pixels past its label's text.
			_DriveLabel.AutoSize = true;
			_WriteSpeedLabel.AutoSize = true;
			_DriveComboBox.Location = new Point(_DriveLabel.Right + 5, _DriveLabel.Top);
			_WriteSpeedComboBox.Location = new Point(_WriteSpeedLabel.Right + 5, _WriteSpeedLabel.Top);
		
			_DriveComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_WriteSpeedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_InsertBlankMessage         = ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.InsertBlank);
			_NotEnoughSpaceMessage      = ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.NotEnoughSpaceWarning);
			_WriteProtectionMessage     = ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.WriteProtectedWarning);

			Enter += new System.EventHandler(this.BackupDestinationControl_Enter);
			Leave += new System.EventHandler(this.BackupDestinationControl_Leave);
			
			// Removing before adding keeps exactly one subscription even if Initialize runs again.
			_DriveComboBox.SelectedIndexChanged -= new System.EventHandler(this._DriveComboBox_SelectedIndexChanged);
			_DriveComboBox.SelectedIndexChanged += new System.EventHandler(this._DriveComboBox_SelectedIndexChanged);						

		}
		
		///<summary>
		///   Correlate the the appropriate DriveComboBox selection.
		///</summary>
		private void SelectDrive(
			int driveIndex,
			bool forceSelect
			)
		{
            // A changed, in-range index is applied to the combo, and its SelectedIndexChanged
            // event loads the drive.
            if (_DriveComboBox.SelectedIndex != driveIndex)
			{
				if (driveIndex >= 0 && _DriveComboBox.Items.Count > driveIndex)
				{
					_DriveComboBox.SelectedIndex = driveIndex;
				}
			}
			else
			{
				// Allows a re-query of available disc space in case the user has
				// made space available during a shown Message Box; e.g. via removing duplicate pictures.
				if (_DriveComboBox.SelectedIndex == driveIndex)
				{
					// Setting the same index raises no event, so a forced re-read calls
					// GetCurrentDriveInformation directly.
					if (forceSelect && driveIndex >= 0 && _DriveComboBox.Items.Count > driveIndex)
					{
						GetCurrentDriveInformation(driveIndex);
					}
				}

			}
		}

		///<summary>
		///   Pull the applicable Info for the current drive from the backupSession.DrivesInfo ArrayList
		///</summary>
		private void GetCurrentDriveInformation(
			int driveIndex
			)
		{
			// An index outside DrivesInfo keeps the previous CurrentUnitInfo.
			if (_BackupSession.DrivesInfo.Count > driveIndex)
			{
				_BackupSession.CurrentUnitInfo	= _BackupSession.DrivesInfo[driveIndex];
			}

			// The recorder is pointed at the drive only when it has a DriveID; an empty ID leaves
			// the writer on its earlier recorder.
			if (_BackupSession.CurrentUnitInfo.DriveID.Length > 0)
			{
				_BackupSession.Dwriter.Recorder = _BackupSession.CurrentUnitInfo.DriveID;
			}

			if (_CurrentDrive != null && _CurrentDrive.ToString().Length > 0)
			{
				// Replaces the whole stored text with the new letter, so "D:" becomes "E:".
				_CurrentDrive.Replace(_CurrentDrive.ToString(), _BackupSession.CurrentUnitInfo.DriveLetter);
			}
			else
			{
				_CurrentDrive.Append(_BackupSession.CurrentUnitInfo.DriveLetter);
			}
			
			// The order matters. The drive type sets default capacity and flags, the media read
			// then overrides them, and the display reads the final values.
			GetCurrentDriveType();
			GetCurrentMediaInformation();
			UpdateMediaInformationShown();
		}

		///<summary>
		///   Get the type of the _currentUnitInfo.
		///</summary>
		private void GetCurrentDriveType()
		{
			if (_BackupSession.CurrentUnitInfo != null)
			{
				// CD and DVD units get a nominal capacity of 702 or 4482 times ApproxMegaByte.
				// Fixed and removable units get theirs from the media read.
				switch (_BackupSession.CurrentUnitInfo.Unit)
				{
					case UnitKind.CDROM:
					case UnitKind.CDR:
					case UnitKind.CDRW:
					case UnitKind.CD:
						
						_BackupSession.DriveTypeCD = true;
						_BackupSession.Capacity = 702 * BackupSession.ApproxMegaByte;
						break;

					case UnitKind.DVDR:
					case UnitKind.DVD:
					case UnitKind.DVDW:
					case UnitKind.DVDRW:
					case UnitKind.DVDRAM:
					case UnitKind.DVDPRW:
						_BackupSession.DriveTypeDVD  = true;
						_BackupSession.Capacity = 4482 * BackupSession.ApproxMegaByte;
						break;

					case UnitKind.FIXED:
						_BackupSession.DriveTypeFixed  = true;
						// will be determined when going through MediaInformation
						break;
					
					case UnitKind.REMOVABLE:
						_BackupSession.DriveTypeRemovable  = true;
						// will be determined when going through MediaInformation
						break;
					
					default:
						_BackupSession.DriveTypeUnknown = true;
						break;

				}
			}
		}

		///<summary>
		///   Get the media type and free space for the current drive.
		///</summary>
		private void GetCurrentMediaInformation()
		{

			// The media is queried by DriveID, and the validity found here decides both the
			// session flag and the Next button.
			_BackupSession.CurrentMediaInfo = _BackupSession.Dwriter.GetMediaInfo(_BackupSession.CurrentUnitInfo.DriveID);
			
			if (_BackupSession.CurrentMediaInfo.Disc == MediaKind.NONE)
			{
				_BackupSession.DriveIsValid = false;
                _BackupDestinationNextButton.Enabled = false;
            } 
            else 
            {
				_BackupSession.DriveIsValid = true;
            	_BackupDestinationNextButton.Enabled = true;
            }

            // Cleared on every read, so a drive without media shows no write speeds.
            _CurrentWriteSpeeds.Clear();
            
            if(_BackupSession.DriveIsValid)
            {

                // obtain the speed which should be the most optimal and 
                // set the speed to that default value
                _BackupSession.DiscWriteSpeed = 1;

				switch (_BackupSession.CurrentMediaInfo.Disc)
				{
					case MediaKind.CDR:
					case MediaKind.CDRW:
						if(_BackupSession.CurrentMediaInfo.Disc == MediaKind.CDRW)
							_BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder,ref _CurrentWriteSpeeds, UnitKind.CDRW);
						else
							_BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder,ref _CurrentWriteSpeeds, UnitKind.CDR);

                        // Fall back when no speeds were returned for the media
                        if (_CurrentWriteSpeeds.Count < 1)
                        {
                            _BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder, ref _CurrentWriteSpeeds, ref _DVDWriteSpeeds);
                            ParseSpeeds(ref _CurrentWriteSpeeds);
                        }

						_BackupSession.DriveTypeCD  = true;
						// TotalSpace is in megabytes and is scaled to bytes by ApproxMegaByte.
						_BackupSession.Capacity = _BackupSession.CurrentMediaInfo.TotalSpace * BackupSession.ApproxMegaByte;
						
						// Max File Size: 50 percent of the disc
						_BackupSession.BackupFileSizeLimitInMbytes = (long)(_BackupSession.CurrentMediaInfo.TotalSpace * _MaxPerCDDVD);
												
						// Replaces the earlier true: the disc counts as valid only when writable
						// and its free megabytes exceed the session padding.
						_BackupSession.DriveIsValid = (_BackupSession.CurrentMediaInfo.Writable && _BackupSession.CurrentMediaInfo.FreeSpace > _BackupSession.PaddingMegaBytes);
						break;

					case MediaKind.DVDPR:
					case MediaKind.DVDPRW:
					case MediaKind.DVDR:
					case MediaKind.DVD:
					case MediaKind.DVDRW:
						// +R/+RW media ask for DVDW speeds, DVD and DVD-RW media ask for DVDR
						// speeds, and any remaining DVD kind asks for DVD speeds.
						if(_BackupSession.CurrentMediaInfo.Disc == MediaKind.DVDPR || _BackupSession.CurrentMediaInfo.Disc == MediaKind.DVDPRW)
						{
							// get +R/+RW
							_BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder,ref _CurrentWriteSpeeds, UnitKind.DVDW);
						}	
						else if(_BackupSession.CurrentMediaInfo.Disc == MediaKind.DVD)
						{
                            _BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder, ref _CurrentWriteSpeeds, UnitKind.DVDR);
						} 
						else if(_BackupSession.CurrentMediaInfo.Disc == MediaKind.DVDRW)
						{
							_BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder, ref _CurrentWriteSpeeds, UnitKind.DVDR);
						}	
						else
						{
							// get the -R
							_BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder,ref _CurrentWriteSpeeds, UnitKind.DVD);
						}

                        // Fall back when no speeds were returned for the media
                        if (_CurrentWriteSpeeds.Count < 1)
                        {
                            _BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder, ref _CDWriteSpeeds, ref _CurrentWriteSpeeds);
                            ParseSpeeds(ref _CurrentWriteSpeeds);
                        }

						_BackupSession.DriveTypeDVD  = true;
						_BackupSession.Capacity = _BackupSession.CurrentMediaInfo.TotalSpace * BackupSession.ApproxMegaByte;

                        // Max File Size: 50 percent of the disc
                        _BackupSession.BackupFileSizeLimitInMbytes = (long)(_BackupSession.CurrentMediaInfo.TotalSpace * _MaxPerCDDVD);

						// Same rule as for CDs: writable, with free space above the padding.
						_BackupSession.DriveIsValid = (_BackupSession.CurrentMediaInfo.Writable && _BackupSession.CurrentMediaInfo.FreeSpace > _BackupSession.PaddingMegaBytes);
						break;

					case MediaKind.FIXED:
					case MediaKind.REMOVABLE:
						// Speed set to 1x. No restrictions.
						_BackupSession.Dwriter.GetUnitSpeeds(_BackupSession.Dwriter.Recorder,ref _CurrentWriteSpeeds, UnitKind.REMOVABLE);
						// The media kind, not the unit kind, decides which of the two flags is
						// set.
						_BackupSession.DriveTypeRemovable = (_BackupSession.CurrentMediaInfo.Disc == MediaKind.REMOVABLE);
						_BackupSession.DriveTypeFixed = (_BackupSession.CurrentMediaInfo.Disc == MediaKind.FIXED);
						_BackupSession.DiscWriteSpeed = 1;
						_BackupSession.Capacity = _BackupSession.CurrentMediaInfo.TotalSpace * BackupSession.ApproxMegaByte;
						// A hard or removable drive needs only to be writable with more than 1 MB
						// free.
						_BackupSession.DriveIsValid =  (_BackupSession.CurrentMediaInfo.Writable && _BackupSession.CurrentMediaInfo.FreeSpace > 1);

						// Unlike optical media, the limit is based on free space, not total space.
						_BackupSession.BackupFileSizeLimitInMbytes = (long)(_BackupSession.CurrentMediaInfo.FreeSpace * _MaxPerFixedDrives);
						break;

					default:
						// Any other media kind needs to be writable with more than 1 MB free.
						_BackupSession.DriveIsValid = _BackupSession.CurrentMediaInfo.Writable && _BackupSession.CurrentMediaInfo.FreeSpace > 1;
						break;
				}
			}
		}

		private void GetSupportedDrives()
		{
			try
			{
				_BackupSession.DrivesInfo.Clear();
				// Replaces the list with a fresh one from the writer, which later GetDrives calls
				// refill.
				_BackupSession.DrivesInfo = _BackupSession.Dwriter.GetDrives();

				// and now remove the non-supported types...
				if (_BackupSession.DrivesInfo.Count > 0)
				{
					// Walks backwards so that RemoveAt never shifts an entry that has not been
					// checked yet.
					for (int i = _BackupSession.DrivesInfo.Count - 1; i >= 0 ; i--)
					{
						MediaInfo currentMediaInfo = _BackupSession.Dwriter.GetMediaInfo(_BackupSession.DrivesInfo[i].DriveLetter);
						// Drives reported as system drives are dropped from the choices.
						if (currentMediaInfo.System && i < _BackupSession.DrivesInfo.Count)
						{
							_BackupSession.DrivesInfo.RemoveAt(i);
						}
					}
				}
			}
			catch {}
		}

		private void UpdateDriveComboBox()
		{
			// Can't incrementally update these because they don't have key values...
			_DriveComboBox.Items.Clear();
			
			// The combo keeps no keys, so it is rebuilt in full each time.
			if (_BackupSession.DrivesInfo.Count > 0)
			{
				// Sorting DrivesInfo itself keeps each combo index equal to the DrivesInfo index
				// used by GetCurrentDriveInformation.
				_BackupSession.DrivesInfo.Sort();

				for (int i = 0; i < _BackupSession.DrivesInfo.Count; i++)
				{
					// Each entry begins with the drive letter, which lets FindString find the
					// remembered drive by prefix.
					_DriveComboBox.Items.Add(_BackupSession.DrivesInfo[i].DriveLetter + " " + _BackupSession.DrivesInfo[i].Description);
				}
			}
			else
			{
				// Prevent this from being pretty without a drive selected
				_DiscErrorMsgLabel.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.InsertBlank);
				// With no drives, the page stays invalid and Next stays disabled.
				_BackupSession.DriveIsValid = false;
				_BackupDestinationNextButton.Enabled = false;
			}
		}

		/// <summary>
		/// Clears every field, then fills them from the session when the drive is valid, or shows a
		/// reason when it is not. Either way it ends by telling listeners the selection count, 1 or
		/// 0.
		/// </summary>
		private void UpdateMediaInformationShown()
		{
			
			Resources		localSR = ResourcesFactory.Resources;
			ItemsSelectedEventArgs itemsSelectedEvent;
			string mb		= ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.MB);
			string cd		= ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.CD);
			string dvd		= ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.DVD);
			
			// Clear out all relevant fields...
			_MediaTypeLabel.Text		= " ";
			_CapacityLabel.Text			= " ";
			_FreeSpaceLabel.Text		= " ";
			_UsedSpaceLabel.Text		= " ";
			_DiscErrorMsgLabel.Text		= " ";
			_MaxFileSizeLabel.Text		= " ";
			_RequiredSpaceLabel.Text	= " ";
			_NumDiscsRequiredLabel.Text = " ";
			
			_WriteSpeedComboBox.Items.Clear();
			// The speed combo stays disabled unless a CD or DVD offers more than one speed.
			_WriteSpeedComboBox.Enabled = false;

			if (_BackupSession.DriveIsValid)
			{
				string mediaType;
				switch (_BackupSession.CurrentMediaInfo.Disc)
				{
					case MediaKind.CDR:
					case MediaKind.CDRW:
					case MediaKind.DVDPR:
					case MediaKind.DVDPRW:
					case MediaKind.DVDR:
					case MediaKind.DVD:
					case MediaKind.DVDRW:
						// Optical kinds are shown by their enumeration name; drives use localized
						// names.
						mediaType = Convert.ToString(_BackupSession.CurrentMediaInfo.Disc);
						break;

					case MediaKind.FIXED:
						mediaType = localSR.StringResourceManager.GetString(Backup.Resources.HardDrive);
						break;

					case MediaKind.REMOVABLE:
						mediaType = localSR.StringResourceManager.GetString(Backup.Resources.RemovableDrive);
						break;

					case MediaKind.NONE:
						mediaType = localSR.StringResourceManager.GetString(Backup.Resources.NoDisc);
						break;

					default:
						mediaType = " ";
						break;
				}
				_MediaTypeLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.MediaTypeRef),mediaType);
				itemsSelectedEvent = new ItemsSelectedEventArgs(1);

				// Do all the items we need to display for non-fixed and non-removable drives
				string capacity = _BackupSession.CurrentMediaInfo.TotalSpace.ToString();
				_CapacityLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.CapacityRef),capacity, mb);

				string freeSpace = _BackupSession.CurrentMediaInfo.FreeSpace.ToString();
				_FreeSpaceLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.FreeSpaceRef),freeSpace,mb);

				string usedSpace = _BackupSession.CurrentMediaInfo.UsedSpace.ToString();
				_UsedSpaceLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.UsedSpaceRef),usedSpace,mb);
				
				// "F1" gives one decimal place, so 12.345 shows as "12.3".
				string requiredSpace = _BackupSession.RequiredMegaBytes.ToString("F1");
				_RequiredSpaceLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.BackupSpaceRequiredRef),requiredSpace,mb);

				string maxFileSize = _BackupSession.BackupFileSizeLimitInMbytes.ToString();
				_MaxFileSizeLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.MaxFileSizeRef),maxFileSize,mb);

				// CD or DVD?
				if (_BackupSession.DriveTypeCDDVD)
				{
					string disc = localSR.StringResourceManager.GetString(Backup.Resources.Disc);
					string discs = localSR.StringResourceManager.GetString(Backup.Resources.Discs);

					string optDiscsReq = _BackupSession.GetOpticalDiscsRequired().ToString();
					// Two or more discs take the plural word; zero or one takes the singular.
					if (_BackupSession.GetOpticalDiscsRequired() >= 2)
					{
						_NumDiscsRequiredLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.NumberOfDiscsRef),optDiscsReq,discs);
					}
					else
					{
						_NumDiscsRequiredLabel.Text = String.Format(localSR.StringResourceManager.GetString(Backup.Resources.NumberOfDiscsRef),optDiscsReq,disc);
					}
					
					// Stuff int he write speed stuff next...
					for (int i = 0; i < _CurrentWriteSpeeds.Count; i++)
					{
						_WriteSpeedComboBox.Items.Add(_CurrentWriteSpeeds[i]);
					}
					if (_WriteSpeedComboBox.Items.Count > 0)
					{
						// The first speed is the default; when ParseSpeeds built the list, that is
						// the highest speed.
						_WriteSpeedComboBox.SelectedIndex = 0;
					}

					_WriteSpeedComboBox.Enabled = _CurrentWriteSpeeds.Count > 1;

					// The chosen speed is stored directly, because the write speed handler is
					// attached only while the page has focus.
					if (_WriteSpeedComboBox.SelectedItem != null && int.Parse(_WriteSpeedComboBox.SelectedItem.ToString())>0)
					{
						_BackupSession.DiscWriteSpeed = int.Parse(_WriteSpeedComboBox.SelectedItem.ToString());
					}
				}
			}
			else
			{
				// An invalid drive reports 0 selected items, which lets the form treat the page as
				// incomplete.
				itemsSelectedEvent = new ItemsSelectedEventArgs(0);
					
				// Figure out if we have the right feedback for non-fixed/non-removable
				if (_BackupSession.DriveTypeCDDVD)
				{
					// Confirm insert blank disc
					_DiscErrorMsgLabel.Text = _InsertBlankMessage;
				}
				else if (_BackupSession.DriveTypeFixedRemovable)
				{
					// Set warnings for removables
					if (_BackupSession.CurrentMediaInfo.FreeSpace < _BackupSession.RequiredMegaBytes)
					{
						// A lack of space is reported before write protection when both apply.
						_DiscErrorMsgLabel.Text = _NotEnoughSpaceMessage;
					}
					else if (!_BackupSession.CurrentMediaInfo.Writable)
					{
						_DiscErrorMsgLabel.Text = _WriteProtectionMessage;
					}
				}
			}
			// Send state back to the forms...
			SendSelectionChangeNotification(itemsSelectedEvent);

		}

		///<summary>
		/// Notifies listeners that the drive selection changed.
		///</summary>
		private void SendSelectionChangeNotification
			(ItemsSelectedEventArgs args
			)
		{
			// Nothing is raised without subscribers, and exceptions from listeners are swallowed
			// so they cannot break the page.
			try 
			{
				if (DriveSelectionChangedEvent != null) 
				{
					DriveSelectionChangedEvent(this, args);
				}
			} 
			catch (Exception) 
			{
			}
		}

		/// <summary>
		/// Removes duplicates and speeds below 1, then orders the list from highest to lowest. For
		/// example [4, 8, 4, 0] becomes [8, 4].
		/// </summary>
		private void ParseSpeeds(ref ArrayList inputArrayList)
		{
			ArrayList parsedItems = new ArrayList();
			foreach (object item in inputArrayList)
			{
				if(!parsedItems.Contains(item))
				{
					// Convert.ToInt32 accepts any numeric item type in the list.
					if(Convert.ToInt32(item) >= 1)
						parsedItems.Add(item);
				}
			}

			inputArrayList.Clear();
			inputArrayList.AddRange(parsedItems);
			inputArrayList.Sort();
			inputArrayList.Reverse();
		}

		///<summary>
		///   Set the appropriate properties (Colors, Fonts, etc.) based on the OneVoice Skin.
		///</summary>
		private void LoadOVColors()
		{



			// Applies the skin's white to the page, the panels and every label and combo.
			Color white										= IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
			this.BackColor									= white;

			_DestinationHeadingLabel.BackColor				= white;
			_BackupDestinationInnerPanel.BackColor 							= white;

			
			_RequiredSpaceLabel.BackColor							= white;
			_DriveLabel.BackColor									= white;
			_FreeSpaceLabel.BackColor								= white;
			_CapacityLabel.BackColor								= white;
			_DriveComboBox.BackColor								= white;
			_WriteSpeedComboBox.BackColor							= white;
			_NumDiscsRequiredLabel.BackColor						= white;
			_WriteSpeedLabel.BackColor								= white;
			_UsedSpaceLabel.BackColor								= white;
			_MediaTypeLabel.BackColor								= white;

			_MediaTypeLabel.BackColor								= white;
			_DiscErrorMsgLabel.BackColor			= IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
			// The error label stands out with the skin color "Color5" and bold 11-pixel Arial.
			_DiscErrorMsgLabel.ForeColor			= IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Color5");
			_DiscErrorMsgLabel.Font					= new Font("Arial", 11F, FontStyle.Bold, GraphicsUnit.Pixel);
			_BackupDestinationOuterPanel.BackColor				= white;
		}
		
	}
}
