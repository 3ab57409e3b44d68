/*
 * Shows a summary of backup state on a skinned panel: the date of the most recent backup, whether
 * the image vault is on and how many images it holds, and how many images still need a backup. The
 * constructor builds the child controls and then calls GetStatus. GetStatus gathers the values
 * into fields and passes control to DisplayStatus, which fills the labels from localized format
 * strings. GetStatus is public, so a caller can run it again to refresh the labels. Skin bitmaps
 * and colors are applied once the window handle exists, and only outside design mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Utilities.InteropServices.ContextManager;
using IXVEVO.CUE.Gallery.AssetManagement;
using IXVEVO.CUE.Gallery.ImageVault;

namespace IXVEVO.CUE.Gallery.Backup
{
    /// <summary>
    /// Summary description for BackupIntroControl.
    /// </summary>
    public class BackupIntroControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
    {
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _DateOfLastBackupLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _StatusPanel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _OtherFeatureLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _PreferencesLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ImageVaultStatusLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _NotBackedUpLabel;

        /// <summary>
        ///  picturebox
        /// </summary>
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox _BackupGraphic;

        /// <summary>
        /// These status values are written by GetStatus and read by DisplayStatus;
        /// DateTime.MinValue in _DateOfLastBackup means that no backup is on record.
        /// </summary>
        private bool _VaultIsOn;
        private DateTime _DateOfLastBackup;
        private int _ImageVaultCount;
        private int _NotBackedUpCount;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupIntroPanel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        public BackupIntroControl()
        {
            InitializeComponent();
            // This is set after InitializeComponent because the designer code assigns this label's
            // Size from the resource file, which would overwrite an earlier value.
            _DateOfLastBackupLabel.Size = new Size(264,40);

            // Status is loaded during construction, so the labels hold real values before the
            // control is first shown.
            GetStatus();
        }

        public void GetStatus()
        {
            // This instance is the fallback: it stays in place when the history file is missing or
            // cannot be read, so the count check below still has an object to test.
            BackupHistory history = new BackupHistory();

            ContextManager context = new ContextManager();
            context.ContextID = null;
            // The history file lives in the folder that ContextManager resolves for the user's
            // local application data.
            string userLocalAppDataDir = context.GetPath(MacroStrings.UserLocalAppDataDir);
            string backupHistoryPath = Path.Combine(userLocalAppDataDir,"BackupHistory.dat");

            // The date is reset on every call, so a refresh that finds no readable history does
            // not keep an earlier date.
            _DateOfLastBackup = DateTime.MinValue; // Empty date signals no history was found.

            if(File.Exists(backupHistoryPath))
            {
                // A file that fails to deserialize is deleted, so the next call does not try it
                // again; any other exception is ignored and the fallback history is used.
                try
                {
                    history = BackupHistory.DeserializeFromFile(backupHistoryPath);
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    File.Delete(backupHistoryPath);
                }
                catch
                {
                }

                if(history != null && history.Count > 0)
                {
                    // The entry at the highest index is taken as the latest backup. For a history
                    // of 3 items this reads index 2, and its creation date becomes the displayed
                    // date.
                    BackupItem lastBackup = history[history.Count - 1];
                    _DateOfLastBackup = lastBackup.DateCreated;
                }
            }

            // The vault counts as on for every setting except Off, and its image count is queried
            // only in that case. Otherwise the count is forced to 0, so no earlier number carries
            // over.
            _VaultIsOn = ImageVault.ImageVault.VaultSetting != ImageVault.ImageVault.VaultSettingTypes.Off;

            if(_VaultIsOn)
            {
                _ImageVaultCount = ImageVault.ImageVault.Count;
            }
            else
            {
                _ImageVaultCount = 0;
            }
			
            _NotBackedUpCount = ImageManagerProxy.NeedBackupCount;
            // This runs after all four fields are set, because DisplayStatus reads them without
            // further checks.
            DisplayStatus();
        }

        #region OV Loading

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Skin lookups are skipped in the designer, which shows only the layout from the
            // resource file.
            if(!this.DesignMode)
            {
                this.LoadOVBitmaps();
                this.LoadOVColors();
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BackupIntroControl));
            this._BackupIntroPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._BackupGraphic = new IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox();
            this._StatusPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._OtherFeatureLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._PreferencesLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._NotBackedUpLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ImageVaultStatusLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._DateOfLastBackupLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._BackupIntroPanel.SuspendLayout();
            this._StatusPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // _BackupIntroPanel
            //
            this._BackupIntroPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._BackupIntroPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._BackupIntroPanel.Controls.Add(this._BackupGraphic);
            this._BackupIntroPanel.Controls.Add(this._StatusPanel);
            this._BackupIntroPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupIntroPanel.Font")));
            this._BackupIntroPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupIntroPanel.Location")));
            this._BackupIntroPanel.Name = "_BackupIntroPanel";
            this._BackupIntroPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupIntroPanel.Size")));
            this._BackupIntroPanel.TabIndex = 19;
            //
            // _BackupGraphic
            //
            this._BackupGraphic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._BackupGraphic.Location = ((System.Drawing.Point)(resources.GetObject("_BackupGraphic.Location")));
            this._BackupGraphic.Name = "_BackupGraphic";
            this._BackupGraphic.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_BackupGraphic.RightToLeft")));
            this._BackupGraphic.Size = ((System.Drawing.Size)(resources.GetObject("_BackupGraphic.Size")));
            this._BackupGraphic.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_BackupGraphic.SizeMode")));
            this._BackupGraphic.TabIndex = 19;
            this._BackupGraphic.TabStop = false;
            //
            // _StatusPanel
            //
            this._StatusPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._StatusPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._StatusPanel.Controls.Add(this._OtherFeatureLabel);
            this._StatusPanel.Controls.Add(this._PreferencesLabel);
            this._StatusPanel.Controls.Add(this._NotBackedUpLabel);
            this._StatusPanel.Controls.Add(this._ImageVaultStatusLabel);
            this._StatusPanel.Controls.Add(this._DateOfLastBackupLabel);
            this._StatusPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this._StatusPanel.Font = ((System.Drawing.Font)(resources.GetObject("_StatusPanel.Font")));
            this._StatusPanel.Location = ((System.Drawing.Point)(resources.GetObject("_StatusPanel.Location")));
            this._StatusPanel.Name = "_StatusPanel";
            this._StatusPanel.Size = ((System.Drawing.Size)(resources.GetObject("_StatusPanel.Size")));
            this._StatusPanel.TabIndex = 18;
            //
            // _OtherFeatureLabel
            //
            this._OtherFeatureLabel.Font = ((System.Drawing.Font)(resources.GetObject("_OtherFeatureLabel.Font")));
            this._OtherFeatureLabel.Image = null;
            this._OtherFeatureLabel.Location = ((System.Drawing.Point)(resources.GetObject("_OtherFeatureLabel.Location")));
            this._OtherFeatureLabel.Name = "_OtherFeatureLabel";
            this._OtherFeatureLabel.Size = ((System.Drawing.Size)(resources.GetObject("_OtherFeatureLabel.Size")));
            this._OtherFeatureLabel.TabIndex = 5;
            this._OtherFeatureLabel.Text = resources.GetString("_OtherFeatureLabel.Text");
            this._OtherFeatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _PreferencesLabel
            //
            this._PreferencesLabel.Font = ((System.Drawing.Font)(resources.GetObject("_PreferencesLabel.Font")));
            this._PreferencesLabel.Image = null;
            this._PreferencesLabel.Location = ((System.Drawing.Point)(resources.GetObject("_PreferencesLabel.Location")));
            this._PreferencesLabel.Name = "_PreferencesLabel";
            this._PreferencesLabel.Size = ((System.Drawing.Size)(resources.GetObject("_PreferencesLabel.Size")));
            this._PreferencesLabel.TabIndex = 4;
            this._PreferencesLabel.Text = resources.GetString("_PreferencesLabel.Text");
            this._PreferencesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _NotBackedUpLabel
            //
            this._NotBackedUpLabel.Font = ((System.Drawing.Font)(resources.GetObject("_NotBackedUpLabel.Font")));
            this._NotBackedUpLabel.Image = null;
            this._NotBackedUpLabel.Location = ((System.Drawing.Point)(resources.GetObject("_NotBackedUpLabel.Location")));
            this._NotBackedUpLabel.Name = "_NotBackedUpLabel";
            this._NotBackedUpLabel.Size = ((System.Drawing.Size)(resources.GetObject("_NotBackedUpLabel.Size")));
            this._NotBackedUpLabel.TabIndex = 3;
            this._NotBackedUpLabel.Text = resources.GetString("_NotBackedUpLabel.Text");
            this._NotBackedUpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _ImageVaultStatusLabel
            //
            this._ImageVaultStatusLabel.Font = ((System.Drawing.Font)(resources.GetObject("_ImageVaultStatusLabel.Font")));
            this._ImageVaultStatusLabel.Image = null;
            this._ImageVaultStatusLabel.Location = ((System.Drawing.Point)(resources.GetObject("_ImageVaultStatusLabel.Location")));
            this._ImageVaultStatusLabel.Name = "_ImageVaultStatusLabel";
            this._ImageVaultStatusLabel.Size = ((System.Drawing.Size)(resources.GetObject("_ImageVaultStatusLabel.Size")));
            this._ImageVaultStatusLabel.TabIndex = 2;
            this._ImageVaultStatusLabel.Text = resources.GetString("_ImageVaultStatusLabel.Text");
            this._ImageVaultStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _DateOfLastBackupLabel
            //
            this._DateOfLastBackupLabel.Font = ((System.Drawing.Font)(resources.GetObject("_DateOfLastBackupLabel.Font")));
            this._DateOfLastBackupLabel.Image = null;
            this._DateOfLastBackupLabel.Location = ((System.Drawing.Point)(resources.GetObject("_DateOfLastBackupLabel.Location")));
            this._DateOfLastBackupLabel.Name = "_DateOfLastBackupLabel";
            this._DateOfLastBackupLabel.Size = ((System.Drawing.Size)(resources.GetObject("_DateOfLastBackupLabel.Size")));
            this._DateOfLastBackupLabel.TabIndex = 0;
            this._DateOfLastBackupLabel.Text = resources.GetString("_DateOfLastBackupLabel.Text");
            //
            // BackupIntroControl
            //
            this.Controls.Add(this._BackupIntroPanel);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "BackupIntroControl";
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this._BackupIntroPanel.ResumeLayout(false);
            this._StatusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each label is filled from a localized string, and the format strings take the date, the
        /// On/Off word or a count as their {0} argument. For example, with 5 images needing backup
        /// the label gets the ImagesNeedBackup format applied to 5, and with 0 it shows the
        /// no-changes text instead.
        /// </summary>
        private void DisplayStatus()
        {
            Resources resources = ResourcesFactory.Resources;
            string vaultOnOffFormat = resources.StringResourceManager.GetString(Resources.VaultOnOffRef);
            string numberOfVaultImagesFormat = resources.StringResourceManager.GetString(Resources.NumberOfVaultImagesRef);
            string noBackupLogged = resources.StringResourceManager.GetString(Resources.NoBackupLogged);
            resources.StringResourceManager.GetString(Resources.ImagesNeedBackupRef);
            string backupOnDate = resources.StringResourceManager.GetString(Resources.LastBackupOnRef);
            string imagesNeedBackup = resources.StringResourceManager.GetString(Resources.ImagesNeedBackupRef);
            string noChangesFound = resources.StringResourceManager.GetString(Resources.NoChangesFound);
            string useInstantShare = resources.StringResourceManager.GetString(Resources.UseInstantShare);
            string backupPreferences = resources.StringResourceManager.GetString(Resources.BackupPreferencesPrompt);

            string OnString = resources.StringResourceManager.GetString(Resources.On);
            string OffString = resources.StringResourceManager.GetString(Resources.Off);

            if (_DateOfLastBackup != DateTime.MinValue)
            {
                // Only the short date form is shown, formatted for the current culture.
                _DateOfLastBackupLabel.Text = string.Format(backupOnDate,_DateOfLastBackup.ToShortDateString());
            }
            else
            {
                _DateOfLastBackupLabel.Text = noBackupLogged;
            }
			
            if (_VaultIsOn)
            {
                _ImageVaultStatusLabel.Text = string.Format(vaultOnOffFormat,OnString);
                // When the vault is on, the label holds two lines: the on/off text first, then the
                // image count.
                _ImageVaultStatusLabel.Text += Environment.NewLine;
                _ImageVaultStatusLabel.Text += string.Format(numberOfVaultImagesFormat,_ImageVaultCount);
            }
            else
            {
                _ImageVaultStatusLabel.Text = string.Format(vaultOnOffFormat,OffString);
            }
			
            if (_NotBackedUpCount >= 1)
            {
                _NotBackedUpLabel.Text = string.Format(imagesNeedBackup,_NotBackedUpCount);
            }
            else
            {
                _NotBackedUpLabel.Text = noChangesFound;
            }

            _OtherFeatureLabel.Text = useInstantShare;
            _PreferencesLabel.Text = backupPreferences;
            // The control repaints at once, so the new text appears when GetStatus runs on a
            // control that is already on screen.
            this.Refresh();
        }

        private void LoadOVBitmaps()
        {
            // The graphic path is relative to the skin and is loaded on handle creation, together
            // with the colors.
            _BackupGraphic.Image = Skin.GetBitmapByID("br\\br-backupgraphic.png",true);
        }

        private void LoadOVColors()
        {
            // The control, both panels and every label get the skin's White background, and every
            // label gets Black text, replacing the designer colors.
            this.BackColor = Skin.GetColor("White");
            _DateOfLastBackupLabel.BackColor = Skin.GetColor("White");
            _DateOfLastBackupLabel.ForeColor = Skin.GetColor("Black");
            _StatusPanel.BackColor = Skin.GetColor("White");
            _OtherFeatureLabel.BackColor = Skin.GetColor("White");
            _OtherFeatureLabel.ForeColor = Skin.GetColor("Black");
            _PreferencesLabel.BackColor = Skin.GetColor("White");
            _PreferencesLabel.ForeColor = Skin.GetColor("Black");
            _ImageVaultStatusLabel.BackColor = Skin.GetColor("White");
            _ImageVaultStatusLabel.ForeColor = Skin.GetColor("Black");
            _NotBackedUpLabel.BackColor = Skin.GetColor("White");
            _NotBackedUpLabel.ForeColor = Skin.GetColor("Black");
            _BackupIntroPanel.BackColor = Skin.GetColor("White");
        }
    }
}
