/*
 * Builds the recover-side task panel with two radio-style buttons and reports which one the user
 * presses. The constructor loads the designer layout and routes both buttons' PressedChanged to
 * TaskChanged. Once the handle exists, skin images, colors and fonts are applied outside the
 * designer. A press is raised through TaskButtonPressedEvent as ButtonPressedEventArgs in Recover
 * mode with the button's Tag as a number, and Reset releases both buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;

namespace IXVEVO.CUE.Gallery.Backup
{
	public class RecoverSubTabControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		private ControlAreaRadioButton	_RecoverFromVaultButton;
		private ControlAreaRadioButton	_RecoverFromBackupButton;

		private Color	_SelectedBackColor = SystemColors.ControlLight;
		private Color	_UnselectedBackColor = Color.White;
		protected enum Mode
		{   
			None      = 0, // this is used when no value is declared
			Backup    = 1,
			Recover   = 2,       	
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public RecoverSubTabControl()
		{
			InitializeComponent();

			_RecoverFromBackupButton.PressedChanged	+= new EventHandler(TaskChanged);
			_RecoverFromVaultButton.PressedChanged	+= new EventHandler(TaskChanged);
		}
		/// <summary>
		/// Skin loading waits for the handle and is skipped in the designer.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			if (!DesignMode)
			{
				LoadOVBitmaps();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecoverSubTabControl));
			this._RecoverFromVaultButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ControlAreaRadioButton();
			this._RecoverFromBackupButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ControlAreaRadioButton();
			this.SuspendLayout();
			// 
			// _RecoverFromVaultButton
			// 
			this._RecoverFromVaultButton.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverFromVaultButton.Font")));
			this._RecoverFromVaultButton.Image = null;
			this._RecoverFromVaultButton.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverFromVaultButton.Location")));
			this._RecoverFromVaultButton.Name = "_RecoverFromVaultButton";
			this._RecoverFromVaultButton.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverFromVaultButton.Size")));
			this._RecoverFromVaultButton.TabIndex = 1;
			this._RecoverFromVaultButton.Tag = "2";
			this._RecoverFromVaultButton.Text = resources.GetString("_RecoverFromVaultButton.Text");
			// 
			// _RecoverFromBackupButton
			// 
			this._RecoverFromBackupButton.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverFromBackupButton.Font")));
			this._RecoverFromBackupButton.Image = null;
			this._RecoverFromBackupButton.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverFromBackupButton.Location")));
			this._RecoverFromBackupButton.Name = "_RecoverFromBackupButton";
			this._RecoverFromBackupButton.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverFromBackupButton.Size")));
			this._RecoverFromBackupButton.TabIndex = 0;
			this._RecoverFromBackupButton.Tag = "1";
			this._RecoverFromBackupButton.Text = resources.GetString("_RecoverFromBackupButton.Text");
			// 
			// RecoverSubTabControl
			// 
			this.Controls.Add(this._RecoverFromVaultButton);
			this.Controls.Add(this._RecoverFromBackupButton);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RecoverSubTabControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		public ControlAreaRadioButton RecoverFromBackupButton
		{
			get{return _RecoverFromBackupButton;}
		}
		public ControlAreaRadioButton RecoverFromVaultButton
		{
			get {return _RecoverFromVaultButton; }
		}
		/// <summary>
		/// Releases both buttons; unpressed changes are ignored by TaskChanged, so this raises no
		/// task event.
		/// </summary>
		public void Reset()
		{
			if (_RecoverFromVaultButton != null) _RecoverFromVaultButton.Pressed = false;
			if (_RecoverFromBackupButton != null) _RecoverFromBackupButton.Pressed = false;
		}

		private event ButtonPressedEventHandler		_taskButtonPressed;
		public  event ButtonPressedEventHandler		TaskButtonPressedEvent
		{
			add { _taskButtonPressed += value; }
			remove { _taskButtonPressed -= value; }
		}

		/// <summary>
		/// Only a ControlAreaRadioButton that became pressed raises the event. The Tag strings map
		/// recover-from-backup to 1 and recover-from-vault to 2, so a listener must read
		/// CurrentMode to tell these values from the backup panel's 1 and 2.
		/// </summary>
		private void TaskChanged(object sender, EventArgs e)
		{
			ControlAreaRadioButton  pressedButton = sender as ControlAreaRadioButton;
			
			if (pressedButton != null)
			{
				if (pressedButton.Pressed)
				{
					int value = Convert.ToInt32(pressedButton.Tag);
					ButtonPressedEventArgs  args = new ButtonPressedEventArgs(ButtonPressedEventArgs.Mode.Recover, value);

					if (_taskButtonPressed != null)
						_taskButtonPressed(this, args);
				}
			}
		}

		private void LoadOVBitmaps()
		{
			_RecoverFromBackupButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-backup.png");
			_RecoverFromBackupButton.ImageAlign = ContentAlignment.MiddleLeft;

			_RecoverFromVaultButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-printbackuplabel.png");
			_RecoverFromVaultButton.ImageAlign = ContentAlignment.MiddleLeft;
		}
		/// <summary>
		/// Replaces the resource fonts with 12-pixel Arial and skin black text on every direct
		/// child control, over a skin white background.
		/// </summary>
		private void LoadOVColors()
		{
			BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");			

			foreach(Control  aControl in Controls)
			{
				aControl.ForeColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Black");			
				aControl.Font = new Font("Arial", 12.0F, GraphicsUnit.Pixel);
			}
		}

	}
}
