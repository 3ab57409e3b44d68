/*
 * A wizard step strip with three numbered step buttons and a cancel button, turning their use into
 * events for the host. The constructor sends every step button's PressedChanged to one handler,
 * numbers the steps 1 to 3 and leaves the third disabled. That handler raises ButtonPressedEvent
 * in Backup mode with the step number, but only when a button becomes pressed. ButtonClick lets
 * the host trigger a step by number through the same path, and the Cancel button is forwarded as
 * CancelBackup.
 */
using System;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Step buttons of the backup wizard.
	/// </summary>
	public class BackupStepsControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
        public event EventHandler CancelBackup; 

		private IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl _BackupSettingsButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl _BackupDestinationButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl _BackupSummaryButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelButton;
		
		/// <summary>
		/// Carries the StepNumber of whichever step button was just pressed; releasing a button
		/// raises nothing.
		/// </summary>
		public event ButtonPressedEventHandler ButtonPressedEvent;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public BackupStepsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// All three buttons share one handler, which tells them apart by the sender's
			// StepNumber.
			_BackupSettingsButton.PressedChanged += new EventHandler(StepButtonCheckedChanged);
			_BackupDestinationButton.PressedChanged += new EventHandler(StepButtonCheckedChanged);
			_BackupSummaryButton.PressedChanged += new EventHandler(StepButtonCheckedChanged);

			_CancelButton.Click += new EventHandler(OnCancelClick);

			// These numbers match the case values in ButtonClick and are what
			// ButtonPressedEventArgs carries to listeners.
			_BackupSettingsButton.StepNumber = 1;
			_BackupDestinationButton.StepNumber = 2;
			_BackupSummaryButton.StepNumber = 3;
			
			_BackupDestinationButton.Enabled = true;
			// Only the summary step starts disabled; the host enables it through
			// BackupSummaryButtonEnabled.
			_BackupSummaryButton.Enabled = false;
		}

        /// <summary>
        /// If clearing Pressed raises PressedChanged, the handler ignores unpressed buttons, so
        /// Reset itself fires no ButtonPressedEvent.
        /// </summary>
        public void Reset()
        {
            this._BackupSettingsButton.Pressed = false;
            this._BackupDestinationButton.Pressed = false;
            this._BackupSummaryButton.Pressed = false;
        }

        /// <summary>
        /// For example, ButtonClick(2) clicks the destination step, and if that presses it, the
        /// host gets ButtonPressedEvent with step 2. Any number other than 1, 2 or 3 falls through
        /// the switch and does nothing.
        /// </summary>
        public void ButtonClick(int buttonNumber)
        {
            switch (buttonNumber)
            {
                case 1:
                    this._BackupSettingsButton.PerformClick();
                    break;

                case 2:
                    this._BackupDestinationButton.PerformClick();
                    break;

                case 3:
                    this._BackupSummaryButton.PerformClick();
                    break;
            }

            // else do nothing - ignore the mis-directed event
            return;
        }

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			if(!DesignMode)
			{
				LoadOVColors();
			}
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

		// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BackupStepsControl));
			this._BackupSettingsButton = new IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl();
			this._BackupSummaryButton = new IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl();
			this._BackupDestinationButton = new IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl();
			this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this.SuspendLayout();
			// 
			// _BackupSettingsButton
			// 
			this._BackupSettingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this._BackupSettingsButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSettingsButton.Font")));
			this._BackupSettingsButton.Image = null;
			this._BackupSettingsButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSettingsButton.Location")));
			this._BackupSettingsButton.Name = "_BackupSettingsButton";
			this._BackupSettingsButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSettingsButton.Size")));
			this._BackupSettingsButton.TabIndex = 0;
			this._BackupSettingsButton.Tag = "B1S1";
			this._BackupSettingsButton.Text = resources.GetString("_BackupSettingsButton.Text");
			// 
			// _BackupSummaryButton
			// 
			this._BackupSummaryButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this._BackupSummaryButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupSummaryButton.Font")));
			this._BackupSummaryButton.Image = null;
			this._BackupSummaryButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupSummaryButton.Location")));
			this._BackupSummaryButton.Name = "_BackupSummaryButton";
			this._BackupSummaryButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupSummaryButton.Size")));
			this._BackupSummaryButton.TabIndex = 2;
			this._BackupSummaryButton.Tag = "B1S3";
			this._BackupSummaryButton.Text = resources.GetString("_BackupSummaryButton.Text");
			// 
			// _BackupDestinationButton
			// 
			this._BackupDestinationButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this._BackupDestinationButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackupDestinationButton.Font")));
			this._BackupDestinationButton.Image = null;
			this._BackupDestinationButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackupDestinationButton.Location")));
			this._BackupDestinationButton.Name = "_BackupDestinationButton";
			this._BackupDestinationButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackupDestinationButton.Size")));
			this._BackupDestinationButton.TabIndex = 1;
			this._BackupDestinationButton.Tag = "B1S2";
			this._BackupDestinationButton.Text = resources.GetString("_BackupDestinationButton.Text");
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Cancel;
			this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
			this._CancelButton.Image = null;
			this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
			this._CancelButton.TabIndex = 4;
			this._CancelButton.Text = resources.GetString("_CancelButton.Text");
			// 
			// BackupStepsControl
			// 
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._BackupSettingsButton);
			this.Controls.Add(this._BackupDestinationButton);
			this.Controls.Add(this._BackupSummaryButton);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "BackupStepsControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		public IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl BackupSettingsButton
		{
			get { return _BackupSettingsButton; }
		}

		/// <summary>
		/// Lets the host gate a step without reaching into the button itself; the Destination and
		/// Summary pairs below work the same way.
		/// </summary>
		public bool BackupSettingsButtonEnabled
		{
			get { return _BackupSettingsButton.Enabled; }
			set { _BackupSettingsButton.Enabled = value; }
		}

		public IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl BackupDestinationButton
		{
			get { return _BackupDestinationButton; }
		}

		public bool BackupDestinationButtonEnabled
		{
			get { return _BackupDestinationButton.Enabled; }
			set { _BackupDestinationButton.Enabled = value; }
		}

		public IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl BackupSummaryButton
		{
			get { return _BackupSummaryButton; }
		}

		public bool BackupSummaryButtonEnabled
		{
			get { return _BackupSummaryButton.Enabled; }
			set { _BackupSummaryButton.Enabled = value; }
		}


		protected void OnCancelClick(Object sender, EventArgs e)
        {
            // An event with no subscribers is null in C#, so with no listener the cancel click is
            // dropped.
            if(CancelBackup !=null)
            {
                CancelBackup(this, e);
            }
            return;
        }
		

		private void StepButtonCheckedChanged(object sender, EventArgs e)
		{
			// A sender of any other type yields null here and is skipped by the check below.
			NumberedStepControl numberedStepControl = sender as NumberedStepControl;

			if(numberedStepControl != null && numberedStepControl.Pressed)
			{
				// For example, pressing the settings button, whose StepNumber is 1, sends
				// Mode.Backup with 1.
				ButtonPressedEventArgs bpe = new ButtonPressedEventArgs(ButtonPressedEventArgs.Mode.Backup, numberedStepControl.StepNumber);
				if(ButtonPressedEvent != null)
				{
					ButtonPressedEvent(this, bpe);
				}
			}
		}

		private void LoadOVColors()
		{
			// Only the strip's own background is set; the step and cancel buttons keep their own
			// colors.
			BackColor = Skin.GetColor("White");
		}
	}
}
