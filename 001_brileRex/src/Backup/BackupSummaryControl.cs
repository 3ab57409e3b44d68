/*
 * Shows a summary of a pending backup and then runs it. The constructor loads localized strings,
 * builds the controls and wires the button and session-cancel handlers. PrepareForBackup resets
 * the session flags, listens for media changes on the writer and fills the labels. Clicking start
 * checks the drive and media, uses a fresh BackupBuilder to collect assets, and has StartBackup
 * open a writer session and show a modal progress form while a worker thread adds assets and
 * writes. Completion either prompts for another optical disc or finishes by writing backup history
 * and reminder files. All of these steps share state through the flags on the one BackupSession
 * passed to the constructor.
 */
namespace IXVEVO.CUE.Gallery.Backup
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Text;
    using System.Xml;
    using System.Threading;
    using System.IO;

    using IXVEVO.CUE.Gallery.Backup;
    using IXVEVO.CUE.Gallery.BackupUtilities;
    using IXVEVO.CUE.Gallery.PBEngine.BurnUtilities;
	using IXVEVO.CUE.Windows.Controls.OneVoice;
    using IXVEVO.CUE.Windows.Controls.LimitedL10N;
	using IXVEVO.CUE.Gallery;
    using IXVEVO.CUE.Gallery.BurnWrapper;
    using IXVEVO.CUE.Skinning.OneVoiceSkin;
	using IXVEVO.CUE.Utilities;
    using IXVEVO.CUE.Utilities.InteropServices.ContextManager;

	/// <summary>
	/// A wizard page whose labels describe the backup that the start button will run. It keeps the
	/// BackupSession it was given for its whole life, and every handler reads and changes that
	/// session's flags.
	/// </summary>
	public class BackupSummaryControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
        /// <summary>
        /// Seconds per megabyte that EstimatedBackupTime charges when the destination is a CD/DVD
        /// drive; 100 MB adds 50 seconds.
        /// </summary>
        const float _CDDVDSecondsPerMegaByte = 0.5f;
        /// <summary>
        /// Fixed-drive rate used by EstimatedBackupTime; 100 MB adds 7.5 seconds.
        /// </summary>
        const float _HDSecondsPerMegaByte = 0.075f;
        /// <summary>
        /// Removable-drive rate used by EstimatedBackupTime; 100 MB adds 100 seconds.
        /// </summary>
        const float _RMSecondsPerMegaByte = 1f;
		/// <summary>
		/// Per-file overhead added for every drive type; 1000 files add 8 seconds.
		/// </summary>
		const float _ProcessingTimePerFile = 0.008f;
		/// <summary>
		/// Seconds added for each optical disc the session says it needs, so a two-disc backup
		/// gains 60 seconds.
		/// </summary>
		const int _ClosingTimePerDisc = 30;
		/// <summary>
		/// Serves two roles in EstimatedBackupTime: it is added as seconds to the processing time,
		/// and it is the rounded-minute threshold for switching the display from seconds to
		/// minutes.
		/// </summary>
		const int _MinimumTime = 2;
		
        #region member variablesi
        IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _BackupSummaryPreviousButton;
        IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _BackupSummaryStartBackupButton;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BackupSummaryHeadingLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupSummaryOuterPanel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupSummaryInnerPanel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupSummaryNavigationPanel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BackupTypeLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BackupDestinationLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BackupSpaceRequiredLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _AudioVideoLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ImageVaultLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TimeEstimateLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _MaxFileSizeLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _DriveWarningLabel;
        IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _DiscsRequiredLabel;
        /// <summary>
        /// Holds the label of the last finished backup. It starts as "Backup" until
        /// OnDiscWriterWriteComplete copies the builder's name in, and it is read by the messages
        /// and by AddToBackupHistory.
        /// </summary>
        StringBuilder _BackupName = new StringBuilder("Backup");
        /// <summary>
        /// Folder recorded as the source in backup history. It keeps its initial text until a write
        /// completes without being cancelled.
        /// </summary>
        StringBuilder _RecoverSourcePath = new StringBuilder("Unknown");
        /// <summary>
        /// Name handed to CreateNewImage. StartBackup sets it from the builder's backup time before
        /// each image is created.
        /// </summary>
        StringBuilder _BackupImageName = new StringBuilder("Unknown");
		/// <summary>
		/// Format string with two placeholders (amount, unit) used by the remaining-time labels on
		/// the progress form. Loaded once in the constructor together with the unit words below.
		/// </summary>
		private string _StrRemainingTime;
		private string _StrSecond;
		private string _StrSeconds;
		private string _StrMinute;
		private string _StrMinutes;
		private string _StrFinished;
        private string _StrPreparingBackupFiles;
		/// <summary>
		/// Status value that OnDiscWriterWriteComplete treats as a user abort: it marks the session
		/// cancelled and clears the writer's cancel-dialog flag.
		/// </summary>
		private const int WRITEABORT = 2;
		/// <summary>
		/// Session shared with the rest of the wizard. Its flags (BackupInProgress,
		/// BackupCancelled, BackupCompleted, DriveIsValid and others) are how the handlers here
		/// coordinate with each other.
		/// </summary>
		private BackupSession _BackupSession;
        /// <summary>
        /// Recreated by each BuildBackup call, so it is null until the user first starts a backup.
        /// Handlers that may run earlier check for null before using it.
        /// </summary>
        private BackupBuilder _BackupBuilder;
        /// <summary>
        /// Created on the first successful StartBackup and reused for later discs of the same
        /// backup. Its ShowDialog call blocks until the burn ends.
        /// </summary>
        private ProgressForm _BurnProgress;
		/// <summary>
		/// Created together with _BurnProgress. StartBackup reads its Status after the progress
		/// dialog closes to choose between the success, cancel and error paths.
		/// </summary>
		private ProgressFormInvoker progressFormInvoker;
		/// <summary>
		/// Text that OnDiscWriterWriteComplete builds after each write. ShowPromptToInsertNextDisc
		/// prefixes it to the next-disc prompt, and FinishBackup extends it with recovery
		/// instructions.
		/// </summary>
		private string _WriteCompleteMessage;
		// Required designer variable.
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		/// <summary>
		/// backupSession must not be null, because PrepareForBackup dereferences it straight away
		/// through ResetStateInformation. The localized strings are cached before the controls
		/// exist.
		/// </summary>
		public BackupSummaryControl(BackupSession backupSession)
		{
			_BackupSession = backupSession;


			Resources resources = ResourcesFactory.Resources;
			_StrRemainingTime = resources.StringResourceManager.GetString(Resources.RemainingTimeRef);
			_StrSeconds  = resources.StringResourceManager.GetString(Resources.Seconds);
			_StrSecond = resources.StringResourceManager.GetString(Resources.Second);
			_StrMinute = resources.StringResourceManager.GetString(Resources.Minute);
			_StrMinutes = resources.StringResourceManager.GetString(Resources.Minutes);
			_StrFinished = resources.StringResourceManager.GetString(Resources.FinishedWritingFiles);
            _StrPreparingBackupFiles = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.PreparingBackup);
  
			// Controls must exist before PrepareForBackup, because UpdateSummaryInformationShown
			// writes their Text properties.
			InitializeComponent();
			AddEventHandlers();
			PrepareForBackup();
		}

        /// <summary>
        /// Puts the page in its starting state: session flags cleared, media-change listener
        /// attached, and labels recomputed from the session's current drive and file counts.
        /// </summary>
        public void PrepareForBackup()
        {
            ResetStateInformation();
            AddDiscWriterEventHandlers();
            UpdateSummaryInformationShown();
        }
 
        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BackupSummaryControl));
            this._BackupSummaryHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BackupSummaryPreviousButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._BackupSummaryStartBackupButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._BackupSummaryOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._BackupSummaryInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._DriveWarningLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._MaxFileSizeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._TimeEstimateLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ImageVaultLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._AudioVideoLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupSpaceRequiredLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupDestinationLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupTypeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupSummaryNavigationPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._DiscsRequiredLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupSummaryOuterPanel.SuspendLayout();
            this._BackupSummaryInnerPanel.SuspendLayout();
            this._BackupSummaryNavigationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _BackupSummaryHeadingLabel
            // 
            this._BackupSummaryHeadingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryHeadingLabel.Font")));
            this._BackupSummaryHeadingLabel.Image = null;
            this._BackupSummaryHeadingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryHeadingLabel.Location")));
            this._BackupSummaryHeadingLabel.Name = "_BackupSummaryHeadingLabel";
            this._BackupSummaryHeadingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryHeadingLabel.Size")));
            this._BackupSummaryHeadingLabel.TabIndex = 7;
            this._BackupSummaryHeadingLabel.Text = resources.GetString("_BackupSummaryHeadingLabel.Text");
            this._BackupSummaryHeadingLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _BackupSummaryPreviousButton
            // 
            this._BackupSummaryPreviousButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._BackupSummaryPreviousButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._BackupSummaryPreviousButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryPreviousButton.Font")));
            this._BackupSummaryPreviousButton.Image = null;
            this._BackupSummaryPreviousButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryPreviousButton.Location")));
            this._BackupSummaryPreviousButton.Name = "_BackupSummaryPreviousButton";
            this._BackupSummaryPreviousButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryPreviousButton.Size")));
            this._BackupSummaryPreviousButton.TabIndex = 8;
            this._BackupSummaryPreviousButton.Tag = "-1";
            this._BackupSummaryPreviousButton.Text = resources.GetString("_BackupSummaryPreviousButton.Text");
            // 
            // _BackupSummaryStartBackupButton
            // 
            this._BackupSummaryStartBackupButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._BackupSummaryStartBackupButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryStartBackupButton.Font")));
            this._BackupSummaryStartBackupButton.Image = null;
            this._BackupSummaryStartBackupButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryStartBackupButton.Location")));
            this._BackupSummaryStartBackupButton.Name = "_BackupSummaryStartBackupButton";
            this._BackupSummaryStartBackupButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryStartBackupButton.Size")));
            this._BackupSummaryStartBackupButton.TabIndex = 9;
            this._BackupSummaryStartBackupButton.Tag = "0";
            this._BackupSummaryStartBackupButton.Text = resources.GetString("_BackupSummaryStartBackupButton.Text");
            // 
            // _BackupSummaryOuterPanel
            // 
            this._BackupSummaryOuterPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this._BackupSummaryOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._BackupSummaryOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._BackupSummaryOuterPanel.Controls.Add(this._BackupSummaryInnerPanel);
            this._BackupSummaryOuterPanel.DockPadding.All = 1;
            this._BackupSummaryOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryOuterPanel.Font")));
            this._BackupSummaryOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryOuterPanel.Location")));
            this._BackupSummaryOuterPanel.Name = "_BackupSummaryOuterPanel";
            this._BackupSummaryOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryOuterPanel.Size")));
            this._BackupSummaryOuterPanel.TabIndex = 18;
            // 
            // _BackupSummaryInnerPanel
            // 
            this._BackupSummaryInnerPanel.AutoScroll = true;
            this._BackupSummaryInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._BackupSummaryInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._BackupSummaryInnerPanel.Controls.Add(this._DiscsRequiredLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._DriveWarningLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._MaxFileSizeLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._TimeEstimateLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._ImageVaultLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._AudioVideoLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._BackupSpaceRequiredLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._BackupDestinationLabel);
            this._BackupSummaryInnerPanel.Controls.Add(this._BackupTypeLabel);
            this._BackupSummaryInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._BackupSummaryInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryInnerPanel.Font")));
            this._BackupSummaryInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryInnerPanel.Location")));
            this._BackupSummaryInnerPanel.Name = "_BackupSummaryInnerPanel";
            this._BackupSummaryInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryInnerPanel.Size")));
            this._BackupSummaryInnerPanel.TabIndex = 0;
            // 
            // _DriveWarningLabel
            // 
            this._DriveWarningLabel.Font = ((System.Drawing.Font)(resources.GetObject("_DriveWarningLabel.Font")));
            this._DriveWarningLabel.Image = null;
            this._DriveWarningLabel.Location = ((System.Drawing.Point)(resources.GetObject("_DriveWarningLabel.Location")));
            this._DriveWarningLabel.Name = "_DriveWarningLabel";
            this._DriveWarningLabel.Size = ((System.Drawing.Size)(resources.GetObject("_DriveWarningLabel.Size")));
            this._DriveWarningLabel.TabIndex = 26;
            this._DriveWarningLabel.Text = resources.GetString("_DriveWarningLabel.Text");
            this._DriveWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _MaxFileSizeLabel
            // 
            this._MaxFileSizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_MaxFileSizeLabel.Font")));
            this._MaxFileSizeLabel.Image = null;
            this._MaxFileSizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_MaxFileSizeLabel.Location")));
            this._MaxFileSizeLabel.Name = "_MaxFileSizeLabel";
            this._MaxFileSizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_MaxFileSizeLabel.Size")));
            this._MaxFileSizeLabel.TabIndex = 25;
            this._MaxFileSizeLabel.Text = resources.GetString("_MaxFileSizeLabel.Text");
            this._MaxFileSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _TimeEstimateLabel
            // 
            this._TimeEstimateLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TimeEstimateLabel.Font")));
            this._TimeEstimateLabel.Image = null;
            this._TimeEstimateLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TimeEstimateLabel.Location")));
            this._TimeEstimateLabel.Name = "_TimeEstimateLabel";
            this._TimeEstimateLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TimeEstimateLabel.Size")));
            this._TimeEstimateLabel.TabIndex = 24;
            this._TimeEstimateLabel.Text = resources.GetString("_TimeEstimateLabel.Text");
            this._TimeEstimateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ImageVaultLabel
            // 
            this._ImageVaultLabel.Font = ((System.Drawing.Font)(resources.GetObject("_ImageVaultLabel.Font")));
            this._ImageVaultLabel.Image = null;
            this._ImageVaultLabel.Location = ((System.Drawing.Point)(resources.GetObject("_ImageVaultLabel.Location")));
            this._ImageVaultLabel.Name = "_ImageVaultLabel";
            this._ImageVaultLabel.Size = ((System.Drawing.Size)(resources.GetObject("_ImageVaultLabel.Size")));
            this._ImageVaultLabel.TabIndex = 23;
            this._ImageVaultLabel.Text = resources.GetString("_ImageVaultLabel.Text");
            this._ImageVaultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _AudioVideoLabel
            // 
            this._AudioVideoLabel.Font = ((System.Drawing.Font)(resources.GetObject("_AudioVideoLabel.Font")));
            this._AudioVideoLabel.Image = null;
            this._AudioVideoLabel.Location = ((System.Drawing.Point)(resources.GetObject("_AudioVideoLabel.Location")));
            this._AudioVideoLabel.Name = "_AudioVideoLabel";
            this._AudioVideoLabel.Size = ((System.Drawing.Size)(resources.GetObject("_AudioVideoLabel.Size")));
            this._AudioVideoLabel.TabIndex = 22;
            this._AudioVideoLabel.Text = resources.GetString("_AudioVideoLabel.Text");
            this._AudioVideoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _BackupSpaceRequiredLabel
            // 
            this._BackupSpaceRequiredLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSpaceRequiredLabel.Font")));
            this._BackupSpaceRequiredLabel.Image = null;
            this._BackupSpaceRequiredLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSpaceRequiredLabel.Location")));
            this._BackupSpaceRequiredLabel.Name = "_BackupSpaceRequiredLabel";
            this._BackupSpaceRequiredLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSpaceRequiredLabel.Size")));
            this._BackupSpaceRequiredLabel.TabIndex = 21;
            this._BackupSpaceRequiredLabel.Text = resources.GetString("_BackupSpaceRequiredLabel.Text");
            this._BackupSpaceRequiredLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _BackupDestinationLabel
            // 
            this._BackupDestinationLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupDestinationLabel.Font")));
            this._BackupDestinationLabel.Image = null;
            this._BackupDestinationLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupDestinationLabel.Location")));
            this._BackupDestinationLabel.Name = "_BackupDestinationLabel";
            this._BackupDestinationLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupDestinationLabel.Size")));
            this._BackupDestinationLabel.TabIndex = 20;
            this._BackupDestinationLabel.Text = resources.GetString("_BackupDestinationLabel.Text");
            this._BackupDestinationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _BackupTypeLabel
            // 
            this._BackupTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupTypeLabel.Font")));
            this._BackupTypeLabel.Image = null;
            this._BackupTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupTypeLabel.Location")));
            this._BackupTypeLabel.Name = "_BackupTypeLabel";
            this._BackupTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupTypeLabel.Size")));
            this._BackupTypeLabel.TabIndex = 19;
            this._BackupTypeLabel.Text = resources.GetString("_BackupTypeLabel.Text");
            this._BackupTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _BackupSummaryNavigationPanel
            // 
            this._BackupSummaryNavigationPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._BackupSummaryNavigationPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._BackupSummaryNavigationPanel.Controls.Add(this._BackupSummaryPreviousButton);
            this._BackupSummaryNavigationPanel.Controls.Add(this._BackupSummaryStartBackupButton);
            this._BackupSummaryNavigationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._BackupSummaryNavigationPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryNavigationPanel.Font")));
            this._BackupSummaryNavigationPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryNavigationPanel.Location")));
            this._BackupSummaryNavigationPanel.Name = "_BackupSummaryNavigationPanel";
            this._BackupSummaryNavigationPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryNavigationPanel.Size")));
            this._BackupSummaryNavigationPanel.TabIndex = 19;
            // 
            // _DiscsRequiredLabel
            // 
            this._DiscsRequiredLabel.Font = ((System.Drawing.Font)(resources.GetObject("_DiscsRequiredLabel.Font")));
            this._DiscsRequiredLabel.Image = null;
            this._DiscsRequiredLabel.Location = ((System.Drawing.Point)(resources.GetObject("_DiscsRequiredLabel.Location")));
            this._DiscsRequiredLabel.Name = "_DiscsRequiredLabel";
            this._DiscsRequiredLabel.Size = ((System.Drawing.Size)(resources.GetObject("_DiscsRequiredLabel.Size")));
            this._DiscsRequiredLabel.TabIndex = 27;
            this._DiscsRequiredLabel.Text = resources.GetString("_DiscsRequiredLabel.Text");
            this._DiscsRequiredLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BackupSummaryControl
            // 
            this.Controls.Add(this._BackupSummaryNavigationPanel);
            this.Controls.Add(this._BackupSummaryOuterPanel);
            this.Controls.Add(this._BackupSummaryHeadingLabel);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "BackupSummaryControl";
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this._BackupSummaryOuterPanel.ResumeLayout(false);
            this._BackupSummaryInnerPanel.ResumeLayout(false);
            this._BackupSummaryNavigationPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Handle Created
        /// <summary>
        /// Skin colors are applied only once a window handle exists and only at run time. Designer
        /// mode is skipped so the designer never calls Skin.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!DesignMode)
            {
                LoadOVColors();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Only the designer container is disposed here. The child controls belong to Controls and
        /// are released by the base class.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region BackupImageName
        /// <summary>
        /// The setter clears the builder and then appends, so the getter returns exactly the last
        /// value assigned. A null value leaves it empty, because appending a null string adds
        /// nothing.
        /// </summary>
        public string BackupImageName
        {
            get { return (_BackupImageName.ToString()); }
            set
            {
                if (_BackupImageName.Length >= 1)
                {
                    _BackupImageName.Remove(0, _BackupImageName.Length);
                }
                _BackupImageName.Append(value);
            }
        }
        #endregion

        #region RecoverSourcePath
        /// <summary>
        /// OnDiscWriterWriteComplete sets this to the destination drive combined with the builder's
        /// root directory. AddToBackupHistory stores it as the item's SourcePath.
        /// </summary>
        public string RecoverSourcePath
        {
            get { return (_RecoverSourcePath.ToString()); }
            set
            {
                if (_RecoverSourcePath.Length >= 1)
                {
                    _RecoverSourcePath.Remove(0, _RecoverSourcePath.Length);
                }
                _RecoverSourcePath.Append(value);
            }
        }
        #endregion

        #region BackupName
        /// <summary>
        /// Reassigned from the builder after every completed write. It appears in the completion
        /// messages and becomes the history item's Label.
        /// </summary>
        public string BackupName
        {
            get { return (_BackupName.ToString()); }
            set
            {
                if (_BackupName.Length >= 1)
                {
                    _BackupName.Remove(0, _BackupName.Length);
                }
                _BackupName.Append(value);
            }
        }
        #endregion

		#region Estimated Time Accessor
		/// <summary>
		/// Estimate = per-megabyte rate × RequiredMegaBytes + (0.008 × file count + 2), plus 30
		/// seconds per disc for optical drives. Example: optical, 600 MB, 1000 files, 2 discs gives
		/// 300 + 10 + 60 = 370 s, which is about 6.2 minutes.
		/// </summary>
		private string EstimatedBackupTime
		{
			get
			{
				Resources resources = ResourcesFactory.Resources;
				string strMin = resources.StringResourceManager.GetString(Resources.Minutes);
				string strSec = resources.StringResourceManager.GetString(Resources.Seconds);
				float nTimeSeconds = 0;
				float nProcessingTime = 0;
				// With no session, or a drive type matching none of the three branches, the
				// estimate stays 0 and the text reads 0 in seconds.
				if(_BackupSession != null)
				{
					nProcessingTime = _ProcessingTimePerFile * _BackupSession.GetCurrentTotalFileCount() + _MinimumTime;
					if(_BackupSession.DriveTypeCDDVD)
					{
						int nDoneTime = _ClosingTimePerDisc*_BackupSession.GetOpticalDiscsRequired();
						nTimeSeconds = _CDDVDSecondsPerMegaByte * _BackupSession.RequiredMegaBytes + nProcessingTime + nDoneTime ;
					}
					else if(_BackupSession.DriveTypeFixed)
					{
						nTimeSeconds = _HDSecondsPerMegaByte * _BackupSession.RequiredMegaBytes + nProcessingTime;
					}
					else if(_BackupSession.DriveTypeRemovable)
					{
						nTimeSeconds = _RMSecondsPerMegaByte * _BackupSession.RequiredMegaBytes + nProcessingTime;
					}

				}
				// Convert.ToInt32 rounds to the nearest integer, with halves going to the even
				// number. So 90 s (1.5 min) rounds to 2 and is shown as "1.5" minutes, while 80 s
				// (1.33 min) rounds to 1 and is shown as "80" seconds.
				if(Convert.ToInt32(nTimeSeconds/60) >= _MinimumTime)
				{
					return String.Format(resources.StringResourceManager.GetString(Resources.EstimatedTimeCompleteRef), (nTimeSeconds/60).ToString("F1"), strMin);
				}
				else 
				{
					return String.Format(resources.StringResourceManager.GetString(Resources.EstimatedTimeCompleteRef), Convert.ToInt32(nTimeSeconds), strSec);
				}
			}
		}
		#endregion

        #region Events
        /// <summary>
        /// Raised by the error handler and by FinishBackup with the negation of BackupCancelled. It
        /// is invoked directly, so a subscriber has to be attached before a write can end.
        /// </summary>
        public event BackupCompleteEventDelegate BackupCompleteEvent;
        /// <summary>
        /// Raised when the Previous button is clicked. A subscriber must be attached before the
        /// user clicks it, because the call is made without a null check.
        /// </summary>
        public event ButtonPressedEventHandler ButtonPressedEvent;
        #endregion

        #region Event Handlers
        /// <summary>
        /// The step passed on comes from the button's Tag. InitializeComponent sets it to "-1" for
        /// the Previous button, so listeners receive -1.
        /// </summary>
        private void OnPreviousButtonClick(object sender, EventArgs e)
        {
            CommandButton button = sender as CommandButton;
            if (button != null)
            {
                int step = Convert.ToInt32(button.Tag);
                ButtonPressedEventArgs args = new ButtonPressedEventArgs(step);
                ButtonPressedEvent(this, args);
            }
        }

        /// <summary>
        /// OnMediaChanged is an event generated from the BackAndRestoreForm
        /// If the MediaInfo.Disc is not correct the backup fails.
        /// Some writable media return Disc==unknow after media is withdrawn and reinserted.
        /// Solution: If MediaInfo.Disc==unknown then ReadMediaInfo() is executed until
        /// MediaInfo.Disc is either the current MediaInfo.Disc or one of our 
        /// accepted UnknownDiscEnums.
        /// </summary>
        private void OnMediaChanged(string drive, MediaEventKinds eventKind)
        {
            // Locks the control instance, as OnFileAdded and OnDiscWriterTrackTime also do, so
            // these handlers never interleave with each other.
            lock (this)
            {
                // only interested in changes to selected drive
                if (IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToOneLetterDrive(drive) == IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToOneLetterDrive(_BackupSession.CurrentUnitInfo.DriveLetter))
                {
                    // this makes sure we don't throw up more than one backup selection dialog on top of
                    // another due to the condition that the user changes the media in the drive
                    if (MediaEventKinds.MEDIA_INSERTION == eventKind)
                    {
                        // A new disc reported while the writer is burning is ignored. Session
                        // state changes only between burns.
                        if (_BackupSession.Dwriter.IsBurning) return;
                        // The drive counts as invalid until the media query below succeeds. The
                        // builder's free bytes are zeroed so a failed query leaves no stale
                        // capacity behind.
                        _BackupSession.DriveIsValid = false;
                        // The following code will be invoked by BackupBuilder
                        // if media has arrived or changed
                        if (_BackupBuilder != null)
                        {
                            _BackupBuilder.BytesFree = 0;
                        }
                        try
                        {
                            MediaInfo info = _BackupSession.Dwriter.GetMediaInfo(drive);
                            // FreeSpace is in megabytes, so any free space above 1 MB marks the
                            // drive usable. Multiplying by ApproxMegaByte converts it to the bytes
                            // the builder expects.
                            _BackupSession.DriveIsValid = info.FreeSpace > 1;
                            if (_BackupBuilder != null)
                            {
                                _BackupBuilder.BytesFree = info.FreeSpace * BackupSession.ApproxMegaByte;
                            }
                        }
                        catch
                        {
                            _BackupSession.DriveIsValid = false;
                        }
                    }
                    else if (MediaEventKinds.MEDIA_REMOVAL == eventKind)
                    {
                        // The following code will be invoked by BackupBuilder
                        // if media has been removed
                        _BackupSession.DriveIsValid = true;
                        // DriveIsValid was already set true just above, so during a burn the
                        // handler returns with the drive still considered valid.
                        if (_BackupSession.Dwriter.IsBurning) return;
                        try
                        {
                            MediaInfo mediaInfo = null;

                            try
                            {
                                // Keeps re-reading the media until its kind is acceptable, or
                                // until the user cancels the prompt shown on a mismatch.
                                while (true)
                                {
                                    mediaInfo = _BackupSession.Dwriter.GetMediaInfo(drive);
                                    string previousMedia = Convert.ToString(_BackupSession.CurrentMediaInfo.Disc);
                                    string newMedia = Convert.ToString(mediaInfo.Disc);
                                    // Platform or NONE means no usable media kind was reported.
                                    // There is nothing to compare, so the loop ends and the code
                                    // goes on to the space checks.
                                    if ((mediaInfo.Disc == MediaKind.Platform) ||
                                        (mediaInfo.Disc == MediaKind.NONE))
                                        break;  // no media type to match against
                                    
                                    bool mediaMatches = true;
                                    // Matching rules by previous media kind: DVDR, DVDRAM and CDR
                                    // accept one another, Platform or NONE accepts anything, and
                                    // any other kind needs an exact match. For example, previous
                                    // CDR with new DVDRAM matches, while previous CDRW with new
                                    // CDR prompts.
                                    switch (_BackupSession.CurrentMediaInfo.Disc)
                                    {
                                        
                                    case MediaKind.DVDR:
                                    case MediaKind.DVDRAM:
                                    case MediaKind.CDR:
                                        if ((mediaInfo.Disc == MediaKind.DVDRAM) ||
                                            (mediaInfo.Disc == MediaKind.DVDR) ||
                                            (mediaInfo.Disc == MediaKind.CDR))                                        
                                            mediaMatches = true;
                                        else
                                            mediaMatches = false;
                                        break;
                                    case MediaKind.Platform:
                                    case MediaKind.NONE:
                                        mediaMatches = true; // any media inserted is fine
                                        break;
                                    default:
                                        if (_BackupSession.CurrentMediaInfo.Disc != mediaInfo.Disc)
                                            mediaMatches = false;
                                        break;
                                    }
                                    // OK loops back and re-reads the drive, so the user can swap
                                    // discs. Cancel marks the drive invalid and returns before the
                                    // labels are refreshed.
                                    if(!mediaMatches)
                                    {
                                        string message = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.InsertBlank);
                                        message += "\nMedia Type: " + previousMedia;
                                        string title = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.TitleHPIZ);
                                        DialogResult result = MessageDialog.Show(this, message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                        if (result == DialogResult.Cancel)
                                        {
                                            _BackupSession.DriveIsValid = false;
                                            return;
                                        }
                                    }
                                    else
                                        break;
                                }
                            }
                            catch
                            {
                                _BackupSession.DriveIsValid = false;
                            }

                            // Seeds the builder from the newly read media: free and total space in
                            // ApproxMegaByte units, used space in ActualMegaByte units.
                            if ((_BackupBuilder != null) && (mediaInfo != null))
                            {
                                _BackupBuilder.BytesFree = mediaInfo.FreeSpace * BackupSession.ApproxMegaByte;
                                _BackupBuilder.BytesUsed = mediaInfo.UsedSpace * BackupSession.ActualMegaByte;
                                _BackupBuilder.Capacity = mediaInfo.TotalSpace * BackupSession.ApproxMegaByte;
                                if (_BackupSession.DriveTypeCDDVD)
                                {
                                    if (_BackupBuilder != null)
                                    {
                                        // On optical media a single asset may use at most half the
                                        // disc. On a disc whose Capacity is 4000 MB worth of
                                        // bytes, the limit is 2000 MB worth.
                                        _BackupBuilder.AssetBackupSizeLimitInBytes = _BackupBuilder.Capacity / 2;
                                    }
                                }
                                else
                                {
                                    if (_BackupBuilder != null)
                                    {
                                        // On other drives the limit is free bytes divided by 0.9.
                                        // With 900 MB worth free, the limit becomes 1000 MB worth.
                                        _BackupBuilder.AssetBackupSizeLimitInBytes = Convert.ToInt64(_BackupBuilder.BytesFree / 0.9);
                                    }
                                }
                            }

                            // The drive stays valid only when its free megabytes exceed the
                            // session's PaddingMegaBytes.
                            _BackupSession.DriveIsValid = mediaInfo.FreeSpace > _BackupSession.PaddingMegaBytes;
                            if (!mediaInfo.Writable && eventKind != MediaEventKinds.MEDIA_INSERTION)
                            {
                                // The write-protected warning is shown only for DVDR and CDRW
                                // media. Other kinds that are not writable are accepted here
                                // without a dialog.
                                if ((mediaInfo.Disc == MediaKind.DVDR) ||
                                    (mediaInfo.Disc == MediaKind.CDRW))
                                {
                                    string MessageString = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.WriteProtectedWarning);
                                    string TitleString = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
                                    MessageDialog.Show(
                                        this,
                                        MessageString,
                                        TitleString,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error,
                                        MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                        catch
                        {
                            _BackupSession.DriveIsValid = false;
                        }
                    }
                    // Runs for insertion, removal and any other event on the selected drive, so
                    // the drive warning and the estimates follow the media. The Cancel path in the
                    // loop above returns before reaching it.
                    UpdateSummaryInformationShown();
                }
            }
        }

        #region OnStartBackupClick
        /// <summary>
        /// Clicks while a backup is in progress are ignored. Otherwise the drive and media are
        /// checked, the backup is built, and it is started.
        /// </summary>
        private void OnStartBackupClick(object sender, EventArgs e)
        {
            Resources resources = ResourcesFactory.Resources;
            string strCaption = resources.StringResourceManager.GetString(Resources.Backup);
            if (!_BackupSession.BackupInProgress)
            {
                // An invalid drive holding writable media gets a drive-specific message: insert a
                // blank disc for CD/DVD, not enough space for other drives.
                if (!_BackupSession.DriveIsValid && _BackupSession.CurrentMediaInfo.Writable)
                {
                    string strMsg; 
                    if (_BackupSession.DriveTypeCDDVD)
                    {
                        strMsg = resources.StringResourceManager.GetString(Resources.InsertBlank);
                    }
                    else
                    {
                        strMsg = resources.StringResourceManager.GetString(Resources.NotEnoughSpaceWarning);
                    }
                    MessageDialog.Show(
                        this,
                        strMsg,
                        strCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                if (!_BackupSession.CurrentMediaInfo.Writable)
                {
                    string strMsg = resources.StringResourceManager.GetString(Resources.WriteProtectedWarning);
                    MessageDialog.Show(
                        this,
                        strMsg,
                        strCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return;
                }

                // Clears the session flags, including BackupCancelled and BackupCompleted left
                // over from an earlier run, before building.
                ResetStateInformation();
                if (BuildBackup())
                {
                    StartBackup();
                }
                else
                {
                    // After a failed build, a message appears only when AssetsToBackup exists.
                    // Zero non-archived files means nothing has changed; any size-rejected files
                    // means not enough space. Any other failure ends silently.
                    if (_BackupBuilder.AssetsToBackup != null)
                    {
                        if (_BackupBuilder.NonArchivedFiles == 0 )
                        {
                            string strMsg = String.Format(resources.StringResourceManager.GetString(Resources.NoChangesFound));
                            MessageDialog.Show(
                                this,
                                strMsg,
                                strCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1);
                        }
                        else if ( _BackupBuilder.FilesRejectedForSize > 0)
                        {
                            string strMsg = resources.StringResourceManager.GetString(Resources.NotEnoughSpaceWarning);
                            MessageDialog.Show(
                                this,
                                strMsg,
                                strCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion Event Handlers

        #region Discwriter Event Handlers
        /// <summary>
        /// Preparation fills the first half of the bar: 60% reports as 30 (integer division, so 99%
        /// reports as 49).
        /// </summary>
        private void OnDiscWriterPrepareBurn(int percentageCompleted, int currentTrack)
        {
            _BurnProgress.CurrentProgress = percentageCompleted / 2;
            _BurnProgress.Refresh();
        }

        /// <summary>
        /// Disables cancelling and marks the session as closing, then asks the user to confirm
        /// recording. Answering No aborts the writer. Exceptions are swallowed so this callback
        /// never throws.
        /// </summary>
        private void OnDiscWriterStart(uint status)
        {
            try
            {
                if (null != _BurnProgress)
                {
                    _BurnProgress.CancelButtonEnabled = false;
                    _BackupSession.BackupClosing = true;
                    // Spins until the writer stops reporting an open cancel dialog, so the
                    // confirmation below never appears on top of it.
                    while (_BurnProgress._Dwriter.IsCancelDialogueDisplayed)
                    {
                    }
                    if (!_BackupSession.Dwriter.IsCancelled)
                    {
                        DialogResult result = DialogResult.No;
                        string message = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.ConfirmRecording);
                        string caption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
                        // No owner window and DefaultDesktopOnly are passed, so the question does
                        // not depend on this control's window. No is the default button.
                        result = MessageDialog.Show(null, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);
                        if (result == DialogResult.No)
                        {
                            _BackupSession.Dwriter.Abort(false, false);
                        }
                    }
                }
            }
            catch
            {
            }
        }
 
        private void OnFileRejected(long sizelimit, int filesize, string filename)
        {
            // Both sizes are converted to whole megabytes by integer division. For example, a 3000
            // MB file against a 2350 MB limit gives a message with the limit line, the file name,
            // and "3000 MB".
            int limit = Convert.ToInt32(sizelimit / BackupSession.ApproxMegaByte);
            int large = Convert.ToInt32(filesize / BackupSession.ApproxMegaByte);
            string MB = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.MB);
            string strMaxFileSize = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.MaxFileSizeRef);
            string strCaption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
            string strMessage = String.Format (strMaxFileSize, limit, MB) + System.Environment.NewLine + filename + System.Environment.NewLine + large + " " + MB;
            MessageDialog.Show(this, strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return;       
        }
 
        /// <summary>
        /// Updates the progress form from the builder's progress arguments and marks the session as
        /// preparing and in progress. When the writer is cancelled, it only flags the session as
        /// cancelled.
        /// </summary>
        private void OnFileAdded(object sender, FileProcessEventArgs args)
        {
            lock (this)
            {
                if (!_BackupSession.Dwriter.IsCancelled)
                {
                    _BackupSession.PreparingFiles = true;
                    _BackupSession.BackupInProgress = true;
                    _BurnProgress.CurrentProgress = args.PercentDone;
                    _BurnProgress.CurrentJobLabel = this._StrPreparingBackupFiles;
                    // Remaining-time bands: 1 → singular seconds, 2–59 → plural seconds, 61–119 →
                    // "1" singular minute, 121 and above → whole minutes plural (150 → "2").
                    // Exactly 0, 60 or 120 leaves the previous text in place.
                    if (args.EstimatedTimeRemaining == 1)
                    {
                        _BurnProgress.CurrentJobInfoLabel = String.Format(_StrRemainingTime, args.EstimatedTimeRemaining.ToString(), _StrSecond);
                        return;
                    }
                    if (args.EstimatedTimeRemaining > 0 && args.EstimatedTimeRemaining < 60)
                    {
                        _BurnProgress.CurrentJobInfoLabel = String.Format(_StrRemainingTime, args.EstimatedTimeRemaining.ToString(), _StrSeconds);
                    }
                    else if (args.EstimatedTimeRemaining > 60)
                    {
                        int min = args.EstimatedTimeRemaining / 60;
                        if (args.EstimatedTimeRemaining < 120)
                        {
                            _BurnProgress.CurrentJobInfoLabel = String.Format(_StrRemainingTime, min.ToString(), _StrMinute);
                        }
                        else if (args.EstimatedTimeRemaining > 120)
                        {
                            _BurnProgress.CurrentJobInfoLabel = String.Format(_StrRemainingTime, min.ToString(), _StrMinutes);
                        }
                    }
                }
                else
                {
                    _BackupSession.BackupCancelled = true;
                }
            }
        }

        /// <summary>
        /// Writing fills the second half of the bar: 60% reports as 80. A cancelled writer turns
        /// this into a cancel flag on the session.
        /// </summary>
        private void OnDiscWriterTrackProgress(int percentageCompleted, int currentTrack)
        {
            if (!_BackupSession.Dwriter.IsCancelled)
            {
                _BurnProgress.CurrentProgress = 50 + percentageCompleted / 2;
                _BurnProgress.Refresh();
            }
            else
            {
                _BackupSession.BackupCancelled = true;
            }
        }

        /// <summary>
        /// Attached to the session's BackupCancelledEvent. It stops the builder, marks the session
        /// completed so no next-disc prompt follows, aborts and ends the writer session only while
        /// files are being written, and then tells the user.
        /// </summary>
        private void OnBackupCancelled(bool cancelled)
        {
            if (cancelled)
            {
                if (_BackupBuilder != null)
                {
                    _BackupBuilder.Canceled = true;
                }
                _BackupSession.BackupCompleted = true;
                if (_BackupSession.WritingFiles)
                {
                    _BackupSession.Dwriter.Abort(false, false);
                    _BackupSession.Dwriter.EndSession();
                }
                _BackupSession.BackupInProgress = false;
                ShowAbortMessage();
            }
        }

        /// <summary>
        /// Marks the session as closing and disables Cancel while the disc closes. The time label
        /// uses the same bands as OnFileAdded. Seconds words are loaded here, but the minute words
        /// come from the cached fields. Any exception, such as a missing progress form, is
        /// swallowed.
        /// </summary>
        private void OnDiscWriterClosingDisc(int nEstimatedSeconds)
        {
            try
            {
                string message = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.ClosingDisc);
                string strRemaining = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.RemainingTimeRef);
                string strSecs = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Seconds);
                string strSec = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Second);
                _BackupSession.BackupClosing = true;
                _BurnProgress.CancelButtonEnabled = false;
                _BurnProgress.CurrentJobLabel = message;
                if (nEstimatedSeconds == 1)
                {
                    _BurnProgress.CurrentJobInfoLabel = String.Format(strRemaining, nEstimatedSeconds.ToString(), strSec);
                    return;
                }
                if (nEstimatedSeconds > 0 && nEstimatedSeconds < 60)
                {
                    _BurnProgress.CurrentJobInfoLabel = String.Format(strRemaining, nEstimatedSeconds.ToString(), strSecs);
                }
                else if (nEstimatedSeconds > 60)
                {
                    int min = nEstimatedSeconds / 60;
                    if (nEstimatedSeconds < 120)
                    {
                        _BurnProgress.CurrentJobInfoLabel = String.Format(strRemaining, min.ToString(), _StrMinute);
                    }
                    else if (nEstimatedSeconds > 120)
                    {
                        _BurnProgress.CurrentJobInfoLabel = String.Format(strRemaining, min.ToString(), _StrMinutes);
                    }
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Unlike OnFileAdded, every value above 1 is shown in seconds (90 → "90" plural seconds).
        /// 0 shows the finished text, and a negative value clears the label. Nothing changes once
        /// the writer is cancelled.
        /// </summary>
        private void OnDiscWriterTrackTime(int nEstimatedSeconds)
        {
            lock (this)
            {
                if (!_BackupSession.Dwriter.IsCancelled)
                    if (nEstimatedSeconds > 1)
                    {
                        _BurnProgress.CurrentJobInfoLabel = String.Format(_StrRemainingTime, nEstimatedSeconds, _StrSeconds);
                    }
                    else if (nEstimatedSeconds == 1)
                    {
                        _BurnProgress.CurrentJobInfoLabel = String.Format(_StrRemainingTime, nEstimatedSeconds, _StrSecond);
                    }
                    else if (nEstimatedSeconds == 0)
                    {
                        _BurnProgress.CurrentJobInfoLabel = _StrFinished;
                    }
                    else
                    {
                        _BurnProgress.CurrentJobInfoLabel = "";
                    }

            }
        }

        /// <summary>
        /// SUCCESS is ignored, and no dialog is shown for a cancelled session. Media and device
        /// errors reset the current media kind to NONE, so the next removal check in OnMediaChanged
        /// accepts any disc, and they also raise BackupCompleteEvent.
        /// </summary>
        private void OnDiscWriterWriteError(ErrorCode errorCode)
        {
            if (errorCode == ErrorCode.SUCCESS) return;
            Resources resources = ResourcesFactory.Resources;
            string strCaption = resources.StringResourceManager.GetString(Resources.Backup);
            string strMessage = resources.StringResourceManager.GetString(Resources.DiscWriteErrorMessage);
            if (!_BackupSession.BackupCancelled)
            {
                switch (errorCode)
                {
                    case ErrorCode.BlankMedia:
                    case ErrorCode.NO_SPACE:
                    case ErrorCode.NoCartridge:
                    case ErrorCode.NoBlankMedia:
                        {
                            strMessage = resources.StringResourceManager.GetString(Resources.InsertBlank);
                            _BackupSession.CurrentMediaInfo.Disc = MediaKind.NONE;
                            BackupCompleteEvent(!_BackupSession.BackupCancelled);
                            break;
                        }
                    case ErrorCode.MEDIA_TYPE_MISMATCH:
                        {
                            // A media-type mismatch also ends the writer session before the
                            // blank-disc message is prepared.
                            if (_BackupSession.Dwriter != null)
                            {
                                _BackupSession.Dwriter.EndSession();
                            }
                            strMessage = resources.StringResourceManager.GetString(Resources.InsertBlank);
                            _BackupSession.CurrentMediaInfo.Disc = MediaKind.NONE;
                            BackupCompleteEvent(!_BackupSession.BackupCancelled);
                            break;
                        }
                    case ErrorCode.NO_DISC_IN_THE_DEVICE:
                        {
                            // The no-disc message is used only for optical drives. Other drives
                            // keep the generic write-error text, but they still reset the media
                            // kind and raise completion.
                            if (_BackupSession.DriveTypeCDDVD)
                            {
                                strMessage = resources.StringResourceManager.GetString(Resources.NoDisc);
                                _BackupSession.DriveIsValid = false;
                            }
                            _BackupSession.CurrentMediaInfo.Disc = MediaKind.NONE;
                            BackupCompleteEvent(!_BackupSession.BackupCancelled);
                            break;
                        }
                    case ErrorCode.DEVICE_IS_NOT_FOUND_OR_REMOVED:
                        {
                            strMessage = resources.StringResourceManager.GetString(Resources.DriveNotAvailableWarning);
                            _BackupSession.CurrentMediaInfo.Disc = MediaKind.NONE;
                            BackupCompleteEvent(!_BackupSession.BackupCancelled);
                            break;
                        }
                    case ErrorCode.MEDIA_NOT_WRITABLE:
                        {
                            strMessage = resources.StringResourceManager.GetString(Resources.WriteProtectedWarning);
                            _BackupSession.CurrentMediaInfo.Disc = MediaKind.NONE;
                            BackupCompleteEvent(!_BackupSession.BackupCancelled);
                            break;
                        }
                    // Burn-in-progress and image errors only choose a message. They neither reset
                    // the media kind nor raise BackupCompleteEvent.
                    case ErrorCode.BURN_IN_PROGRESS:
                        {
                            strMessage = resources.StringResourceManager.GetString(Resources.BackupAlreadyRunningWarning);
                            break;
                        }
                    case ErrorCode.NO_NEW_IMAGE:
                        {
                            strMessage = resources.StringResourceManager.GetString(Resources.DiscImageErrorMessage);
                            break;
                        }
                    default:
                        {
                            strMessage = resources.StringResourceManager.GetString(Resources.DiscWriteErrorMessage);
                            break;
                        }
                }
                // BackupInProgress is cleared before the modal dialog, so the start button works
                // again once it is dismissed.
                _BackupSession.BackupInProgress = false;
                MessageDialog.Show(
                    this,
                    strMessage,
                    strCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Called by StartBackup with status 1 after the progress form reports success. Status 0
        /// returns early, but the finally block still restores the cursor and resets the flags.
        /// </summary>
        private void OnDiscWriterWriteComplete(uint status)
        {
            Cursor oldWaitCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Resources resources = ResourcesFactory.Resources;

                _BackupSession.BackupClosing = false;
                _BackupSession.WritingFiles = false;
                _BackupSession.BackupInProgress = false;

                if (status == 0)
                    return;
                // An abort status counts the run as cancelled, which skips all of the recording
                // and prompting below.
                if (WRITEABORT == status)
                {
                    _BackupSession.BackupCancelled = true;
                    _BackupSession.Dwriter.IsCancelDialogueDisplayed = false;
                }
                if (_BackupSession.Dwriter != null)
                {
                    _BackupSession.Dwriter.EndSession();
                }
                if (!_BackupSession.BackupCancelled)
                {
                    // Records the finished write in the session and on the page, and has the
                    // builder mark the current collection as backed up, before any next-disc
                    // prompt.
                    if (_BackupBuilder != null)
                    {
                        _BackupSession.DateOfBackup = _BackupBuilder.BackupTime;
                        BackupName = _BackupBuilder.BackupName;
                        RecoverSourcePath = Path.Combine(_BackupSession.DestinationDrive, _BackupBuilder.DestinationRootDir);
                        _BackupBuilder.MarkCurrentCollectionAsBackedUp();
                    }
                    if (_BackupSession.DriveTypeCDDVD)
                    {
                        // Example: DiscCount goes from 0 to 1 and RemainingDiscCountEstimate is 2,
                        // so the message reads disc 1 of 3.
                        _BackupBuilder.DiscCount++;
                        string strDiscCount = _BackupBuilder.DiscCount.ToString();
                        string strTotalDiscs = Convert.ToString(_BackupBuilder.DiscCount + _BackupBuilder.RemainingDiscCountEstimate);
                        // handle the next disc, if not the first
                        if (!_BackupSession.BackupCompleted)
                        {
                            _WriteCompleteMessage = String.Format(resources.StringResourceManager.GetString(Resources.BackupDiscCompleteRef), strDiscCount, strTotalDiscs);
                            _WriteCompleteMessage += Environment.NewLine + String.Format(resources.StringResourceManager.GetString(Resources.BackupNameRef), BackupName);
                            // BackupCompleted is still false here unless OnBackupFinished or a
                            // cancel set it, which means more assets remain for another disc.
                            DialogResult result = ShowPromptToInsertNextDisc();
                            // keep prompting while the inserted disc has too little free space
                            while (result == DialogResult.OK && _BackupBuilder.BytesFree < _BackupSession.PaddingBytes)
                            {
                                // BytesFree is updated by OnMediaChanged when the new disc is
                                // detected. A disc with less than PaddingBytes free brings the
                                // prompt back; Cancel ends the backup without FinishBackup.
                                result = ShowPromptToInsertNextDisc();
                            }
                            if (result == DialogResult.OK)
                            {
                                // Starts the next disc from inside this handler, which itself runs
                                // after an earlier StartBackup's dialog has closed. The finally
                                // block below runs only after the nested backup returns.
                                StartBackup();
                            }
                        }
                        else
                        {
                            // For the last disc the message reads count of count, for example 3 of
                            // 3.
                            _WriteCompleteMessage = String.Format(resources.StringResourceManager.GetString(Resources.BackupDiscCompleteRef), _BackupBuilder.DiscCount, _BackupBuilder.DiscCount);
                            _WriteCompleteMessage += Environment.NewLine + String.Format(resources.StringResourceManager.GetString(Resources.BackupNameRef), BackupName);
                            FinishBackup();
                        }
                    }
                    else if (_BackupSession.DriveTypeFixedRemovable)
                    {
                        // On fixed or removable drives the message says either that the backup
                        // completed or that space ran out. FinishBackup runs in both cases.
                        if (!_BackupBuilder.FreeSpaceDepleted)
                        {
                            _WriteCompleteMessage = resources.StringResourceManager.GetString(Resources.FixedDriveBackupComplete);
                            _WriteCompleteMessage += Environment.NewLine;
                            _WriteCompleteMessage += String.Format(resources.StringResourceManager.GetString(Resources.BackupNameRef), BackupName);
                        }
                        else if (_BackupBuilder.FreeSpaceDepleted)
                        {
                            _WriteCompleteMessage = resources.StringResourceManager.GetString(Resources.RanOutOfSpace) + "  " + BackupName;
                        }
                        FinishBackup();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldWaitCursor;
                // Clears all session flags after every write, including BackupCancelled, so a
                // cancel never carries over to the next start.
                ResetStateInformation();
            }
        }

        private void OnBackupFinished(object from, BackupFinishedEventArgs args)
        {
            // Either a finished collection or depleted free space ends the backup. Otherwise
            // BackupCompleted stays false and OnDiscWriterWriteComplete asks for another disc.
            if (args.Finished || args.FreeSpaceDepleted)
            {
                _BackupSession.BackupCompleted = true;
            }
            else
            {
                _BackupSession.BackupCompleted = false;
            }
        }
        #endregion

        private DialogResult ShowPromptToInsertNextDisc()
        {
            string caption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
            string createNowQuery = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.CreateLabelNowQuery);
            // Combines the last completion message with a request to insert a blank disc into the
            // session's current drive. The OK/Cancel answer is returned to the caller's loop.
            string insertAnotherDisc = String.Format(ResourcesFactory.Resources.StringResourceManager.GetString(Resources.InsertBlankThisDriveRef), _BackupSession.CurrentUnitInfo.DriveLetter);
            //Launch a messagebox
            return MessageDialog.Show(this, _WriteCompleteMessage + Environment.NewLine + insertAnotherDisc, caption, MessageBoxButtons.OKCancel);
        }
 
        #region Event Handler Methods
        /// <summary>
        /// Each handler is removed before it is added, so repeated calls leave exactly one
        /// subscription. Removing a handler that is not attached does nothing.
        /// </summary>
        private void AddEventHandlers()
        {
            _BackupSummaryPreviousButton.Click -= new EventHandler(OnPreviousButtonClick);
            _BackupSummaryStartBackupButton.Click -= new EventHandler(OnStartBackupClick);

            _BackupSummaryPreviousButton.Click += new EventHandler(OnPreviousButtonClick);
            _BackupSummaryStartBackupButton.Click += new EventHandler(OnStartBackupClick);
            if (_BackupSession != null)
            {
                _BackupSession.BackupCancelledEvent -= new BackupCancelledEventDelegate(OnBackupCancelled);
                _BackupSession.BackupCancelledEvent += new BackupCancelledEventDelegate(OnBackupCancelled);
            }
        }
        #endregion

        #region Base / Helper Methods
        /// <summary>
        /// The history and reminder files are written before the cancel check, so they are updated
        /// even if the session was flagged cancelled. Otherwise the user is shown the message with
        /// both recovery how-tos, the media kind is reset, and completion is raised.
        /// </summary>
        private void FinishBackup()
        {
            Resources resources = ResourcesFactory.Resources;
            AddToBackupHistory();
            string strCreateNow = resources.StringResourceManager.GetString(Resources.CreateLabelNowQuery);
            string strCaption = resources.StringResourceManager.GetString(Resources.Backup);
            string strCDRecoverHowto = resources.StringResourceManager.GetString(Resources.HowToRecoverFromCD);
            string strHDRecoverHowto = resources.StringResourceManager.GetString(Resources.HowToRecoverFromFixedDrive);
            if (!_BackupSession.BackupCancelled)
            {
                _WriteCompleteMessage = this._WriteCompleteMessage + Environment.NewLine + strCDRecoverHowto + Environment.NewLine + strHDRecoverHowto;
                MessageDialog.Show(
                    this,
                    _WriteCompleteMessage,
                    strCaption,
                    MessageBoxButtons.OK);
                _BackupSession.CurrentMediaInfo.Disc = MediaKind.NONE;
                BackupCompleteEvent(!_BackupSession.BackupCancelled);
            }
        }

		/// <summary>
		/// Every label is first set to a single space, so a section that does not apply here never
		/// keeps old text.
		/// </summary>
		private void UpdateSummaryInformationShown()
		{
			Resources resources = ResourcesFactory.Resources;
			string strIncremental = resources.StringResourceManager.GetString(Resources.Incremental);
			string strFull = resources.StringResourceManager.GetString(Resources.Full);
			string strMB = resources.StringResourceManager.GetString(Resources.MB);
			string strNotIncluded = resources.StringResourceManager.GetString(Resources.NotIncluded);

			_BackupTypeLabel.Text = " ";
			_BackupDestinationLabel.Text = " ";
			_DiscsRequiredLabel.Text = " ";
			_BackupSpaceRequiredLabel.Text = " ";
			_AudioVideoLabel.Text = " ";
			_ImageVaultLabel.Text = " ";
			_TimeEstimateLabel.Text = " ";
			_MaxFileSizeLabel.Text = " " ;
			_DriveWarningLabel.Text = " ";

			// Backup type
			if ( _BackupSession.IncrementalBackup )
			{
				// Incremental wins when both IncrementalBackup and FullBackup are set. If neither
				// is set, the type label stays blank.
				_BackupTypeLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.TypeOfBackupRef), strIncremental);
			}
			else if ( _BackupSession.FullBackup )
			{
				_BackupTypeLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.TypeOfBackupRef), strFull);
			}

			// Destination
			if (_BackupSession.CurrentUnitInfo != null)
			{
				string strDestination = _BackupSession.CurrentUnitInfo.DriveLetter + " " + _BackupSession.CurrentUnitInfo.Description;
				_BackupDestinationLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.DestinationRef), strDestination);
			}
			
			// Number of discs
			if(_BackupSession.GetOpticalDiscsRequired() > 0)
			{
				// Shown only when the session needs at least one optical disc, using the current
				// media kind's name as the type.
				string strTotalDiscs = _BackupSession.GetOpticalDiscsRequired().ToString();
				string strMediaType = Convert.ToString(_BackupSession.CurrentMediaInfo.Disc);
				_DiscsRequiredLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.NumberOfDiscsRef), strTotalDiscs, strMediaType);
			}

			// Disk space required
			_BackupSpaceRequiredLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.TotalDiscSpaceRef), _BackupSession.RequiredMegaBytes.ToString("F1"), strMB);
				
			//audio video files
			if (_BackupSession.IncludeAudioVideoFiles)
			{
				string strAVFileCount = _BackupSession.GetCurrentAudioVideoFileCount().ToString();
				_AudioVideoLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.AudioVideoFilesRef), strAVFileCount);
			}
			else
			{
				_AudioVideoLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.AudioVideoFilesRef), strNotIncluded);
			}
			
			//image vault files
			if (_BackupSession.IncludeImageVaultFiles)
			{
				string strIVFileCount = _BackupSession.GetCurrentImageVaultFileCount().ToString();
				_ImageVaultLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.ImageVaultFilesRef), strIVFileCount);
			}
			else
			{
				_ImageVaultLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.ImageVaultFilesRef), strNotIncluded);
			}
			
			// estimated backup time
			_TimeEstimateLabel.Text = EstimatedBackupTime;

			// max file size
			_MaxFileSizeLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.MaxFileSizeRef), _BackupSession.BackupFileSizeLimitInMbytes, strMB);

			// Drive warning
			if (_BackupSession.DriveIsValid)
			{
				// The warning names the drive only while the session marks it invalid. This line
				// reads CurrentUnitInfo, which the destination block above treats as possibly
				// null.
				_DriveWarningLabel.Text = " ";
			}
			else 
			{
				string strDrive = _BackupSession.CurrentUnitInfo.DriveLetter + " " + _BackupSession.CurrentUnitInfo.Description;
				_DriveWarningLabel.Text = String.Format(resources.StringResourceManager.GetString(Resources.InsertBlankThisDriveRef), strDrive);
			}
		}

        /// <summary>
        /// Clears seven session flags. It runs on page preparation, before each build, after each
        /// write, and when the user cancels the upgrade dialog, where UpgradeCancelled is set again
        /// right afterwards.
        /// </summary>
        private void ResetStateInformation()
        {
            _BackupSession.UpgradeInvoked = false;
            _BackupSession.UpgradeCancelled = false;
            _BackupSession.BackupCompleted = false;
            _BackupSession.BackupInProgress = false;
            _BackupSession.BackupClosing = false;
            _BackupSession.PreparingFiles = false;
            _BackupSession.BackupCancelled = false;
        }

        #region BuildBackup
        // Build the backup for later use
        private bool BuildBackup()
        {
            // Returns true when there is something to write. Each call discards the old builder,
            // so the rejection counters read by OnStartBackupClick describe only this attempt.
            bool bRetVal = false;
            _BackupSession.BackupCompleted = false;
            _BackupBuilder = null;
            if (_BackupBuilder == null)
            {
                _BackupBuilder = new BackupBuilder(_BackupSession);
                _BackupBuilder.FileAddedEvent -= new AddFileEventHandler(OnFileAdded);
                _BackupBuilder.FileRejectedEvent -= new OverSizeFileRejectedEventHandler(OnFileRejected);
                _BackupBuilder.BackupFinishedEvent -= new BackupFinishedEventHandler(OnBackupFinished);
                _BackupBuilder.FileAddedEvent += new AddFileEventHandler(OnFileAdded);
                _BackupBuilder.FileRejectedEvent += new OverSizeFileRejectedEventHandler(OnFileRejected);
                _BackupBuilder.BackupFinishedEvent += new BackupFinishedEventHandler(OnBackupFinished);
            }

            // seed media...
            _BackupBuilder.BytesFree = _BackupSession.CurrentMediaInfo.FreeSpace * BackupSession.ApproxMegaByte;
            _BackupBuilder.BytesUsed = _BackupSession.CurrentMediaInfo.UsedSpace * BackupSession.ActualMegaByte;
            _BackupBuilder.Capacity = _BackupSession.CurrentMediaInfo.TotalSpace * BackupSession.ApproxMegaByte;
            if (_BackupSession.DriveTypeCDDVD)
            {
                _BackupBuilder.AssetBackupSizeLimitInBytes = _BackupBuilder.Capacity / 2;
            }
            else
            {
                _BackupBuilder.AssetBackupSizeLimitInBytes = Convert.ToInt64(_BackupBuilder.BytesFree / 0.9);
            }
            _BackupBuilder.Incremental = _BackupSession.IncrementalBackup;
            // continue...
            _BackupSession.DestinationDrive = IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToThreeLetterDrive(_BackupSession.CurrentUnitInfo.DriveLetter);
            // When the builder already lists at least one asset, that list is used and no
            // collection pass runs. Otherwise CollectAssetsToBackup decides the result.
            bRetVal = (_BackupBuilder.AssetsToBackup != null && _BackupBuilder.AssetsToBackup.Count >= 1);
            if (bRetVal)
            {
                // we already have assets to backup - this is a continuation of a multi-disc backup
                return bRetVal;
            }
            bRetVal = _BackupBuilder.CollectAssetsToBackup();
            return bRetVal;
        }
        #endregion

        #region LoadOnOVColors
        /// <summary>
        /// Gives the page and its labels the skin's white background. The drive warning gets its
        /// own skin color and a bold 11-pixel Arial font to stand out.
        /// </summary>
        private void LoadOVColors()
        {

            //New Skinning
            Color white = Skin.GetColor("White");
            Color grey1 = Skin.GetColor("Grey1");

            BackColor = white;
            _BackupSummaryHeadingLabel.BackColor = white;
            _BackupTypeLabel.BackColor = white;
            _BackupDestinationLabel.BackColor = white;
            _BackupSpaceRequiredLabel.BackColor = white;
            _AudioVideoLabel.BackColor = white;
            _ImageVaultLabel.BackColor = white;
            _TimeEstimateLabel.BackColor = white;
            _MaxFileSizeLabel.BackColor = white;
            _DriveWarningLabel.BackColor = white;
            _DriveWarningLabel.ForeColor = Skin.GetColor("Color5");
            _DriveWarningLabel.Font = new System.Drawing.Font("Arial", 11.0F, FontStyle.Bold, GraphicsUnit.Pixel);
            _BackupSummaryInnerPanel.BackColor = white;
            _BackupSummaryNavigationPanel.BackColor = white;
            _BackupSummaryOuterPanel.BackColor = white;
        }
        #endregion

        #region Methods For Burning
        private void ShowProgressDialog()
        {
        }

        // Start the backup process
        private bool StartBackup()
        {
            // Valid info

            bool bSessionValid = false; 
            // Reports success only when a writer session started and a new image was created. When
            // the progress dialog closes with success, completion is handled inside this call
            // through OnDiscWriterWriteComplete.
            bool isReady = false;
            if (_BackupBuilder != null)
            {
                // try these two things to make CUE do the right thing
                if (_BackupSession.DriveTypeCDDVD)
                {
                    _BackupSession.Dwriter.SelectedBurnEngine = BurnEngine.NERO;
                    if (_BackupSession.DriveTypeDVD)
                    {
                        // DvdBurnAllowed runs first, and the && skips StartSession when it returns
                        // false, for example after the user picks Upgrade or Cancel.
                        bSessionValid = DvdBurnAllowed() && _BackupSession.Dwriter.StartSession(MediaKind.DVDRW);
                    }
                    else if (_BackupSession.DriveTypeCD)
                    {
                        bSessionValid = _BackupSession.Dwriter.StartSession(MediaKind.CDRW);
                    }
                }
                else if (_BackupSession.DriveTypeFixedRemovable && _BackupSession.CurrentMediaInfo.Writable)
                    bSessionValid = _BackupSession.Dwriter.StartSession(_BackupSession.CurrentMediaInfo.Disc);
                
                if (!bSessionValid)
                {
                    // No error dialog follows a visit to the upgrade dialog, because the user has
                    // already chosen there.
                    if (!_BackupSession.UpgradeInvoked && !_BackupSession.UpgradeCancelled)
                    {
                        OnDiscWriterWriteError(_BackupSession.Dwriter.GetErrorCode());
                    }
                }
                else
                {
                    // Create new image & begin writing files to it...
                    BackupImageName = _BackupBuilder.BackupTime.ToString("d",System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    _BackupSession.Dwriter.CheckForDuplicates = false;
                    isReady = _BackupSession.Dwriter.CreateNewImage(BackupImageName);
                    if (!isReady)
                    {
                        OnDiscWriterWriteError(_BackupSession.Dwriter.GetErrorCode());
                    }
                    else
                    {
                        try
                        {
                            if (null == _BurnProgress)
                            {
                                progressFormInvoker = new ProgressFormInvoker();
                                _BurnProgress  = new ProgressForm(_BackupSession.Dwriter, progressFormInvoker);
                            }
                            _BurnProgress.ShowInTaskbar = false;
                            _BurnProgress.ControlBox = false;
                            _BurnProgress.Minimum = 0;
                            _BurnProgress.Maximum = 100;
                            _BurnProgress.CurrentProgress = 0;
                            _BurnProgress.CancelButtonEnabled = true;
                            _BurnProgress.CurrentJobLabel = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackingUp);
                            _BurnProgress.Refresh();
                            // The cancel flag is cleared before the worker thread starts, so a
                            // cancel from the previous disc cannot stop this one.
                            _BackupSession.Dwriter.IsCancelled = false;
                            // startBurn runs on its own thread while ShowDialog runs the modal
                            // loop on this one. The progress callbacks update _BurnProgress in the
                            // meantime.
                            Thread th = new Thread(new ThreadStart(startBurn));
                            th.Start();
                            _BurnProgress.ShowDialog();
                            //Handle errors/status outside progressbar form
                            if ( progressFormInvoker.Status == CloseStatus.Success)
                            {
                                // Status 1 is neither 0 nor WRITEABORT, so the full completion
                                // path runs: recording, the next-disc prompt or FinishBackup.
                                OnDiscWriterWriteComplete(1);
                            }
                            else if (Equals(progressFormInvoker.Status, CloseStatus.Cancel))
                            {
                                _BackupSession.BackupCancelled = true;
                                _BackupSession.Dwriter.IsCancelDialogueDisplayed = false;
                                // The cancel path returns false right away and clears the writer's
                                // cancel-dialog flag itself, skipping the write-complete handling.
                                return false;
                            }
                            else if (Equals(progressFormInvoker.Status, CloseStatus.Error))
                            {
                                // Reports the error code kept by the progress form, since the
                                // failure happened on the worker thread.
                                OnDiscWriterWriteError(_BurnProgress._ErrorCode);
                            }
                        }
                        catch (System.Exception)
                        {
                            return false;
                        }
                    }
                }
            }
            return (bSessionValid) && (isReady);
        }

        private void startBurn()
        {
            // Runs on the worker thread started by StartBackup. Writing begins only if the session
            // was not cancelled and at least one asset ended up in AssetsBackingUp.
            _BackupBuilder.AddCurrentAssets();
            _BackupSession.PreparingFiles = false;
            if (!_BackupSession.BackupCancelled &&
                _BackupBuilder.AssetsBackingUp.Count >= 1)
            {
                _BurnProgress.CurrentJobLabel = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackingUp);
                // Filling the bar to 100 marks the end of preparation before WriteDisc is called
                // with the session's write speed.
                if (_BurnProgress.CurrentProgress != 100)
                {
                    _BurnProgress.CurrentProgress = 100;
                    _BurnProgress.Refresh();
                }
                _BackupSession.Dwriter.WriteDisc(false, _BackupSession.DiscWriteSpeed);
            }
            
        }
        /// <summary>
        /// DVD Burning in this mode requires a an agent.dll from Nero
        /// Nero 6.0 agent.dll is available for users without this component
        /// for a thirty day trial period from within mad2cd.  After this time,
        /// agent.dll no longer works and the user must upgrade. (for free)
        /// If an agent.dll is available through this process, then you have a license
        /// for it.  Then mad2cd works normally.  Once you get a new media with a different
        /// FID it will not work and you will be prompted to upgrade again.
        /// </summary>
        private bool DvdBurnAllowed()
        {
            // A value of -1 from either counter sets TrialOverWithNoAgent. In that case the method
            // returns true without showing any dialog.
            int burnsRemaining = _BackupSession.Dwriter.GetNumberOfBurnsRemainging();
            int daysRemaining = _BackupSession.Dwriter.GetNumberOfDaysRemaining();
            bool TrialOverWithNoAgent = false;
            bool bRetVal = false;
            if (burnsRemaining == -1 || daysRemaining == -1)
            {
                TrialOverWithNoAgent = true;
            }
            // if you're using Golden Key - there are never dvd upgrade issues.
            bRetVal = _BackupSession.UsingGoldenKey;
            // don't bother if user is already upgraded (or running CS0 GoldenKey)
            if (!bRetVal)
            {
                // otherwise determine if we should show dialog to user
                bRetVal = TrialOverWithNoAgent;
                // if so, show it
                if (!bRetVal)
                {
                    UpgradeForm upgradeForm = new UpgradeForm();
                    string rawMessage = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.TrialExpiresDaysOrNumber);
                    System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
                    string rawFormat = rawMessage;
                    object[] arguments = new object[2] { daysRemaining, burnsRemaining };
                    // The trial message is formatted with the invariant culture, with days as {0}
                    // and burns as {1}. Continue is enabled only while both counts are above zero.
                    string message = String.Format(invariantCulture, rawFormat, arguments);
                    upgradeForm.TrialExpiresMessage = message;
                    upgradeForm.ContinueEnabled = ((burnsRemaining > 0) && (daysRemaining > 0));

                    upgradeForm.ShowDialog(this);
                    switch (upgradeForm.Choice)
                    {
                        // Cancel clears the session flags and then sets UpgradeCancelled, so
                        // StartBackup shows no error and returns false.
                        case UpgradeForm.UpgradeChoice.Cancel:
                            ResetStateInformation();
                            _BackupSession.UpgradeCancelled = true;
                            break;
                        case UpgradeForm.UpgradeChoice.Continue:
                            bRetVal = true;
                            break;
                        case UpgradeForm.UpgradeChoice.Upgrade:
                            // Upgrade records UpgradeInvoked and hands the writer's URL to
                            // Process.Start, which opens it through the shell. Failures are
                            // ignored, and the method returns false so no session starts.
                            _BackupSession.UpgradeInvoked = true;
                            try
                            {
                                ProcessStartInfo startInfo = new ProcessStartInfo();
                                string url = null;
                                _BackupSession.Dwriter.GetDVDUpgradeURL(ref url);
                                startInfo.FileName = url;
                                Process.Start(startInfo);
                            }
                            catch
                            {
                            }
                            break;
                    }
                    upgradeForm.Dispose();
                }
            }
            return bRetVal;
        }
        #endregion Methods For Burning

        #region Backuphistory stuff
        private void AddToBackupHistory()
        {
            // Starts from an empty history. The file under the user's local application data
            // folder is loaded if present and then deleted, and the full history including the new
            // item is written back in its place.
            BackupHistory oldBackupHistory = new BackupHistory();
            
            ContextManager manager = new ContextManager();
            manager.ContextID = null;
            string gallery = manager.GetPath(MacroStrings.UserLocalAppDataDir);
            string path = Path.Combine(gallery, "BackupHistory.dat");
            if (File.Exists(path))
            {
                try
                {
                    // If loading fails, the empty history created above is kept.
                    oldBackupHistory = BackupHistory.DeserializeFromFile(path);
                }
                catch
                {
                }
                File.Delete(path);
            }
            BackupItem newBackupItem = new BackupItem();
            newBackupItem.SourcePath = RecoverSourcePath;
            newBackupItem.Label = BackupName;
            newBackupItem.Full = _BackupSession.FullBackup;
            newBackupItem.DateCreated = _BackupSession.DateOfBackup;
            newBackupItem.NumberOfImages = _BackupSession.GetCurrentTotalFileCount();
            oldBackupHistory.Add(newBackupItem);
            // Receives the folder rather than the history file path, because the reminder file
            // sits next to it. The history passed in already contains the new item.
            SetReminderDate(gallery, newBackupItem, oldBackupHistory);
            oldBackupHistory.SerializeToFile(path);
        }

        /// <summary>
        /// Writes NextBackup.xml with the last full and incremental backup times and the reminder
        /// interval, then sets the file's last-write time to the next reminder time. That write
        /// time is how the reminder is stored.
        /// </summary>
        private void SetReminderDate(string path, BackupItem newItem, BackupHistory backupLog)
        {
            string nextBackupFile = Path.Combine(path, "NextBackup.xml");
            // this checks to see if the attribute has been changed.
            bool timeChanged = false;
            BackupPreferencesData userData = new BackupPreferencesData();
            userData.ReadFromFileorCreate();
            if (File.Exists(nextBackupFile))
            {
                // A last-write time inside this narrow window means an earlier run stored the
                // "never" marker. A missing file counts as "never" when the preferences unit is
                // already Never.
                DateTime currentTime = File.GetLastWriteTime(nextBackupFile);
                DateTime earlyNever = new DateTime(2049, 12, 31);
                DateTime lateNever = new DateTime(2050, 1, 2);
                if ((currentTime > earlyNever) && (currentTime < lateNever))
                {
                    timeChanged = true;
                }
            }
            else
            {
                if (userData._Unit == BackupPreferences.Unit.Never)
                {
                    timeChanged = true;
                }
            }
            if (timeChanged)
            {
                // In the "never" case the preferences are saved as Never with amount 0, so the
                // interval in the XML matches.
                userData._Unit = BackupPreferences.Unit.Never;
                userData._Amount = 0;
                userData.WriteToFile();
            }
            TextWriter writer = new StreamWriter(nextBackupFile);
            XmlTextWriter xWriter = new XmlTextWriter(writer);
            xWriter.Formatting = Formatting.Indented;
            xWriter.WriteStartElement("BackupReminderData");


            // For a full backup, the new time becomes LastFullBackup and the history supplies
            // LastIncrementalBackup. For an incremental backup it is the other way round. An
            // element is omitted when the history has no such entry.
            if (newItem.Full)
            {
                xWriter.WriteElementString("LastFullBackup", XmlConvert.ToString(newItem.DateCreated));
                BackupItem lastIncrementalBackup = backupLog.GetLastIncrementalBackup();
                if (lastIncrementalBackup != null)
                {
                    xWriter.WriteElementString("LastIncrementalBackup", XmlConvert.ToString(lastIncrementalBackup.DateCreated));
                }
            }
            else
            {
                BackupItem lastFullbackup = backupLog.GetLastFullBackup();
                if (lastFullbackup != null)
                {
                    xWriter.WriteElementString("LastFullBackup", XmlConvert.ToString(lastFullbackup.DateCreated));
                }
                xWriter.WriteElementString("LastIncrementalBackup", XmlConvert.ToString(newItem.DateCreated));
            }
            xWriter.WriteElementString("NextBackupAmount", XmlConvert.ToString(userData._Amount));
            xWriter.WriteElementString("NextBackupUnit", userData._Unit.ToString());
            xWriter.WriteEndElement();
            writer.Close();
            xWriter.Close();

            DateTime timeToSet = newItem.DateCreated;
            // Adds the interval by unit name: Day adds _Amount days, Week adds _Amount × 7 days (2
            // → 14), Month adds calendar months. Any other unit leaves the backup time itself.
            switch (userData._Unit.ToString())
            {
                default:
                    {
                        break;
                    }
                case "Day":
                    {
                        timeToSet = newItem.DateCreated.AddDays(userData._Amount);
                        break;
                    }
                case "Week":
                    {
                        timeToSet = newItem.DateCreated.AddDays(userData._Amount * 7);
                        break;
                    }
                case "Month":
                    {
                        timeToSet = newItem.DateCreated.AddMonths(userData._Amount);
                        break;
                    }
            }
            
            try
            {
                // The "never" case writes a fixed sentinel time inside the detection window
                // checked above, so the next run recognizes it.
                if (timeChanged)
                    File.SetLastWriteTime(nextBackupFile, new DateTime(2050, 1, 1)); // "never" has occurred
                else
                    File.SetLastWriteTime(nextBackupFile, timeToSet);
            }
            catch (Exception e)
            {
                // Shows the failure and throws. OnDiscWriterWriteComplete swallows the exception,
                // so FinishBackup stops before its completion message and event.
                MessageBox.Show("Failed to change NextBackup.xml attribute: " + e);
                throw new System.Exception();
            }
        }
        #endregion 
 
        #region ShowAbortMessage
        private void ShowAbortMessage()
        {
            string strCaption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
            string strMessage = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupAborted);
            // No owner window and DefaultDesktopOnly are passed, so the notice can appear even if
            // this control's window is busy.
            MessageDialog.Show(null, strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }
        #endregion

        #region AddDiscWriterEventHandlers
        //Set our delegates for the discwriter
        private void AddDiscWriterEventHandlers()
        {
            // Connects OnMediaChanged to the writer's media notifications. The handler reacts only
            // to the drive selected in the session.
            _BackupSession.Dwriter.MediaChanged += new IXVEVO.CUE.Gallery.BurnWrapper.NotifyMediaChange(OnMediaChanged);
        }
        #endregion
        #endregion
	}
}
