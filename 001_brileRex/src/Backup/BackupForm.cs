/*
 * Hosts a two-mode backup and recover wizard inside one tab of a gallery framework. Activate lends
 * two panels to the framework's control-area and work-area parents, and DeActivate takes them
 * back. The left panel raises step, task and tab events. OnStep maps button values 1 to 3 onto
 * Display methods, and each of those creates its page on first use, adds it to the work area, and
 * on later visits refreshes it and brings it to the front. Pages send navigation back through the
 * left panel, and their selection events switch the left panel's step buttons on and off. One
 * BackupSession is shared by the backup pages, and its Dwriter is passed to the recover pages.
 * SetTray must run before Activate, and Activate before DeActivate, ShowHelp, HelpMenuItemLabel or
 * any tab event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Interfaces;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Utilities.InteropServices;
using IXVEVO.CUE.Utilities.Diagnostics;
using IXVEVO.CUE.Utilities;
using IXVEVO.CUE.Gallery.Framework.Tray;
using IXVEVO.CUE.Gallery.ImageManager;
using IXVEVO.CUE.Gallery.ImageVault;
using IXVEVO.CUE.Gallery.QueryCancelAutoplay;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Gallery.BurnWrapper;
using IXVEVO.CETI.Components.Interop;
using IXVEVO.CUE.Utilities.InteropServices.FliteRecorder;

namespace IXVEVO.CUE.Gallery.Backup
{
    /// <summary>
    /// Interface to Backup and Restore Component
    /// </summary>
    public class BackupForm : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form, IHelp, IGalleryComponent2
    {
        #region Construction and Destruction
        /// <summary>
        /// Constructor
        /// </summary>
        public BackupForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose; the finalizer path goes
            // straight to the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Private Data 
        /// <summary>
        /// Added to the framework's control-area parent on Activate and removed on DeActivate; it
        /// holds the left panel.
        /// </summary>
        private System.Windows.Forms.Panel _ControlAreaPanel;
        /// <summary>
        /// Added to the framework's work-area parent on Activate and removed on DeActivate; it
        /// holds the WorkareaControl that stacks every wizard page.
        /// </summary>
        private System.Windows.Forms.Panel _WorkAreaPanel;
        private const int _HelpHomeID = 1001;
        /// <summary>
        /// Cast to TapasCode when ShowHelp launches help.
        /// </summary>
        private const int _HelpBackupID = 10580;
        private const int _HelpTroubleshootingID = 10050;
        /// <summary>
        /// Passed as the first argument to AdjustTrackedItem in ShowHelp.
        /// </summary>
        private const string _FRContextID = "#Velvito-Calmelix";

        /// <summary>
        /// Set by Activate; ShowHelp reads the main window handle from it, so help needs a prior
        /// Activate.
        /// </summary>
        private IXVEVO.CUE.Gallery.Interfaces.IGalleryFramework _Framework;

        // Activate params.
        private System.Windows.Forms.Control _ControlAreaParentControl;
        /// <summary>
        /// Kept so DeActivate removes the panels from the same parents Activate added them to.
        /// </summary>
        private System.Windows.Forms.Control _WorkAreaParentControl;
        private System.Windows.Forms.StatusBar _ParentStatusBar;
        private string _Args;

        /// <summary>
        /// Reassigned on every Activate; HelpMenuItemLabel and OnTabChange read it and depend on
        /// Activate having run once.
        /// </summary>
        private Resources _Resources;

        // Work Area User Controls
        private WorkareaControl _WorkareaControl;

        // Item Tray user control
        private ItemTray _ItemTray;

        // Controls Area User Controls
        private LeftPanelControl _LeftPanelControl;

        // Bakup User Controls 
        private BackupIntroControl _BackupIntroControl;
        /// <summary>
        /// Each page control is created lazily by its Display method and kept for the form's
        /// lifetime, so revisiting a step reuses the same instance and its state.
        /// </summary>
        private RecoverIntroControl _RecoverIntroControl;
        private BackupSettingsControl _BackupSettingsControl;
        private BackupDestinationControl _BackupDestinationControl;
        private BackupSummaryControl _BackupSummaryControl;

        /// <summary>
        /// Loaded in InitializeComponent and docked to the bottom by InitializeStatus.
        /// </summary>
        private System.Windows.Forms.StatusBar _StatusBar;

        // Backup User Controls
        PrintDiscLabelControl _PrintDiscLabelControl;
        /// <summary>
        /// Created on the first press of backup task 3 and only brought to the front afterwards.
        /// </summary>
        PrintCaseInsertControl _PrintCaseInsertControl;
 
        /// <summary>
        /// Created on the first press of backup task 4; its list is repopulated on every display.
        /// </summary>
        BackupHistoryControl _BackupHistoryControl;

        
        // Recover User Controls
        RecoverItemsControl _RecoverItemsControl;
        /// <summary>
        /// Built from the items page's RecoverSources, so it is first shown after the items page
        /// exists.
        /// </summary>
        RecoverImageSelectorControl _RecoverImageSelectorControl;
        RecoverSummaryControl _RecoverSummaryControl;

		// misc
		private BackupSession _BackupSession;
		/// <summary>
		/// Created on demand by InitFliteRec on the first ShowHelp; stays null if construction
		/// failed.
		/// </summary>
		private HPDArCFliteRecClass _FliteRecorder;
        /// <summary>
        /// Once true, InitFliteRec makes no further attempt to create the recorder.
        /// </summary>
        private bool _FliteRecorderNotPresent = false;

        /// <summary>
        /// Recomputed from the vault setting on each press of recover task 2.
        /// </summary>
        bool _VaultOn;
        /// <summary>
        /// False until the destination page reports a selection; OnStep allows backup step 3 only
        /// while it is true.
        /// </summary>
        private bool _ValidDestination = false;

        /// <summary>
        /// Nothing in this class assigns it, so Dispose finds it null.
        /// </summary>
        private System.ComponentModel.Container components = null;
    #endregion
        #region Public Functions		we must implement IGalleryComponent

		/// <summary>
		/// Initialize the component
		/// </summary>
		public void Initialize()
		{
		}

        /// <summary>
        /// Activate the component
        /// </summary>
        public void Activate(IGalleryFramework2 framework, System.Windows.Forms.Control controlParent, System.Windows.Forms.Control workareaParent, string args)
        {
            // Stored for ShowHelp's window handle.
            _Framework = framework;
            
            ImageManager.ImageManager.SetCatalogActive();

            // The tray is given state true but hidden while this tab is active; DeActivate
            // reverses both. _ItemTray must already be set by SetTray.
            _ItemTray.SetTrayState(true);
            _ItemTray.SetTrayVisibility(false);

            _Args = args;
            _ControlAreaParentControl = controlParent;
            _WorkAreaParentControl = workareaParent;

            _ParentStatusBar = framework.GalleryStatusBar();

            // The session is created once and kept across activations. If construction throws, the
            // message is traced and Activate continues with a null session; OkToDeactivate,
            // OkToTerminate and DisplayBackupIntro treat null as idle.
            try
            {
                if (_BackupSession == null)
                {
                    _BackupSession = new BackupSession();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }

            // The left panel must exist first, because InitializeWorkArea reads its CurrentTab to
            // choose which intro page to show.
            InitializeLeftPanel();
            InitializeStatus();
            InitializeWorkArea();
            _ControlAreaPanel.Visible = true;
            _WorkAreaPanel.Visible = true;

            {
                // _Resources is first assigned here, which is why the help label and tab handlers
                // need a prior Activate.
                _Resources = ResourcesFactory.Resources;
                string appTitle = _Resources.StringResourceManager.GetString(Resources.TabText);
                framework.SetTitleBar(appTitle);
            }

            // Each panel is undocked and sized to its parent before being added, then docked Fill
            // so it follows later resizes of that parent.
            _ControlAreaPanel.Dock = DockStyle.None;
            _ControlAreaPanel.Width = controlParent.Width;
            _ControlAreaPanel.Height = controlParent.Height;
            _ControlAreaPanel.Left = 0;
            
            _WorkAreaPanel.Dock = DockStyle.None;
            _WorkAreaPanel.Width = workareaParent.Width;
            _WorkAreaPanel.Height = workareaParent.Height;
            _WorkAreaPanel.Left = 0;
            
            controlParent.Controls.Add(_ControlAreaPanel);
            _ControlAreaPanel.Dock = DockStyle.Fill;
            _ControlAreaPanel.Refresh();
            
            workareaParent.Controls.Add(_WorkAreaPanel);

            _WorkAreaPanel.Dock = DockStyle.Fill;
            _WorkAreaPanel.Refresh();

            // Null only if InitializeLeftPanel did not create it; the guard keeps a refresh from
            // failing in that case.
            if (_LeftPanelControl != null)
            {
                _LeftPanelControl.RefreshButtons();
            }
            // Vault preference changes are blocked and the autoplay handler registered only while
            // this tab is active; DeActivate restores both in the same pairing.
            ImageVault.ImageVault.ChangePreferencesEnabled = false;
			IXVEVO.CUE.Gallery.QueryCancelAutoplay.QCA.Register();
		}

        /// <summary>
        /// DeActivate the component
        /// </summary>
        public void DeActivate(string switchingToThisTab)
        {
            // The panels are detached but not disposed, so the next Activate re-adds the same
            // instances and every page keeps its state. This reads parents stored by Activate.
            if (_ControlAreaParentControl.Controls.Contains(_ControlAreaPanel))
            {
                _ControlAreaParentControl.Controls.Remove(_ControlAreaPanel);
            }

            if (_WorkAreaParentControl.Controls.Contains(_WorkAreaPanel))
            {
                _WorkAreaParentControl.Controls.Remove(_WorkAreaPanel);
            }

            // reset the tray
            _ItemTray.SetTrayState(false);
            // Undoes Activate's tray settings, then checks thumbnails now that the tray is visible
            // again.
            _ItemTray.SetTrayVisibility(true);
            _ItemTray.VerifyAllThumbnailsUpToDate();
            // end reset the tray

            ImageVault.ImageVault.ChangePreferencesEnabled = true;
			// Pairs with the Register call in Activate.
			IXVEVO.CUE.Gallery.QueryCancelAutoplay.QCA.Revoke();
		}

		/// <summary>
		/// Determine whether its ok to deactivate this component
		/// </summary>
		/// <returns></returns>
		public bool OkToDeactivate()
		{
			// Leaving the tab is refused only while the session reports a backup in progress; a
			// null session counts as idle.
			return _BackupSession == null || _BackupSession.BackupInProgress == false;
		}

		/// <summary>
        /// Determine if the component can terminate 
        /// </summary>
        /// <returns></returns>
		public bool OkToTerminate()
		{
			// Same rule as OkToDeactivate: termination waits only for a running backup.
			return _BackupSession == null || _BackupSession.BackupInProgress == false;
		}

		/// <summary>
		/// Terminate the component
		/// </summary>
		public void Terminate()
		{
		}
		
		/// <summary>
		/// For compatibility with IGalleryComponent2 in Gallery 5.0
		/// </summary>
		public void SaveState()
		{
		}

		/// <summary>
		/// For compatibility with IGalleryComponent2 in Gallery 5.0
		/// </summary>
		public void RestoreState()
		{
		}

		/// <summary>
		/// For compatibility with IGalleryComponent2 in Gallery 5.0
		/// </summary>
        public void SetTray(IXVEVO.CUE.Gallery.Framework.Tray.ItemTray tray)
		{
			// Passing the tray already held does nothing; any other value, null included, replaces
			// it.
			if (_ItemTray == tray) { return; }
			_ItemTray = tray;
        }
        #endregion
        #region Public functions		we must also implement IHelp

		/// <summary>
		/// For IHelp
		/// </summary>
		public void TurnOnDoNotShowDialogs()
		{
		}

        /// <summary>
        /// Return help menu item
        /// </summary>
        /// <returns></returns>
        public string HelpMenuItemLabel()
        {
            // Reads _Resources, which is null until the first Activate.
            return (_Resources.StringResourceManager.GetString(Resources.BackupTabHelp));
        }

        /// <summary>
        /// Show HTML Help and Flite Recorder help item
        /// </summary>
        public void ShowHelp()
        {
            // Show HTML Help
            Tapas.LaunchHelp(_Framework.GetMainWindowHandle(), IntPtr.Zero, (TapasCode)_HelpBackupID);
			// Help is launched first, then a usage count is adjusted. The recorder is created at
			// most once, and not again after a failed creation.
			if (_FliteRecorderNotPresent == false && _FliteRecorder == null)
			{
				InitFliteRec();
			}

			if (_FliteRecorder != null)
			{
				// Recorder failures are swallowed so they never disturb the help display.
				try
				{
					_FliteRecorder.AdjustTrackedItem(_FRContextID,
						HPCUE_TrackedSetEnum.HPCUE_TrackedSetEnum_SWC_MI_HELPLAUNCHES,
						FliteRecorder.HPAiO_SWCStrMIHelpLaunches, FliteRecorder.SwimContentArea, FliteRecorder.SwimApplication);
				}
				catch (Exception)
				{
				}
			}
		}


		/// <summary>
		/// Designer layout: both panels and the status bar take every property from the localized
		/// resources of BackupForm, so a localized resource set can change layout. The Dock values
		/// loaded here are later overridden by Activate and InitializeStatus, and the control-area
		/// Resize is wired to _ControlAreaPanel_Resize.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof(BackupForm) );
			this._ControlAreaPanel = new System.Windows.Forms.Panel();
			this._WorkAreaPanel = new System.Windows.Forms.Panel();
			this._StatusBar = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// _ControlAreaPanel
			// 
			this._ControlAreaPanel.AccessibleDescription = resources.GetString( "_ControlAreaPanel.AccessibleDescription" );
			this._ControlAreaPanel.AccessibleName = resources.GetString( "_ControlAreaPanel.AccessibleName" );
			this._ControlAreaPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "_ControlAreaPanel.Anchor" ) ) );
			this._ControlAreaPanel.AutoScroll = ( (bool)( resources.GetObject( "_ControlAreaPanel.AutoScroll" ) ) );
			this._ControlAreaPanel.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "_ControlAreaPanel.AutoScrollMargin" ) ) );
			this._ControlAreaPanel.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "_ControlAreaPanel.AutoScrollMinSize" ) ) );
			this._ControlAreaPanel.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "_ControlAreaPanel.BackgroundImage" ) ) );
			this._ControlAreaPanel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "_ControlAreaPanel.Dock" ) ) );
			this._ControlAreaPanel.Enabled = ( (bool)( resources.GetObject( "_ControlAreaPanel.Enabled" ) ) );
			this._ControlAreaPanel.Font = ( (System.Drawing.Font)( resources.GetObject( "_ControlAreaPanel.Font" ) ) );
			this._ControlAreaPanel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "_ControlAreaPanel.ImeMode" ) ) );
			this._ControlAreaPanel.Location = ( (System.Drawing.Point)( resources.GetObject( "_ControlAreaPanel.Location" ) ) );
			this._ControlAreaPanel.Name = "_ControlAreaPanel";
			this._ControlAreaPanel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "_ControlAreaPanel.RightToLeft" ) ) );
			this._ControlAreaPanel.Size = ( (System.Drawing.Size)( resources.GetObject( "_ControlAreaPanel.Size" ) ) );
			this._ControlAreaPanel.TabIndex = ( (int)( resources.GetObject( "_ControlAreaPanel.TabIndex" ) ) );
			this._ControlAreaPanel.Text = resources.GetString( "_ControlAreaPanel.Text" );
			this._ControlAreaPanel.Visible = ( (bool)( resources.GetObject( "_ControlAreaPanel.Visible" ) ) );
			this._ControlAreaPanel.Resize += new System.EventHandler(this._ControlAreaPanel_Resize);
			// 
			// _WorkAreaPanel
			// 
			this._WorkAreaPanel.AccessibleDescription = resources.GetString( "_WorkAreaPanel.AccessibleDescription" );
			this._WorkAreaPanel.AccessibleName = resources.GetString( "_WorkAreaPanel.AccessibleName" );
			this._WorkAreaPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "_WorkAreaPanel.Anchor" ) ) );
			this._WorkAreaPanel.AutoScroll = ( (bool)( resources.GetObject( "_WorkAreaPanel.AutoScroll" ) ) );
			this._WorkAreaPanel.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "_WorkAreaPanel.AutoScrollMargin" ) ) );
			this._WorkAreaPanel.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "_WorkAreaPanel.AutoScrollMinSize" ) ) );
			this._WorkAreaPanel.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "_WorkAreaPanel.BackgroundImage" ) ) );
			this._WorkAreaPanel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "_WorkAreaPanel.Dock" ) ) );
			this._WorkAreaPanel.Enabled = ( (bool)( resources.GetObject( "_WorkAreaPanel.Enabled" ) ) );
			this._WorkAreaPanel.Font = ( (System.Drawing.Font)( resources.GetObject( "_WorkAreaPanel.Font" ) ) );
			this._WorkAreaPanel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "_WorkAreaPanel.ImeMode" ) ) );
			this._WorkAreaPanel.Location = ( (System.Drawing.Point)( resources.GetObject( "_WorkAreaPanel.Location" ) ) );
			this._WorkAreaPanel.Name = "_WorkAreaPanel";
			this._WorkAreaPanel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "_WorkAreaPanel.RightToLeft" ) ) );
			this._WorkAreaPanel.Size = ( (System.Drawing.Size)( resources.GetObject( "_WorkAreaPanel.Size" ) ) );
			this._WorkAreaPanel.TabIndex = ( (int)( resources.GetObject( "_WorkAreaPanel.TabIndex" ) ) );
			this._WorkAreaPanel.Text = resources.GetString( "_WorkAreaPanel.Text" );
			this._WorkAreaPanel.Visible = ( (bool)( resources.GetObject( "_WorkAreaPanel.Visible" ) ) );
			// 
			// _StatusBar
			// 
			this._StatusBar.AccessibleDescription = resources.GetString( "_StatusBar.AccessibleDescription" );
			this._StatusBar.AccessibleName = resources.GetString( "_StatusBar.AccessibleName" );
			this._StatusBar.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "_StatusBar.Anchor" ) ) );
			this._StatusBar.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "_StatusBar.BackgroundImage" ) ) );
			this._StatusBar.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "_StatusBar.Dock" ) ) );
			this._StatusBar.Enabled = ( (bool)( resources.GetObject( "_StatusBar.Enabled" ) ) );
			this._StatusBar.Font = ( (System.Drawing.Font)( resources.GetObject( "_StatusBar.Font" ) ) );
			this._StatusBar.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "_StatusBar.ImeMode" ) ) );
			this._StatusBar.Location = ( (System.Drawing.Point)( resources.GetObject( "_StatusBar.Location" ) ) );
			this._StatusBar.Name = "_StatusBar";
			this._StatusBar.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "_StatusBar.RightToLeft" ) ) );
			this._StatusBar.Size = ( (System.Drawing.Size)( resources.GetObject( "_StatusBar.Size" ) ) );
			this._StatusBar.TabIndex = ( (int)( resources.GetObject( "_StatusBar.TabIndex" ) ) );
			this._StatusBar.Text = resources.GetString( "_StatusBar.Text" );
			this._StatusBar.Visible = ( (bool)( resources.GetObject( "_StatusBar.Visible" ) ) );
			// 
			// BackupForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = ( (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) ) );
			this.Controls.Add( this._StatusBar );
			this.Controls.Add( this._WorkAreaPanel );
			this.Controls.Add( this._ControlAreaPanel );
			this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
			this.MaximumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) ) );
			this.MinimumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) ) );
			this.Name = "BackupForm";
			this.StartPosition = ( (System.Windows.Forms.FormStartPosition)( resources.GetObject( "$this.StartPosition" ) ) );
			this.Text = resources.GetString( "$this.Text" );
			this.ResumeLayout( false );
		}


		#endregion

		#region Private functions


        /// <summary>
        /// Instantiates the left panel Control
        /// </summary>
        private void InitializeLeftPanel()
        {
            // Created only once. Each -= before += keeps a handler attached at most once per
            // event.
            if (_LeftPanelControl == null)
            {
                _LeftPanelControl = new LeftPanelControl();


                // Register to see when a button is pressed
                _LeftPanelControl.StepButtonPressedEvent -= new ButtonPressedEventHandler(OnStep);
                _LeftPanelControl.StepButtonPressedEvent += new ButtonPressedEventHandler(OnStep);
                // Register to see when a button is pressed
                _LeftPanelControl.TaskButtonPressedEvent -= new ButtonPressedEventHandler(OnTaskChange);
                _LeftPanelControl.TaskButtonPressedEvent += new ButtonPressedEventHandler(OnTaskChange);


                // Register to see when a tab has changed
                _LeftPanelControl.TabChangeEvent -= new ButtonPressedEventHandler(OnTabChange);
                _LeftPanelControl.TabChangeEvent += new ButtonPressedEventHandler(OnTabChange);

                // Docked Fill inside the control-area panel; _ControlAreaPanel_Resize also copies
                // that panel's size onto it.
                _ControlAreaPanel.Controls.Add(_LeftPanelControl);
                _LeftPanelControl.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Instantiates the  Status Control
        /// </summary>
        private void InitializeStatus()
        {
            // Overrides the resource-loaded Dock so the status bar sits at the bottom.
            _StatusBar.Dock = DockStyle.Bottom;
        }

		/// <summary>
		/// Initialize the working area.
		/// </summary>
		private void InitializeWorkArea()
		{
            // On later activations the existing work area is resized to its parent and raised
            // instead of being rebuilt.
            if (_WorkareaControl != null)
			{
				_WorkareaControl.Size = _WorkareaControl.Parent.Size;
				_WorkareaControl.BringToFront();
			}
			else
			{
				_WorkareaControl = new WorkareaControl();
				_WorkAreaPanel.Controls.Add(_WorkareaControl);
				_WorkareaControl.Dock = DockStyle.Fill;
				_WorkareaControl.BringToFront();
			}

            // The intro page follows the left panel's current tab: Recover shows the recover
            // intro, any other tab the backup intro, and a missing left panel also gives the
            // backup intro.
            if (_LeftPanelControl != null)
            {
                if (_LeftPanelControl.CurrentTab == LeftPanelControl.TabView.Recover)
                {
                    _LeftPanelControl.DisplayRecoverSubTab();
                    DisplayRecoverIntro();
                }
                else
                {
                    _LeftPanelControl.DisplayBackupSubTab();
                    DisplayBackupIntro();
                }
            }
            else
            {
                DisplayBackupIntro();
            }
		}

		/// <summary>
		/// Display the Recover into control
		/// </summary>
		private void DisplayRecoverIntro()
		{
			// Same lazy pattern as every Display method: reuse and raise, or create, add through
			// AddContentPanel, then size. Sizing must follow the add, since Parent is null before
			// it.
			if (_RecoverIntroControl != null)
			{
				_RecoverIntroControl.Size = _RecoverIntroControl.Parent.Size;
				_RecoverIntroControl.BringToFront();
			}
			else
			{
				_RecoverIntroControl = new RecoverIntroControl();
				_WorkareaControl.AddContentPanel(_RecoverIntroControl);
				_RecoverIntroControl.Size = _RecoverIntroControl.Parent.Size;
				_RecoverIntroControl.BringToFront();
			}
		}

		/// <summary>
		/// Display the Backup intro control
		/// </summary>
		private void DisplayBackupIntro()
		{
            // The current cursor is saved and restored around the page work, showing a wait cursor
            // meanwhile. A reused intro page refreshes itself with GetStatus.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (_BackupIntroControl != null)
			{
				_BackupIntroControl.Size = _BackupIntroControl.Parent.Size;
                _BackupIntroControl.GetStatus();
				_BackupIntroControl.BringToFront();
			}
			else
			{
				_BackupIntroControl = new BackupIntroControl();
				_WorkareaControl.AddContentPanel(_BackupIntroControl);
				_BackupIntroControl.Size = _BackupIntroControl.Parent.Size;
				_BackupIntroControl.BringToFront();
			}

            Cursor.Current = currentCursor;

			// Every display of the backup intro resets the session's media kind to MountedDVD,
			// provided the session and its media info exist.
			if (_BackupSession != null && _BackupSession.CurrentMediaInfo != null)
			{
                _BackupSession.CurrentMediaInfo.Disc = MediaKind.MountedDVD;
			}
		}

		/// <summary>
		/// Display the Backup Settings control
		/// </summary>
		private void DisplayBackupSettings()
		{
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // A reused settings page reloads from the session. A new page is wired to OnNavigate
            // and OnBackupSettingsChanged, and the destination step is enabled only if the session
            // already counts files. For example, 0 files keeps it disabled until a settings change
            // reports a selection.
            if (_BackupSettingsControl != null)
			{
                _BackupSettingsControl.GetStatusFromBackupSession();
				_BackupSettingsControl.Size = _BackupSettingsControl.Parent.Size;
                _BackupSettingsControl.Select();
				_BackupSettingsControl.BringToFront();

                
			}
			else
			{
                _BackupSettingsControl = new BackupSettingsControl(_BackupSession);
                _BackupSettingsControl.ButtonPressedEvent += new ButtonPressedEventHandler(OnNavigate);
                _BackupSettingsControl.SettingsChangedEvent += new SettingsChangedEventHandler(OnBackupSettingsChanged);
				_WorkareaControl.AddContentPanel(_BackupSettingsControl);
                _BackupSettingsControl.Size = _BackupSettingsControl.Parent.Size;
                _BackupSettingsControl.Select();
				_BackupSettingsControl.BringToFront();
                if (_LeftPanelControl != null && _BackupSession != null)
                {
                    _LeftPanelControl.BackupDestinationEnabled = (_BackupSession.GetCurrentTotalFileCount() > 0);
                }
            }


            Cursor.Current = currentCursor;
		}

		/// <summary>
		/// Display the Backup Destination control
		/// </summary>
		private void DisplayBackupDestination()
		{
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // A reused destination page rescans drives. A new page sends drive changes to
            // OnBackupDestinationChanged, which sets _ValidDestination.
            if (_BackupDestinationControl != null)
			{
                _BackupDestinationControl.UpdateDriveInformation();
				_BackupDestinationControl.Size = _BackupDestinationControl.Parent.Size;
                _BackupDestinationControl.Select();
				_BackupDestinationControl.BringToFront();
			}
			else
			{
                _BackupDestinationControl = new BackupDestinationControl(_BackupSession);
                _BackupDestinationControl.NextPrevButtonPressedEvent += new ButtonPressedEventHandler(OnNavigate);
                _BackupDestinationControl.DriveSelectionChangedEvent += new DriveSelectedEventDelegate(OnBackupDestinationChanged);
                _WorkareaControl.AddContentPanel(_BackupDestinationControl);
				_BackupDestinationControl.Size = _BackupDestinationControl.Parent.Size;
                _BackupDestinationControl.Select();
				_BackupDestinationControl.BringToFront();
                _BackupDestinationControl.Refresh();
			}

            Cursor.Current = currentCursor;
		}

		/// <summary>
		/// Display the backup summary control
		/// </summary>
		private void DisplayBackupSummary()
		{
			// A reused summary page is prepared again for a backup run. A new one is wired so that
			// completion returns to the backup intro.
			if (_BackupSummaryControl != null)
			{
                _BackupSummaryControl.PrepareForBackup();
				_BackupSummaryControl.Size = _BackupSummaryControl.Parent.Size;
                _BackupSummaryControl.Select();
				_BackupSummaryControl.BringToFront();
			}
			else
			{
                _BackupSummaryControl = new BackupSummaryControl(_BackupSession);
                _BackupSummaryControl.BackupCompleteEvent += new BackupCompleteEventDelegate(OnBackupCompleteEvent);
                _BackupSummaryControl.ButtonPressedEvent += new ButtonPressedEventHandler(OnNavigate);
				_WorkareaControl.AddContentPanel(_BackupSummaryControl);
				_BackupSummaryControl.Size = _BackupSummaryControl.Parent.Size;
                _BackupSummaryControl.Select();
				_BackupSummaryControl.BringToFront();
			}
		}


		/// <summary>
		/// Display the Image Selector control
		/// </summary>
		private void DisplayImageSelector()
		{
            // The items page checks its selection before the selector reads its RecoverSources. A
            // reused selector gets the fresh sources and reloads its thumbnails.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (_RecoverItemsControl != null)
            {
                _RecoverItemsControl.VerifySelection();
            }

			if (_RecoverImageSelectorControl != null)
			{
                _RecoverImageSelectorControl.Size = _RecoverImageSelectorControl.Parent.Size;
                _RecoverImageSelectorControl.RecoverSources = _RecoverItemsControl.RecoverSources;
                _RecoverImageSelectorControl.GetThumbnails();
                _RecoverImageSelectorControl.Select();
				_RecoverImageSelectorControl.BringToFront();
			}
			else
			{
                _RecoverImageSelectorControl = new RecoverImageSelectorControl(_RecoverItemsControl.RecoverSources, _BackupSession.Dwriter);
                _RecoverImageSelectorControl.ButtonPressedEvent += new ButtonPressedEventHandler(OnNavigate);
                _RecoverImageSelectorControl.OnImageSelectionChanged += new ImagesSelectedEventDelegate(OnRecoverableImagesSelectionChanged);
                _WorkareaControl.AddContentPanel(_RecoverImageSelectorControl);
				_RecoverImageSelectorControl.Size = _RecoverImageSelectorControl.Parent.Size;
                _RecoverImageSelectorControl.Select();
				_RecoverImageSelectorControl.BringToFront();
            }

            Cursor.Current = currentCursor;
		}

		/// <summary>
		/// Display the Print Label template control
		/// </summary>
		private void DisplayPrintLabelTemplates()
		{
			// On reuse the label page is only raised, not resized.
			if (_PrintDiscLabelControl != null)
			{
				_PrintDiscLabelControl.BringToFront();
			}
			else
			{
				_PrintDiscLabelControl = new PrintDiscLabelControl();
				_WorkareaControl.AddContentPanel(_PrintDiscLabelControl);
				_PrintDiscLabelControl.Size = _PrintDiscLabelControl.Parent.Size;
				_PrintDiscLabelControl.BringToFront();
			}
		}

		/// <summary>
		/// Shows the case insert template page, created on first use and only raised afterwards,
		/// like the label page.
		/// </summary>
		private void DisplayPrintCaseInsertTemplates()
		{
			if (_PrintCaseInsertControl != null)
			{
				_PrintCaseInsertControl.BringToFront();
			}
			else
			{
				_PrintCaseInsertControl = new PrintCaseInsertControl();
				_WorkareaControl.AddContentPanel(_PrintCaseInsertControl);
				_PrintCaseInsertControl.Size = _PrintCaseInsertControl.Parent.Size;
				_PrintCaseInsertControl.BringToFront();
			}
		}

        /// <summary>
        /// Display the Recover Summary control
        /// </summary>
        private void DisplayRecoverSummary()
        {
            // Does nothing until the image selector exists. In both branches SaveSelection runs
            // before ItemsToRecover is read, so the summary sees the latest checks.
            if (_RecoverImageSelectorControl != null)
            {
                if (_RecoverSummaryControl != null)
                {
                    _RecoverSummaryControl.Size = _RecoverSummaryControl.Parent.Size;
                    _RecoverImageSelectorControl.SaveSelection();
                    _RecoverSummaryControl.UpdateSummary(_RecoverImageSelectorControl.ItemsToRecover, _RecoverItemsControl.BackupItems);
                    _RecoverSummaryControl.Select();
                    _RecoverSummaryControl.BringToFront();
                }
                else
                {
                    _RecoverImageSelectorControl.SaveSelection();
                    _RecoverSummaryControl = new RecoverSummaryControl(_RecoverImageSelectorControl.ItemsToRecover, _RecoverItemsControl.BackupItems, _BackupSession.Dwriter);
                    _RecoverSummaryControl.ButtonPressedEvent += new ButtonPressedEventHandler(OnNavigate);
                    _RecoverSummaryControl.RecoverCompleteEvent += new BackupCompleteEventDelegate(OnRecoverCompleteEvent);
                    _WorkareaControl.AddContentPanel(_RecoverSummaryControl);
                    _RecoverSummaryControl.Size = _RecoverSummaryControl.Parent.Size;
                    _RecoverSummaryControl.Select();
                    _RecoverSummaryControl.BringToFront();
                }
            }
        }


		/// <summary>
		/// Display the backup history control
		/// </summary>
		private void DisplayBackupHistory()
		{
			// The history list is repopulated on every display, new or reused.
			if (_BackupHistoryControl != null)
			{
				_BackupHistoryControl.Size = _BackupHistoryControl.Parent.Size;
				_BackupHistoryControl.PopulateListView();
				_BackupHistoryControl.BringToFront();
			}
			else
			{
				_BackupHistoryControl = new BackupHistoryControl();
				_WorkareaControl.AddContentPanel(_BackupHistoryControl);
				_BackupHistoryControl.Size = _BackupHistoryControl.Parent.Size;
				_BackupHistoryControl.PopulateListView();
				_BackupHistoryControl.BringToFront();
			}
		}

        /// <summary>
        /// Recover Items Selection control
        /// </summary>
		private void DisplayRecoverItems()
		{
			// Drives are searched again for backup items on every display.
			if (_RecoverItemsControl != null)
			{
				_RecoverItemsControl.Size = _RecoverItemsControl.Parent.Size;
                _RecoverItemsControl.Select();
                _RecoverItemsControl.FindBackupItemsOnDrives();
				_RecoverItemsControl.BringToFront();
			}
			else
			{
                _RecoverItemsControl = new RecoverItemsControl(_BackupSession.Dwriter);
                _RecoverItemsControl.ButtonPressedEvent += new ButtonPressedEventHandler(OnNavigate);
                _RecoverItemsControl.OnItemSelectionChanged += new ItemsSelectedEventDelegate(OnRecoverableBackupSessionsSelectionChanged);
                _WorkareaControl.AddContentPanel(_RecoverItemsControl);
				_RecoverItemsControl.Size = _RecoverItemsControl.Parent.Size;
                _RecoverItemsControl.Select();
                _RecoverItemsControl.FindBackupItemsOnDrives();
				_RecoverItemsControl.BringToFront();
			}
		}

		/// <summary>
		/// Any construction failure permanently marks the recorder as absent; the trace line is
		/// written only when the warning switch is on.
		/// </summary>
		private void InitFliteRec()
		{
			using (new TraceEnterExit(Tracing.BackupTraceSwitch, "InitFliteRec")) 
			{
                if (_FliteRecorderNotPresent == false)
                {
                    try
                    {
                        _FliteRecorder = new HPDArCFliteRecClass();
                    }
                    catch
                    {
                        _FliteRecorderNotPresent = true;
                        _FliteRecorder = null;
                        if (Tracing._warningBackupLog)
                        {
                            System.Diagnostics.Trace.WriteLine(" Flite Recorder Not Present ");
                        }
                    }
                }
			}
		}


        /// <summary>
        /// Fired when recoverable backup item selection changed
        /// </summary>
        /// <param name="from"></param>
        /// <param name="args"></param>
        private void OnRecoverableBackupSessionsSelectionChanged(object from, ItemsSelectedEventArgs args)
        {
            // The image step is enabled exactly when sessions are selected. Clearing the selection
            // also disables the summary step, so step 3 cannot stay open without its prerequisite.
            _LeftPanelControl.RecoverImageSelectionEnabled = args.AreItemsSelected;
            if (args.AreItemsSelected == false)
            {
                _LeftPanelControl.RecoverSummaryEnabled = false;
            }
        }

        /// <summary>
        /// Fired wheb recoverable backup item image selection changed
        /// </summary>
        /// <param name="from"></param>
        /// <param name="args"></param>
        private void OnRecoverableImagesSelectionChanged(object from, ItemsSelectedEventArgs args)
        {
            // The summary step follows whether any images are selected.
            _LeftPanelControl.RecoverSummaryEnabled = args.AreItemsSelected;
        }


        /// <summary>
        /// Fired when backup destination changes
        /// </summary>
        /// <param name="from"></param>
        /// <param name="args"></param>
        private void OnBackupDestinationChanged(object from, ItemsSelectedEventArgs args)
        {
            // One selection flag drives both the summary step button and the _ValidDestination
            // check made by OnStep.
            _LeftPanelControl.BackupSummaryEnabled = args.AreItemsSelected;
            _ValidDestination = args.AreItemsSelected;
        }

        /// <summary>
        /// Fired when backup is complete
        /// </summary>
        /// <param name="complete"></param>
        private void OnBackupCompleteEvent(bool complete)
        {
            // Only a true result returns to the intro; false leaves the summary page showing.
            if (complete == true)
            {
                DisplayBackupIntro();
                _LeftPanelControl.DisplayBackupSteps();
                _LeftPanelControl.DisplayBackupSubTab();
            }
        }

        /// <summary>
        /// Fired when the recovery is over: back to the Recover intro
        /// </summary>
        /// <param name="complete"></param>
        private void OnRecoverCompleteEvent(bool complete)
        {
            // Mirrors OnBackupCompleteEvent for the recover flow.
            if (complete == true)
            {
                DisplayRecoverIntro();
                _LeftPanelControl.DisplayRecoverSteps();
                _LeftPanelControl.DisplayRecoverSubTab();
            }
        }

        /// <summary>
        /// Used to navigate between the control areas of the backup page
        /// </summary>
        /// <param name="sender"></param>
        public void OnNavigate(object sender, ButtonPressedEventArgs e)
        {
            // Pages never switch themselves; their button value goes to the left panel's Step.
            _LeftPanelControl.Step(e.ButtonValue);
        }

        /// <summary>
        /// OnTabChange
        /// </summary>
        public void OnTabChange(object sender, ButtonPressedEventArgs e)
        {
            // Switching to Recover shows its intro, clears checks on any existing items and image
            // pages, and retitles the work area. Backup shows its intro and title. Any other mode
            // is ignored.
            if (e.CurrentMode == ButtonPressedEventArgs.Mode.Recover)
            {
                DisplayRecoverIntro();

                if (_RecoverItemsControl != null)
                {
                    _RecoverItemsControl.UnCheckRecoverItems();
                }

                if (_RecoverImageSelectorControl != null)
                {
                    _RecoverImageSelectorControl.UnCheckRecoverImages();
                }

                _WorkareaControl.Title = _Resources.StringResourceManager.GetString(Resources.RecoverImages); 
            }
            else if (e.CurrentMode == ButtonPressedEventArgs.Mode.Backup)
            {
                DisplayBackupIntro();
                _WorkareaControl.Title = _Resources.StringResourceManager.GetString(Resources.BackupImages);
            }
        }


        /// <summary>
        /// OnStep
        /// </summary>
        public void OnStep(object sender, ButtonPressedEventArgs e)
        {
            // Both strings are looked up on every call, though they are used only when backup step
            // 3 is refused.
            string caption = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
            string message = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.InsertBlank);
            
            

            // Backup steps: 1 settings, 2 destination, 3 summary, but only after a valid
            // destination; otherwise the InsertBlank message is shown. Any other value shows a
            // fixed message box. Recover steps map 1 to 3 onto items, image selector and summary.
            if (e.CurrentMode == ButtonPressedEventArgs.Mode.Backup)
            {
                switch (e.ButtonValue)
                {
                    case 1:
                        DisplayBackupSettings();
                        break;
                    case 2:
                        DisplayBackupDestination();
                        break;
                    case 3:
                        if (_ValidDestination)
                            DisplayBackupSummary();
                        else 
                            MessageDialog.Show(this, message, caption, MessageBoxButtons.OK);
                        break;

                    default:
                        MessageBox.Show("Unknown button clicked");
                        break;
                }
            }
            else if (e.CurrentMode == ButtonPressedEventArgs.Mode.Recover)
            {
                switch (e.ButtonValue)
                {
                    case 1:
                        DisplayRecoverItems();
                        break;
                    case 2:
                        DisplayImageSelector();
                        break;
                    case 3:
                        DisplayRecoverSummary();
                        break;
                    default:
                        MessageBox.Show("Unknown button clicked");
                        break;
                }
            }
        }

        /// <summary>
        /// Fired when backup settings changed
        /// </summary>
        /// <param name="from"></param>
        /// <param name="args"></param>
        private void OnBackupSettingsChanged(object from, ItemsSelectedEventArgs args)
        {
            // Same gating as the recover flow: the destination step follows the settings
            // selection, and losing it also disables the summary step.
            _LeftPanelControl.BackupDestinationEnabled = args.AreItemsSelected;
            if (args.AreItemsSelected == false)
            {
                _LeftPanelControl.BackupSummaryEnabled = false;
            }
        }

        /// <summary>
        /// Called for each file path the vault dialog reports as recovered, so the catalog checks
        /// that image.
        /// </summary>
        private void OnPostVaultRecover(string fileNamePath)
        {
            ImageManager.CatalogValidator.ValidateImage(fileNamePath);
        }

        /// <summary>
        /// Called when a button is pressed
        /// </summary>
        /// <param name="sender"></param>
        public void OnTaskChange(object sender, ButtonPressedEventArgs e)
        {
            // Backup tasks: 1 shows the step buttons and starts at Step(0); 2, 3 and 4 open the
            // label, case insert and history pages. The recover block below is a separate if, but
            // only one mode can match.
            if (e.CurrentMode == ButtonPressedEventArgs.Mode.Backup)
            {
                switch (e.ButtonValue)
                {
                    case 1:
                        _LeftPanelControl.DisplayBackupSteps();
                        _ControlAreaPanel.Refresh();
                        _LeftPanelControl.Step(0);
                        break;
                    case 2:
                        DisplayPrintLabelTemplates();
                        break;
                    case 3:
                        DisplayPrintCaseInsertTemplates();
                        break;
                    case 4:
                        DisplayBackupHistory();
                        break;
                    default:
                        MessageBox.Show("Unknown button clicked");
                        break;
                }
            }

            // Recover task 1 shows the recover steps and starts at Step(0) under a wait cursor.
            if (e.CurrentMode == ButtonPressedEventArgs.Mode.Recover)
            {
                switch (e.ButtonValue)
                {
                    case 1:
                        _LeftPanelControl.DisplayRecoverSteps();
                        _ControlAreaPanel.Refresh();
                        Cursor currentCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        _LeftPanelControl.Step(0);
                        Cursor.Current = currentCursor;
                        break;
                    case 2:
                        // Any vault setting other than Off opens the modal recover dialog, with
                        // PostRecover wired to catalog validation, and disposes it after it
                        // closes. Off shows an information dialog joining two resource strings
                        // with a newline. Either way the buttons are refreshed.
                        _VaultOn = (ImageVault.ImageVault.VaultSetting != ImageVault.ImageVault.VaultSettingTypes.Off);
                        if (_VaultOn)
                        {
                            RecoverOriginals recoverOrig = new RecoverOriginals();
                            recoverOrig.PostRecover += OnPostVaultRecover;
                            recoverOrig.ShowDialog();
                            recoverOrig.Dispose();
                        }
                        else
                        {
                            Resources resources = ResourcesFactory.Resources;
                            string vaultDisabledMsg = resources.StringResourceManager.GetString(Resources.CannotRocoverFromVault) +
                                Environment.NewLine +
                                resources.StringResourceManager.GetString(Resources.EnableVault);
                            string vaultDisabledTitle = resources.StringResourceManager.GetString(Resources.RecoverFromVault);
                            MessageDialog.Show(this, vaultDisabledMsg, vaultDisabledTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                        _LeftPanelControl.RefreshButtons();
                        break;
                    default:
                        MessageBox.Show("Unknown button clicked");
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps the left panel the same size as the control-area panel and repaints it.
        /// </summary>
        private void _ControlAreaPanel_Resize(object sender, EventArgs e)
        {
            _LeftPanelControl.Size = _ControlAreaPanel.Size;
            _LeftPanelControl.Refresh();
        }
        #endregion

    }
}
