/*
 * A user control with a docked header holding a title label above a content panel that hosts child
 * controls. The title is set to the localized BackupImages string, skin colors are applied once a
 * window handle exists, and every resize stretches each hosted child to the content panel's size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IXVEVO.CUE.Skinning.OneVoiceSkin;

namespace IXVEVO.CUE.Gallery.Backup
{
	public class WorkareaControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _HeaderPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TitleLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _ContentPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WorkareaControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set titlebar text
			_TitleLabel.Text = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupImages);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Skips the skin lookup when the control is hosted in the designer.
			if (this.DesignMode)
				return;
			LoadOVColors();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkareaControl));
			this._HeaderPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._TitleLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._ContentPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._HeaderPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _HeaderPanel
			// 
			this._HeaderPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._HeaderPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._HeaderPanel.Controls.Add(this._TitleLabel);
			this._HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("_HeaderPanel.Font")));
			this._HeaderPanel.Location = ((System.Drawing.Point)(resources.GetObject("_HeaderPanel.Location")));
			this._HeaderPanel.Name = "_HeaderPanel";
			this._HeaderPanel.Size = ((System.Drawing.Size)(resources.GetObject("_HeaderPanel.Size")));
			this._HeaderPanel.TabIndex = 2;
			// 
			// _TitleLabel
			// 
			this._TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TitleLabel.Font")));
			this._TitleLabel.Image = null;
			this._TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TitleLabel.Location")));
			this._TitleLabel.Name = "_TitleLabel";
			this._TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TitleLabel.Size")));
			this._TitleLabel.TabIndex = 0;
			this._TitleLabel.Text = resources.GetString("_TitleLabel.Text");
			this._TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ContentPanel
			// 
			this._ContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._ContentPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._ContentPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._ContentPanel.Font = ((System.Drawing.Font)(resources.GetObject("_ContentPanel.Font")));
			this._ContentPanel.Location = ((System.Drawing.Point)(resources.GetObject("_ContentPanel.Location")));
			this._ContentPanel.Name = "_ContentPanel";
			this._ContentPanel.Size = ((System.Drawing.Size)(resources.GetObject("_ContentPanel.Size")));
			this._ContentPanel.TabIndex = 1;
			// 
			// WorkareaControl
			// 
			this.Controls.Add(this._HeaderPanel);
			this.Controls.Add(this._ContentPanel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WorkareaControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Resize += new System.EventHandler(this.WorkareaControl_Resize);
			this._HeaderPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hidden from designer serialization, so the title set in the constructor is not
		/// overwritten by a value saved into InitializeComponent.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Localizable(false),
			Browsable(false)
		]
		public string Title
		{
			get
			{
				return _TitleLabel.Text;
			}
			set
			{
				_TitleLabel.Text = value;
			}
		}

		/// <summary>
		/// Adds the child without clearing or resizing anything; the child is stretched to the
		/// panel on the next resize.
		/// </summary>
		public void AddContentPanel(Control child)
		{
			_ContentPanel.Controls.Add(child);
		}

		public void ClearContentPanel()
		{
			// Removes the children without disposing them, so the caller keeps ownership.
			_ContentPanel.Controls.Clear();
		}

		public void SetContentPanel(Control child)
		{
			ClearContentPanel();

			// Sizing before docking gives the child the panel's dimensions at once; Fill docking
			// then keeps it matched.
			child.Location = new Point(0, 0);
			child.Size = new Size(this._ContentPanel.Width, this._ContentPanel.Height);
			child.Dock = DockStyle.Fill;
			
			_ContentPanel.Controls.Add(child);
		}

		/// <summary>
		/// Retrieve OV colors
		/// </summary>
		private void LoadOVColors()
		{
			Color whiteColor = Skin.GetColor("White");
			this.BackColor = whiteColor;
			this._ContentPanel.BackColor = whiteColor;
			this._HeaderPanel.BackColor = Skin.GetColor("Grey1");
		}

		private void WorkareaControl_Resize(object sender, System.EventArgs e)
		{
			// Every child is set to the panel's full size but keeps its position, so children
			// added with AddContentPanel overlap.
			if (_ContentPanel.HasChildren)
			{
				foreach (Control child in _ContentPanel.Controls)
				{
					child.Size = _ContentPanel.Size;
				}
				_ContentPanel.Refresh();
			}
		}
	}
}
