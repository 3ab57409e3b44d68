/*
 * Provides a user control for choosing which side of a disc label to print: top, bottom or both.
 * Three radio buttons each have a matching picture box in the same scrolling inner panel. Checking
 * a button brings that button's picture box to the front of the panel's z-order. Outside design
 * mode, skin bitmaps and colors are applied whenever the window handle is created. The Print and
 * Preview command buttons each show a message box naming the button.
 */
using System;
using System.Drawing;
using System.Resources;
using IXVEVO.CUE.Skinning.OneVoiceSkin;


namespace IXVEVO.CUE.Gallery.Backup {
    public class PrintDiscLabelControl : IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
    {
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _PrintBottomButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _PrintBothButton;
        private IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort _PrintBottomPictureBox;
        private IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort _PrintTopPictureBox;
        private IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort _PrintBothPictureBox;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _PrintDiscLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _PrintTopButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _PrintDiscLabelsInnerPanel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _PrintDiscLabelsOuterPanel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _BottomPanel;
        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _PrintButton;
        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _PrintPreviewButton;

        /// <summary>
        /// Nothing in the shown code assigns this field, so Dispose skips it while it stays null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        public PrintDiscLabelControl()
        {
            this.InitializeComponent();
            // Handlers are attached only after InitializeComponent, because the buttons are
            // created there; subscribing earlier would throw a NullReferenceException.
            this._PrintButton.Click += new EventHandler(this.PrintButtonClick);
            this._PrintPreviewButton.Click += new EventHandler(this.PreviewButtonClick);
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            
            // The skin lookups are skipped in the designer. They run again each time the handle is
            // recreated, which reapplies the bitmaps and colors.
            if (!this.DesignMode)
            {
                this.LoadOVBitmaps();
                this.LoadOVColors();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !(components == null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fonts, positions, sizes and texts are read from the control's resources. Layout is
        /// suspended while children are added and configured, then resumed without an immediate
        /// layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintDiscLabelControl));
            this._PrintDiscLabelsInnerPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._PrintBottomButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._PrintTopButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._PrintBothButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._PrintBottomPictureBox = new IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort();
            this._PrintTopPictureBox = new IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort();
            this._PrintBothPictureBox = new IXVEVO.CUE.Windows.Controls.PictureBoxNoDistort();
            this._PrintDiscLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._PrintDiscLabelsOuterPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._BottomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._PrintButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._PrintPreviewButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._PrintDiscLabelsInnerPanel.SuspendLayout();
            this._PrintDiscLabelsOuterPanel.SuspendLayout();
            this._BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PrintDiscLabelsInnerPanel
            // 
            this._PrintDiscLabelsInnerPanel.AutoScroll = true;
            this._PrintDiscLabelsInnerPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._PrintDiscLabelsInnerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._PrintDiscLabelsInnerPanel.Controls.Add(this._PrintBottomButton);
            this._PrintDiscLabelsInnerPanel.Controls.Add(this._PrintTopButton);
            this._PrintDiscLabelsInnerPanel.Controls.Add(this._PrintBothButton);
            this._PrintDiscLabelsInnerPanel.Controls.Add(this._PrintBottomPictureBox);
            this._PrintDiscLabelsInnerPanel.Controls.Add(this._PrintTopPictureBox);
            this._PrintDiscLabelsInnerPanel.Controls.Add(this._PrintBothPictureBox);
            this._PrintDiscLabelsInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PrintDiscLabelsInnerPanel.Font = ((System.Drawing.Font)(resources.GetObject("_PrintDiscLabelsInnerPanel.Font")));
            this._PrintDiscLabelsInnerPanel.Location = ((System.Drawing.Point)(resources.GetObject("_PrintDiscLabelsInnerPanel.Location")));
            this._PrintDiscLabelsInnerPanel.Name = "_PrintDiscLabelsInnerPanel";
            this._PrintDiscLabelsInnerPanel.Size = ((System.Drawing.Size)(resources.GetObject("_PrintDiscLabelsInnerPanel.Size")));
            this._PrintDiscLabelsInnerPanel.TabIndex = 8;
            // 
            // _PrintBottomButton
            // 
            this._PrintBottomButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintBottomButton.Font")));
            this._PrintBottomButton.Image = null;
            this._PrintBottomButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintBottomButton.Location")));
            this._PrintBottomButton.Name = "_PrintBottomButton";
            this._PrintBottomButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintBottomButton.Size")));
            this._PrintBottomButton.TabIndex = 13;
            this._PrintBottomButton.Text = resources.GetString("_PrintBottomButton.Text");
            this._PrintBottomButton.CheckedChanged += new System.EventHandler(this._PrintBottomButton_CheckedChanged);
            // 
            // _PrintTopButton
            // 
            this._PrintTopButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintTopButton.Font")));
            this._PrintTopButton.Image = null;
            this._PrintTopButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintTopButton.Location")));
            this._PrintTopButton.Name = "_PrintTopButton";
            this._PrintTopButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintTopButton.Size")));
            this._PrintTopButton.TabIndex = 12;
            this._PrintTopButton.Text = resources.GetString("_PrintTopButton.Text");
            this._PrintTopButton.CheckedChanged += new System.EventHandler(this._PrintTopButton_CheckedChanged);
            // 
            // _PrintBothButton
            // 
            this._PrintBothButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintBothButton.Font")));
            this._PrintBothButton.Image = null;
            this._PrintBothButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintBothButton.Location")));
            this._PrintBothButton.Name = "_PrintBothButton";
            this._PrintBothButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintBothButton.Size")));
            this._PrintBothButton.TabIndex = 11;
            this._PrintBothButton.Text = resources.GetString("_PrintBothButton.Text");
            this._PrintBothButton.CheckedChanged += new System.EventHandler(this._PrintBothButton_CheckedChanged);
            // 
            // _PrintBottomPictureBox
            // 
            this._PrintBottomPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_PrintBottomPictureBox.Location")));
            this._PrintBottomPictureBox.Name = "_PrintBottomPictureBox";
            this._PrintBottomPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PrintBottomPictureBox.RightToLeft")));
            this._PrintBottomPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_PrintBottomPictureBox.Size")));
            this._PrintBottomPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_PrintBottomPictureBox.SizeMode")));
            this._PrintBottomPictureBox.TabIndex = 10;
            this._PrintBottomPictureBox.TabStop = false;
            // 
            // _PrintTopPictureBox
            // 
            this._PrintTopPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_PrintTopPictureBox.Location")));
            this._PrintTopPictureBox.Name = "_PrintTopPictureBox";
            this._PrintTopPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PrintTopPictureBox.RightToLeft")));
            this._PrintTopPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_PrintTopPictureBox.Size")));
            this._PrintTopPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_PrintTopPictureBox.SizeMode")));
            this._PrintTopPictureBox.TabIndex = 9;
            this._PrintTopPictureBox.TabStop = false;
            // 
            // _PrintBothPictureBox
            // 
            this._PrintBothPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("_PrintBothPictureBox.Location")));
            this._PrintBothPictureBox.Name = "_PrintBothPictureBox";
            this._PrintBothPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PrintBothPictureBox.RightToLeft")));
            this._PrintBothPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("_PrintBothPictureBox.Size")));
            this._PrintBothPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("_PrintBothPictureBox.SizeMode")));
            this._PrintBothPictureBox.TabIndex = 8;
            this._PrintBothPictureBox.TabStop = false;
            // 
            // _PrintDiscLabel
            // 
            this._PrintDiscLabel.Font = ((System.Drawing.Font)(resources.GetObject("_PrintDiscLabel.Font")));
            this._PrintDiscLabel.Image = null;
            this._PrintDiscLabel.Location = ((System.Drawing.Point)(resources.GetObject("_PrintDiscLabel.Location")));
            this._PrintDiscLabel.Name = "_PrintDiscLabel";
            this._PrintDiscLabel.Size = ((System.Drawing.Size)(resources.GetObject("_PrintDiscLabel.Size")));
            this._PrintDiscLabel.TabIndex = 9;
            this._PrintDiscLabel.Text = resources.GetString("_PrintDiscLabel.Text");
            this._PrintDiscLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _PrintDiscLabelsOuterPanel
            // 
            this._PrintDiscLabelsOuterPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._PrintDiscLabelsOuterPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._PrintDiscLabelsOuterPanel.Controls.Add(this._PrintDiscLabelsInnerPanel);
            this._PrintDiscLabelsOuterPanel.DockPadding.All = 1;
            this._PrintDiscLabelsOuterPanel.Font = ((System.Drawing.Font)(resources.GetObject("_PrintDiscLabelsOuterPanel.Font")));
            this._PrintDiscLabelsOuterPanel.Location = ((System.Drawing.Point)(resources.GetObject("_PrintDiscLabelsOuterPanel.Location")));
            this._PrintDiscLabelsOuterPanel.Name = "_PrintDiscLabelsOuterPanel";
            this._PrintDiscLabelsOuterPanel.Size = ((System.Drawing.Size)(resources.GetObject("_PrintDiscLabelsOuterPanel.Size")));
            this._PrintDiscLabelsOuterPanel.TabIndex = 10;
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
            this._PrintButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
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
            this._PrintPreviewButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
            this._PrintPreviewButton.Font = ((System.Drawing.Font)(resources.GetObject("_PrintPreviewButton.Font")));
            this._PrintPreviewButton.Image = null;
            this._PrintPreviewButton.Location = ((System.Drawing.Point)(resources.GetObject("_PrintPreviewButton.Location")));
            this._PrintPreviewButton.Name = "_PrintPreviewButton";
            this._PrintPreviewButton.Size = ((System.Drawing.Size)(resources.GetObject("_PrintPreviewButton.Size")));
            this._PrintPreviewButton.TabIndex = 4;
            this._PrintPreviewButton.Text = resources.GetString("_PrintPreviewButton.Text");
            // 
            // PrintDiscLabelControl
            // 
            this.Controls.Add(this._BottomPanel);
            this.Controls.Add(this._PrintDiscLabelsOuterPanel);
            this.Controls.Add(this._PrintDiscLabel);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PrintDiscLabelControl";
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this._PrintDiscLabelsInnerPanel.ResumeLayout(false);
            this._PrintDiscLabelsOuterPanel.ResumeLayout(false);
            this._BottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void PrintButtonClick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("PrintButtonClicked");
        }

        private void PreviewButtonClick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("PreviewButtonClicked");
        }

        /// <summary>
        /// CheckedChanged fires both for the button being cleared and the one being set. The
        /// Checked test makes only the newly selected button act.
        /// </summary>
        private void _PrintBothButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this._PrintBothButton.Checked)
            {
                this._PrintBothPictureBox.BringToFront();
            }
        }

        private void _PrintTopButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this._PrintTopButton.Checked)
            {
                this._PrintTopPictureBox.BringToFront();
            }
        }

        private void _PrintBottomButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this._PrintBottomButton.Checked)
            {
                this._PrintBottomPictureBox.BringToFront();
            }
        }


        /// <summary>
        /// Each picture box is resized to its bitmap's own size, which replaces the size read from
        /// resources.
        /// </summary>
        private void LoadOVBitmaps()
        {
            this._PrintBothPictureBox.Image = Skin.GetBitmapByID("br\\br-LabelBoth.png");
            this._PrintBothPictureBox.Size = this._PrintBothPictureBox.Image.Size;
            this._PrintBottomPictureBox.Image = Skin.GetBitmapByID("br\\br-LabelBottom.png");
            this._PrintBottomPictureBox.Size = this._PrintBottomPictureBox.Image.Size;
            this._PrintTopPictureBox.Image = Skin.GetBitmapByID("br\\br-LabelTop.png");
            this._PrintTopPictureBox.Size = this._PrintTopPictureBox.Image.Size;
        }

        /// <summary>
        /// The control and all three panels get the same skin color, so the nested panels blend
        /// with the background.
        /// </summary>
        private void LoadOVColors()
        {
            this.BackColor = Skin.GetColor("White");            
            this._PrintDiscLabelsInnerPanel.BackColor = Skin.GetColor("White");
            this._PrintDiscLabelsOuterPanel.BackColor = Skin.GetColor("White");
            this._BottomPanel.BackColor = Skin.GetColor("White");
        }
    }
}
