/*
 * Shows the three numbered steps of a recover flow plus a cancel button, and reports presses to
 * its host. The PressedChanged event of each step button goes to one handler, which raises
 * ButtonPressedEvent with Recover mode and the step number. The cancel button's click is forwarded
 * as CancelRecover. Steps 2 and 3 start disabled; the host unlocks them through the Enabled
 * properties, drives steps by name through ButtonClick and clears them with Reset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;

namespace IXVEVO.CUE.Gallery.Backup
{
    /// <summary>
    /// Control to show steps buttons.
    /// </summary>
    public class RecoverStepsControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
    {
        private NumberedStepControl _SelectBackupButton;
        private NumberedStepControl _SelectImagesButton;
        private NumberedStepControl _RecoverSummaryButton;
        private CommandButton _CancelButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
		
        /// <summary>
        /// Constructor.
        /// </summary>
        public RecoverStepsControl()
        {
            InitializeComponent();
            _SelectBackupButton.PressedChanged += new EventHandler(ButtonPressed);
            _SelectImagesButton.PressedChanged += new EventHandler(ButtonPressed);
            _RecoverSummaryButton.PressedChanged += new EventHandler(ButtonPressed);
            _CancelButton.Click += new EventHandler(OnCancelClick);
            // These numbers travel in ButtonPressedEventArgs, and they are how the host tells the
            // three steps apart, since all of them share one handler.
            _SelectBackupButton.StepNumber = 1;
            _SelectImagesButton.StepNumber = 2;
            _RecoverSummaryButton.StepNumber = 3;
            // The later steps stay disabled until the host sets SelectImagesButtonEnabled or
            // RecoverySummaryButtonEnabled.
            _SelectImagesButton.Enabled = false;
            _RecoverSummaryButton.Enabled = false;
        }

        /// <summary>
        /// The names match the designer control names, and any other string is ignored.
        /// </summary>
        public void ButtonClick(string buttonName)
        {
            switch(buttonName)
            {
                case "_SelectBackupButton": _SelectBackupButton.PerformClick(); break;
                case "_SelectImagesButton": _SelectImagesButton.PerformClick(); break;
                case "_RecoverSummaryButton": _RecoverSummaryButton.PerformClick(); break;
            }
        }

        /// <summary>
        /// Only the pressed state is cleared; Enabled is left unchanged. Any pressed change raised
        /// here reaches ButtonPressed with Pressed false, so it produces no ButtonPressedEvent.
        /// </summary>
        public void Reset()
        {
            _SelectBackupButton .Pressed = false;
            _SelectImagesButton .Pressed = false;
            _RecoverSummaryButton.Pressed = false;
        }

        #region OV Loading

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Skin colors are applied only at runtime, once the handle exists.
            if(!this.DesignMode)
            {
                this.LoadOVColors();
            }
        }

        #endregion

        #region other members

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecoverStepsControl));
            this._SelectBackupButton = new IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl();
            this._RecoverSummaryButton = new IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl();
            this._SelectImagesButton = new IXVEVO.CUE.Windows.Controls.OneVoice.NumberedStepControl();
            this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this.SuspendLayout();
            //
            // _SelectBackupButton
            //
            this._SelectBackupButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this._SelectBackupButton.Font = ((System.Drawing.Font)(resources.GetObject("_SelectBackupButton.Font")));
            this._SelectBackupButton.Image = null;
            this._SelectBackupButton.Location = ((System.Drawing.Point)(resources.GetObject("_SelectBackupButton.Location")));
            this._SelectBackupButton.Name = "_SelectBackupButton";
            this._SelectBackupButton.Size = ((System.Drawing.Size)(resources.GetObject("_SelectBackupButton.Size")));
            this._SelectBackupButton.TabIndex = 0;
            this._SelectBackupButton.Text = resources.GetString("_SelectBackupButton.Text");
            //
            // _RecoverSummaryButton
            //
            this._RecoverSummaryButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this._RecoverSummaryButton.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverSummaryButton.Font")));
            this._RecoverSummaryButton.Image = null;
            this._RecoverSummaryButton.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverSummaryButton.Location")));
            this._RecoverSummaryButton.Name = "_RecoverSummaryButton";
            this._RecoverSummaryButton.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverSummaryButton.Size")));
            this._RecoverSummaryButton.TabIndex = 2;
            this._RecoverSummaryButton.Text = resources.GetString("_RecoverSummaryButton.Text");
            //
            // _SelectImagesButton
            //
            this._SelectImagesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this._SelectImagesButton.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesButton.Font")));
            this._SelectImagesButton.Image = null;
            this._SelectImagesButton.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesButton.Location")));
            this._SelectImagesButton.Name = "_SelectImagesButton";
            this._SelectImagesButton.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesButton.Size")));
            this._SelectImagesButton.TabIndex = 1;
            this._SelectImagesButton.Text = resources.GetString("_SelectImagesButton.Text");
            //
            // _CancelButton
            //
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.LeftArrow;
            this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
            this._CancelButton.Image = null;
            this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
            this._CancelButton.TabIndex = 5;
            this._CancelButton.Text = resources.GetString("_CancelButton.Text");
            //
            // RecoverStepsControl
            //
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._SelectBackupButton);
            this.Controls.Add(this._RecoverSummaryButton);
            this.Controls.Add(this._SelectImagesButton);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "RecoverStepsControl";
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region routed properties

        public NumberedStepControl SelectBackupButton
        {
            get
            {
                return _SelectBackupButton;
            }
        }

        public NumberedStepControl SelectImagesButton
        {
            get
            {
                return _SelectImagesButton;
            }
        }

        /// <summary>
        /// The value is read from and written to the step button itself, so it always reflects the
        /// button's current Enabled state.
        /// </summary>
        public bool SelectImagesButtonEnabled
        {
            get
            {
                return _SelectImagesButton.Enabled;
            }
            set
            {
                _SelectImagesButton.Enabled = value;
            }
        }

        public NumberedStepControl RecoverSummaryButton
        {
            get
            {
                return _RecoverSummaryButton;
            }
        }

        public bool RecoverySummaryButtonEnabled
        {
            get
            {
                return _RecoverSummaryButton.Enabled;
            }
            set
            {
                _RecoverSummaryButton.Enabled = value;
            }
        }
						 
        #endregion

        #region event routers

        public event EventHandler CancelRecover;

        /// <summary>
        /// CancelRecover is raised with this control as the sender rather than the inner button;
        /// nothing happens when no handler is attached.
        /// </summary>
        protected virtual void OnCancelClick(object sender, EventArgs e)
        {
            if (CancelRecover != null)
            {
                CancelRecover(this, e);
            }
        }

        public event ButtonPressedEventHandler ButtonPressedEvent;

        private void ButtonPressed(object sender, EventArgs e)
        {
            NumberedStepControl btn = sender as NumberedStepControl;

            // Changes from senders that are not step buttons are dropped, and a change that clears
            // Pressed raises nothing, so only a change to pressed is reported.
            if (btn != null)
            {
                // only send when our button is the one being pressed
                if (btn.Pressed && ButtonPressedEvent != null)
                {
                    // The mode is always Recover here; for example, a press of the second step
                    // sends StepNumber 2.
                    ButtonPressedEventArgs bpea = new ButtonPressedEventArgs(ButtonPressedEventArgs.Mode.Recover, btn.StepNumber);
                    ButtonPressedEvent(this, bpea);
                }
            }
        }

        #endregion eventhandlers

        #region color loader function

        private void LoadOVColors()
        {
            // Only this control's own background is skinned here; the step and cancel buttons are
            // not recolored.
            this.BackColor = Skin.GetColor("White");
        }

        #endregion color loader function
    }
}
