using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IXVEVO.CUE.Gallery.BackupUtilities;
using IXVEVO.CUE.Gallery.BurnWrapper;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;

using UserControl = IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl;
using ListView = IXVEVO.CUE.Windows.Controls.LimitedL10N.ListView;
using Panel = IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel;
using Label = IXVEVO.CUE.Windows.Controls.LimitedL10N.Label;
using DriveInfo = IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for RecoverItemsControl.
	/// </summary>
	public class RecoverItemsControl : UserControl
	{
//-- MAIN COMPONENTS -------------------------------------------------

		// list of the backups found on the drives
		private ListView _RecoverItemsListView;
		/// <summary>
		/// After the first scan, PopulateListViewFromBackupItems clears these columns and adds
		/// BackupItem.RecoverItemsColumnTitles in their place.
		/// </summary>
		private System.Windows.Forms.ColumnHeader _NameColumn;
		private System.Windows.Forms.ColumnHeader _TypeColumn;
		private System.Windows.Forms.ColumnHeader _DateColumn;
		private System.Windows.Forms.ColumnHeader _NumImagesColumn;
		private System.Windows.Forms.ColumnHeader _DriveColumn;

		// panel to hold heading and list view
		private Panel _RecoverItemsOuterPanel;
		private Panel _RecoverItemsInnerPanel;

		// panel on which the back and next buttons live
		private Panel _BottomPanel;

		// heading label
		private Label _RecoverItemsHeadingLabel;

		// the next and previous buttons
		private CommandButton _RecoverItemsPreviousButton;
		private CommandButton _RecoverItemsNextButton;

		// information about the backup items found
		private BackupItem[] _BackupItems;
		/// <summary>
		/// Stays null until VerifySelection runs. After that it is never null, and is an empty
		/// array when nothing is chosen.
		/// </summary>
		private string[] _Sources = null;
		/// <summary>
		/// Kept in step by the ItemCheck handler. UnCheckRecoverItems resets it from the list's
		/// real CheckedItems.
		/// </summary>
		private int _NumberOfSelectedItems = 0;

		private const string _BackupImagezoneBaseDirectory = "IXVEVO Image Zone Backups";
		private const string _BackupBaseDirectory = "\\IXVEVO Photosmart Premier Backups";
		private const string _MemDiscBackupFile = @"MEMDISC\ALBUM_A\ALBUM.PVM";
		// Needed to access CD/DVD drives
		private DiscWriter      _DiscWriter;

//-- DESIGNER GENERATED STUFF NEEDED TO KEEP DESIGNER HAPPY ----------

		// Required designer variable.
		private System.ComponentModel.Container components = null;

//========================================================================
	/// <summary>
	/// Constructor
	/// </summary>
	public RecoverItemsControl( DiscWriter discWriter )
	{
		// Required for Windows.Forms Class Composition Designer support
		InitializeComponent();

		_DiscWriter = discWriter;

		Initialize();
	}

//========================================================================
// Called from constructor to set things up
private void Initialize()
{
    _NameColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupName);
    _TypeColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupType);
    _DateColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DateCreated);
    _DriveColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Drive);
    // Next stays disabled until at least one backup is checked.
    NextButtonEnabled = false;
    // The drive, Next and ItemCheck handlers are attached only while this control has focus.
    Enter += new EventHandler(this.RecoverItemsControl_Enter);
    Leave += new EventHandler(this.RecoverItemsControl_Leave);
}

//========================================================================
protected override void OnHandleCreated( EventArgs e )
{
	// always give our base a chance
	base.OnHandleCreated( e );

	// it is imperative and slamazing that we perform
	// this task sometime after we have been created
	// however not for the designer
	if( DesignMode == false )
		LoadOVColors();
}

//========================================================================
/// <summary>
/// Clean up any resources being used.
/// </summary>
protected override void Dispose( bool disposing )
{
	if( disposing && (components != null) )
	{
		// clean up if it is ours
		components.Dispose();
	}

	// no matter what give the base class a chance
	base.Dispose( disposing );
}

