namespace IXVEVO.CUE.Gallery.Backup
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	using IXVEVO.CUE.Windows.Controls.LimitedL10N;
	using IXVEVO.CUE.Skinning.OneVoiceSkin;
	using IXVEVO.CUE.Windows.Controls.OneVoice;

	/// <summary>
	/// Summary description for LeftPanelControl.
	/// </summary>
    
	public class LeftPanelControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
        #region	Control Locals.

		private TabHeader _TabHeader	=	null;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _TabPanel			=	null;

		private Tab _BackupTab			=	null;
		private Tab _RecoverTab			=	null;

		private BackupSubTabControl _BackupSubTabControl	=	new BackupSubTabControl();
		private RecoverSubTabControl _RecoverSubTabControl	=	new RecoverSubTabControl();

		private BackupStepsControl _BackupStepsControl		=	null;
		private RecoverStepsControl _RecoverStepsControl	=	null;

		// Making the step numbers match up with the buttons in the steps controls
		// For some reason current step + direction doesn't always work.
		//		so tracks the current step here and then increments and decrements from this in step method
		private int _CurrentBackupStep		=	0;
		/// <summary>
		/// Both counters start at 0, so Step(+1) before any button press goes to step 1. They
		/// change only in OnStepButtonPress, from e.ButtonValue.
		/// </summary>
		private int _CurrentRecoverStep		=	0;
		/// <summary>
		/// Entry i holds step i + 1. Backup steps are passed to ButtonClick as button values and
		/// recover steps as button names, so both arrays must stay the same length as the step
		/// buttons.
		/// </summary>
		private int[] BackupSteps			=	new int[]{1, 2, 3};
		private string[] RecoverSteps		=	new string[]{"_SelectBackupButton",
															 "_SelectImagesButton",
															 "_RecoverSummaryButton"};
		
		public enum Mode										{None=0, Backup=1, Recover=2};
		public enum TabView										{None=0, Backup=1, Recover=2};

		private Mode _CurrentMode								=	Mode.None;
		/// <summary>
		/// This matches the Backup tab being marked SELECTED in OnHandleCreated.
		/// </summary>
		private TabView _CurrentTab								=	TabView.Backup;

        
		private CommandButton _CancelButton						= null;
		
		private System.ComponentModel.Container components = null;

        #endregion
		#region	Events

		/// <summary>
		/// Propagates a TabChangeEvent with the ButtonValue set to ButtonPressedEventArgs.Mode.Backup or
		/// ButtonPressedEventArgs.Mode.Recover
		/// </summary>
		public event ButtonPressedEventHandler TabChangeEvent;
		/// <summary>
		/// Propagates a ButtonPressedEvent with the ButtonValue set for what control that sent it.  Specifically
		/// used for the step controls.
		/// </summary>
		public event ButtonPressedEventHandler StepButtonPressedEvent;
		/// <summary>
		/// Propagates a ButtonPressedEvent with the ButtonValue set for what control that sent it.  Used for
		/// StatusWindows (Backup settings, recover). and the cancel button.
		/// </summary>
		public event ButtonPressedEventHandler TaskButtonPressedEvent;
        #endregion

		#region	Constructor
		public LeftPanelControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_CurrentMode	=	Mode.None;
			_CurrentTab		=	TabView.Backup;

			// The subscription is made here, but OnTaskButtonPress raises TaskButtonPressedEvent
			// without a null check. A listener must be attached before any sub-tab button fires.
			_BackupSubTabControl.TaskButtonPressedEvent		+=	new ButtonPressedEventHandler(OnTaskButtonPress);
			_RecoverSubTabControl.TaskButtonPressedEvent	+=	new ButtonPressedEventHandler(OnTaskButtonPress);

		}
		
		# endregion
		#region	Methods
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// The skin lookup and the tab wiring run only at run time, so the designer never calls
			// into them.
			if(!this.DesignMode)
			{
				LoadOVColors();

				// The tab states are set before the tabs are added to the header.
				_BackupTab.TabState		=	TabStateEnum.SELECTED;
				_RecoverTab.TabState	=	TabStateEnum.NOT_SELECTED;

				// Add the TabControls to _TabPanel so that they get displayed and the TabHeader selects when the

				_BackupSubTabControl.Dock	=	DockStyle.Fill;
				_RecoverSubTabControl.Dock	=	DockStyle.Fill;

				// TabPanel needs to be set first becare while you add each tab to the header, the header does a PerformLayout.
				// If there is no swap panel set, you will get an Exception as the Header tries to find it's neighbors Tabs.

				_TabHeader.SwapPanel	=	_TabPanel;
				_TabHeader.AddTab(_BackupTab,_BackupSubTabControl);
				_TabHeader.AddTab(_RecoverTab,_RecoverSubTabControl);

				// Make sure we are aware of tab changes.  Used for changing Left Panel steps displayed in the control.
				// And the Header displays.
				_TabHeader.ViewChanged	+=	new TabChangedEventHandler(_TabHeader_ViewChanged);

			}// end of not DesignMode
		}

		/// <summary>
		/// Resets and disables the backup SubTab and brings the backup steps to the front, creating them if needed.
		/// Disables the recover steps and the recover subtab.
		/// </summary>
		public void DisplayBackupSteps()
		{
			// The backup setting (and other status) windows get displayed in the backup tab.  We want them
			// to do thier thing, even if the user tries to select another tab.

			if(_RecoverSubTabControl != null)
			{
				_RecoverSubTabControl.Enabled	=	false;
			}

			if(_RecoverStepsControl != null)
			{
				_RecoverStepsControl.Enabled	=	false;
			}

			if(_BackupSubTabControl != null)
			{
				// Don't want bits enabled as a result of the fact that step one (Nothing Selected) calls DisplayBackupSteps.
				//  ReEnabled when folders are added to the list.
				_BackupSubTabControl.Reset();
				_BackupSubTabControl.Enabled	=	false;
				
			}

			if(_BackupStepsControl != null)
			{
				_BackupStepsControl.Enabled		=	true;
			}

			if(_BackupStepsControl != null)
			{
				// The steps control sits in this control's Controls, not inside _TabPanel. Copying
				// the panel's size and location makes it cover the panel.
				_BackupStepsControl.Size		=	_TabPanel.Size;
				_BackupStepsControl.Location	=	_TabPanel.Location;

				// Only a reused control is Reset. A freshly created one starts in its constructed
				// state.
				_BackupStepsControl.Reset();
				_BackupStepsControl.BringToFront();
				_BackupStepsControl.TabIndex	=	0;
				// Step() relies on _CurrentMode to decide which array and control to use.
				_CurrentMode					=	Mode.Backup;
				return;
			}// end of existing backup control

			// The control is created on the first call only. Handlers are attached here and
			// nowhere else, so later calls never double-subscribe.
			_BackupStepsControl						=	new BackupStepsControl();
			_BackupStepsControl.ButtonPressedEvent	+=	new ButtonPressedEventHandler(this.OnStepButtonPress);
			// Cancel from the steps control goes through the same path as the panel's cancel
			// handling.
			_BackupStepsControl.CancelBackup		+=	new EventHandler(this.CancelButton_Click);

			this.Controls.Add(_BackupStepsControl);

			_BackupStepsControl.Size		=	_TabPanel.Size;
			_BackupStepsControl.Location	=	_TabPanel.Location;
			_BackupStepsControl.BringToFront();
			_BackupStepsControl.TabIndex	=	0;
			_CurrentMode					=	Mode.Backup;


		}// end of DisplayBackupSteps

		public void RefreshButtons()
		{
			if(this._BackupSubTabControl!=null)
				_BackupSubTabControl.Reset();
			if(this._RecoverSubTabControl!=null)
				_RecoverSubTabControl.Reset();
		}

		/// <summary>
		/// Brings the SubTab to the front and enables it.  Sends the backup steps control to the back and disables it.
		/// </summary>
		public void DisplayBackupSubTab()
		{
			// Avoid send to back if the Left Panel is still in first time startup and no back up steps control has 
			// ever been created.
			if(_BackupStepsControl != null)
			{
				// _CurrentMode is not changed here, so Step() still targets the backup steps.
				_BackupStepsControl.SendToBack();
				_BackupStepsControl.Enabled	=	false;
			}

			_BackupSubTabControl.Enabled	=	true;
			_BackupSubTabControl.BringToFront();
		}

		/// <summary>
		/// Sends the recover steps control to the back and disables it, then enables the recover SubTab
		/// and brings it to the front.
		/// </summary>
		public void DisplayRecoverSubTab()
		{
			// Hide the steps controls and use their buttons to get to the subcontrols.
			if(_RecoverStepsControl != null)
			{
				_RecoverStepsControl.SendToBack();
				_RecoverStepsControl.Enabled	=	false;
			}
			_RecoverSubTabControl.Enabled	=	true;
			_RecoverSubTabControl.BringToFront();
		}

		public void DisplayRecoverSteps()
		{
			// Clear the subcontrol
			if(_RecoverSubTabControl != null)
			{
				_RecoverSubTabControl.Reset();
				_RecoverSubTabControl.Enabled	=	false;
			}

			if(_RecoverStepsControl != null)
			{
				_RecoverStepsControl.Enabled	=	true;
			}

			if(_BackupSubTabControl != null)
			{
				_BackupSubTabControl.Enabled	=	false;
			}

			if(_BackupStepsControl != null)
			{
				_BackupStepsControl.Enabled		=	false;
			}


			if(_RecoverStepsControl != null)
			{
				_RecoverStepsControl.Size		=	_TabPanel.Size;
				_RecoverStepsControl.Location	=	_TabPanel.Location;

				_RecoverStepsControl.Reset();
				_RecoverStepsControl.BringToFront();
				_RecoverStepsControl.TabIndex	=	0;
				_CurrentMode					=	Mode.Recover;
				return;
			}// end of existing recover control

			_RecoverStepsControl					=	new RecoverStepsControl();
			_RecoverStepsControl.ButtonPressedEvent	+=	new ButtonPressedEventHandler(this.OnStepButtonPress);
			_RecoverStepsControl.CancelRecover		+=	new EventHandler(this.CancelButton_Click);

			this.Controls.Add(_RecoverStepsControl);

			_RecoverStepsControl.Size		=	_TabPanel.Size;
			_RecoverStepsControl.Location	=	_TabPanel.Location;
			_RecoverStepsControl.BringToFront();
			_RecoverStepsControl.TabIndex	=	0;
			_CurrentMode					=	Mode.Recover;

		}// end of DisplayRecoverSteps()
        #endregion
		#region	Properties
        /// <summary>
        /// Set to LeftPanelControl.Backup or LeftPanelControl.Recover to control tasks accordingly.
        /// </summary>
        public Mode CurrentMode
		{
			get
			{
				return _CurrentMode;
			}
			set
			{
				_CurrentMode	=	value;
			}
		}
        
		/// <summary>
		/// Set to LeftPanelControl.TabView.Backup or LeftControl.TabView.Recover to control tasks accordingly.
		/// </summary>
		public TabView CurrentTab
		{
			get
			{
				return _CurrentTab;
			}
			set
			{
				_CurrentTab	=	value;
			}
		}

		/// <summary>
		/// Enables and disables the Image Selection button in the RecoverStepsControl.  If enabled will send a ButtonPressedEvent
		/// with the button pressed if it is pressed.
		/// </summary>
		public bool RecoverImageSelectionEnabled
		{
			get
			{
				// This throws NullReferenceException until DisplayRecoverSteps has created
				// _RecoverStepsControl.
				return _RecoverStepsControl.SelectImagesButtonEnabled;
			}
			set
			{
				_RecoverStepsControl.SelectImagesButtonEnabled	=	value;
			}
		}

		/// <summary>
		/// Enables and disables the Recover Summary button in the RecoverStepsControl.  If enabled will send a ButtonPressedEvent
		/// with the button pressed if it is pressed.
		/// </summary>
		public bool RecoverSummaryEnabled
		{
			get
			{
				return _RecoverStepsControl.RecoverySummaryButtonEnabled;
			}
			set
			{
				_RecoverStepsControl.RecoverySummaryButtonEnabled	=	value;
			}
		}


		/// <summary>
		/// Enables and disables the ChoseDestination button in the BackupStepsControl.  If enabled will send a ButtonPressedEvent
		/// with the button pressed if it is pressed.
		/// </summary>
		public bool BackupDestinationEnabled
		{
			get
			{
				// This throws NullReferenceException until DisplayBackupSteps has created
				// _BackupStepsControl.
				return _BackupStepsControl.BackupDestinationButtonEnabled;
			}
			set
			{
				_BackupStepsControl.BackupDestinationButtonEnabled	=	value;
			}
		}

		/// <summary>
		/// Enables and disables the Summary button in the BackupStepsControl.  If enabled will send a ButtonPressedEvent
		/// with the button pressed if it is pressed.
		/// </summary>
		public bool BackupSummaryEnabled
		{
			get
			{
				return _BackupStepsControl.BackupSummaryButtonEnabled;
			}
			set
			{
				_BackupStepsControl.BackupSummaryButtonEnabled	=	value;
			}
		}

		/// <summary>
		/// Enables and disables the Backup Settings button in the BackupStepsControl.  If enabled will send a ButtonPressedEvent
		/// with the button pressed if it is pressed.
		/// </summary>
		public bool BackupSettingsEnabled
		{
			get
			{
				return _BackupStepsControl.BackupSettingsButtonEnabled;
			}
			set
			{
				_BackupStepsControl.BackupSettingsButtonEnabled	=	value;
			}
		}
        #endregion

		#region	Public Methods

		
		/// <summary>
		/// given a direction of +1, -1, 0, will step forward and backward depending on the current tab.  If 0 then
		/// it goes to the first step according to the current tab.
		/// </summary>
		/// <param name="direction"></param>
		public void Step(int direction)
		{
			// In Mode.None nothing happens. _CurrentBackupStep and _CurrentRecoverStep are not
			// changed here either; they follow the ButtonValue that comes back through
			// OnStepButtonPress.
			int targetStep;

			if(this._CurrentMode==Mode.Backup)
			{

				// Make sure that we aren't off the ends of our number array

				if(direction==0)
				{
					// Zero always jumps to step 1, whatever the current step is.
					targetStep	=	1;
				} 
				else
				{
					// Example: current 2 with +1 gives 3, which clicks BackupSteps[2] = 3. Current
					// 3 with +1 gives 4, which is out of range and is ignored.
					targetStep	=	this._CurrentBackupStep+direction;
				}

				// -1 b/c we are numbering by strating from 1 and C# starts from 0.
				if((targetStep-1)>=0 && (targetStep-1)<=(this.BackupSteps.Length-1))
				{
					this._BackupStepsControl.ButtonClick(this.BackupSteps[targetStep-1]);
				}// end of the current steps are on the array
			}
			else if(this._CurrentMode==Mode.Recover)
			{

				// Make sure that we aren't off the ends of our number array

				if(direction==0)
				{
					targetStep	=	1;
				} 
				else
				{
					targetStep	=	this._CurrentRecoverStep+direction;
				}

				// -1 b/c we are numbering by strating from 1 and C# starts from 0.
				if((targetStep-1)>=0 && (targetStep-1)<=(this.RecoverSteps.Length-1))
				{
					// Same bounds rule as the backup branch, but the entry is a button name.
					this._RecoverStepsControl.ButtonClick(this.RecoverSteps[targetStep-1]);
				}// end of the current steps are on the array

			}
		}// end of Step

        #endregion

		#region	Event Handlers
			/// <summary>
			/// Propagates a TabChangedEvent with either ButtonPressedEventArgs.Mode.Backup or ButtonPressedEventArgs.Mode.Recover
			/// </summary>
			/// <param name="newTab"></param>
			protected virtual	void		OnTabChange(TabView newTab)
			{

				// Only the other tab's controls are reset, disabled and sent back. The new tab's
				// steps control is left as it is.
				if(newTab == TabView.Backup)
				{

					if(_RecoverStepsControl!=null)
					{
						_RecoverStepsControl.Reset();
						_RecoverStepsControl.Enabled	=	false;
						_RecoverStepsControl.SendToBack();
					}
					if(_RecoverSubTabControl!=null)
					{
						_RecoverSubTabControl.Reset();
						_RecoverSubTabControl.Enabled	=	false;
					}

					if(_BackupSubTabControl!=null)
					{
						_BackupSubTabControl.Enabled	=	true;
					}

					ButtonPressedEventArgs newArgs	=	new ButtonPressedEventArgs(ButtonPressedEventArgs.Mode.Backup);
					// This is raised without a null check, so a TabChangeEvent listener is
					// required.
					TabChangeEvent(this,newArgs);

				}
				else if(newTab == TabView.Recover)
				{
					if(_BackupStepsControl!=null)
					{
						_BackupStepsControl.Reset();
						_BackupStepsControl.Enabled	=	false;
						_BackupStepsControl.SendToBack();
					}

					if(_BackupSubTabControl!=null)
					{
						_BackupSubTabControl.Reset();
						_BackupSubTabControl.Enabled	=	false;
					}


					if(_RecoverSubTabControl!=null)
					{
						_RecoverSubTabControl.Enabled	=	true;
					}

					ButtonPressedEventArgs newArgs	=	new ButtonPressedEventArgs(ButtonPressedEventArgs.Mode.Recover);
					TabChangeEvent(this,newArgs);
				}

				return;

			}// end of OnTabChange

			/// <summary>
			/// Passes the ButtonPressedEvent from the step controls on up the inheritance chain, and records the step
			/// we are currently at.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void OnStepButtonPress(Object sender, ButtonPressedEventArgs e)
			{
				// The event is raised before the step is recorded, so handlers that read state
				// still see the previous step.
				StepButtonPressedEvent(this,e);

				// The button value is stored as the step number. It must therefore match the
				// 1-based positions used by Step().
				if(this._CurrentMode==Mode.Backup)
				{
					this._CurrentBackupStep	=	e.ButtonValue;
				}

				if(this._CurrentMode==Mode.Recover)
				{
					this._CurrentRecoverStep	=	e.ButtonValue;
				}
			}// end of OnStepButtonPress 

			 /// <summary>
			 /// Propagates the ButtonPressedEvents from the Cancel button and the status
			 /// windows in the sub tab controls up the inheritance chain.
			 /// </summary>
			 /// <param name="sender"></param>
			 /// <param name="e"></param>
			private void OnTaskButtonPress(Object sender, ButtonPressedEventArgs e)
			{
				TaskButtonPressedEvent(this,e);
			}// end of OnTaskButtonPress

			private void CancelButton_Click(Object sender, EventArgs e)
			{
				// reset the subtab controls when we swap back to the subtabs.
				if(this._CurrentTab==TabView.Backup)
				{
					// This goes by _CurrentTab, not _CurrentMode. It raises TabChangeEvent even
					// though the tab does not change, then resets the sub-tab and shows it in
					// front of the steps.
					this.OnTabChange(TabView.Backup);
					this._BackupSubTabControl.Reset();
					DisplayBackupSubTab();

				} else if(this._CurrentTab==TabView.Recover)
				{
					this.OnTabChange(TabView.Recover);
					this._RecoverSubTabControl.Reset();
					DisplayRecoverSubTab();
				}

				
			}// end of CancelButton_Click

			private void _TabHeader_ViewChanged(Object sender, TabChangedEventArgs args)
			{
				if(args.NewTab == _BackupTab)
				{
					// _CurrentTab is updated before OnTabChange, so TabChangeEvent listeners
					// reading CurrentTab see the new tab. Any other tab is ignored.
					_CurrentTab	=	TabView.Backup;
					OnTabChange(TabView.Backup);

				}// end of args BackupTab

				else if(args.NewTab == _RecoverTab)
				{
					_CurrentTab	=	TabView.Recover;
					OnTabChange(TabView.Recover);
				}// end of args RecoverTab

			}// end of _TabHeader_ViewChanged

			/// <summary>
			/// Loads the OV skin colors for the panel, the tab header and the tab panel.  Called in OnHandleCreated
			/// </summary>
			private void LoadOVColors()
			{

				Color NewColor;

				// Colours are looked up by name from the skin, so a name missing from the skin
				// affects the whole panel.
				NewColor				=	IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey1");
				this.BackColor			=	NewColor;
				_TabHeader.BackColor	=	NewColor;

				NewColor		=	IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
				_TabPanel.BackColor		=	NewColor;
                
			}// end of LoadOVColors
		/// <summary>
		/// The steps controls are not anchored, so their size follows _TabPanel by hand. Their
		/// location is set only when they are displayed.
		/// </summary>
		private void LeftPanelControl_Resize(object sender, System.EventArgs e)
		{
			// Resize the step controls.

			if(_BackupStepsControl != null)
			{
				_BackupStepsControl.Size	=	_TabPanel.Size;
			}

			if(_RecoverStepsControl != null)
			{
				_RecoverStepsControl.Size	=	_TabPanel.Size;
			}
		}// end of LeftPanelControl_Resize

        #endregion

        #region	Windows code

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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LeftPanelControl));
			this._TabHeader = new IXVEVO.CUE.Windows.Controls.OneVoice.TabHeader();
			this._BackupTab = new IXVEVO.CUE.Windows.Controls.OneVoice.Tab();
			this._RecoverTab = new IXVEVO.CUE.Windows.Controls.OneVoice.Tab();
			this._TabPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._TabHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TabHeader
			// 
			this._TabHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._TabHeader.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._TabHeader.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._TabHeader.Controls.Add(this._BackupTab);
			this._TabHeader.Controls.Add(this._RecoverTab);
			this._TabHeader.Font = ((System.Drawing.Font)(resources.GetObject("_TabHeader.Font")));
			this._TabHeader.Location = ((System.Drawing.Point)(resources.GetObject("_TabHeader.Location")));
			this._TabHeader.Name = "_TabHeader";
			this._TabHeader.Size = ((System.Drawing.Size)(resources.GetObject("_TabHeader.Size")));
			this._TabHeader.TabIndex = 6;
			// 
			// _BackupTab
			// 
			this._BackupTab.Cursor = System.Windows.Forms.Cursors.Hand;
			this._BackupTab.Font = ((System.Drawing.Font)(resources.GetObject("_BackupTab.Font")));
			this._BackupTab.Location = ((System.Drawing.Point)(resources.GetObject("_BackupTab.Location")));
			this._BackupTab.Name = "_BackupTab";
			this._BackupTab.PreviousNeighborOffset = new System.Drawing.Size(0, 0);
			this._BackupTab.Size = ((System.Drawing.Size)(resources.GetObject("_BackupTab.Size")));
			this._BackupTab.TabButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.TabButtonStyleEnum.Home;
			this._BackupTab.TabIndex = 0;
			this._BackupTab.TabState = IXVEVO.CUE.Windows.Controls.OneVoice.TabStateEnum.NOT_SELECTED;
			this._BackupTab.Text = resources.GetString("_BackupTab.Text");
			// 
			// _RecoverTab
			// 
			this._RecoverTab.Cursor = System.Windows.Forms.Cursors.Hand;
			this._RecoverTab.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverTab.Font")));
			this._RecoverTab.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverTab.Location")));
			this._RecoverTab.Name = "_RecoverTab";
			this._RecoverTab.PreviousNeighborOffset = new System.Drawing.Size(0, 0);
			this._RecoverTab.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverTab.Size")));
			this._RecoverTab.TabButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.TabButtonStyleEnum.Home;
			this._RecoverTab.TabIndex = 1;
			this._RecoverTab.TabState = IXVEVO.CUE.Windows.Controls.OneVoice.TabStateEnum.NOT_SELECTED;
			this._RecoverTab.Text = resources.GetString("_RecoverTab.Text");
			// 
			// _TabPanel
			// 
			this._TabPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TabPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._TabPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._TabPanel.Font = ((System.Drawing.Font)(resources.GetObject("_TabPanel.Font")));
			this._TabPanel.Location = ((System.Drawing.Point)(resources.GetObject("_TabPanel.Location")));
			this._TabPanel.Name = "_TabPanel";
			this._TabPanel.Size = ((System.Drawing.Size)(resources.GetObject("_TabPanel.Size")));
			this._TabPanel.TabIndex = 2;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Primary;
			this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
			this._CancelButton.Image = null;
			this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
			this._CancelButton.TabIndex = 3;
			this._CancelButton.Text = resources.GetString("_CancelButton.Text");
			// 
			// LeftPanelControl
			// 
			this.Controls.Add(this._TabHeader);
			this.Controls.Add(this._TabPanel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "LeftPanelControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Resize += new System.EventHandler(this.LeftPanelControl_Resize);
			this._TabHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}// end of LeftPanelControl
}// end of IXVEVO.CUE.Gallery.Backup
