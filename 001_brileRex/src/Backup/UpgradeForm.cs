/*
 * Shows a fixed-size dialog with two radio options and accept/cancel buttons, and reports the
 * user's decision through Choice. The constructor moves the radios below their prompt, wires the
 * handlers, checks Download, and then resets Choice to Cancel. Checking a radio records Continue
 * or Upgrade, and Accept confirms it by re-reading the radios and setting _Accepted. When the form
 * closes without Accept, Choice reverts to Cancel, so callers should read Choice only after the
 * dialog has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using OneVoiceSkin = IXVEVO.CUE.Skinning.OneVoiceSkin;
using System.Resources;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// The user wants to restore someone else's backup.  He can either get
	/// a free trial (which will set up his machine as a scheduled backup machine
	/// and not fully implementing their restore as-is), or he can upgrade.
	/// </summary>
	public class UpgradeForm : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
	{
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TitleLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _EasyBackupLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _UnlimitedLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _LowFeeLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TrialExpiresLabel;
		public IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _AcceptButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _WouldYouLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _ContinueRadio;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _DownloadRadio;
		public enum UpgradeChoice
		{
			Continue,
			Upgrade,
			Cancel
		}
		private UpgradeChoice _Choice;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by the Accept click, so the Closed handler can tell an accept apart from every
		/// other way of closing.
		/// </summary>
		bool _Accepted = false;
		
		public UpgradeForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Put the Download radio button second.
			_DownloadRadio.Size = new Size(456, 32);
			// These positions override the resource-loaded layout: the prompt is at y 164,
			// Continue at 188 and Download at 216, so Download is listed below Continue.
			_DownloadRadio.Location = new Point(24, 216);
			_DownloadRadio.TextAlign = ContentAlignment.TopLeft;
			_DownloadRadio.CheckAlign = ContentAlignment.TopLeft;
			_ContinueRadio.Location = new Point(24, 188);
			_WouldYouLabel.Location = new Point(8, 164);

			// Handlers are wired before Download is set, so a CheckedChanged raised by that
			// assignment already reaches _DownloadRadio_CheckedChanged.
			_CancelButton.Click += new EventHandler(_CancelButton_Click);
			_AcceptButton.Click += new EventHandler(_AcceptButton_Click);
			_ContinueRadio.CheckedChanged += new EventHandler(_ContinueRadio_CheckedChanged);
			_DownloadRadio.CheckedChanged += new EventHandler(_DownloadRadio_CheckedChanged);

			// Download pay plan is the default
			Download = true;

			// We don't know the Choice yet
			Choice = UpgradeChoice.Cancel;
			// Choice is assigned after Download, so any Upgrade set by the radio handler is
			// overwritten and Choice stays Cancel until the user acts.
			_Accepted = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpgradeForm));
			_TitleLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			_EasyBackupLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			_AcceptButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			_CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			_UnlimitedLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			_LowFeeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			_TrialExpiresLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			_WouldYouLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			_ContinueRadio = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			_DownloadRadio = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this.SuspendLayout();
			// 
			// _TitleLabel
			// 
			_TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TitleLabel.Font")));
			_TitleLabel.Image = null;
			_TitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TitleLabel.Location")));
			_TitleLabel.Name = "_TitleLabel";
			_TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TitleLabel.Size")));
			_TitleLabel.TabIndex = 2;
			_TitleLabel.Text = resources.GetString("_TitleLabel.Text");
			// 
			// _EasyBackupLabel
			// 
			_EasyBackupLabel.Font = ((System.Drawing.Font)(resources.GetObject("_EasyBackupLabel.Font")));
			_EasyBackupLabel.Image = null;
			_EasyBackupLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_EasyBackupLabel.Location = ((System.Drawing.Point)(resources.GetObject("_EasyBackupLabel.Location")));
			_EasyBackupLabel.Name = "_EasyBackupLabel";
			_EasyBackupLabel.Size = ((System.Drawing.Size)(resources.GetObject("_EasyBackupLabel.Size")));
			_EasyBackupLabel.TabIndex = 3;
			_EasyBackupLabel.Text = resources.GetString("_EasyBackupLabel.Text");
			// 
			// _AcceptButton
			// 
			_AcceptButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.OK_STYLE;
			_AcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			_AcceptButton.Font = ((System.Drawing.Font)(resources.GetObject("_AcceptButton.Font")));
			_AcceptButton.Image = null;
			_AcceptButton.Location = ((System.Drawing.Point)(resources.GetObject("_AcceptButton.Location")));
			_AcceptButton.Name = "_AcceptButton";
			_AcceptButton.Size = ((System.Drawing.Size)(resources.GetObject("_AcceptButton.Size")));
			_AcceptButton.TabIndex = 4;
			_AcceptButton.Text = resources.GetString("_AcceptButton.Text");
			// 
			// _CancelButton
			// 
			_CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.OK_STYLE;
			_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
			_CancelButton.Image = null;
			_CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
			_CancelButton.Name = "_CancelButton";
			_CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
			_CancelButton.TabIndex = 5;
			_CancelButton.Text = resources.GetString("_CancelButton.Text");
			// 
			// _UnlimitedLabel
			// 
			_UnlimitedLabel.Font = ((System.Drawing.Font)(resources.GetObject("_UnlimitedLabel.Font")));
			_UnlimitedLabel.Image = null;
			_UnlimitedLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_UnlimitedLabel.Location = ((System.Drawing.Point)(resources.GetObject("_UnlimitedLabel.Location")));
			_UnlimitedLabel.Name = "_UnlimitedLabel";
			_UnlimitedLabel.Size = ((System.Drawing.Size)(resources.GetObject("_UnlimitedLabel.Size")));
			_UnlimitedLabel.TabIndex = 7;
			_UnlimitedLabel.Text = resources.GetString("_UnlimitedLabel.Text");
			// 
			// _LowFeeLabel
			// 
			_LowFeeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_LowFeeLabel.Font")));
			_LowFeeLabel.Image = null;
			_LowFeeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_LowFeeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_LowFeeLabel.Location")));
			_LowFeeLabel.Name = "_LowFeeLabel";
			_LowFeeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_LowFeeLabel.Size")));
			_LowFeeLabel.TabIndex = 8;
			_LowFeeLabel.Text = resources.GetString("_LowFeeLabel.Text");
			// 
			// _TrialExpiresLabel
			// 
			_TrialExpiresLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TrialExpiresLabel.Font")));
			_TrialExpiresLabel.Image = null;
			_TrialExpiresLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_TrialExpiresLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TrialExpiresLabel.Location")));
			_TrialExpiresLabel.Name = "_TrialExpiresLabel";
			_TrialExpiresLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TrialExpiresLabel.Size")));
			_TrialExpiresLabel.TabIndex = 14;
			_TrialExpiresLabel.Text = resources.GetString("_TrialExpiresLabel.Text");
			// 
			// _WouldYouLabel
			// 
			_WouldYouLabel.Font = ((System.Drawing.Font)(resources.GetObject("_WouldYouLabel.Font")));
			_WouldYouLabel.Image = null;
			_WouldYouLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_WouldYouLabel.Location = ((System.Drawing.Point)(resources.GetObject("_WouldYouLabel.Location")));
			_WouldYouLabel.Name = "_WouldYouLabel";
			_WouldYouLabel.Size = ((System.Drawing.Size)(resources.GetObject("_WouldYouLabel.Size")));
			_WouldYouLabel.TabIndex = 15;
			_WouldYouLabel.Text = resources.GetString("_WouldYouLabel.Text");
			// 
			// _ContinueRadio
			// 
			_ContinueRadio.Font = ((System.Drawing.Font)(resources.GetObject("_ContinueRadio.Font")));
			_ContinueRadio.Image = null;
			_ContinueRadio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_ContinueRadio.Location = ((System.Drawing.Point)(resources.GetObject("_ContinueRadio.Location")));
			_ContinueRadio.Name = "_ContinueRadio";
			_ContinueRadio.Size = ((System.Drawing.Size)(resources.GetObject("_ContinueRadio.Size")));
			_ContinueRadio.TabIndex = 16;
			_ContinueRadio.Text = resources.GetString("_ContinueRadio.Text");
			// 
			// _DownloadRadio
			// 
			_DownloadRadio.Font = ((System.Drawing.Font)(resources.GetObject("_DownloadRadio.Font")));
			_DownloadRadio.Image = null;
			_DownloadRadio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_DownloadRadio.Location = ((System.Drawing.Point)(resources.GetObject("_DownloadRadio.Location")));
			_DownloadRadio.Name = "_DownloadRadio";
			_DownloadRadio.Size = ((System.Drawing.Size)(resources.GetObject("_DownloadRadio.Size")));
			_DownloadRadio.TabIndex = 17;
			_DownloadRadio.Text = resources.GetString("_DownloadRadio.Text");
			// 
			// UpgradeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(_DownloadRadio);
			this.Controls.Add(_ContinueRadio);
			this.Controls.Add(_WouldYouLabel);
			this.Controls.Add(_TrialExpiresLabel);
			this.Controls.Add(_LowFeeLabel);
			this.Controls.Add(_UnlimitedLabel);
			this.Controls.Add(_CancelButton);
			this.Controls.Add(_AcceptButton);
			this.Controls.Add(_EasyBackupLabel);
			this.Controls.Add(_TitleLabel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "UpgradeForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.UpgradeForm_Load);
			this.Closed += new System.EventHandler(this.UpgradeForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		public bool Continue
		{
			get { return _ContinueRadio.Checked; }
			set { _ContinueRadio.Checked = value; }
		}

		public bool Download
		{
			get { return _DownloadRadio.Checked; }
			set { _DownloadRadio.Checked = value; }
		}

		/// <summary>
		/// Strictly settable on Dialog startup
		/// </summary>
		public bool ContinueEnabled
		{
			get { return _ContinueRadio.Enabled; }
			set { _ContinueRadio.Enabled = value; }
		}

		/// <summary>
		/// Assigning this replaces the text loaded from resources in InitializeComponent.
		/// </summary>
		public string TrialExpiresMessage
		{
			get { return _TrialExpiresLabel.Text; }
			set { _TrialExpiresLabel.Text = value; }
		}

		/// <summary>
		/// The radio, button and Closed handlers all overwrite this field, so a value set by a
		/// caller before showing the dialog may not survive.
		/// </summary>
		public UpgradeChoice Choice
		{
			get { return _Choice; }
			set { _Choice = value; }
		}

		private void UpgradeForm_Load(object sender, System.EventArgs e)
		{
			// The skin lookup runs only at runtime and is skipped in the designer.
			if (!DesignMode)
			{
				BackColor = OneVoiceSkin.Skin.GetColor("White");
			}
		}

		private void _ContinueRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton button = sender as IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton;
			// CheckedChanged is handled for both checking and unchecking; only the radio that
			// became checked records its choice.
			if ((button != null) && (button.Checked)) 
			{
				Choice = UpgradeChoice.Continue;
			}



		}

		private void _DownloadRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton button = sender as IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton;
			if ((button != null) && (button.Checked)) 
			{
				Choice = UpgradeChoice.Upgrade;
			}

		}

		private void _CancelButton_Click(object sender, System.EventArgs e)
		{
			Choice = UpgradeChoice.Cancel;
		}

		private void _AcceptButton_Click(object sender, System.EventArgs e)
		{
			// Download is tested first. If neither radio is checked, Choice keeps its last value,
			// which is Cancel unless a radio handler changed it.
			if (_DownloadRadio.Checked) Choice = UpgradeChoice.Upgrade;
			else if (_ContinueRadio.Checked) Choice = UpgradeChoice.Continue;

			_Accepted = true;
		}

		private void UpgradeForm_Closed(object sender, System.EventArgs e)
		{
			// If they closed the form wihout explicitly canceling or accepting,
			// assume it is the same as a Cancel.
			if (!_Accepted)
			{
				Choice = UpgradeChoice.Cancel;
			}
		}
	}
}