//========================================================================
#region Component Designer generated code
/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecoverItemsControl));
    _RecoverItemsListView = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ListView();
    _NameColumn = new System.Windows.Forms.ColumnHeader();
    _TypeColumn = new System.Windows.Forms.ColumnHeader();
    _DateColumn = new System.Windows.Forms.ColumnHeader();
    _NumImagesColumn = new System.Windows.Forms.ColumnHeader();
    _DriveColumn = new System.Windows.Forms.ColumnHeader();
    _RecoverItemsHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
    _RecoverItemsOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
    _RecoverItemsInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
    _BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
    _RecoverItemsPreviousButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
    _RecoverItemsNextButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
    _RecoverItemsOuterPanel.SuspendLayout();
    _RecoverItemsInnerPanel.SuspendLayout();
    _BottomPanel.SuspendLayout();
    this.SuspendLayout();
    // 
    // _RecoverItemsListView
    // 
    _RecoverItemsListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("_RecoverItemsListView.Alignment")));
    _RecoverItemsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
    _RecoverItemsListView.CheckBoxes = true;
    _RecoverItemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        _NameColumn,
                                                                                        _TypeColumn,
                                                                                        _DateColumn,
                                                                                        _NumImagesColumn,
                                                                                        _DriveColumn});
    _RecoverItemsListView.Dock = System.Windows.Forms.DockStyle.Fill;
    _RecoverItemsListView.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverItemsListView.Font")));
    _RecoverItemsListView.FullRowSelect = true;
    _RecoverItemsListView.GridLines = true;
    _RecoverItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
    _RecoverItemsListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_RecoverItemsListView.ImeMode")));
    _RecoverItemsListView.LabelWrap = ((bool)(resources.GetObject("_RecoverItemsListView.LabelWrap")));
    _RecoverItemsListView.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverItemsListView.Location")));
    _RecoverItemsListView.MultiSelect = false;
    _RecoverItemsListView.Name = "_RecoverItemsListView";
    _RecoverItemsListView.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverItemsListView.Size")));
    _RecoverItemsListView.TabIndex = 15;
    _RecoverItemsListView.Text = resources.GetString("_RecoverItemsListView.Text");
    _RecoverItemsListView.View = System.Windows.Forms.View.Details;
    // 
    // _NameColumn
    // 
    _NameColumn.Text = resources.GetString("_NameColumn.Text");
    _NameColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_NameColumn.TextAlign")));
    _NameColumn.Width = ((int)(resources.GetObject("_NameColumn.Width")));
    // 
    // _TypeColumn
    // 
    _TypeColumn.Text = resources.GetString("_TypeColumn.Text");
    _TypeColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_TypeColumn.TextAlign")));
    _TypeColumn.Width = ((int)(resources.GetObject("_TypeColumn.Width")));
    // 
    // _DateColumn
    // 
    _DateColumn.Text = resources.GetString("_DateColumn.Text");
    _DateColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_DateColumn.TextAlign")));
    _DateColumn.Width = ((int)(resources.GetObject("_DateColumn.Width")));
    // 
    // _NumImagesColumn
    // 
    _NumImagesColumn.Text = resources.GetString("_NumImagesColumn.Text");
    _NumImagesColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_NumImagesColumn.TextAlign")));
    _NumImagesColumn.Width = ((int)(resources.GetObject("_NumImagesColumn.Width")));
    // 
    // _DriveColumn
    // 
    _DriveColumn.Text = resources.GetString("_DriveColumn.Text");
    _DriveColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_DriveColumn.TextAlign")));
    _DriveColumn.Width = ((int)(resources.GetObject("_DriveColumn.Width")));
    // 
    // _RecoverItemsHeadingLabel
    // 
    _RecoverItemsHeadingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverItemsHeadingLabel.Font")));
    _RecoverItemsHeadingLabel.Image = null;
    _RecoverItemsHeadingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverItemsHeadingLabel.Location")));
    _RecoverItemsHeadingLabel.Name = "_RecoverItemsHeadingLabel";
    _RecoverItemsHeadingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverItemsHeadingLabel.Size")));
    _RecoverItemsHeadingLabel.TabIndex = 14;
    _RecoverItemsHeadingLabel.Text = resources.GetString("_RecoverItemsHeadingLabel.Text");
    _RecoverItemsHeadingLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
    // 
    // _RecoverItemsOuterPanel
    // 
    _RecoverItemsOuterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
    _RecoverItemsOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
    _RecoverItemsOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
    _RecoverItemsOuterPanel.Controls.Add(_RecoverItemsInnerPanel);
    _RecoverItemsOuterPanel.DockPadding.All = 1;
    _RecoverItemsOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverItemsOuterPanel.Font")));
    _RecoverItemsOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverItemsOuterPanel.Location")));
    _RecoverItemsOuterPanel.Name = "_RecoverItemsOuterPanel";
    _RecoverItemsOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverItemsOuterPanel.Size")));
    _RecoverItemsOuterPanel.TabIndex = 17;
    // 
    // _RecoverItemsInnerPanel
    // 
    _RecoverItemsInnerPanel.AutoScroll = true;
    _RecoverItemsInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
    _RecoverItemsInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
    _RecoverItemsInnerPanel.Controls.Add(_RecoverItemsListView);
    _RecoverItemsInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
    _RecoverItemsInnerPanel.DockPadding.Bottom = 10;
    _RecoverItemsInnerPanel.DockPadding.Left = 10;
    _RecoverItemsInnerPanel.DockPadding.Right = 10;
    _RecoverItemsInnerPanel.DockPadding.Top = 10;
    _RecoverItemsInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverItemsInnerPanel.Font")));
    _RecoverItemsInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverItemsInnerPanel.Location")));
    _RecoverItemsInnerPanel.Name = "_RecoverItemsInnerPanel";
    _RecoverItemsInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverItemsInnerPanel.Size")));
    _RecoverItemsInnerPanel.TabIndex = 16;
    // 
    // _BottomPanel
    // 
    _BottomPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
    _BottomPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
    _BottomPanel.Controls.Add(_RecoverItemsPreviousButton);
    _BottomPanel.Controls.Add(_RecoverItemsNextButton);
    _BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
    _BottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BottomPanel.Font")));
    _BottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BottomPanel.Location")));
    _BottomPanel.Name = "_BottomPanel";
    _BottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BottomPanel.Size")));
    _BottomPanel.TabIndex = 18;
    // 
    // _RecoverItemsPreviousButton
    // 
    _RecoverItemsPreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
    _RecoverItemsPreviousButton.CommandButtonStyle = default(CommandButtonStyleEnum);
    _RecoverItemsPreviousButton.Enabled = false;
    _RecoverItemsPreviousButton.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverItemsPreviousButton.Font")));
    _RecoverItemsPreviousButton.Image = null;
    _RecoverItemsPreviousButton.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverItemsPreviousButton.Location")));
    _RecoverItemsPreviousButton.Name = "_RecoverItemsPreviousButton";
    _RecoverItemsPreviousButton.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverItemsPreviousButton.Size")));
    _RecoverItemsPreviousButton.TabIndex = 2;
    _RecoverItemsPreviousButton.Tag = "1";
    _RecoverItemsPreviousButton.Text = resources.GetString("_RecoverItemsPreviousButton.Text");
    // 
    // _RecoverItemsNextButton
    // 
    _RecoverItemsNextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
    _RecoverItemsNextButton.CommandButtonStyle = default(CommandButtonStyleEnum);
    _RecoverItemsNextButton.Font = ((System.Drawing.Font)(resources.GetObject("_RecoverItemsNextButton.Font")));
    _RecoverItemsNextButton.Image = null;
    _RecoverItemsNextButton.Location = ((System.Drawing.Point)(resources.GetObject("_RecoverItemsNextButton.Location")));
    _RecoverItemsNextButton.Name = "_RecoverItemsNextButton";
    _RecoverItemsNextButton.Size = ((System.Drawing.Size)(resources.GetObject("_RecoverItemsNextButton.Size")));
    _RecoverItemsNextButton.TabIndex = 1;
    _RecoverItemsNextButton.Tag = "1";
    _RecoverItemsNextButton.Text = resources.GetString("_RecoverItemsNextButton.Text");
    // 
    // RecoverItemsControl
    // 
    this.Controls.Add(_BottomPanel);
    this.Controls.Add(_RecoverItemsOuterPanel);
    this.Controls.Add(_RecoverItemsHeadingLabel);
    this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
    this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
    this.Name = "RecoverItemsControl";
    this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
    this.Load += new System.EventHandler(this.RecoverItemsControl_Load);
    _RecoverItemsOuterPanel.ResumeLayout(false);
    _RecoverItemsInnerPanel.ResumeLayout(false);
    _BottomPanel.ResumeLayout(false);
    this.ResumeLayout(false);

}
#endregion


