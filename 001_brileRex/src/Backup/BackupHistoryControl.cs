/*
 * A user control that fills a details list view with rows read from a history file in the user's
 * local app data folder. The constructor builds the designer layout, then replaces four column
 * titles with localized strings. PopulateListView reloads the file on each call, may retitle
 * columns from BackupItem headers, and adds one row per stored item. Once a window handle exists,
 * outside design mode, the control and its panels take one skin color. The recover getters expose
 * fields set only where they are declared, with MemDiscRecover always the opposite of
 * ImapiRecover.
 */
using System;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Utilities;
using IXVEVO.CUE.Utilities.InteropServices;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Shows the history of earlier backups.
	/// </summary>
	public class BackupHistoryControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
    {
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BackupHistoryHeadingLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.ListView _BackupHistoryListView;
        private System.Windows.Forms.ColumnHeader _NameColumn;
        private System.Windows.Forms.ColumnHeader _TypeColumn;
        private System.Windows.Forms.ColumnHeader _DateColumn;
        private System.Windows.Forms.ColumnHeader _NumImagesColumn;
        private System.Windows.Forms.ColumnHeader _DriveColumn;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupHistoryOuterPanel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BottomPanel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BackupHistoryInnerPanel;

        /// <summary>
        /// Starts true, so ImapiRecover reports true and MemDiscRecover false, and exactly one of
        /// the two is true.
        /// </summary>
        private bool _ImapiRecoverSource = true;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
        private string[] sources = null;

		public BackupHistoryControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Runs after InitializeComponent so these resource strings override the designer text;
            // _NumImagesColumn keeps its designer title.
            this._NameColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupName);
            this._TypeColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupType);
            this._DateColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DateCreated);
            this._DriveColumn.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Drive);
		}

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The skin is only consulted at run time, so the designer keeps the resource colors.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BackupHistoryControl));
			this._BackupHistoryListView = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ListView();
			this._NameColumn = new System.Windows.Forms.ColumnHeader();
			this._TypeColumn = new System.Windows.Forms.ColumnHeader();
			this._DateColumn = new System.Windows.Forms.ColumnHeader();
			this._NumImagesColumn = new System.Windows.Forms.ColumnHeader();
			this._DriveColumn = new System.Windows.Forms.ColumnHeader();
			this._BackupHistoryHeadingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BackupHistoryOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._BackupHistoryInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._BackupHistoryOuterPanel.SuspendLayout();
			this._BackupHistoryInnerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _BackupHistoryListView
			// 
			this._BackupHistoryListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("_BackupHistoryListView.Alignment")));
			this._BackupHistoryListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._BackupHistoryListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this._NameColumn,
																									 this._TypeColumn,
																									 this._DateColumn,
																									 this._NumImagesColumn,
																									 this._DriveColumn});
			this._BackupHistoryListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._BackupHistoryListView.Font = ((System.Drawing.Font)(resources.GetObject("_BackupHistoryListView.Font")));
			this._BackupHistoryListView.FullRowSelect = true;
			this._BackupHistoryListView.GridLines = true;
			this._BackupHistoryListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._BackupHistoryListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_BackupHistoryListView.ImeMode")));
			this._BackupHistoryListView.LabelWrap = ((bool)(resources.GetObject("_BackupHistoryListView.LabelWrap")));
			this._BackupHistoryListView.Location = ((System.Drawing.Point)(resources.GetObject("_BackupHistoryListView.Location")));
			this._BackupHistoryListView.MultiSelect = false;
			this._BackupHistoryListView.Name = "_BackupHistoryListView";
			this._BackupHistoryListView.Size = ((System.Drawing.Size)(resources.GetObject("_BackupHistoryListView.Size")));
			this._BackupHistoryListView.TabIndex = 15;
			this._BackupHistoryListView.Text = resources.GetString("_BackupHistoryListView.Text");
			this._BackupHistoryListView.View = System.Windows.Forms.View.Details;
			// 
			// _NameColumn
			// 
			this._NameColumn.Text = resources.GetString("_NameColumn.Text");
			this._NameColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_NameColumn.TextAlign")));
			this._NameColumn.Width = ((int)(resources.GetObject("_NameColumn.Width")));
			// 
			// _TypeColumn
			// 
			this._TypeColumn.Text = resources.GetString("_TypeColumn.Text");
			this._TypeColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_TypeColumn.TextAlign")));
			this._TypeColumn.Width = ((int)(resources.GetObject("_TypeColumn.Width")));
			// 
			// _DateColumn
			// 
			this._DateColumn.Text = resources.GetString("_DateColumn.Text");
			this._DateColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_DateColumn.TextAlign")));
			this._DateColumn.Width = ((int)(resources.GetObject("_DateColumn.Width")));
			// 
			// _NumImagesColumn
			// 
			this._NumImagesColumn.Text = resources.GetString("_NumImagesColumn.Text");
			this._NumImagesColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_NumImagesColumn.TextAlign")));
			this._NumImagesColumn.Width = ((int)(resources.GetObject("_NumImagesColumn.Width")));
			// 
			// _DriveColumn
			// 
			this._DriveColumn.Text = resources.GetString("_DriveColumn.Text");
			this._DriveColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_DriveColumn.TextAlign")));
			this._DriveColumn.Width = ((int)(resources.GetObject("_DriveColumn.Width")));
			// 
			// _BackupHistoryHeadingLabel
			// 
			this._BackupHistoryHeadingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupHistoryHeadingLabel.Font")));
			this._BackupHistoryHeadingLabel.Image = null;
			this._BackupHistoryHeadingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupHistoryHeadingLabel.Location")));
			this._BackupHistoryHeadingLabel.Name = "_BackupHistoryHeadingLabel";
			this._BackupHistoryHeadingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupHistoryHeadingLabel.Size")));
			this._BackupHistoryHeadingLabel.TabIndex = 14;
			this._BackupHistoryHeadingLabel.Text = resources.GetString("_BackupHistoryHeadingLabel.Text");
			this._BackupHistoryHeadingLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _BackupHistoryOuterPanel
			// 
			this._BackupHistoryOuterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._BackupHistoryOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BackupHistoryOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BackupHistoryOuterPanel.Controls.Add(this._BackupHistoryInnerPanel);
			this._BackupHistoryOuterPanel.DockPadding.All = 1;
			this._BackupHistoryOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupHistoryOuterPanel.Font")));
			this._BackupHistoryOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupHistoryOuterPanel.Location")));
			this._BackupHistoryOuterPanel.Name = "_BackupHistoryOuterPanel";
			this._BackupHistoryOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupHistoryOuterPanel.Size")));
			this._BackupHistoryOuterPanel.TabIndex = 17;
			// 
			// _BackupHistoryInnerPanel
			// 
			this._BackupHistoryInnerPanel.AutoScroll = true;
			this._BackupHistoryInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BackupHistoryInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BackupHistoryInnerPanel.Controls.Add(this._BackupHistoryListView);
			this._BackupHistoryInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._BackupHistoryInnerPanel.DockPadding.Bottom = 10;
			this._BackupHistoryInnerPanel.DockPadding.Left = 10;
			this._BackupHistoryInnerPanel.DockPadding.Right = 10;
			this._BackupHistoryInnerPanel.DockPadding.Top = 10;
			this._BackupHistoryInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BackupHistoryInnerPanel.Font")));
			this._BackupHistoryInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BackupHistoryInnerPanel.Location")));
			this._BackupHistoryInnerPanel.Name = "_BackupHistoryInnerPanel";
			this._BackupHistoryInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BackupHistoryInnerPanel.Size")));
			this._BackupHistoryInnerPanel.TabIndex = 16;
			// 
			// _BottomPanel
			// 
			this._BottomPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BottomPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._BottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BottomPanel.Font")));
			this._BottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BottomPanel.Location")));
			this._BottomPanel.Name = "_BottomPanel";
			this._BottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BottomPanel.Size")));
			this._BottomPanel.TabIndex = 18;
			// 
			// BackupHistoryControl
			// 
			this.Controls.Add(this._BottomPanel);
			this.Controls.Add(this._BackupHistoryOuterPanel);
			this.Controls.Add(this._BackupHistoryHeadingLabel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "BackupHistoryControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this._BackupHistoryOuterPanel.ResumeLayout(false);
			this._BackupHistoryInnerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        public bool ImapiRecover
        {
            get
            {
                return _ImapiRecoverSource;
            }
        }

        public bool MemDiscRecover
        {
            get
            {
                return !_ImapiRecoverSource;
            }
        }

        public string[] RecoverSources
        {
            get
            {
                return sources;
            }
        }

        public void PopulateListView()
        {
            // Starts as an empty table. If the file is absent, the list is just cleared; if
            // reading fails, this empty table stays in place.
            BackupHistory historyTable = new BackupHistory();

            this._BackupHistoryListView.Items.Clear();

            IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager contextManager = new IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager();
            contextManager.ContextID = null;
            string homeDataDir = contextManager.GetPath(IXVEVO.CUE.Utilities.InteropServices.ContextManager.MacroStrings.UserLocalAppDataDir);

            // The history always lives at homeDataDir\BackupHistory.dat, so every call reads the
            // same file.
            string backupHistoryFile = Path.Combine(homeDataDir, "BackupHistory.dat");

            if (File.Exists(backupHistoryFile))
            {
                // deserialize the table
                try
                {
                    historyTable = BackupHistory.DeserializeFromFile(backupHistoryFile);
                }
                catch
                {
                    // An unreadable file is deleted and the list ends with no rows instead of an
                    // exception. If Delete itself throws, that exception leaves this method.
                    File.Delete(backupHistoryFile);
                }               

                // update header strings
                int index = 0;

                if (BackupItem.ItemHistoryHeaders != null)
                {
                    // Headers map to columns by position: the first goes to Name, the second to
                    // Type, and so on across the five columns. A null or empty entry keeps that
                    // column's current title but still moves the index on.
                    foreach (string headerStr in BackupItem.ItemHistoryHeaders)
                    {
                        if (headerStr != null && headerStr.Length > 0)
                        {
                            this._BackupHistoryListView.Columns[index].Text = headerStr;
                        }
                        index++;
                    }
                }

                // populate the listview with the backup item info (itemHistoryInfo property from items)

                if (historyTable != null)
                {
                    foreach (BackupItem item in historyTable)
                    {
                        // ItemHistoryInfo becomes one row: its first string is the Name cell, and
                        // the following strings fill Type, Date, image count and Drive in order.
                        this._BackupHistoryListView.Items.Add(new ListViewItem(item.ItemHistoryInfo));
                    }
                }
            }
        }

        private void LoadOVBitmaps()
        {

        }

        private void LoadOVColors()
        {
			// One color is applied to the control and to every child area, so the list's 10-pixel
			// padding and the bottom strip show no other background.
			Color bkColor = Skin.GetColor("White");
			
			BackColor = bkColor;
			_BackupHistoryHeadingLabel.BackColor = bkColor;
			_BackupHistoryListView.BackColor = bkColor;
			_BackupHistoryInnerPanel.BackColor = bkColor;
			_BottomPanel.BackColor = bkColor;
			_BackupHistoryOuterPanel.BackColor = bkColor;
        }
    }
}
