/*
 * A user control that introduces recovery, with a skinned picture docked left and a scrollable
 * text panel docked right inside one panel. The constructor loads the picture and fills the label
 * from four resource strings. The background and text colors come from the skin once the handle is
 * created, and only outside design mode.
 */
using System;

using IXVEVO.CUE.Skinning.OneVoiceSkin;
namespace IXVEVO.CUE.Gallery.Backup
{
  public class RecoverIntroControl :IXVEVO.CUE.Windows.Controls.LimitedL10N.UserControl
  {
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox _RecoverIntroPictureBox;
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RecoverIntroLabel;
    private Resources _Resources;
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _RecoverIntroTextPanel;
    private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _RecoverPanel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public RecoverIntroControl()
    {
      InitializeComponent();

      _RecoverIntroPictureBox.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID( @"br\br-recovergraphic.png", true );

      _Resources = ResourcesFactory.Resources;
      // The text runs: first heading, its intro, a blank line, then the second heading and its
      // intro, each on its own line.
      _RecoverIntroLabel.Text = _Resources.StringResourceManager.GetString( Resources.RecoverFromBackup ) + Environment.NewLine + _Resources.StringResourceManager.GetString( Resources.RecoverBackupIntro ) + Environment.NewLine + Environment.NewLine + _Resources.StringResourceManager.GetString( Resources.RecoverFromVault ) + Environment.NewLine + _Resources.StringResourceManager.GetString( Resources.RecoverVaultIntro );

    }

    protected override void OnHandleCreated( EventArgs e )
    {
      base.OnHandleCreated( e );

      // In the designer the skin color lookups are skipped.
      if ( !DesignMode )
      {
        LoadOVColors();
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if ( components != null )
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( RecoverIntroControl ) );
      this._RecoverPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._RecoverIntroTextPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
      this._RecoverIntroLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
      this._RecoverIntroPictureBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.PictureBox();
      this._RecoverPanel.SuspendLayout();
      this._RecoverIntroTextPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _RecoverPanel
      // 
      this._RecoverPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
        | System.Windows.Forms.AnchorStyles.Right ) ) );
      this._RecoverPanel.AutoScrollMargin = new System.Drawing.Size( 0, 0 );
      this._RecoverPanel.AutoScrollMinSize = new System.Drawing.Size( 0, 0 );
      this._RecoverPanel.Controls.Add( this._RecoverIntroTextPanel );
      this._RecoverPanel.Controls.Add( this._RecoverIntroPictureBox );
      this._RecoverPanel.Font = ( (System.Drawing.Font)( resources.GetObject( "_RecoverPanel.Font" ) ) );
      this._RecoverPanel.Location = ( (System.Drawing.Point)( resources.GetObject( "_RecoverPanel.Location" ) ) );
      this._RecoverPanel.Name = "_RecoverPanel";
      this._RecoverPanel.Size = ( (System.Drawing.Size)( resources.GetObject( "_RecoverPanel.Size" ) ) );
      this._RecoverPanel.TabIndex = 18;
      // 
      // _RecoverIntroTextPanel
      // 
      this._RecoverIntroTextPanel.AutoScroll = true;
      this._RecoverIntroTextPanel.AutoScrollMargin = new System.Drawing.Size( 0, 0 );
      this._RecoverIntroTextPanel.AutoScrollMinSize = new System.Drawing.Size( 0, 0 );
      this._RecoverIntroTextPanel.Controls.Add( this._RecoverIntroLabel );
      this._RecoverIntroTextPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this._RecoverIntroTextPanel.Font = ( (System.Drawing.Font)( resources.GetObject( "_RecoverIntroTextPanel.Font" ) ) );
      this._RecoverIntroTextPanel.Location = ( (System.Drawing.Point)( resources.GetObject( "_RecoverIntroTextPanel.Location" ) ) );
      this._RecoverIntroTextPanel.Name = "_RecoverIntroTextPanel";
      this._RecoverIntroTextPanel.Size = ( (System.Drawing.Size)( resources.GetObject( "_RecoverIntroTextPanel.Size" ) ) );
      this._RecoverIntroTextPanel.TabIndex = 19;
      // 
      // _RecoverIntroLabel
      // 
      this._RecoverIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this._RecoverIntroLabel.Font = ( (System.Drawing.Font)( resources.GetObject( "_RecoverIntroLabel.Font" ) ) );
      this._RecoverIntroLabel.Image = null;
      this._RecoverIntroLabel.Location = ( (System.Drawing.Point)( resources.GetObject( "_RecoverIntroLabel.Location" ) ) );
      this._RecoverIntroLabel.Name = "_RecoverIntroLabel";
      this._RecoverIntroLabel.Size = ( (System.Drawing.Size)( resources.GetObject( "_RecoverIntroLabel.Size" ) ) );
      this._RecoverIntroLabel.TabIndex = 18;
      this._RecoverIntroLabel.Text = resources.GetString( "_RecoverIntroLabel.Text" );
      // 
      // _RecoverIntroPictureBox
      // 
      this._RecoverIntroPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
      this._RecoverIntroPictureBox.Location = ( (System.Drawing.Point)( resources.GetObject( "_RecoverIntroPictureBox.Location" ) ) );
      this._RecoverIntroPictureBox.Name = "_RecoverIntroPictureBox";
      this._RecoverIntroPictureBox.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "_RecoverIntroPictureBox.RightToLeft" ) ) );
      this._RecoverIntroPictureBox.Size = ( (System.Drawing.Size)( resources.GetObject( "_RecoverIntroPictureBox.Size" ) ) );
      this._RecoverIntroPictureBox.SizeMode = ( (System.Windows.Forms.PictureBoxSizeMode)( resources.GetObject( "_RecoverIntroPictureBox.SizeMode" ) ) );
      this._RecoverIntroPictureBox.TabIndex = 18;
      this._RecoverIntroPictureBox.TabStop = false;
      // 
      // RecoverIntroControl
      // 
      this.AutoScroll = true;
      this.Controls.Add( this._RecoverPanel );
      this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
      this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
      this.Name = "RecoverIntroControl";
      this.Size = ( (System.Drawing.Size)( resources.GetObject( "$this.Size" ) ) );
      this._RecoverPanel.ResumeLayout( false );
      this._RecoverIntroTextPanel.ResumeLayout( false );
      this.ResumeLayout( false );

    }
    #endregion

    /// <summary>
    /// Gives the control and its label a white background and black text from the skin.
    /// </summary>
    private void LoadOVColors()
    {
 
      this.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor( "White" );
      _RecoverIntroLabel.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor( "White" );
      _RecoverIntroLabel.ForeColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor( "Black" );

    }
  }
}