//========================================================================
// Events that are used to inform the hosting Wizard to
// change pages
public event ButtonPressedEventHandler ButtonPressedEvent;
private void Navigate( object sender, EventArgs e )
{
	CommandButton button = sender as CommandButton;
	if( button != null )
	{
		// Both buttons carry Tag "1", which converts to offset 1. A null Tag gives 0. Only Next is
		// wired to Navigate.
		int offset = Convert.ToInt32(button.Tag);
		ButtonPressedEventArgs args = new ButtonPressedEventArgs( offset );
		ButtonPressedEvent( this, args );
	}
}

//========================================================================
// The main thing we handle in this wizard
// this function is used to track the number of selected items
private void _RecoverItemsListView_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
{
    // ItemCheck fires before the state changes, so CurrentValue is the old state. With two items
    // checked, unchecking one sees Checked and the count drops to 1. Indeterminate leaves the
    // count unchanged.
    if (e.CurrentValue == CheckState.Unchecked)
    {
        _NumberOfSelectedItems++;
    }
    else if (e.CurrentValue == CheckState.Checked)
    {
        _NumberOfSelectedItems--;
    }
    NextButtonEnabled = (NumberOfSelectedItems > 0);

    // Let the parent know that the set of selected items has now changed...
    SendSelectionChangeNotification(new ItemsSelectedEventArgs (NumberOfSelectedItems) );
}

