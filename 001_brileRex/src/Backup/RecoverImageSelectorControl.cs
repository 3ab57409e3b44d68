/*
 * Lets the user pick which backed-up media files to recover, shown as a checkable thumbnail grid.
 * GetThumbnails runs on Load and on each disc insertion or removal. It saves the current checks,
 * finds backup discs among RecoverSources, and reads their asset lists from either a PVM album or
 * a serialized AssetList.bin. It then turns each "source|destination" string into a RecoverAsset,
 * filtered by file type and the vault setting, and refills the picker, re-checking items that were
 * checked before. The selection count lives in _NumberOfSelectedItems and drives the label, the
 * Next button and OnImageSelectionChanged. Enter and Leave attach and detach the disc, thumbnail
 * and navigation handlers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;

using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Gallery.BackupUtilities;
using IXVEVO.CUE.Gallery.ImageVault;
using IXVEVO.CUE.Gallery.Thumbnails;
using IXVEVO.CUE.Gallery.BurnWrapper;

namespace IXVEVO.CUE.Gallery.Backup
{
  /// <summary>
  /// Selector control for restore ui.
  /// </summary>
  public class RecoverImageSelectorControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
  {
    /// <summary>
    /// items the user selected for recovery.
    /// </summary>
    private ArrayList _ItemsToRecover       = new ArrayList( );
    /// <summary>
    /// private copy of the items to recover before they are modified.
    /// </summary>
    private ArrayList _CopyOfItemsToRecover = new ArrayList( );
    /// <summary>
    /// default items input into UI, BEFORE the destination is calculated
    /// </summary>
    private ArrayList _DefaultItemsToRecover = new ArrayList( );

    /// <summary>
    /// Backup directory that might contain any removable disc type
    /// </summary>
    private const string _BackupImagezoneBaseDir = "\\IXVEVO Image Zone Backups";
    /// <summary>
    /// Backup directory that might contain a media disc
    /// </summary>
    private const string _BackupBaseDir      = "\\IXVEVO Photosmart Premier Backups";
    /// <summary>
    /// The unburned part of a media disc, where the PVM lives.
    /// </summary>
    private const string _MemDiscBackupDir   = "\\MEMDISC\\ALBUM_A\\ALBUM.PVM";

    /// <summary>
    /// Constant for the main selection logic
    /// if True, the logic will work with the original version.
    /// </summary>
    private const bool Original = true;
    /// <summary>
    /// Constant for the main selection logic
    /// if true, the logic will work with the not original version.
    /// </summary>
    private const bool NotOriginal = false;
    /// <summary>
    /// control heading for label.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _SelectImagesHeadingLabel;
    /// <summary>
    /// button to move to page previous.
    /// </summary>
    private CommandButton _SelectImagesPreviousButton;
    /// <summary>
    /// button to move to page next.
    /// </summary>
    private CommandButton _SelectImagesNextButton;
    /// <summary>
    /// parent panel for all os the controls.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _SelectImagesOuterPanel;
    /// <summary>
    /// panel the contains next and previous.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _SelectImagesNavigationPanel;
    /// <summary>
    /// panel that contains all the thumbnails.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _SelectImagesInnerPanel;
    /// <summary>
    /// update thumbnails timer.
    /// </summary>
    private Timer _RecoverImageListTimer;
    /// <summary>
    /// image list for when we call the list view
    /// </summary>
    private ImageList _RecoverImageList;
    /// <summary>
    /// array of all the assets.
    /// </summary>
    private string[] _AssetFilesWithTips;

    /// <summary>
    /// number of the items the user has selected for recovery.
    /// </summary>
    private int _NumberOfSelectedItems;

    /// <summary>
    /// sources that the user wants to perform the recovery on.
    /// </summary>
    private string[] _RecoverSources;

    /// <summary>
    /// whether this disc has a backup to recover.
    /// </summary>
    private bool _IsMemDiscBackupCD;
    ///<summary>
    /// Whether the Image Vault is on
    ///</summary>
    private bool _VaultOn = false;
    /// <summary>
    /// Vault directory as determined from the Image Vault class.
    /// </summary>
    private string _VaultDir;
    /// <summary>
    /// Use backup enviornment variable for debugging.
    /// </summary>
    private bool _Debugging = Utils.Debugging;
    /// <summary>
    /// panel for the thumbnails.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _ThumbsPanel;

    /// <summary>
    /// area for the thumbnails.
    /// </summary>
    private PicturePickerControl _ThumbnailArea;
    /// <summary>
    /// panel for the information display label.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _InformationPanel;
    /// <summary>
    /// label for the Select all info.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _InformSelectLabel;
    /// <summary>
    /// checkbox for select all.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox _SelectAllCheckBox;
    /// <summary>
    /// label for the number selected.
    /// </summary>
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _NumOfSelectedLabel;

    /// <summary>
    /// handy reference to disc writer object
    /// </summary>
    private DiscWriter _DiscWriter;

    /// <summary>
    /// designer components container.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// set colors when the handle is created.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated( e );
      // Skin colors are applied only at run time; in the designer LoadOVColors is not called.
      if (!DesignMode)
      {
        LoadOVColors();
      }
    }

    /// <summary>
    /// constructor with sources and discwriter
    /// </summary>
    /// <param name="sources"></param>
    /// <param name="discWriter"></param>
    public RecoverImageSelectorControl(string[] sources, DiscWriter discWriter)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      Application.DoEvents();
      _RecoverSources = sources;
      _DiscWriter = discWriter;
      // Initialize uses _ThumbnailArea, so it must run after InitializeComponent has created the
      // controls.
      Initialize();
    } // end constructor

    /// <summary>
    /// initialize some things.
    /// </summary>
    private void Initialize()
    {
      // Check boxes on the picker are what ItemCheck, OnItemClick and SaveSelection rely on to
      // track the selection.
      _ThumbnailArea.CheckBoxes = true;
      _ThumbnailArea.BorderStyle = BorderStyle.Fixed3D;

      // register some things
      this.Enter += new EventHandler( this.RecoverImageSelectorControl_Enter );
      // Enter and Leave are paired: Enter subscribes the media, thumbnail and button handlers, and
      // Leave removes the same ones.
      this.Leave += new EventHandler( this.RecoverImageSelectorControl_Leave );
    } // end initialize

    /// <summary>
    /// gets thumbnails.
    /// </summary>
    public void GetThumbnails()
    {
      // Both vault values are re-read on every scan because PrepareAssets uses them to decide
      // which files are kept and whether each is marked Original.
      _VaultOn = (ImageVault.ImageVault.VaultSettingTypes.AutomaticallySaveImagesToTheImageVault == ImageVault.ImageVault.VaultSetting);
      _VaultDir = ImageVault.ImageVault.VaultLocation;

      // Must run before the rebuild: it stores the checked assets in _ItemsToRecover and their
      // Source+Destination keys in _CopyOfItemsToRecover, which UpdateThumbnails uses to re-check
      // the same assets and then clears.
      SaveSelection();

      _ThumbnailArea.BeginUpdate();
      // The order matters: FindAssets fills _AssetFilesWithTips, PrepareAssets turns that into
      // _DefaultItemsToRecover, and UpdateThumbnails shows that list; SaveSelection later reads
      // _DefaultItemsToRecover by the picker's item index.
      FindAssets();
      PrepareAssets();
      UpdateThumbnails();
      _ThumbnailArea.EndUpdate();

      // With 3 selected out of 5 items, select all is cleared; when the counts are equal it is
      // left as it was.
      if (_NumberOfSelectedItems < _ThumbnailArea.Items.Count)
      {
        _SelectAllCheckBox.Checked = false;
      }

      ShowNumberSelected();

      // With an empty picker, the label shows the no-images text and ButtonPressedEvent is raised
      // with ID -1, the same ID the Previous button's Tag yields.
      if (_ThumbnailArea.Items.Count < 1)
      {
        _NumOfSelectedLabel.Text = NoImagesFound;
        int buttonID = -1;
        ButtonPressedEventArgs ButtonPressedEventArgs = new ButtonPressedEventArgs( buttonID );
        ButtonPressedEvent( this, ButtonPressedEventArgs );
      }
    }

    private void _ThumbnailArea_ThumbnailRequired(object sender, ThumbnailRequiredEventArgs args)
    {
      LEAD.Drawing.Image image = null; 

      // The thumbnail is built synchronously at the size the picker asks for.
      image = 
        GenerateThumbnail.GenerateThumbnailInForeground(
        args.ImageInfo.FileName         ,
        args.ThumbnailSize.Width        ,
        args.ThumbnailSize.Height       );

      // The picker receives the converted System.Drawing image; the intermediate image is disposed
      // right after, since only the converted one is handed back.
      args.Image = image.ToImage();

      image.Dispose();
    }

    /// <summary>
    /// clean up resources.
    /// </summary>
    /// <param name="disposing">whether we are disposing or not</param>
    protected override void Dispose( bool disposing )
    {
      // The container disposes the timer and image list created with it in InitializeComponent.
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
    /// InitializeComponent
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecoverImageSelectorControl));
      this._SelectImagesOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._SelectImagesInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._InformationPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._InformSelectLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
      this._SelectAllCheckBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox();
      this._NumOfSelectedLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
      this._ThumbsPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._ThumbnailArea = new IXVEVO.CUE.Windows.Controls.OneVoice.PicturePickerControl();
      this._SelectImagesHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
      this._SelectImagesPreviousButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
      this._SelectImagesNextButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
      this._SelectImagesNavigationPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._RecoverImageListTimer = new System.Windows.Forms.Timer(this.components);
      this._RecoverImageList = new System.Windows.Forms.ImageList(this.components);
      this._SelectImagesOuterPanel.SuspendLayout();
      this._SelectImagesInnerPanel.SuspendLayout();
      this._InformationPanel.SuspendLayout();
      this._ThumbsPanel.SuspendLayout();
      this._SelectImagesNavigationPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _SelectImagesOuterPanel
      // 
      this._SelectImagesOuterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this._SelectImagesOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this._SelectImagesOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this._SelectImagesOuterPanel.Controls.Add(this._SelectImagesInnerPanel);
      this._SelectImagesOuterPanel.DockPadding.All = 1;
      this._SelectImagesOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesOuterPanel.Font")));
      this._SelectImagesOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesOuterPanel.Location")));
      this._SelectImagesOuterPanel.Name = "_SelectImagesOuterPanel";
      this._SelectImagesOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesOuterPanel.Size")));
      this._SelectImagesOuterPanel.TabIndex = 0;
      // 
      // _SelectImagesInnerPanel
      // 
      this._SelectImagesInnerPanel.AutoScroll = true;
      this._SelectImagesInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this._SelectImagesInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this._SelectImagesInnerPanel.Controls.Add(this._InformationPanel);
      this._SelectImagesInnerPanel.Controls.Add(this._ThumbsPanel);
      this._SelectImagesInnerPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._SelectImagesInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesInnerPanel.Font")));
      this._SelectImagesInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesInnerPanel.Location")));
      this._SelectImagesInnerPanel.Name = "_SelectImagesInnerPanel";
      this._SelectImagesInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesInnerPanel.Size")));
      this._SelectImagesInnerPanel.TabIndex = 0;
      // 
      // _InformationPanel
      // 
      this._InformationPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this._InformationPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this._InformationPanel.Controls.Add(this._InformSelectLabel);
      this._InformationPanel.Controls.Add(this._SelectAllCheckBox);
      this._InformationPanel.Controls.Add(this._NumOfSelectedLabel);
      this._InformationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._InformationPanel.Font = ((System.Drawing.Font)(resources.GetObject("_InformationPanel.Font")));
      this._InformationPanel.Location = ((System.Drawing.Point)(resources.GetObject("_InformationPanel.Location")));
      this._InformationPanel.Name = "_InformationPanel";
      this._InformationPanel.Size = ((System.Drawing.Size)(resources.GetObject("_InformationPanel.Size")));
      this._InformationPanel.TabIndex = 8;
      // 
      // _InformSelectLabel
      // 
      this._InformSelectLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._InformSelectLabel.Font = ((System.Drawing.Font)(resources.GetObject("_InformSelectLabel.Font")));
      this._InformSelectLabel.Image = null;
      this._InformSelectLabel.Location = ((System.Drawing.Point)(resources.GetObject("_InformSelectLabel.Location")));
      this._InformSelectLabel.Name = "_InformSelectLabel";
      this._InformSelectLabel.Size = ((System.Drawing.Size)(resources.GetObject("_InformSelectLabel.Size")));
      this._InformSelectLabel.TabIndex = 8;
      this._InformSelectLabel.Text = resources.GetString("_InformSelectLabel.Text");
      // 
      // _SelectAllCheckBox
      // 
      this._SelectAllCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("_SelectAllCheckBox.Font")));
      this._SelectAllCheckBox.Image = null;
      this._SelectAllCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("_SelectAllCheckBox.Location")));
      this._SelectAllCheckBox.Name = "_SelectAllCheckBox";
      this._SelectAllCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("_SelectAllCheckBox.Size")));
      this._SelectAllCheckBox.TabIndex = 0;
      this._SelectAllCheckBox.Text = resources.GetString("_SelectAllCheckBox.Text");
      this._SelectAllCheckBox.Click += new System.EventHandler(this.OnSelectAllClick);
      // 
      // _NumOfSelectedLabel
      // 
      this._NumOfSelectedLabel.Font = ((System.Drawing.Font)(resources.GetObject("_NumOfSelectedLabel.Font")));
      this._NumOfSelectedLabel.Image = null;
      this._NumOfSelectedLabel.Location = ((System.Drawing.Point)(resources.GetObject("_NumOfSelectedLabel.Location")));
      this._NumOfSelectedLabel.Name = "_NumOfSelectedLabel";
      this._NumOfSelectedLabel.Size = ((System.Drawing.Size)(resources.GetObject("_NumOfSelectedLabel.Size")));
      this._NumOfSelectedLabel.TabIndex = 9;
      this._NumOfSelectedLabel.Text = resources.GetString("_NumOfSelectedLabel.Text");
      this._NumOfSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // _ThumbsPanel
      // 
      this._ThumbsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this._ThumbsPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this._ThumbsPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this._ThumbsPanel.Controls.Add(this._ThumbnailArea);
      this._ThumbsPanel.Font = ((System.Drawing.Font)(resources.GetObject("_ThumbsPanel.Font")));
      this._ThumbsPanel.Location = ((System.Drawing.Point)(resources.GetObject("_ThumbsPanel.Location")));
      this._ThumbsPanel.Name = "_ThumbsPanel";
      this._ThumbsPanel.Size = ((System.Drawing.Size)(resources.GetObject("_ThumbsPanel.Size")));
      this._ThumbsPanel.TabIndex = 7;
      // 
      // _ThumbnailArea
      // 
      this._ThumbnailArea.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("_ThumbnailArea.Alignment")));
      this._ThumbnailArea.Dock = System.Windows.Forms.DockStyle.Top;
      this._ThumbnailArea.Font = ((System.Drawing.Font)(resources.GetObject("_ThumbnailArea.Font")));
      this._ThumbnailArea.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_ThumbnailArea.ImeMode")));
      this._ThumbnailArea.LabelWrap = ((bool)(resources.GetObject("_ThumbnailArea.LabelWrap")));
      this._ThumbnailArea.Location = ((System.Drawing.Point)(resources.GetObject("_ThumbnailArea.Location")));
      this._ThumbnailArea.Name = "_ThumbnailArea";
      this._ThumbnailArea.Size = ((System.Drawing.Size)(resources.GetObject("_ThumbnailArea.Size")));
      this._ThumbnailArea.TabIndex = 0;
      this._ThumbnailArea.Text = resources.GetString("_ThumbnailArea.Text");
      this._ThumbnailArea.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemClick);
      // 
      // _SelectImagesHeadingLabel
      // 
      this._SelectImagesHeadingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesHeadingLabel.Font")));
      this._SelectImagesHeadingLabel.Image = null;
      this._SelectImagesHeadingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesHeadingLabel.Location")));
      this._SelectImagesHeadingLabel.Name = "_SelectImagesHeadingLabel";
      this._SelectImagesHeadingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesHeadingLabel.Size")));
      this._SelectImagesHeadingLabel.TabIndex = 1;
      this._SelectImagesHeadingLabel.Text = resources.GetString("_SelectImagesHeadingLabel.Text");
      this._SelectImagesHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _SelectImagesPreviousButton
      // 
      this._SelectImagesPreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._SelectImagesPreviousButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.ButtonInverse;
      this._SelectImagesPreviousButton.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesPreviousButton.Font")));
      this._SelectImagesPreviousButton.Image = null;
      this._SelectImagesPreviousButton.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesPreviousButton.Location")));
      this._SelectImagesPreviousButton.Name = "_SelectImagesPreviousButton";
      this._SelectImagesPreviousButton.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesPreviousButton.Size")));
      this._SelectImagesPreviousButton.TabIndex = 1;
      this._SelectImagesPreviousButton.Tag = "-1";
      this._SelectImagesPreviousButton.Text = resources.GetString("_SelectImagesPreviousButton.Text");
      // 
      // _SelectImagesNextButton
      // 
      this._SelectImagesNextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._SelectImagesNextButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.ButtonInverse;
      this._SelectImagesNextButton.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesNextButton.Font")));
      this._SelectImagesNextButton.Image = null;
      this._SelectImagesNextButton.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesNextButton.Location")));
      this._SelectImagesNextButton.Name = "_SelectImagesNextButton";
      this._SelectImagesNextButton.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesNextButton.Size")));
      this._SelectImagesNextButton.TabIndex = 0;
      this._SelectImagesNextButton.Tag = "1";
      this._SelectImagesNextButton.Text = resources.GetString("_SelectImagesNextButton.Text");
      // 
      // _SelectImagesNavigationPanel
      // 
      this._SelectImagesNavigationPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this._SelectImagesNavigationPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this._SelectImagesNavigationPanel.Controls.Add(this._SelectImagesPreviousButton);
      this._SelectImagesNavigationPanel.Controls.Add(this._SelectImagesNextButton);
      this._SelectImagesNavigationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._SelectImagesNavigationPanel.Font = ((System.Drawing.Font)(resources.GetObject("_SelectImagesNavigationPanel.Font")));
      this._SelectImagesNavigationPanel.Location = ((System.Drawing.Point)(resources.GetObject("_SelectImagesNavigationPanel.Location")));
      this._SelectImagesNavigationPanel.Name = "_SelectImagesNavigationPanel";
      this._SelectImagesNavigationPanel.Size = ((System.Drawing.Size)(resources.GetObject("_SelectImagesNavigationPanel.Size")));
      this._SelectImagesNavigationPanel.TabIndex = 7;
      // 
      // _RecoverImageListTimer
      // 
      this._RecoverImageListTimer.Enabled = true;
      this._RecoverImageListTimer.Interval = 1000;
      // 
      // _RecoverImageList
      // 
      this._RecoverImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("_RecoverImageList.ImageSize")));
      this._RecoverImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // RecoverImageSelectorControl
      // 
      this.Controls.Add(this._SelectImagesNavigationPanel);
      this.Controls.Add(this._SelectImagesHeadingLabel);
      this.Controls.Add(this._SelectImagesOuterPanel);
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "RecoverImageSelectorControl";
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.Load += new System.EventHandler(this.RecoverImageSelectorControl_Load);
      this._SelectImagesOuterPanel.ResumeLayout(false);
      this._SelectImagesInnerPanel.ResumeLayout(false);
      this._InformationPanel.ResumeLayout(false);
      this._ThumbsPanel.ResumeLayout(false);
      this._SelectImagesNavigationPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    #region Evebts Section
    
    /// <summary>
    /// button pressed event delegate as descibed in the RecoverImageSelectorControl interface
    /// notify upper level ui that a button has been pressed
    /// </summary>
    public event ButtonPressedEventHandler ButtonPressedEvent;

    /// <summary>
    /// Handles the next and prev screens button click.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnNextPrevButtonClick( object sender, System.EventArgs e )
    {
      CommandButton button = sender as CommandButton;
      if( button != null )
      {
        // Tag is "1" on Next and "-1" on Previous, so the ID sent upward is 1 or -1; senders that
        // are not a CommandButton are ignored.
        int buttonID = Convert.ToInt32( button.Tag );

        ButtonPressedEventArgs ButtonPressedEventArgs = new ButtonPressedEventArgs( buttonID );
        ButtonPressedEvent( this, ButtonPressedEventArgs );
      }
    }

    /// <summary>
    /// OnMediaChanged
    /// </summary>
    /// <param name="drive"></param>
    /// <param name="eventKind"></param>
    private void OnMediaChanged( string drive, MediaEventKinds eventKind )
    {
      // Insertion and removal both trigger a full rescan; any other event kind is ignored.
      if(
        eventKind == MediaEventKinds.MEDIA_INSERTION )
      {
        GetThumbnails();
      }
      else if(
        eventKind == MediaEventKinds.MEDIA_REMOVAL  )
      {
        GetThumbnails();
      }
    }

    /// <summary>
    /// whene this user control is loaded..
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RecoverImageSelectorControl_Load( object sender, System.EventArgs e )
    {
      // The first scan happens when the control loads.
      GetThumbnails();
    } // end RecoverImageSelectorControl_Load

    /// <summary>
    /// hanlde when the item is clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnItemClick( object sender, ItemCheckEventArgs e )
    {
      // ItemCheck reports the state before the change, so Unchecked means the item is about to
      // become checked (count goes up) and Checked means it is about to be cleared; Indeterminate
      // leaves the count alone.
      if( e.CurrentValue == CheckState.Unchecked )
      {
        _NumberOfSelectedItems++;
      }
      else if( e.CurrentValue == CheckState.Checked )
      {
        _NumberOfSelectedItems--;
      }

      ShowNumberSelected();

      // Select all mirrors whether every item is checked, e.g. 5 of 5 checks it and 4 of 5 clears
      // it.
      _SelectAllCheckBox.Checked = ( _NumberOfSelectedItems == _ThumbnailArea.Items.Count );
    } // end OnItemClick


    /// <summary>
    /// UnCheckRecoverImages
    /// </summary>
    public void UnCheckRecoverImages()
    {
      if( this._ThumbnailArea != null )
      {
        // Clears the check on every item in the picker, one by one.
        for(int i = 0; i < _ThumbnailArea.Items.Count; i++)
        {
          _ThumbnailArea.Items[ i ].Checked = false;
        }
      }
    }

    /// <summary>
    /// when the select all button is clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSelectAllClick( object sender, System.EventArgs e )
    {
      _ThumbnailArea.BeginUpdate();

      // The switch acts on the check box's state as it stands when Click is handled; Indeterminate
      // changes nothing.
      switch( _SelectAllCheckBox.CheckState )
      {
      // select all - check all the items.
      case CheckState.Checked:
        {
          // Errors while checking items are swallowed, so the loop can stop part way with only the
          // first items changed.
          try
          {
            for(int i = 0; i < _ThumbnailArea.Items.Count; i++)
            {
              _ThumbnailArea.Items[ i ].Checked = true;
            }
          }
          catch {}
          break;
        }
  
      // select non - uncheck all the items
      case CheckState.Unchecked:
        {
          try
          {
            for(int i = 0; i < _ThumbnailArea.Items.Count; i++)
            {
              _ThumbnailArea.Items[ i ].Checked = false;
            }
          }
          catch {}
          break;
        }

      // we don't respond to the indeterminate state.
      default:
        {
          break;
        }
      } // end switch
      
      _ThumbnailArea.EndUpdate();

      // The count is rebuilt from CheckedItems instead of relying on the per-item increments made
      // while checking.
      _NumberOfSelectedItems = _ThumbnailArea.CheckedItems.Count;
    }

    /// <summary>
    /// image selected event delegate
    /// notify upper level ui that checkbox sense has changed
    /// </summary>
    public event ImagesSelectedEventDelegate OnImageSelectionChanged;

    #endregion

    #region Properites Section

    /// <summary>
    /// items to recover.
    /// </summary>
    public RecoverAsset[] ItemsToRecover
    {
      get
      {
        // Returns the snapshot taken by the last SaveSelection call, not the live check marks, so
        // callers must call SaveSelection first to get current picks.
        Array tempObjectArray = Array.CreateInstance(typeof(RecoverAsset),_ItemsToRecover.Count);
        _ItemsToRecover.CopyTo(tempObjectArray);
        return (RecoverAsset[])tempObjectArray;
      }
    }

    /// <summary>
    /// sources to recover from.
    /// </summary>
    public string[] RecoverSources
    {
      get
      {
        return _RecoverSources;
      }
      set
      {
        _RecoverSources = value;
      }
    }

    /// <summary>
    /// BackupDiscs
    /// </summary>
    private ArrayList BackupDiscs
    {
      get
      {
        ArrayList backupDiscList = new ArrayList();
        BackupDiscInfo backupDisc;

        // FindAssets reads this property only when RecoverSources is non-null and non-empty.
        foreach( string sourceDrive in RecoverSources )
        {
          // A source holding either backup base folder counts as a regular backup; its SourcePath
          // is the source string as given, which LoadAssetArrayFromImapi then treats as the folder
          // holding AssetList.bin and Manifest.ini.
          if(
            Directory.Exists( ( Utils.PathJoin( IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToTwoLetterDrive( sourceDrive ), _BackupBaseDir ) ) ) ||
            Directory.Exists( ( Utils.PathJoin( IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToTwoLetterDrive( sourceDrive ), _BackupImagezoneBaseDir ) ) )  )
          {
            backupDisc = new BackupDiscInfo();
            backupDisc.IsMemoriesDisc = false;
            backupDisc.DiscDrive = IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToTwoLetterDrive( sourceDrive );
            backupDisc.SourcePath = sourceDrive;
            backupDiscList.Add( backupDisc );
          }
          else
          {
            try
            {
              // Otherwise, only when DriveType returns 5 is the whole drive searched for the PVM
              // path; the flag is reset first because ProcessDirectory only ever sets it to true.
              uint driveType = IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.DriveType( sourceDrive );
              if( driveType == 5)
              {
                IsMemDiscBackupCD = false;
                ProcessDirectory( IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToThreeLetterDrive( sourceDrive ) );
                // If it's a opened Memories Disc with a backup restore
                if (IsMemDiscBackupCD)
                {
                  backupDisc = new BackupDiscInfo();
                  backupDisc.IsMemoriesDisc = true;
                  backupDisc.DiscDrive = IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToTwoLetterDrive( sourceDrive );
                  // For a memories disc the source becomes the drive joined with
                  // _MemDiscBackupDir, the album file that LoadAssetArrayFromPvm opens.
                  backupDisc.SourcePath = Utils.PathJoin( IXVEVO.CUE.Gallery.BackupUtilities.DriveInfo.ToTwoLetterDrive( sourceDrive ), _MemDiscBackupDir );
                  backupDiscList.Add( backupDisc );
                }
              }
            }
            catch (Exception ex) 
            {
              // A failing source is logged and skipped; the remaining sources are still checked.
              System.Diagnostics.Trace.WriteLine("The process failed: {0}", ex.ToString());
            }
          }
        }

        // Both branches return a list, empty when no disc qualified, so FindAssets never gets
        // null.
        if (backupDiscList.Count > 0)
        {
          return backupDiscList;
        }
        else
        {
          return new ArrayList(); // no assets searched for
        }
      }
    }

    /// <summary>
    /// Is this a backup cd in which the cd as a "memories disc" the backups are 
    /// A) .pvm files and B) under in the Bkup directory of the MEMDISC.. 
    /// 
    /// </summary>
    private bool IsMemDiscBackupCD
    {
      get 
      {
        return _IsMemDiscBackupCD;
      }
      set
      {
        _IsMemDiscBackupCD = value;
      }
    }

    #endregion

    #region Helper Section

    /// <summary>
    /// method notify upper level ui that selection has changed
    /// </summary>
    /// <param name="args"></param>
    private void SendSelectionChangeNotification(ItemsSelectedEventArgs args)
    {
      try
      {
        // Raised only when someone has subscribed; exceptions from subscribers are swallowed so
        // the count and label updates are not interrupted.
        if (OnImageSelectionChanged != null)
        {
          OnImageSelectionChanged(this, args);
        }
      }
      catch (Exception) {}
    }

    /// <summary>
    /// Get whcih items are selected.
    /// </summary>
    public void SaveSelection()
    {
      if( _ItemsToRecover != null )
      {
        // _ItemsToRecover is rebuilt from scratch, while _CopyOfItemsToRecover only grows here and
        // is emptied by UpdateThumbnails.
        _ItemsToRecover.Clear();
      }

      try
      {
        // With no selection nothing is saved, leaving _ItemsToRecover empty.
        if( _NumberOfSelectedItems > 0 )
        {
          for(int i = 0; i < _ThumbnailArea.Items.Count; i++)
          {
            if( _ThumbnailArea.Items[ i ].Checked )
            {
              _ItemsToRecover.Add( _DefaultItemsToRecover[ i ] );
              // The key is Source and Destination joined with no separator, e.g. "E:\b\a.jpg" +
              // "C:\p\a.jpg", and it is compared the same way in UpdateThumbnails.
              _CopyOfItemsToRecover.Add( ( ( RecoverAsset )_DefaultItemsToRecover[ i ] ).Source +
                ( ( RecoverAsset )_DefaultItemsToRecover[ i ] ).Destination );
            }
          }
        }
      }
      catch {}
    } // end SaveSelection

    /// <summary>
    /// fill the _AssetFilesWithTips array with a pipe  "|"  delimited string per available asset
    /// </summary>
    private void FindAssets()
    {
      // Assets from every backup disc are concatenated in BackupDiscs order; memories discs are
      // read through the PVM album and the others through the serialized asset list.
      try
      {
        ArrayList assetFilesWithTips = null;

        if( RecoverSources != null && RecoverSources.Length > 0 )
        {
          foreach( BackupDiscInfo backupDisc in BackupDiscs)
          {
            if (backupDisc.IsMemoriesDisc)
            {
              if (assetFilesWithTips == null)
              {
                // The first disc's list becomes the accumulator and later discs are appended to
                // it.
                assetFilesWithTips = LoadAssetArrayFromPvm(backupDisc.SourcePath);
              }
              else
              {
                assetFilesWithTips.AddRange(LoadAssetArrayFromPvm( backupDisc.SourcePath));
              }
            }
            else
            {
              if (assetFilesWithTips == null)
              {
                assetFilesWithTips = LoadAssetArrayFromImapi(backupDisc.SourcePath);
              }
              else
              {
                assetFilesWithTips.AddRange(LoadAssetArrayFromImapi( backupDisc.SourcePath));
              }
            }
          }
        }

        if( assetFilesWithTips != null && assetFilesWithTips.Count > 0 )
        {
          // Each entry is a "source|destination" string that PrepareAssets splits.
          _AssetFilesWithTips = (string[])assetFilesWithTips.ToArray("".GetType());
        }
        else
        {
          // An empty result still yields a non-null array, so PrepareAssets clears and rebuilds to
          // an empty list.
          _AssetFilesWithTips = new string[0];
          _NumOfSelectedLabel.Text = NoImagesFound;
        }
      }
      catch( Exception e  )
      {
        // On an exception the error is logged and _AssetFilesWithTips keeps whatever it held
        // before.
        System.Diagnostics.Trace.WriteLine( "Problem in FindAssets: {0}", e.Message );
      }
    } // end FindAssets( )

    /// <summary>
    /// ProcessDirectory
    /// </summary>
    /// <param name="targetDirectory"></param>
    void ProcessDirectory(string targetDirectory) 
    {
      // Process the list of files found in the directory. 
      string[] fileEntries = Directory.GetFiles(targetDirectory);
      foreach(string fileName in fileEntries)
      {
        // Upper-casing the file name makes the match against the upper-case constant
        // case-insensitive.
        if (fileName.ToUpper().EndsWith(_MemDiscBackupDir))
        {
          IsMemDiscBackupCD = true;
          // A hit returns only from this level; callers higher up carry on into their remaining
          // subdirectories, and an unreadable folder throws to the caller.
          return;
        }
      }

      // Recurse into subdirectories of this directory.
      string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
      foreach(string subdirectory in subdirectoryEntries)
      {
        ProcessDirectory(subdirectory);
      }
    }

    /// <summary>
    /// fill the _DefaultItemsToRecover in for all found images.
    /// </summary>
    private void PrepareAssets()
    {
      // Before any successful FindAssets the field is null and the previous list is kept as is.
      if( _AssetFilesWithTips == null ) 
      {
        return;
      }

      _DefaultItemsToRecover.Clear();

      for(int i = 0; i < _AssetFilesWithTips.Length; i++)
      {
        Application.DoEvents();
        string source = "";
        string destination = "";

        string assetFilewithTip = _AssetFilesWithTips[i];

        // Empty pieces are skipped: the first non-empty piece is the source and the last later one
        // the destination, e.g. "a||b|c" gives source a and destination c, and a string with no
        // pipe gives destination "".
        string[] assetAndTip = assetFilewithTip.Split( '|' );
        int pipeIndexPositionCheck = 0;
        foreach( string s in assetAndTip )
        {
          if( s != "" )
          {
            if( pipeIndexPositionCheck == 0 )
            {
              source = s;
              pipeIndexPositionCheck++;
            }
            else
            {
              destination = s;
            }
          }
        }

        // Entries whose source file is missing, or that are not image, video or audio, are dropped
        // silently.
        if( File.Exists( source ) )
        {
          try
          {
            if(
              IXVEVO.CUE.Gallery.BackupUtilities.FileType.IsImage( source ) ||
              IXVEVO.CUE.Gallery.BackupUtilities.FileType.IsVideo( source ) ||
              IXVEVO.CUE.Gallery.BackupUtilities.FileType.IsAudio( source ) )
            {
              FileInfo sourceFileInfo = new FileInfo( source );
              long assetSize = sourceFileInfo.Length;
              // Vault off with the file in the vault folder: skipped; vault on with the file in
              // C:\Vault equal to _VaultDir: marked Original; any file elsewhere: NotOriginal.
              // Folder names are compared case-insensitively.
              if( _VaultOn || sourceFileInfo.DirectoryName.ToLower() != _VaultDir.ToLower() )
              {
                if( _VaultOn && sourceFileInfo.DirectoryName.ToLower() == _VaultDir.ToLower() )
                {
                  _DefaultItemsToRecover.Add( new RecoverAsset( source, destination, assetSize, Original ) );
                }
                else
                {
                  _DefaultItemsToRecover.Add( new RecoverAsset( source, destination, assetSize, NotOriginal ) );
                }
              }
            }
          }
          catch{}
        } // end if source exists (as it must)
      } // end for loop

      // Order comes from RecoverAsset's own comparison; if sorting fails the list keeps the order
      // it was built in.
      if( _DefaultItemsToRecover != null && _DefaultItemsToRecover.Count > 1 )
      {
        try
        {
          _DefaultItemsToRecover.Sort();
        }
        catch { };
      }
    }

    /// <summary>
    /// UpdateThumbnails
    /// </summary>
    private void UpdateThumbnails()
    {
      _ThumbnailArea.Clear();
      // The count restarts at zero because the picker has just been emptied.
      _NumberOfSelectedItems = 0;
      int numAssetsFound = _DefaultItemsToRecover.Count;
      for(int j = 0; j < numAssetsFound; j++)
      {
        RecoverAsset ria = ( RecoverAsset )_DefaultItemsToRecover[ j ];
        // The picker gets the source to draw, the destination file name, the full destination as
        // item text, and no tag.
        string destinationName = new FileInfo( ria.Destination ).Name;

        if( File.Exists( ria.Source ) )
        {
          this._ThumbnailArea.AddItem(
            ria.Source,   // image source
            destinationName, // image destination
            ria.Destination, // item text (suggested destination)
            null             // tags (no need for it)
            );
          // Items whose key was saved by SaveSelection are checked again, so picks survive a
          // rescan.
          if( _CopyOfItemsToRecover.Contains( ( ria.Source + ria.Destination ) ) )
          {
            _ThumbnailArea.Items[ j ].Checked = true;
          }
        }
      } // end for
      // The saved keys are discarded so they are used only for this one rebuild.
      _CopyOfItemsToRecover.Clear();
    }

    /// <summary>
    /// refresh the number of selected images.
    /// </summary>
    private void ShowNumberSelected()
    {
      // The localized format receives the selected count and the total, e.g. 2 and 7.
      string format = ResourcesFactory.Resources.StringResourceManager.GetString( Resources.XofYselectedRef );
      _NumOfSelectedLabel.Text =
        string.Format(
          format,
          _NumberOfSelectedItems,
          _ThumbnailArea.Items.Count
        );
      // Next is usable only while at least one item is selected.
      _SelectImagesNextButton.Enabled = _NumberOfSelectedItems > 0;

      ItemsSelectedEventArgs e = new ItemsSelectedEventArgs( _NumberOfSelectedItems );
      // Every refresh of the label also tells listeners the new count.
      SendSelectionChangeNotification(e);
    }

    /// <summary>
    /// Trace
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="things"></param>
    /// <returns></returns>
    string Trace( string msg, params object[] things )
    {
      // Forwards to Utils.Trace with this control as context.
      return Utils.Trace( this, msg, things );
    }

    /// <summary>
    /// update colors.
    /// </summary>
    private void LoadOVColors()
    {
      // get colors
      Color white = Skin.GetColor( "White" );

      // update controls
      this.BackColor = white;
      // Every visible container and label gets the skin's white so the page has one background.
      _SelectAllCheckBox.BackColor = white;
      _InformSelectLabel.BackColor = white;
      _NumOfSelectedLabel.BackColor = white;
      _SelectImagesHeadingLabel.BackColor = white;
      this._SelectImagesNavigationPanel.BackColor = white;
      this._SelectImagesInnerPanel.BackColor = white;
      this._SelectImagesOuterPanel.BackColor = white;
    }

    /// <summary>
    /// LoadAssetArrayFromImapi
    /// </summary>
    private ArrayList  LoadAssetArrayFromImapi(string recoverSource)
    {
      ArrayList recoverImageFilesWithAssetTips = new ArrayList();

      DirectoryInfo recoverSourceInfo = new DirectoryInfo(recoverSource);

      // The backup folder holds AssetList.bin, AssetData.bin and Manifest.ini next to an "images"
      // subfolder.
      FileInfo AssetPlusSizeFile     = new FileInfo(Path.Combine(recoverSourceInfo.FullName,"AssetList.bin" ) );
      FileInfo assetTimestampFile = new FileInfo( Path.Combine( recoverSourceInfo.FullName, "AssetData.bin"   ) );

      IniFile manifest = new IniFile(Path.Combine(recoverSourceInfo.FullName, "Manifest.ini"));

      // get the backup timestamp and label off ot the Manifest.ini file
      string label = manifest.GetString("Backup", "Label", "Unknown");

      ArrayList assetPlusSize = null;
      // If AssetList.bin is missing, OpenRead throws before the try, and FindAssets' catch ends
      // the whole scan.
      FileStream  assetPlusSizeFileStream = AssetPlusSizeFile.OpenRead();
      Trace( "AssetListFile is {0}", AssetPlusSizeFile.FullName );
      
      try
      {
        System.Runtime.Serialization.IFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        // The custom binder decides which types the stored ArrayList of AssetPlusSize entries is
        // read as.
        binFormatter.Binder = new AssetPlusSizeDeserializationBinder();
        assetPlusSize = (ArrayList)binFormatter.Deserialize( assetPlusSizeFileStream );
      }
      catch (Exception ex)
      {
        string innerText = ex.InnerException != null ? ex.InnerException.ToString() : "";
        // A read failure is shown to the user, assetPlusSize stays null and the method returns an
        // empty list.
        MessageBox.Show(innerText + Environment.NewLine + ex.Message);
      }

      // The stream is closed whether or not deserializing succeeded, since the catch above
      // swallows the error.
      assetPlusSizeFileStream.Close();

      Trace( "Recover Source Directory is \"{0}\".", recoverSourceInfo );
      // store recovery information for each image
      if (assetPlusSize != null)
      {
        foreach(AssetPlusSize curAssetPlusSize in assetPlusSize)
        {
          // recoverPath is set to the backup's "images" folder before RecoverFilePath is read, so
          // the source half points into this backup.
          curAssetPlusSize.recoverPath = Path.Combine( recoverSourceInfo.FullName, "images" );
          recoverImageFilesWithAssetTips.Add( curAssetPlusSize.RecoverFilePath + "|" + curAssetPlusSize.assetPath );
        }
      }

      return recoverImageFilesWithAssetTips;
    }

    private string NoImagesFound
    {
      get
      {
        // Looked up from the string resources on each access.
        return ResourcesFactory.Resources.StringResourceManager.GetString( Resources.NoImagesFound ); 
      }
    }

    /// <summary>
    /// get number of selected items.
    /// </summary>
    public int NumberOfSelectedItems
    {
      get
      {
        return _NumberOfSelectedItems;
      }
    }

    /// <summary>
    /// load assets from a pvm.
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    private ArrayList LoadAssetArrayFromPvm(string filename)
    { 
      ArrayList recoverImageFilesWithAssetTips = new ArrayList();
      if( File.Exists(filename) )
      {
        // A missing album file returns an empty list instead of null.
        recoverImageFilesWithAssetTips = new ArrayList();
        hpodai.interop.IHPODAlbumInfo objAlbumManager  = null;
        hpodmpv_md.interop.HPODAIMapper objHPODSVCnvr  = null;

        try
        {
          objAlbumManager  = new hpodai.interop.HPODAlbumInfoClass();
          objHPODSVCnvr    = new hpodmpv_md.interop.HPODAIMapperClass();
          // Loads the album's manifest into the album info object, whose foreground list is read
          // next.
          objHPODSVCnvr.extractFromManifestAbsolutized( filename, objAlbumManager );
          hpodai.interop.IHPODAIAssetList objList = (hpodai.interop.IHPODAIAssetList)objAlbumManager.ForegroundAssetList;
          // The asset list is 1-based, so the loop runs from 1 through Count inclusive.
          for (int i = 1; i <= objList.Count; i++)
          {
            hpodai.interop.IHPODAIBase objAsset = objList[i] as hpodai.interop.IHPODAIBase;
            if (objAsset != null) 
            {
              try
              {
                if (objAsset.GetAssetTypeGroup() == hpodai.interop.tagHPODAssetTypeGroup.HPODAssetGroupStillOriginal)
                {
                  hpodai.interop.IHPODAIStillAudio objIHPODAIStillAssetObjectLoad = (hpodai.interop.IHPODAIStillAudio)objAsset;
                  // Still originals yield "StillSourceFile|StillOriginalFile" and video originals
                  // "VisualSourceFile|VisualOriginalFile"; any other group is traced and skipped.
                  recoverImageFilesWithAssetTips.Add( string.Format("{0}|{1}",objIHPODAIStillAssetObjectLoad.StillSourceFile, objIHPODAIStillAssetObjectLoad.StillOriginalFile));
                }
                else if (objAsset.GetAssetTypeGroup() == hpodai.interop.tagHPODAssetTypeGroup.HPODAssetGroupVideoOrigianl)
                {
                  hpodai.interop.IHPODAIVideoAudio objIHPODAIMovieAssetObjectLoad = (hpodai.interop.IHPODAIVideoAudio)objAsset;
                  recoverImageFilesWithAssetTips.Add( string.Format("{0}|{1}",objIHPODAIMovieAssetObjectLoad.VisualSourceFile, objIHPODAIMovieAssetObjectLoad.VisualOriginalFile ));
                }
                else
                {
                  Trace("Asset {0} is not Still or Video!  What the heck is it?",i);
                }
              }
              catch (System.Runtime.InteropServices.COMException)
              {
                // A COM error skips only that asset; any other exception ends the loop and returns
                // what was gathered so far.
                System.Diagnostics.Trace.WriteLine("could not add asset");
              }
            }
            else
            {
              System.Diagnostics.Trace.WriteLine("Asset {0} is dysfunctional.",i.ToString());
            }
          }
        }
        catch (Exception e)
        {
          Trace("Crap. {0}",e);
        }
      }
      else
      {
        Trace("MPV file {0} doesn't exist on the backup cd.");
      }

      return recoverImageFilesWithAssetTips;
    }

    #endregion

    /// <summary>
    /// handle the recover screen enter event. 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RecoverImageSelectorControl_Enter(object sender, EventArgs e)
    {
      // Handlers are attached only while the control is active, so media changes and button clicks
      // reach it only then.
      _DiscWriter.MediaChanged += new NotifyMediaChange( this.OnMediaChanged );
      _ThumbnailArea.ThumbnailRequired += new ThumbnailRequiredEventHandler( this._ThumbnailArea_ThumbnailRequired );
      // add when going forward
      _SelectImagesPreviousButton.Click += new EventHandler( this.OnNextPrevButtonClick );
      _SelectImagesNextButton.Click += new EventHandler( this.OnNextPrevButtonClick );
    }

    /// <summary>
    /// clean up "restore select" screen.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RecoverImageSelectorControl_Leave(object sender, EventArgs e)
    {
      // Removal works with new delegate instances because delegates are matched by target and
      // method.
      _DiscWriter.MediaChanged -= new NotifyMediaChange( this.OnMediaChanged );
      _ThumbnailArea.ThumbnailRequired -= new ThumbnailRequiredEventHandler( this._ThumbnailArea_ThumbnailRequired );
      // do not need when going back
      _SelectImagesPreviousButton.Click -= new EventHandler( this.OnNextPrevButtonClick );
      _SelectImagesNextButton.Click -= new EventHandler( this.OnNextPrevButtonClick );
    } // end
  } // end class
} // end namespace
