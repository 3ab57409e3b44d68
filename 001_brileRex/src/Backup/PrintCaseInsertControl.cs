/*
 * Lets the user pick one of three disc case styles by radio button, each paired with a picture box
 * in the same inner panel. Checking a button raises its picture in z-order, and the regular case
 * is checked by default in the constructor. Skin bitmaps and background colors are applied once a
 * window handle exists and never in the designer. The print and preview buttons are wired to their
 * click handlers in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IXVEVO.CUE.Windows.Controls;


namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Control for choosing a disc case and printing its insert.
	/// </summary>
	public class PrintCaseInsertControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
	{
		private Resources resources;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _PrintCaseInsertLabel;
		/// <summary>
		/// The three case pictures are siblings in the inner panel, and the selection is shown only
		/// by changing their z-order, not their visibility.
		/// </summary>
		private IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort _RegularCasePictureBox;
		private IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort _DvdCasePictureBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _PrintCaseInsertsOuterPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _PrintCaseInsertsInnerPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _DvdCaseButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _RegularCaseButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _SlimLineCaseButton;
		private IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort _SlimLineCasePictureBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BottomPanel;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _PrintButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _PrintPreviewButton;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		#region Initialization
		public PrintCaseInsertControl()
		{
			// Must run first, because it creates every child control that the lines below use.
			InitializeComponent();

			resources = ResourcesFactory.Resources;

			// Checking the button raises CheckedChanged, already wired in InitializeComponent, so
			// its handler raises the regular picture too; the explicit BringToFront gives the same
			// result.
			_RegularCaseButton.Checked = true;
			_RegularCasePictureBox.BringToFront();

			// These handlers are attached here, outside the designer code, so InitializeComponent
			// does not subscribe them.
			this._PrintButton.Click += new EventHandler(PrintButtonClick);
			this._PrintPreviewButton.Click += new EventHandler(PreviewButtonClick);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);

			// In the designer, DesignMode is true and skin loading is skipped. Because this runs
			// on every handle creation, a recreated handle reloads the images and colors.
			if (!this.DesignMode)
			{
				LoadOVBitmaps();
				LoadOVColors();
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the child controls are released by
			// the base Dispose.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintCaseInsertControl));
			this._PrintCaseInsertsOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._PrintCaseInsertsInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._RegularCaseButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this._SlimLineCaseButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this._DvdCaseButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
			this._RegularCasePictureBox = new IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort();
			this._DvdCasePictureBox = new IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort();
			this._SlimLineCasePictureBox = new IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort();
			this._PrintCaseInsertLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._PrintButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._PrintPreviewButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._PrintCaseInsertsOuterPanel.SuspendLayout();
			this._PrintCaseInsertsInnerPanel.SuspendLayout();
			this._BottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _PrintCaseInsertsOuterPanel
			// 
			this._PrintCaseInsertsOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._PrintCaseInsertsOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._PrintCaseInsertsOuterPanel.Controls.Add(this._PrintCaseInsertsInnerPanel);
			this._PrintCaseInsertsOuterPanel.DockPadding.All = 1;
			this._PrintCaseInsertsOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_PrintCaseInsertsOuterPanel.Font")));
			this._PrintCaseInsertsOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_PrintCaseInsertsOuterPanel.Location")));
			this._PrintCaseInsertsOuterPanel.Name = "_PrintCaseInsertsOuterPanel";
			this._PrintCaseInsertsOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_PrintCaseInsertsOuterPanel.Size")));
			this._PrintCaseInsertsOuterPanel.TabIndex = 8;
			// 
			// _PrintCaseInsertsInnerPanel
			// 
			this._PrintCaseInsertsInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._PrintCaseInsertsInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._PrintCaseInsertsInnerPanel.Controls.Add(this._RegularCaseButton);
			this._PrintCaseInsertsInnerPanel.Controls.Add(this._SlimLineCaseButton);
			this._PrintCaseInsertsInnerPanel.Controls.Add(this._DvdCaseButton);
			this._PrintCaseInsertsInnerPanel.Controls.Add(this._RegularCasePictureBox);
			this._PrintCaseInsertsInnerPanel.Controls.Add(this._DvdCasePictureBox);
			this._PrintCaseInsertsInnerPanel.Controls.Add(this._SlimLineCasePictureBox);
			this._PrintCaseInsertsInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PrintCaseInsertsInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_PrintCaseInsertsInnerPanel.Font")));
			this._PrintCaseInsertsInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_PrintCaseInsertsInnerPanel.Location")));
			this._PrintCaseInsertsInnerPanel.Name = "_PrintCaseInsertsInnerPanel";
			this._PrintCaseInsertsInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_PrintCaseInsertsInnerPanel.Size")));
			this._PrintCaseInsertsInnerPanel.TabIndex = 10;
			// 
			// _RegularCaseButton
			// 
			this._RegularCaseButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this._RegularCaseButton.Font = ((System.Drawing.Font)(resources.GetObject("_RegularCaseButton.Font")));
			this._RegularCaseButton.Image = null;
			this._RegularCaseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._RegularCaseButton.Location = ((System.Drawing.Point)(resources.GetObject("_RegularCaseButton.Location")));
			this._RegularCaseButton.Name = "_RegularCaseButton";
			this._RegularCaseButton.Size = ((System.Drawing.Size)(resources.GetObject("_RegularCaseButton.Size")));
			this._RegularCaseButton.TabIndex = 12;
			this._RegularCaseButton.Text = resources.GetString("_RegularCaseButton.Text");
			this._RegularCaseButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this._RegularCaseButton.CheckedChanged += new System.EventHandler(this._RegularCaseButton_CheckedChanged);
			// 
			// _SlimLineCaseButton
			// 
			this._SlimLineCaseButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this._SlimLineCaseButton.Font = ((System.Drawing.Font)(resources.GetObject("_SlimLineCaseButton.Font")));
			this._SlimLineCaseButton.Image = null;
			this._SlimLineCaseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._SlimLineCaseButton.Location = ((System.Drawing.Point)(resources.GetObject("_SlimLineCaseButton.Location")));
			this._SlimLineCaseButton.Name = "_SlimLineCaseButton";
			this._SlimLineCaseButton.Size = ((System.Drawing.Size)(resources.GetObject("_SlimLineCaseButton.Size")));
			this._SlimLineCaseButton.TabIndex = 11;
			this._SlimLineCaseButton.Text = resources.GetString("_SlimLineCaseButton.Text");
			this._SlimLineCaseButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this._SlimLineCaseButton.CheckedChanged += new System.EventHandler(this._SlimLineCaseButton_CheckedChanged);
			// 
			// _DvdCaseButton
			// 
			this._DvdCaseButton.Font = ((System.Drawing.Font)(resources.GetObject("_DvdCaseButton.Font")));
			this._DvdCaseButton.Image = null;
			this._DvdCaseButton.Location = ((System.Drawing.Point)(resources.GetObject("_DvdCaseButton.Location")));
			this._DvdCaseButton.Name = "_DvdCaseButton";
			this._DvdCaseButton.Size = ((System.Drawing.Size)(resources.GetObject("_DvdCaseButton.Size")));
			this._DvdCaseButton.TabIndex = 13;
			this._DvdCaseButton.Text = resources.GetString("_DvdCaseButton.Text");
			this._DvdCaseButton.CheckedChanged += new System.EventHandler(this._DvdCaseButton_CheckedChanged);
			// 
			// _RegularCasePictureBox
			// 
			this._RegularCasePictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_RegularCasePictureBox.Location")));
			this._RegularCasePictureBox.Name = "_RegularCasePictureBox";
			this._RegularCasePictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_RegularCasePictureBox.RightToLeft")));
			this._RegularCasePictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_RegularCasePictureBox.Size")));
			this._RegularCasePictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_RegularCasePictureBox.SizeMode")));
			this._RegularCasePictureBox.TabIndex = 15;
			this._RegularCasePictureBox.TabStop = false;
			// 
			// _DvdCasePictureBox
			// 
			this._DvdCasePictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_DvdCasePictureBox.Location")));
			this._DvdCasePictureBox.Name = "_DvdCasePictureBox";
			this._DvdCasePictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_DvdCasePictureBox.RightToLeft")));
			this._DvdCasePictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_DvdCasePictureBox.Size")));
			this._DvdCasePictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_DvdCasePictureBox.SizeMode")));
			this._DvdCasePictureBox.TabIndex = 16;
			this._DvdCasePictureBox.TabStop = false;
			// 
			// _SlimLineCasePictureBox
			// 
			this._SlimLineCasePictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_SlimLineCasePictureBox.Location")));
			this._SlimLineCasePictureBox.Name = "_SlimLineCasePictureBox";
			this._SlimLineCasePictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_SlimLineCasePictureBox.RightToLeft")));
			this._SlimLineCasePictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_SlimLineCasePictureBox.Size")));
			this._SlimLineCasePictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_SlimLineCasePictureBox.SizeMode")));
			this._SlimLineCasePictureBox.TabIndex = 14;
			this._SlimLineCasePictureBox.TabStop = false;
			// 
			// _PrintCaseInsertLabel
			// 
			this._PrintCaseInsertLabel.Font = ((System.Drawing.Font)(resources.GetObject("_PrintCaseInsertLabel.Font")));
			this._PrintCaseInsertLabel.Image = null;
			this._PrintCaseInsertLabel.Location = ((System.Drawing.Point)(resources.GetObject("_PrintCaseInsertLabel.Location")));
			this._PrintCaseInsertLabel.Name = "_PrintCaseInsertLabel";
			this._PrintCaseInsertLabel.Size = ((System.Drawing.Size)(resources.GetObject("_PrintCaseInsertLabel.Size")));
			this._PrintCaseInsertLabel.TabIndex = 9;
			this._PrintCaseInsertLabel.Text = resources.GetString("_PrintCaseInsertLabel.Text");
			this._PrintCaseInsertLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _BottomPanel
			// 
			this._BottomPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._BottomPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._BottomPanel.Controls.Add(this._PrintButton);
			this._BottomPanel.Controls.Add(this._PrintPreviewButton);
			this._BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._BottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("_BottomPanel.Font")));
			this._BottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("_BottomPanel.Location")));
			this._BottomPanel.Name = "_BottomPanel";
			this._BottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("_BottomPanel.Size")));
			this._BottomPanel.TabIndex = 11;
			// 
			// _PrintButton
			// 
			this._PrintButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Arrowheadon;
			this._PrintButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintButton.Font")));
			this._PrintButton.Image = null;
			this._PrintButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintButton.Location")));
			this._PrintButton.Name = "_PrintButton";
			this._PrintButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintButton.Size")));
			this._PrintButton.TabIndex = 3;
			this._PrintButton.Text = resources.GetString("_PrintButton.Text");
			// 
			// _PrintPreviewButton
			// 
			this._PrintPreviewButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Arrowheadon;
			this._PrintPreviewButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintPreviewButton.Font")));
			this._PrintPreviewButton.Image = null;
			this._PrintPreviewButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintPreviewButton.Location")));
			this._PrintPreviewButton.Name = "_PrintPreviewButton";
			this._PrintPreviewButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintPreviewButton.Size")));
			this._PrintPreviewButton.TabIndex = 4;
			this._PrintPreviewButton.Text = resources.GetString("_PrintPreviewButton.Text");
			// 
			// PrintCaseInsertControl
			// 
			this.Controls.Add(this._BottomPanel);
			this.Controls.Add(this._PrintCaseInsertLabel);
			this.Controls.Add(this._PrintCaseInsertsOuterPanel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PrintCaseInsertControl";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this._PrintCaseInsertsOuterPanel.ResumeLayout(false);
			this._PrintCaseInsertsInnerPanel.ResumeLayout(false);
			this._BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		#endregion

		private void UpdateGraphic(object sender, System.EventArgs e)
		{
		}

		private void PrintButtonClick(object sender, EventArgs e)
		{
			MessageBox.Show("PrintButtonClicked");
		}

		private void PreviewButtonClick(object sender, EventArgs e)
		{
			MessageBox.Show("PreviewButtonClicked");
		}

		/// <summary>
		/// The button being unchecked also fires CheckedChanged, but the Checked test makes it do
		/// nothing, so one picture is raised per selection change.
		/// </summary>
		private void _RegularCaseButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_RegularCaseButton.Checked)
				_RegularCasePictureBox.BringToFront();
		}

		private void _SlimLineCaseButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_SlimLineCaseButton.Checked)
				_SlimLineCasePictureBox.BringToFront();		
		}

		private void _DvdCaseButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_DvdCaseButton.Checked)
				_DvdCasePictureBox.BringToFront();		
		}

			#region Custom One Voice Code

		private void LoadOVBitmaps()		
		{		
			// Each picture is looked up in the current skin by a relative ID.
			this._SlimLineCasePictureBox.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-SlimCase.png");
			this._DvdCasePictureBox.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-DVDCase.png");
			this._RegularCasePictureBox.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID(@"br\br-CDCase.png");
		}

		private void LoadOVColors()
		{
			// The control and all three panels get the same skin color, so they show one
			// background.
			this.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");

			this._PrintCaseInsertsOuterPanel.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
			this._PrintCaseInsertsInnerPanel.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");

			this._BottomPanel.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
		}
		#endregion
	}
}