//========================================================================

    // We need to hook/unhook these only if we get the focus - otherwise
    // we interefere with the operation of other controls that use this
    // same drive notification hook.
    private void RecoverItemsControl_Enter(object sender, EventArgs e)
    {
        // Each Enter adds one handler and each Leave removes one. Checks made while unfocused are
        // not counted here.
        _DiscWriter.MediaChanged += new NotifyMediaChange(OnMediaChanged);
        _RecoverItemsNextButton.Click += new EventHandler(Navigate);
        _RecoverItemsListView.ItemCheck += new ItemCheckEventHandler(_RecoverItemsListView_ItemCheck);
    }

    private void RecoverItemsControl_Leave(object sender, EventArgs e)
    {
        _DiscWriter.MediaChanged -= new NotifyMediaChange(OnMediaChanged);
        _RecoverItemsNextButton.Click -= new EventHandler(Navigate);
        _RecoverItemsListView.ItemCheck -= new ItemCheckEventHandler(_RecoverItemsListView_ItemCheck);
    }

    private void OnMediaChanged(string drive, MediaEventKinds eventKind)
    {
        // Serializes rescans among callers that lock on this control, so two media notifications
        // cannot rebuild the list at the same time.
        lock (this)
        {
            FindBackupItemsOnDrives();
        }
    }

    private void RecoverItemsControl_Load(object sender, System.EventArgs e)
    {

    }

//========================================================================
// End of drive watcher/media change handling
//========================================================================


// Event handlers - These will be hooked into this class by
// some object using this class
public event ItemsSelectedEventDelegate OnItemSelectionChanged; // Fires whenever the number of selected items changes

public int NumberOfSelectedItems
{
	get { return _NumberOfSelectedItems; }
	// The setter does not update the Next button or notify listeners. Callers such as
	// UnCheckRecoverItems do both themselves.
	set { _NumberOfSelectedItems = value; }
}

