/*
 * A modal window shows an existing file and its backup copy side by side as thumbnails and records
 * the user's choice among replace, skip, save as, replace all, limited recovery or cancel. Callers
 * set CurrentImage and RecoveryImage before showing it, because the Load handler reads both paths
 * to build the thumbnails. Each button handler stores a DlgResult in _DialogResult and closes the
 * form, and ShowDlg returns that value. FileName follows CurrentImage unless Save As replaces it
 * with the user's chosen path, which is forced to keep the current file's extension.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Gallery.BackupUtilities;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for RecoverWarningForm.
	/// </summary>
	public class RecoverWarningForm : Windows.Controls.LimitedL10N.Form
	{
		string      _strCurrentImageFile;
		string      _strRecoveryImageFile;
		/// <summary>
		/// Target path for the recovered file; the CurrentImage setter overwrites it, and only a
		/// successful Save As changes it afterwards.
		/// </summary>
		string      _strFileName;
		System.Drawing.Image.GetThumbnailImageAbort _MyCallback;
		/// <summary>
		/// Stays NONE when the window is closed any other way than through a button handler, and is
		/// reset to NONE if Save As fails.
		/// </summary>
		public DlgResult _DialogResult;

		public enum DlgResult
		{
			REPLACE,
			SKIP,
			SAVEAS,
			REPLACEALL,
			LIMITEDRECOVERY,
			CANCEL,
			NONE
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public RecoverWarningForm()
		{
			// Set before the controls exist so that any close not routed through a handler reports
			// NONE.
			_DialogResult = DlgResult.NONE;
			InitializeComponent();
			// Must follow InitializeComponent: Initialize wires the buttons and reads
			// _FilenameLabel.Parent, which exists only after the designer code has put the label
			// in its group box.
			Initialize();
			// Taken after the designer sizes are applied; GetThumbnailImage renders both
			// thumbnails at this one size.
			ThumbNailSize = _ExisitingPictureBox.Size;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Skin lookups are skipped in the designer and run only once a real window handle
			// exists.
			if (!this.DesignMode)
			{
				LoadOVBitmaps();
				LoadOVColors();
			}
		}

		///<summary>
		///FileName of recovered file
		///</summary>
		public string FileName
		{
			get
			{
				return this._strFileName;
			}
			set
			{
				this._strFileName = value;
			}
		}
		///<summary>
		///FileName of current file
		///</summary>
		public string CurrentImage
		{
			get
			{
				return _strCurrentImageFile;
			}
			set
			{
				// Setting the current image also resets FileName, so a caller reading FileName
				// after REPLACE gets this same path.
				FileName = value;
				this._strCurrentImageFile = value;
			}
		}
		///<summary>
		///FileName of recovered file
		///</summary>
		public string RecoveryImage
		{
			get
			{
				return _strRecoveryImageFile;
			}
			set
			{
				this._strRecoveryImageFile = value;
			}
		}

		///<summary>
		///Display Dialog
		///</summary>
		public DlgResult ShowDlg()
		{
			// The return value of ShowDialog is ignored; the answer comes only from what the click
			// handlers stored.
			ShowDialog();
			return _DialogResult;
		}

        /// <summary>
        /// Returns the same value as ShowDlg, and can be read after the window has closed.
        /// </summary>
        public DlgResult WarningDialogResult
        {
            get
            {
                return this._DialogResult;
            }
        }

        private CommandButton _CancelButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _FilenameLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox _FilenameTextBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox _BackupPictureBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox _ExisitingPictureBox;
		private CommandButton _ReplaceButton;
		private CommandButton _SkipButton;
		private CommandButton _SaveAsButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BackupLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ExistingLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _WarningLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RecoverAllLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _LimitRecoveryLabel;
		private CommandButton _RecoverAllButton;
		private CommandButton _LimitRecoveryButton;
		private ColorBorderGroupBox _ConfirmReplaceGroupBox;
		private ColorBorderGroupBox _CancelWarningGroupBox;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecoverWarningForm));
            this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._ConfirmReplaceGroupBox = new IXVEVO.CUE.Windows.Controls.OneVoice.ColorBorderGroupBox();
            this._FilenameLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupPictureBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox();
            this._ExisitingPictureBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox();
            this._ReplaceButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._SkipButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._SaveAsButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._BackupLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ExistingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._WarningLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._CancelWarningGroupBox = new IXVEVO.CUE.Windows.Controls.OneVoice.ColorBorderGroupBox();
            this._RecoverAllLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._LimitRecoveryLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._RecoverAllButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._LimitRecoveryButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._ConfirmReplaceGroupBox.SuspendLayout();
            this._CancelWarningGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
            this._CancelButton.Image = null;
            this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
            this._CancelButton.TabIndex = 5;
            this._CancelButton.Text = resources.GetString("_CancelButton.Text");
            this._CancelButton.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // _ConfirmReplaceGroupBox
            // 
            this._ConfirmReplaceGroupBox.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._ConfirmReplaceGroupBox.Controls.Add(this._FilenameLabel);
            this._ConfirmReplaceGroupBox.Controls.Add(this._BackupPictureBox);
            this._ConfirmReplaceGroupBox.Controls.Add(this._ExisitingPictureBox);
            this._ConfirmReplaceGroupBox.Controls.Add(this._ReplaceButton);
            this._ConfirmReplaceGroupBox.Controls.Add(this._SkipButton);
            this._ConfirmReplaceGroupBox.Controls.Add(this._SaveAsButton);
            this._ConfirmReplaceGroupBox.Controls.Add(this._BackupLabel);
            this._ConfirmReplaceGroupBox.Controls.Add(this._ExistingLabel);
            this._ConfirmReplaceGroupBox.Controls.Add(this._WarningLabel);
            this._ConfirmReplaceGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_ConfirmReplaceGroupBox.Font")));
            this._ConfirmReplaceGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_ConfirmReplaceGroupBox.Location")));
            this._ConfirmReplaceGroupBox.Name = "_ConfirmReplaceGroupBox";
            this._ConfirmReplaceGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_ConfirmReplaceGroupBox.Size")));
            this._ConfirmReplaceGroupBox.TabIndex = 13;
            this._ConfirmReplaceGroupBox.TabStop = false;
            this._ConfirmReplaceGroupBox.Text = resources.GetString("_ConfirmReplaceGroupBox.Text");
            // 
            // _FilenameLabel
            // 
            this._FilenameLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._FilenameLabel.Font = ((System.Drawing.Font)(resources.GetObject("_FilenameLabel.Font")));
            this._FilenameLabel.Image = null;
            this._FilenameLabel.Location = ((System.Drawing.Point)(resources.GetObject("_FilenameLabel.Location")));
            this._FilenameLabel.Name = "_FilenameLabel";
            this._FilenameLabel.Size = ((System.Drawing.Size)(resources.GetObject("_FilenameLabel.Size")));
            this._FilenameLabel.TabIndex = 21;
            this._FilenameLabel.Text = resources.GetString("_FilenameLabel.Text");
            this._FilenameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _BackupPictureBox
            // 
            this._BackupPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_BackupPictureBox.Location")));
            this._BackupPictureBox.Name = "_BackupPictureBox";
            this._BackupPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_BackupPictureBox.RightToLeft")));
            this._BackupPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_BackupPictureBox.Size")));
            this._BackupPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_BackupPictureBox.SizeMode")));
            this._BackupPictureBox.TabIndex = 20;
            this._BackupPictureBox.TabStop = false;
            // 
            // _ExisitingPictureBox
            // 
            this._ExisitingPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_ExisitingPictureBox.Location")));
            this._ExisitingPictureBox.Name = "_ExisitingPictureBox";
            this._ExisitingPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_ExisitingPictureBox.RightToLeft")));
            this._ExisitingPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_ExisitingPictureBox.Size")));
            this._ExisitingPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_ExisitingPictureBox.SizeMode")));
            this._ExisitingPictureBox.TabIndex = 19;
            this._ExisitingPictureBox.TabStop = false;
            // 
            // _ReplaceButton
            // 
            this._ReplaceButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._ReplaceButton.Font = ((System.Drawing.Font)(resources.GetObject("_ReplaceButton.Font")));
            this._ReplaceButton.Image = null;
            this._ReplaceButton.Location = ((System.Drawing.Point)(resources.GetObject("_ReplaceButton.Location")));
            this._ReplaceButton.Name = "_ReplaceButton";
            this._ReplaceButton.Size = ((System.Drawing.Size)(resources.GetObject("_ReplaceButton.Size")));
            this._ReplaceButton.TabIndex = 13;
            this._ReplaceButton.Text = resources.GetString("_ReplaceButton.Text");
            // 
            // _SkipButton
            // 
            this._SkipButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._SkipButton.Font = ((System.Drawing.Font)(resources.GetObject("_SkipButton.Font")));
            this._SkipButton.Image = null;
            this._SkipButton.Location = ((System.Drawing.Point)(resources.GetObject("_SkipButton.Location")));
            this._SkipButton.Name = "_SkipButton";
            this._SkipButton.Size = ((System.Drawing.Size)(resources.GetObject("_SkipButton.Size")));
            this._SkipButton.TabIndex = 14;
            this._SkipButton.Text = resources.GetString("_SkipButton.Text");
            // 
            // _SaveAsButton
            // 
            this._SaveAsButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._SaveAsButton.Font = ((System.Drawing.Font)(resources.GetObject("_SaveAsButton.Font")));
            this._SaveAsButton.Image = null;
            this._SaveAsButton.Location = ((System.Drawing.Point)(resources.GetObject("_SaveAsButton.Location")));
            this._SaveAsButton.Name = "_SaveAsButton";
            this._SaveAsButton.Size = ((System.Drawing.Size)(resources.GetObject("_SaveAsButton.Size")));
            this._SaveAsButton.TabIndex = 15;
            this._SaveAsButton.Text = resources.GetString("_SaveAsButton.Text");
            // 
            // _BackupLabel
            // 
            this._BackupLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupLabel.Font")));
            this._BackupLabel.Image = null;
            this._BackupLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupLabel.Location")));
            this._BackupLabel.Name = "_BackupLabel";
            this._BackupLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupLabel.Size")));
            this._BackupLabel.TabIndex = 18;
            this._BackupLabel.Text = resources.GetString("_BackupLabel.Text");
            this._BackupLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ExistingLabel
            // 
            this._ExistingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_ExistingLabel.Font")));
            this._ExistingLabel.Image = null;
            this._ExistingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_ExistingLabel.Location")));
            this._ExistingLabel.Name = "_ExistingLabel";
            this._ExistingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_ExistingLabel.Size")));
            this._ExistingLabel.TabIndex = 17;
            this._ExistingLabel.Text = resources.GetString("_ExistingLabel.Text");
            this._ExistingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _WarningLabel
            // 
            this._WarningLabel.Font = ((System.Drawing.Font)(resources.GetObject("_WarningLabel.Font")));
            this._WarningLabel.Image = null;
            this._WarningLabel.Location = ((System.Drawing.Point)(resources.GetObject("_WarningLabel.Location")));
            this._WarningLabel.Name = "_WarningLabel";
            this._WarningLabel.Size = ((System.Drawing.Size)(resources.GetObject("_WarningLabel.Size")));
            this._WarningLabel.TabIndex = 16;
            this._WarningLabel.Text = resources.GetString("_WarningLabel.Text");
            // 
            // _CancelWarningGroupBox
            // 
            this._CancelWarningGroupBox.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._CancelWarningGroupBox.Controls.Add(this._RecoverAllLabel);
            this._CancelWarningGroupBox.Controls.Add(this._LimitRecoveryLabel);
            this._CancelWarningGroupBox.Controls.Add(this._RecoverAllButton);
            this._CancelWarningGroupBox.Controls.Add(this._LimitRecoveryButton);
            this._CancelWarningGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_CancelWarningGroupBox.Font")));
            this._CancelWarningGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_CancelWarningGroupBox.Location")));
            this._CancelWarningGroupBox.Name = "_CancelWarningGroupBox";
            this._CancelWarningGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_CancelWarningGroupBox.Size")));
            this._CancelWarningGroupBox.TabIndex = 14;
            this._CancelWarningGroupBox.TabStop = false;
            this._CancelWarningGroupBox.Text = resources.GetString("_CancelWarningGroupBox.Text");
            // 
            // _RecoverAllLabel
            // 
            this._RecoverAllLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._RecoverAllLabel.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverAllLabel.Font")));
            this._RecoverAllLabel.Image = null;
            this._RecoverAllLabel.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverAllLabel.Location")));
            this._RecoverAllLabel.Name = "_RecoverAllLabel";
            this._RecoverAllLabel.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverAllLabel.Size")));
            this._RecoverAllLabel.TabIndex = 10;
            this._RecoverAllLabel.Text = resources.GetString("_RecoverAllLabel.Text");
            // 
            // _LimitRecoveryLabel
            // 
            this._LimitRecoveryLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._LimitRecoveryLabel.Font = ((System.Drawing.Font)(resources.GetObject("_LimitRecoveryLabel.Font")));
            this._LimitRecoveryLabel.Image = null;
            this._LimitRecoveryLabel.Location = ((System.Drawing.Point)(resources.GetObject("_LimitRecoveryLabel.Location")));
            this._LimitRecoveryLabel.Name = "_LimitRecoveryLabel";
            this._LimitRecoveryLabel.Size = ((System.Drawing.Size)(resources.GetObject("_LimitRecoveryLabel.Size")));
            this._LimitRecoveryLabel.TabIndex = 11;
            this._LimitRecoveryLabel.Text = resources.GetString("_LimitRecoveryLabel.Text");
            // 
            // _RecoverAllButton
            // 
            this._RecoverAllButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._RecoverAllButton.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverAllButton.Font")));
            this._RecoverAllButton.Image = null;
            this._RecoverAllButton.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverAllButton.Location")));
            this._RecoverAllButton.Name = "_RecoverAllButton";
            this._RecoverAllButton.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverAllButton.Size")));
            this._RecoverAllButton.TabIndex = 8;
            this._RecoverAllButton.Text = resources.GetString("_RecoverAllButton.Text");
            // 
            // _LimitRecoveryButton
            // 
            this._LimitRecoveryButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._LimitRecoveryButton.Font = ((System.Drawing.Font)(resources.GetObject("_LimitRecoveryButton.Font")));
            this._LimitRecoveryButton.Image = null;
            this._LimitRecoveryButton.Location = ((System.Drawing.Point)(resources.GetObject("_LimitRecoveryButton.Location")));
            this._LimitRecoveryButton.Name = "_LimitRecoveryButton";
            this._LimitRecoveryButton.Size = ((System.Drawing.Size)(resources.GetObject("_LimitRecoveryButton.Size")));
            this._LimitRecoveryButton.TabIndex = 9;
            this._LimitRecoveryButton.Text = resources.GetString("_LimitRecoveryButton.Text");
            // 
            // RecoverWarningForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this._CancelWarningGroupBox);
            this.Controls.Add(this._ConfirmReplaceGroupBox);
            this.Controls.Add(this._CancelButton);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "RecoverWarningForm";
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.SizeChanged += new System.EventHandler(this.RecoverWarningForm_SizeChanged);
            this.Load += new System.EventHandler(this.RecoveryWarning_Load);
            this._ConfirmReplaceGroupBox.ResumeLayout(false);
            this._CancelWarningGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Pixel size of every thumbnail bitmap, copied from the existing-file picture box.
		/// </summary>
		protected Size ThumbNailSize;

		/// <summary>
		/// Replace button wassclicked
		/// </summary>
		private void Replace_Click(object sender, EventArgs e)
		{
			_DialogResult = DlgResult.REPLACE;
			Close();
		}
		private void Skip_Click(object sender, EventArgs e)
		{
			_DialogResult = DlgResult.SKIP;
			Close();
		}

		private void SaveAs_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog(); 

			// Solution: To display throught FileDialog filter, the extension should be in lower case
			
			string strExtension = Path.GetExtension(CurrentImage);
			// The filter is built from the lower-cased extension, e.g. "Photo.JPG" gives ".jpg"
			// and the filter "*.jpg|*.jpg"; a path with no extension gives "" and the filter
			// "*|*".
			strExtension = strExtension.ToLower();			

			// The FileOk handler can veto the save dialog closing, which keeps it open for another
			// name.
			saveFileDialog1.FileOk +=saveFileDialog1_FileOk;
		    saveFileDialog1.Filter = "*" + strExtension + "|*" + strExtension;
			saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			saveFileDialog1.FilterIndex = 1;
			saveFileDialog1.RestoreDirectory = true;
	        
			// If the user cancels the save dialog, this form stays open and _DialogResult is
			// unchanged.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				//all set action
				_DialogResult = DlgResult.SAVEAS;

				try
				{
					// Extracting the file extension from the file selected by the user.
					string strSelectedExtension = System.IO.Path.GetExtension(saveFileDialog1.FileName);
					// Converting the extension to lower case.
					strSelectedExtension = strSelectedExtension.ToLower();

					// The comparison ignores case. Typing "copy.png" when the current file is
					// ".jpg" yields "copy.jpg"; typing "copy" gets ".jpg" appended by
					// ChangeExtension.
					if(String.Compare(strSelectedExtension,strExtension,true)==0)
					{
						// If the selected extension and default extension is same.
						FileName = saveFileDialog1.FileName;
					}
					else
					{
						// If not replacing the selected file extension with default extension.
						FileName = Path.ChangeExtension(saveFileDialog1.FileName,strExtension);
					}
				}
				catch(Exception pe)
				{
					// On an error the result goes back to NONE before closing, so the caller never
					// sees SAVEAS without a usable FileName.
					MessageBox.Show(pe.Message);
					_DialogResult = DlgResult.NONE;
					Close();
					return;
				}
				this.Close();
			}
			
		}

		private void RecoveryWarning_Load(object sender, EventArgs e)
		{
			// The Length check depends on Initialize having set the path to "" rather than leaving
			// it null.
			if (CurrentImage.Length > 0 && File.Exists(CurrentImage))
			{
				_FilenameTextBox.Text = CurrentImage;
				// Any failure while loading leaves the picture box empty, and the window still
				// opens.
				try
				{
					LEAD.Drawing.Image lImg;
					if(FileType.IsAudio(CurrentImage) || FileType.IsVideo(CurrentImage))
					{
						// Audio and video get a generated thumbnail at the picture box's size; all
						// other files are loaded as images.
						lImg = Thumbnails.GenerateThumbnail.GenerateThumbnailInForeground(CurrentImage,this._ExisitingPictureBox.Width,this._ExisitingPictureBox.Height);
					}
					else
					{
						lImg = LeadUtilities.Image.FromFile(CurrentImage);
					}

					System.Drawing.Image Img = lImg.ToImage();
					// The library image is released once it has been converted to a System.Drawing
					// image.
					lImg.Dispose();

					if (Img != null)
					{
						// scale the image to the PictureBox size
						System.Drawing.Image SizedImage = GetThumbnailImage(Img, Img.Size);
						this._ExisitingPictureBox.Image = SizedImage;
						// Disposing the source is safe here because GetThumbnailImage has already
						// drawn it into a separate bitmap.
						Img.Dispose();
					}
				}
				catch
				{

				}
			}
			if (RecoveryImage.Length > 0 && File.Exists(RecoveryImage))
			{
				try
				{
					LEAD.Drawing.Image lImg;
					if(FileType.IsAudio(RecoveryImage) || FileType.IsVideo(RecoveryImage))
					{
						// Uses the existing picture box's dimensions for the backup thumbnail too.
						lImg = Thumbnails.GenerateThumbnail.GenerateThumbnailInForeground(RecoveryImage,this._ExisitingPictureBox.Width,this._ExisitingPictureBox.Height);
					}
					else
					{
						lImg = LeadUtilities.Image.FromFile(RecoveryImage);
					}
					System.Drawing.Image Img = lImg.ToImage();
					lImg.Dispose();

					if (Img != null)
					{
						// scale the image to the PictureBox size
						System.Drawing.Image SizedImage = GetThumbnailImage(Img, Img.Size);
						this._BackupPictureBox.Image = SizedImage;
						Img.Dispose();
					}
				}
				catch
				{

				}
			}
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			// Cancel asks for confirmation first, using localized strings for the message and a
			// two-part caption.
			string                  message = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.CancelRecoverQuery);
			MessageBoxButtons       buttons = MessageBoxButtons.YesNo;
			MessageBoxIcon          icon = MessageBoxIcon.Question;
			string                  caption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.TitleHPIZ) + 
													" - " + 
													ResourcesFactory.Resources.StringResourceManager.GetString(Resources.CancelRecoverCaption);
			DialogResult result = MessageBox.Show(message, caption, buttons, icon);
			// Answering No leaves the window open with its result unchanged.
			if (result == DialogResult.Yes || result == DialogResult.OK)
			{
			    _DialogResult = DlgResult.CANCEL;
				Close();
			}
			
		}

		private void RecoverAllButton_Click(object sender, EventArgs e)
		{
			_DialogResult = DlgResult.REPLACEALL;
			Close();
		}

		private void LimitRecoveryButton_Click(object sender, EventArgs e)
		{
			_DialogResult = DlgResult.LIMITEDRECOVERY;
			Close();
		}

		private void RecoverWarningForm_SizeChanged(object sender, System.EventArgs e)
		{
			// Moves Skip to the midpoint of the left edges of Replace and Save As, e.g. X values
			// 20 and 220 put Skip at 120. It stays at its current vertical position.
			this._SkipButton.Location = new System.Drawing.Point((this._ReplaceButton.Location.X + this._SaveAsButton.Location.X)/2, this._SkipButton.Location.Y);
		}


		private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
		{
			SaveFileDialog sfdDialog = sender as SaveFileDialog;

			try
			{
				// An empty name cancels the close, so the save dialog stays up.
				if(sfdDialog.FileName.Length<1) e.Cancel = true;
			}
			catch(PathTooLongException ex)
			{
				e.Cancel = true;

				// The message takes the first 50 characters of the exception text and then a
				// localized string.
				string message = ex.GetBaseException().ToString().Substring(0,50)+"  "+
					ResourcesFactory.Resources.StringResourceManager.GetString(Resources.RecoveringFiles);

				string caption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Recover);

				Windows.Controls.OneVoice.MessageDialog.Show(this,
					message,caption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button2);

			}
			catch(IOException io)
			{
				// Cancelling here keeps the save dialog open after the error box.
				e.Cancel = true;

				string message = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.RecoveringFiles)+ 
					io.GetBaseException().ToString().Substring(0,50);

				string caption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Recover);

				Windows.Controls.OneVoice.MessageDialog.Show(this,
					message,caption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button2);

			}

		}

		/// <summary>
		/// Always returns false; Initialize binds it to _MyCallback.
		/// </summary>
		public bool ThumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// Letterboxes the image into a new bitmap of ThumbNailSize and returns it. The size
		/// argument is reassigned locally and does not change the result.
		/// </summary>
		private System.Drawing.Image GetThumbnailImage(System.Drawing.Image img, Size size)
		{
			bool bTrim = true; // center picture

			// pre-create a new bitamp
			Bitmap bitmap = new Bitmap(ThumbNailSize.Width, ThumbNailSize.Height);

			// get a Graphics object
			System.Drawing.Graphics g = Graphics.FromImage(bitmap);

			// determine target size
			double TargetWidth = bitmap.Width;
			double TargetHeight = bitmap.Height;
			// Comparing aspect ratios decides which side fills the bitmap: a source that is
			// relatively wider fills the width, and a taller one fills the height.
			double TargetRatio = TargetWidth / TargetHeight;
            double SourceWidth = img.Width;
			double SourceHeight = img.Height;
			double SourceRatio = SourceWidth / SourceHeight;
			int yOffset = 0;

			// paint image scaled to fill box
			if (SourceRatio >= TargetRatio)
			{
				// Example: a 120x90 target and a 400x200 source give height 120/400*200 = 60 and
				// an offset of (90-60)/2 = 15, so the image is drawn at (0,15) with size 120x60.
				int height = (int)(TargetWidth / SourceWidth * SourceHeight);
				if (bTrim)
				{
					yOffset = (bitmap.Height - height) / 2;
				}
				g.DrawImage(img, 0, yOffset, (int)TargetWidth, height);
				size = new Size((int)TargetWidth, height);
			}
			else
			{
				// Example: a 120x90 target and a 200x400 source give width 90/400*200 = 45,
				// centred horizontally at (120-45)/2 = 37.
				int width = (int)(TargetHeight / SourceHeight * SourceWidth);
				if (bTrim)
				{
					yOffset = (bitmap.Width - width) / 2;
				}
				g.DrawImage(img, yOffset, 0, width, (int)TargetHeight);
				size = new Size(width, (int)TargetHeight);
			}

			// Only the Graphics object is released; the caller owns the returned bitmap, which
			// ends up in a picture box.
			g.Dispose();
			return bitmap;
		}

		/// <summary>
		/// Create dlg, add OV message, add exit/cancel event handlers, label screen buttons
		/// </summary>
		private void Initialize()
		{
			// wire the events for the buttons
			this._ReplaceButton.Click += new EventHandler(Replace_Click);
			// The designer code wires only Cancel, so the other five button handlers are attached
			// here.
			this._SkipButton.Click += new EventHandler(Skip_Click);
			this._SaveAsButton.Click +=new EventHandler(SaveAs_Click);
			this._RecoverAllButton.Click +=new EventHandler(RecoverAllButton_Click);
			this._LimitRecoveryButton.Click +=new EventHandler(LimitRecoveryButton_Click);

			// make a filename textbox
			//
			this._FilenameTextBox = new Windows.Controls.LimitedL10N.TextBox();
			// The text box is built in code rather than in the designer and goes into the same
			// group box as the label.
			this._FilenameLabel.Parent.Controls.Add(this._FilenameTextBox);
			this._FilenameLabel.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Filename);
			// AutoSize makes the label's Right follow its localized text. The text box then starts
			// 5 pixels after it and stretches to 5 pixels from the group box's edge.
			this._FilenameLabel.AutoSize = true;

			this._FilenameTextBox.Top = this._FilenameLabel.Top;
			this._FilenameTextBox.Left = this._FilenameLabel.Right + 5;
			this._FilenameTextBox.Width = this._FilenameTextBox.Parent.Width - this._FilenameTextBox.Left - 5;
			this._FilenameTextBox.Multiline = false;
			this._FilenameTextBox.BorderStyle = BorderStyle.Fixed3D;
			this._FilenameTextBox.TextAlign = HorizontalAlignment.Left;
			this._FilenameTextBox.Font = new System.Drawing.Font("Arial", 11, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
			// Read-only; the Load handler fills it with the current file's path.
			this._FilenameTextBox.ReadOnly = true;
	
			FormBorderStyle = FormBorderStyle.FixedDialog;

			// This fixed 750x560 size overrides the ClientSize loaded from resources.
			Size = new System.Drawing.Size (750, 560);

			// clear out image filenames
			this.CurrentImage = "";
			// Both paths start as "" so the Load handler's Length checks work even if the caller
			// sets neither; this also sets FileName to "".
			this.RecoveryImage = "";
			_MyCallback = new  Image.GetThumbnailImageAbort(this.ThumbnailCallback);
		}



		private void LoadOVBitmaps()
		{
			this.Icon = Skin.GetIconByID("fw\\fw-IZShrek.ico");
		}

		private void LoadOVColors()
		{
			// Colours are looked up by name from the skin and applied to the form, its labels, the
			// text box and both group boxes.
			System.Drawing.Color whiteBackground = Skin.GetColor("White");
			System.Drawing.Color borderGrey = Skin.GetColor("Grey1");
			this.BackColor = whiteBackground;
			this._BackupLabel.BackColor = whiteBackground;
			this._ExistingLabel.BackColor = whiteBackground;
			this._WarningLabel.BackColor = whiteBackground;
			this._RecoverAllLabel.BackColor = whiteBackground;
			this._LimitRecoveryLabel.BackColor = whiteBackground;
			this._FilenameLabel.BackColor = whiteBackground;
			this._FilenameTextBox.BackColor = whiteBackground;
			this._ConfirmReplaceGroupBox.BorderColor = borderGrey;
			this._ConfirmReplaceGroupBox.TextColor = Skin.GetColor("Black");
			this._CancelWarningGroupBox.BorderColor = borderGrey;
			this._CancelWarningGroupBox.TextColor = Skin.GetColor("Black");
		}
	}
}
