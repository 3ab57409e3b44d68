/*
 * Builds the backup-side task panel of four radio-style buttons and reports which one the user
 * presses. The constructor loads the designer layout, routes every button's PressedChanged to
 * TaskChanged, records the designer positions of the second and third buttons, then calls
 * Initialize. Initialize hides buttons according to two flags and shifts the remaining ones into
 * the freed slots. Once the window handle exists, skin images, colors and fonts are applied. A
 * press is raised through TaskButtonPressedEvent as ButtonPressedEventArgs in Backup mode carrying
 * the button's Tag as a number, and Reset releases all four buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;

namespace IXVEVO.CUE.Gallery.Backup
{
	public class BackupSubTabControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		private ControlAreaRadioButton	_PrintCaseInsertsButton;
		private ControlAreaRadioButton	_PrintDiscLabelsButton;
		private ControlAreaRadioButton	_BackUpImagesButton;
		private ControlAreaRadioButton	_ViewBackupHistoryButton;

		private Color	_SelectedBackColor = SystemColors.ControlLight;
		private Color	_UnselectedBackColor = Color.White;
		/// <summary>
		/// Designer-given slot positions, captured before Initialize moves any button, so a button
		/// can be shifted into a slot left empty by a hidden one.
		/// </summary>
		private Point   _LocationOfSecondButton;
		private Point   _LocationOfThirdButton;
		/// <summary>
		/// Both flags start false and nothing shown changes them, so Initialize hides both print
		/// buttons and moves the history button into the second slot.
		/// </summary>
		private bool    _ShowPrintDiscLabelsButton = false;
		private bool    _ShowPrintCaseInsertsButton = false;
		private enum Mode
		{   
			None      = 0, // this is used when no value is declared
			Backup    = 1,
			Recover   = 2,       	
		}
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public BackupSubTabControl()
		{
			InitializeComponent();
			
			_BackUpImagesButton.PressedChanged		+= new EventHandler(TaskChanged);
			_PrintDiscLabelsButton.PressedChanged	+= new EventHandler(TaskChanged);
			_PrintCaseInsertsButton.PressedChanged	+= new EventHandler(TaskChanged);
			_ViewBackupHistoryButton.PressedChanged	+= new EventHandler(TaskChanged);

			// These reads must come after InitializeComponent, which sets the positions from
			// resources, and before Initialize, which moves buttons into these slots.
			_LocationOfSecondButton = _PrintDiscLabelsButton.Location;	
			_LocationOfThirdButton = _PrintCaseInsertsButton.Location;	

			Initialize();
		}
		private void Initialize()
		{
			// Trace with both flags false: the disc-label button hides, case inserts moves to slot
			// two and history to slot three; then case inserts hides and history moves back to
			// slot two, leaving backup and history adjacent. With only the disc-label flag false,
			// case inserts and history take slots two and three.
			if ( !_ShowPrintDiscLabelsButton)
			{
				_PrintDiscLabelsButton.Visible = false;
				_PrintCaseInsertsButton.Location = _LocationOfSecondButton;
				_ViewBackupHistoryButton.Location = _LocationOfThirdButton;
				if (!_ShowPrintCaseInsertsButton)
				{
					_PrintCaseInsertsButton.Visible = false;
					_ViewBackupHistoryButton.Location = _LocationOfSecondButton;
				}
			}
			else if (_ShowPrintDiscLabelsButton && !_ShowPrintCaseInsertsButton)
			{
				_PrintCaseInsertsButton.Visible = false;
				_ViewBackupHistoryButton.Location = _LocationOfThirdButton;
			}
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Skinning runs only at runtime, not in the designer, and only once the handle exists.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BackupSubTabControl));
			this._ViewBackupHistoryButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ControlAreaRadioButton();
			this._PrintCaseInsertsButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ControlAreaRadioButton();
			this._PrintDiscLabelsButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ControlAreaRadioButton();
			this._BackUpImagesButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ControlAreaRadioButton();
			this.SuspendLayout();
			// 
			// _ViewBackupHistoryButton
			// 
			this._ViewBackupHistoryButton.Font = ((System.Drawing.Font)(resources.GetObject("_ViewBackupHistoryButton.Font")));
			this._ViewBackupHistoryButton.Image = null;
			this._ViewBackupHistoryButton.Location = ((System.Drawing.Point)(resources.GetObject("_ViewBackupHistoryButton.Location")));
			this._ViewBackupHistoryButton.Name = "_ViewBackupHistoryButton";
			this._ViewBackupHistoryButton.Size = ((System.Drawing.Size)(resources.GetObject("_ViewBackupHistoryButton.Size")));
			this._ViewBackupHistoryButton.TabIndex = 3;
			this._ViewBackupHistoryButton.Tag = "4";
			this._ViewBackupHistoryButton.Text = resources.GetString("_ViewBackupHistoryButton.Text");
			// 
			// _PrintCaseInsertsButton
			// 
			this._PrintCaseInsertsButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintCaseInsertsButton.Font")));
			this._PrintCaseInsertsButton.Image = null;
			this._PrintCaseInsertsButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintCaseInsertsButton.Location")));
			this._PrintCaseInsertsButton.Name = "_PrintCaseInsertsButton";
			this._PrintCaseInsertsButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintCaseInsertsButton.Size")));
			this._PrintCaseInsertsButton.TabIndex = 2;
			this._PrintCaseInsertsButton.Tag = "3";
			this._PrintCaseInsertsButton.Text = resources.GetString("_PrintCaseInsertsButton.Text");
			// 
			// _PrintDiscLabelsButton
			// 
			this._PrintDiscLabelsButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintDiscLabelsButton.Font")));
			this._PrintDiscLabelsButton.Image = null;
			this._PrintDiscLabelsButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintDiscLabelsButton.Location")));
			this._PrintDiscLabelsButton.Name = "_PrintDiscLabelsButton";
			this._PrintDiscLabelsButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintDiscLabelsButton.Size")));
			this._PrintDiscLabelsButton.TabIndex = 1;
			this._PrintDiscLabelsButton.Tag = "2";
			this._PrintDiscLabelsButton.Text = resources.GetString("_PrintDiscLabelsButton.Text");
			// 
			// _BackUpImagesButton
			// 
			this._BackUpImagesButton.Font = ((System.Drawing.Font)(resources.GetObject("_BackUpImagesButton.Font")));
			this._BackUpImagesButton.Image = null;
			this._BackUpImagesButton.Location = ((System.Drawing.Point)(resources.GetObject("_BackUpImagesButton.Location")));
			this._BackUpImagesButton.Name = "_BackUpImagesButton";
			this._BackUpImagesButton.Size = ((System.Drawing.Size)(resources.GetObject("_BackUpImagesButton.Size")));
			this._BackUpImagesButton.TabIndex = 0;
			this._BackUpImagesButton.Tag = "1";
			this._BackUpImagesButton.Text = resources.GetString("_BackUpImagesButton.Text");
			// 
			// BackupSubTabControl
			// 
			this.Controls.Add(this._ViewBackupHistoryButton);
			this.Controls.Add(this._PrintCaseInsertsButton);
			this.Controls.Add(this._PrintDiscLabelsButton);
			this.Controls.Add(this._BackUpImagesButton);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "BackupSubTabControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		public ControlAreaRadioButton BackUpImagesButton
		{
			get{return _BackUpImagesButton;}
		}
		public ControlAreaRadioButton PrintDiscLabelsButton
		{
			get {return _PrintDiscLabelsButton; }
		}
		public ControlAreaRadioButton PrintCaseInsertsButton
		{
			get{return _PrintCaseInsertsButton;}
		}
		public ControlAreaRadioButton	ViewBackupHistoryButton
		{
			get {return _ViewBackupHistoryButton; }
		}


		/// <summary>
		/// Backing delegate for TaskButtonPressedEvent; the public event forwards add and remove to
		/// it, and TaskChanged invokes it.
		/// </summary>
		private event ButtonPressedEventHandler		_taskButtonPressed;
		public  event ButtonPressedEventHandler		TaskButtonPressedEvent
		{
			add { _taskButtonPressed += value; }
			remove { _taskButtonPressed -= value; }
		}

		/// <summary>
		/// Shared handler for all four buttons' PressedChanged. It ignores a sender that is not a
		/// ControlAreaRadioButton and any change to unpressed, so releasing a button raises
		/// nothing.
		/// </summary>
		private void TaskChanged(object sender, EventArgs e)
		{
			ControlAreaRadioButton  pressedButton = sender as ControlAreaRadioButton;
			
			if (pressedButton != null)
			{
				if (pressedButton.Pressed)
				{
					// The designer Tags "1" to "4" identify the task; for example the case-inserts
					// button's Tag "3" becomes 3. A Tag that is not numeric text would make
					// Convert.ToInt32 throw.
					int value = Convert.ToInt32(pressedButton.Tag);
					ButtonPressedEventArgs  args = new ButtonPressedEventArgs(ButtonPressedEventArgs.Mode.Backup, value);

					if (_taskButtonPressed != null)
						_taskButtonPressed(this, args);
				}
			}
		}

		/// <summary>
		/// Releases every button; any PressedChanged this causes reaches TaskChanged with Pressed
		/// false, so no task event is raised.
		/// </summary>
		public void Reset()
		{
			if (_PrintCaseInsertsButton != null) _PrintCaseInsertsButton.Pressed = false;
			if (_PrintDiscLabelsButton != null) _PrintDiscLabelsButton.Pressed = false;
			if (_BackUpImagesButton != null) _BackUpImagesButton.Pressed = false;
			if (_ViewBackupHistoryButton != null) _ViewBackupHistoryButton.Pressed = false;
		}

		private void LoadOVBitmaps()
		{
			_BackUpImagesButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-backup.png");
			_BackUpImagesButton.ImageAlign = ContentAlignment.MiddleLeft;

			_PrintDiscLabelsButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-printbackuplabel.png");
			_PrintDiscLabelsButton.ImageAlign = ContentAlignment.MiddleLeft;

			_PrintCaseInsertsButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-printcaseinsert.png");
			_PrintCaseInsertsButton.ImageAlign = ContentAlignment.MiddleLeft;

			_ViewBackupHistoryButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-backuphistory.png");
			_ViewBackupHistoryButton.ImageAlign = ContentAlignment.MiddleLeft;

		}
		/// <summary>
		/// Overrides the resource fonts set in InitializeComponent: every direct child control gets
		/// skin black text in 12-pixel Arial, and the panel background comes from the skin's White
		/// color.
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