// Returns the currently recover sources
public String[] RecoverSources
{
    get { return _Sources; }
}

// Returns all the backup items found by the backup items
public BackupItem[] BackupItems
{
    get { return _BackupItems; }
}

// Test and set for checkboxes being visible in our window (and if we respond to clicks)
public bool CheckBoxes
{
    get { return _RecoverItemsListView.CheckBoxes; }
    set 
    { 
          _RecoverItemsListView.CheckBoxes = value; 
          Refresh();
    }
}

// Test and set for previous button being visible
public bool PreviousButtonVisible
{
    get { return _RecoverItemsPreviousButton.Visible; }
    set 
    { 
        _RecoverItemsPreviousButton.Visible = value; 
        Refresh();
    }
}

// Test and set for next button being visible
public bool NextButtonVisible
{
    get { return _RecoverItemsNextButton.Visible; }
    set 
    { 
        _RecoverItemsNextButton.Visible = value; 
    }
}

// Test and set for next button being enabled
public bool NextButtonEnabled
{
    get { return _RecoverItemsNextButton.Enabled; }
    set 
    { 
        _RecoverItemsNextButton.Enabled = value; 
    }
}

// Let our client know that the set of selected items has now changed by notify
// it of our desire to change.
private void SendSelectionChangeNotification(ItemsSelectedEventArgs args)
{
    // Exceptions thrown by a listener are swallowed, so a failing subscriber cannot break check
    // handling.
    try
    {
        if (OnItemSelectionChanged != null)
        {
            OnItemSelectionChanged(this, args);
        }
    }
    catch (Exception)
    {
        // in case we cannot talk to the client 
        // then just ignore the exception...
    }
}


//*****************************************************************************************
// Main Task Handlers - We call this from above to find the Backup Items
// and to evaluate the selection
//*****************************************************************************************
#region setup
    //========================================================================
    // This finds all Back Items on our set of CD drives
    public void FindBackupItemsOnDrives()
    {
        Cursor oldCursor = Cursor.Current;
        // Drive probing can be slow, so the wait cursor is shown and the previous cursor is put
        // back afterwards.
        Cursor.Current = Cursors.WaitCursor;

        // The old rows are cleared first. When no drives are available, the list stays empty and
        // _BackupItems becomes null.
        _RecoverItemsListView.Items.Clear();
        _BackupItems = CreateBackupItemArrayFromCDs();
        if (_BackupItems != null)
        {
            ArrayList itemsList = new ArrayList(_BackupItems);
            // Sorting relies on BackupItem's comparison. Rows are added in this sorted order, so
            // row i always matches _BackupItems[i].
            itemsList.Sort();
            _BackupItems = (BackupItem[])itemsList.ToArray(typeof(BackupItem));
            PopulateListViewFromBackupItems(_RecoverItemsListView, _BackupItems);
        }

        Cursor.Current = oldCursor;
    }

    //========================================================================
    // This collects the source paths of the chosen items and warns if none are chosen
    public void VerifySelection()
    {
        // now check to see if there are no chosen items
        // then bring up a message
        // and give them a chance to correct things
        if (_BackupItems == null)
        {
            // no drives to look on, or not looked yet: no backups to choose
            _BackupItems = new BackupItem[0];
        }
        // Requires the list to hold at least as many rows as _BackupItems, in the same order.
        // PopulateListViewFromBackupItems guarantees this.
        UpdateBackupItemsFromListView(_RecoverItemsListView, _BackupItems);

        bool HasChosenItems = false;
        foreach (BackupItem item in _BackupItems)
        {
            if (item.Chosen)
            {
                HasChosenItems = true;
                break;
            }
        }

        if (HasChosenItems)
        {
            ArrayList sourcePaths = new ArrayList();
            foreach (BackupItem item in _BackupItems)
            {
                if (item.Chosen)
                {
                    sourcePaths.Add(item.SourcePath);
                }
            }
            _Sources = (String[])sourcePaths.ToArray( typeof(String) );
        }
        else
        {
            // An empty array rather than null tells callers the check ran but nothing was chosen.
            _Sources = new String[0];

            string title = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.RecoverImages);
            string msg = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.SelectBackupWarning);
            // The resource text places a line break wherever it contains {0}.
            msg = String.Format( msg, Environment.NewLine );

            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    //========================================================================
    // populates the ListView with our BackupItem array
    // this also adds the columns...
	private void PopulateListViewFromBackupItems(System.Windows.Forms.ListView lv, BackupItem[] items)
	{
        // Resets the counter and notifies listeners before the rows disappear. Clearing rows does
        // not raise ItemCheck.
        UnCheckRecoverItems();

		// ListView.Clear also removes the columns, so the titles are added again at width 100 on
		// every scan.
		lv.Clear();
        foreach (string colTitle in BackupItem.RecoverItemsColumnTitles)
        {
            lv.Columns.Add(colTitle, 100, HorizontalAlignment.Left);
        }
        foreach (BackupItem item in items)
        {
            lv.Items.Add(new System.Windows.Forms.ListViewItem(item.RecoverItemStrings));
        }
	}
    
    //========================================================================
    public void UnCheckRecoverItems()
    {
        if (_RecoverItemsListView != null)
        {
            for (int i = 0; i < _RecoverItemsListView.Items.Count; i++)
            {
                // If ItemCheck is hooked, this adjusts the counter once per checked row. The
                // counter is recomputed just below anyway.
                _RecoverItemsListView.Items[i].Checked = false;
            }

            // Because of the reversed sense of checked/unchecked in the list view 
            // and for our purpose we cannot rely on the NumberOfSelectedItems that
            // is sent through the ItemChecked event. So lets calculate it ourselve here...
            NumberOfSelectedItems = _RecoverItemsListView.CheckedItems.Count;

            // Disable the next button if there are no items checked:
            NextButtonEnabled = (NumberOfSelectedItems > 0);

            SendSelectionChangeNotification(new ItemsSelectedEventArgs(NumberOfSelectedItems));
        }
    }

	/// <summary>
	/// Copies each row's checkbox into the item at the same index. Throws if the list has fewer
	/// rows than items.
	/// </summary>
	private void UpdateBackupItemsFromListView(System.Windows.Forms.ListView lv, BackupItem[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Chosen = lv.Items[i].Checked;
		}
	}

	private string[] GetPathsFromBackupItems(BackupItem[] items)
	{
		string[] paths = new string[items.Length];

		for (int i = 0; i < items.Length; i++)
		{
			paths[i] = items[i].SourcePath;
		}
		return paths;
	}
    #endregion setup
//*****************************************************************************************
// Recover source paths Query Section
//*****************************************************************************************
    #region RecoverSources
    //========================================================================
    public String[] GetAllRecoverSourcePaths()
    {
        // Rescans the drives without touching the list. Returns null when there are no candidate
        // drives.
        BackupItem[] items = CreateBackupItemArrayFromCDs();
        return items==null ? null : GetPathsFromBackupItems(items);
    }

    //========================================================================
    public String[] SelectRecoverSourcePaths()
    {
        BackupItem[] items = CreateBackupItemArrayFromCDs();
        // The rescan only confirms that some backup is present. What is returned is the selection
        // stored by VerifySelection, which is null before it runs.
        return (items == null || items.Length < 1) ? null : this.RecoverSources;
    }
    
    //========================================================================
    private string GetRecoverSourcePath()
    {
        _RecoverItemsListView.MultiSelect = false;
        _RecoverItemsListView.CheckBoxes = false;

        // Throws unless VerifySelection has stored at least one source.
        return this.RecoverSources[0];
    }
    #endregion RecoverSources

//*****************************************************************************************
// INITIALIZE ROUTINES ******************************************
//*****************************************************************************************
    #region INITIALIZE
    
    private void LoadOVBitmaps()
    {
    }


	private void LoadOVColors()
	{
	    Color backColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
	    BackColor = backColor;
	    _RecoverItemsHeadingLabel.BackColor = backColor;
	    _RecoverItemsListView.BackColor = backColor;
	    _RecoverItemsInnerPanel.BackColor = backColor;
	    _BottomPanel.BackColor = backColor;
	    _RecoverItemsOuterPanel.BackColor = backColor;
	}
    #endregion INITIALIZE

//*****************************************************************************************
// Utilities
//*****************************************************************************************
    #region Utilities
    //========================================================================
    /// <summary>
    /// Add items to the items BackupItemArrayList for each of the subdirectories that
    /// exist within the given directory.
    /// 
    /// For example if you have the following directory structure:
    /// C:\IXVEVO Photosmart Premier Backups
    ///      <item 1>
    ///      <item 2>
    ///      <item 3>
    ///      
    /// then calling AddItems("C:\IXVEVO Photosmart Premier Backups", items) would add items
    /// to the BackupItemArray: "<item 1>" , "<item 2>" and "<item 3>".
    /// 
    /// This function will ignore folder items that do not have 
    /// "manifest.ini" and "assetlist.bin" files within it.
    /// </summary>
    private void AddItems(String imapiDiscDir, ArrayList items )
    {
        // A missing folder adds nothing. GetDirectories returns paths that already contain
        // imapiDiscDir, and Path.Combine returns dir itself when dir is rooted.
        if (Directory.Exists(imapiDiscDir))
        {
            String[] dirs = Directory.GetDirectories(imapiDiscDir);

            foreach (string dir in dirs)
            {
                DirectoryInfo subDirInfo = new DirectoryInfo(Path.Combine(imapiDiscDir, dir));

                // A folder counts only if both files are present and ManifestExists also passes.
                if (File.Exists(Path.Combine(subDirInfo.FullName, "Manifest.ini")) &&
                    File.Exists(Path.Combine(subDirInfo.FullName, "AssetList.bin")))
                {
                    BackupItem item = new BackupItem();
                    item.SourcePath = dir;
                    if (item.ManifestExists())
                    {
                        items.Add(item);
                    }
                }
            }
        }
    }

    //========================================================================
    /// <summary>
    /// This function goes through every drive on the system looking
    /// for known files to see if there is a CD on the drive that contains
    /// recoverable items - if it finds any it creates a BackupItem from it
    /// and adds it to the BackupItemArray list
    /// </summary>
    private BackupItem[] CreateBackupItemArrayFromCDs()
    {
        ArrayList BackupItemArrayList = new ArrayList();

        // Recoverable set is the union of the ImageZone and the Premier sets.
        String[] recoverableDrives = DriveInfo.PotentialRecoverSourceDrives;

        // No candidate drives gives null. Drives with no backups give an empty array.
        if (recoverableDrives.Length > 0)
        {
            // Go through the drives looking for potential Recoverable items
            foreach (string drive in recoverableDrives)
            {
                // check to see if Memory Disc backup exists on drive
                String memDiskBackupFile = Utils.PathJoin(drive, DriveInfo.MemDiscBackupKeyFile);
                String standardBackupDir = Utils.PathJoin(drive, _BackupBaseDirectory);
                // A memory disc needs both the key file and the album file. SourcePath is the
                // album's folder, e.g. drive plus MEMDISC\ALBUM_A.
                if (File.Exists(memDiskBackupFile))
                {
                    String memDiskBackupAlbumFile = Utils.PathJoin(drive, _MemDiscBackupFile);
                    if (File.Exists(memDiskBackupAlbumFile))
                    {
                        BackupItem newItem = new BackupItem();
                        newItem.SourcePath = new FileInfo(memDiskBackupAlbumFile).DirectoryName;
                        BackupItemArrayList.Add(newItem);
                    }
                }

                // check for standard backup
                AddItems(standardBackupDir, BackupItemArrayList);

                // check for normal backup that was based on ImageZone Backup
                String imagezoneBackupDir = Utils.PathJoin(drive, _BackupImagezoneBaseDirectory);
                AddItems(imagezoneBackupDir, BackupItemArrayList);
            }

            return (BackupItem[])BackupItemArrayList.ToArray(typeof(BackupItem));
        }

        return null;
    }
    #endregion
}
}
