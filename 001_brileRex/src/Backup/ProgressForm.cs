/*
 * A topmost progress dialog for a disc burn, with two text labels, a progress bar and a Cancel
 * button. When it is built with a writer and an invoker, it subscribes to the writer's progress,
 * completion and error events. Each of these moves onto the UI thread with BeginInvoke, and only
 * the first ending is recorded in the invoker's Status before the form closes. A lock on the form
 * guards the ended flag between writer callbacks and OnShown, so an ending that arrives before the
 * window exists still closes it once shown. WndProc refuses suspend requests and notes session
 * end, so the Closing handler can warn that the backup was aborted.
 */
using System;
using System.Drawing;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;

using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Gallery.BurnWrapper;


namespace IXVEVO.CUE.Gallery.Backup
{
	public class ProgressForm : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
	{
		private IXVEVO.CUE.Windows.Controls.OneVoice.ProgressBar _ProgressBar;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _CurrentJobLabel;    
		private bool _Canceled = false;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _CurrentJobInfoLabel;
		/// <summary>
		/// Contains the device writer instance.
		/// </summary>
		internal IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter _Dwriter;
		/// <summary>
		/// Learns how the burn ended; set by the writer constructor.
		/// </summary>
		private IProgressFormInvoker _Invoker;
		/// <summary>
		/// The writer has ended the burn this dialog shows.
		/// </summary>
		private bool _WriteEnded = false;
		/// <summary>
		/// The error the writer reported.
		/// </summary>
		internal ErrorCode _ErrorCode;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProgressForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.TopMost = true;
			// the answer to CancelBackupQuery closes the dialog, not the button (being CancelButton gave it Cancel)
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.None;
			// The Cancel button asks for confirmation in its Click handler instead of closing the
			// form through its DialogResult.
			this._CancelButton.Click += new EventHandler( this._CancelButton_Click );
			this.Closing += new System.ComponentModel.CancelEventHandler(ProgressForm_Closing);
		}

		#region Writer events
		/// <summary>
		/// The dialog of a burn: shows the writer's progress and closes when the writer
		/// ends the burn, with the invoker's Status telling how.
		/// </summary>
		public ProgressForm( DiscWriter dwriter, IProgressFormInvoker invoker ) : this()
		{
			_Dwriter = dwriter;
			_Invoker = invoker;
			// The writer may raise these events off the UI thread, which is why each handler
			// touches the form only through BeginInvoke.
			_Dwriter.TrackProgress += new NotifyWriteProgress( OnTrackProgress );
			_Dwriter.WriteComplete += new NotifyOperationCompletionStatus( OnWriteComplete );
			_Dwriter.WriteError += new NotifyErrorCode( OnWriteError );
		}

		/// <summary>
		/// Writing fills the upper half of the bar. For example, 40 percent gives 50 + 40/2 = 70,
		/// and 100 gives 100. Integer division makes 99 give 99.
		/// </summary>
		private void OnTrackProgress( int percentageCompleted, int currentTrack )
		{
			// Progress reported before the window handle exists is dropped, not queued.
			if ( IsHandleCreated )
				BeginInvoke( new MethodInvoker( delegate { CurrentProgress = 50 + percentageCompleted / 2; } ) );
		}

		private void OnWriteComplete( uint status )
		{
			// 2 is an abort; XPBurn ends a good burn with 0, the others with 1
			EndWrite( status == 2 ? CloseStatus.Cancel : CloseStatus.Success );
		}

		private void OnWriteError( ErrorCode errorCode )
		{
			// Stored before ending so code holding the form can read which error ended the burn.
			_ErrorCode = errorCode;
			EndWrite( CloseStatus.Error );
		}

		/// <summary>
		/// Takes the first end the writer reports (Primo follows an error with a completion)
		/// and closes the dialog; an end after the user cancelled is not this burn's.
		/// </summary>
		private void EndWrite( CloseStatus status )
		{
			lock ( this )
			{
				// A second ending is ignored, as is an ending after the Cancel button set
				// IsCancelled, so the Status set first stays.
				if ( _WriteEnded || _Dwriter.IsCancelled )
					return;
				_WriteEnded = true;
				_Invoker.Status = status;
				// Without a handle the close is not posted; OnShown closes the form instead,
				// because _WriteEnded is already true.
				if ( IsHandleCreated )
					BeginInvoke( new MethodInvoker( delegate { if ( Visible ) Close(); } ) );
			}
		}

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			lock ( this )
			{
				// Covers an ending the writer reported before the form was shown.
				if ( _WriteEnded )
					Close();
			}
		}

		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed( e );
			// Clearing the flag lets a later ending reported to this same form be taken again.
			_WriteEnded = false;
		}
		#endregion

    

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

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
      // A session-end query sets the flag the Closing handler checks; the message still goes on to
      // the base handler.
      if ( m.Msg == WM_QUERYENDSESSION )
      {
        _SystemShutdown = true;
      }

      if ( m.Msg == WM_POWERBROADCAST )
      {

        // A suspend query gets the deny result, and the early return keeps the base handler from
        // overwriting m.Result.
        if ( (int)m.WParam == PBT_APMQUERYSUSPEND )
        {
          m.Result = (System.IntPtr)BROADCAST_QUERY_DENY;
          return;
        }
      }

      base.WndProc( ref m );
    }

    private void ProgressForm_Closing( object sender, System.ComponentModel.CancelEventArgs e )
    {
      // The warning shows only when the session is ending. The flag is cleared first, so each
      // shutdown query yields at most one message.
      if ( _SystemShutdown )
      {
        _SystemShutdown = false;

        string BackupAborted = ResourcesFactory.Resources.StringResourceManager.GetString( Resources.BackupAborted );
        string DiscWriteErrorMessage = ResourcesFactory.Resources.StringResourceManager.GetString( Resources.DiscWriteErrorMessage );
        string BackupDialogceTitle = ResourcesFactory.Resources.StringResourceManager.GetString( Resources.Backup );

        // The message joins the write-error text and the aborted text with a space.
        MessageDialog.Show( this, DiscWriteErrorMessage + " " + BackupAborted, BackupDialogceTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
      
      }
    }


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressForm));
      this._CurrentJobLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
      this._ProgressBar = new IXVEVO.CUE.Windows.Controls.OneVoice.ProgressBar();
      this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
      this._CurrentJobInfoLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
      this.SuspendLayout();
      // 
      // _CurrentJobLabel
      // 
      this._CurrentJobLabel.Font = ((System.Drawing.Font)(resources.GetObject("_CurrentJobLabel.Font")));
      this._CurrentJobLabel.Image = null;
      this._CurrentJobLabel.Location = ((System.Drawing.Point)(resources.GetObject("_CurrentJobLabel.Location")));
      this._CurrentJobLabel.Name = "_CurrentJobLabel";
      this._CurrentJobLabel.Size = ((System.Drawing.Size)(resources.GetObject("_CurrentJobLabel.Size")));
      this._CurrentJobLabel.TabIndex = 2;
      this._CurrentJobLabel.Text = resources.GetString("_CurrentJobLabel.Text");
      // 
      // _ProgressBar
      // 
      this._ProgressBar.Font = ((System.Drawing.Font)(resources.GetObject("_ProgressBar.Font")));
      this._ProgressBar.Location = ((System.Drawing.Point)(resources.GetObject("_ProgressBar.Location")));
      this._ProgressBar.Maximum = 100;
      this._ProgressBar.Minimum = 0;
      this._ProgressBar.Name = "_ProgressBar";
      this._ProgressBar.Size = ((System.Drawing.Size)(resources.GetObject("_ProgressBar.Size")));
      this._ProgressBar.TabIndex = 3;
      this._ProgressBar.Text = resources.GetString("_ProgressBar.Text");
      // 
      // _CancelButton
      // 
      this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
      this._CancelButton.Image = null;
      this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
      this._CancelButton.TabIndex = 0;
      this._CancelButton.Text = resources.GetString("_CancelButton.Text");
      // 
      // _CurrentJobInfoLabel
      // 
      this._CurrentJobInfoLabel.Font = ((System.Drawing.Font)(resources.GetObject("_CurrentJobInfoLabel.Font")));
      this._CurrentJobInfoLabel.Image = null;
      this._CurrentJobInfoLabel.Location = ((System.Drawing.Point)(resources.GetObject("_CurrentJobInfoLabel.Location")));
      this._CurrentJobInfoLabel.Name = "_CurrentJobInfoLabel";
      this._CurrentJobInfoLabel.Size = ((System.Drawing.Size)(resources.GetObject("_CurrentJobInfoLabel.Size")));
      this._CurrentJobInfoLabel.TabIndex = 0;
      this._CurrentJobInfoLabel.Text = resources.GetString("_CurrentJobInfoLabel.Text");
      this._CurrentJobInfoLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // ProgressForm
      // 
      this.AutoScale = false;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this._CancelButton;
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.ControlBox = false;
      this.Controls.Add(this._CurrentJobInfoLabel);
      this.Controls.Add(this._CancelButton);
      this.Controls.Add(this._ProgressBar);
      this.Controls.Add(this._CurrentJobLabel);
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "ProgressForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Load += new System.EventHandler(this.ProgressDialog_Load);
      this.ResumeLayout(false);

    }
		#endregion

		private void ProgressDialog_Load(object sender, EventArgs e)
		{
			// Skin colors are looked up only at run time, not in the designer.
			if(this.DesignMode == false)
			{
        this.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor( "White" );
			}
		}

    


		/// <summary>
		/// Set true when the user confirms the Cancel question. The status dialog's thread reads it
		/// to mark its parent cancelled.
		/// </summary>
		public bool IsCanceled
		{
			get
			{
				return _Canceled;
			}
			set
			{
				_Canceled = value;
			}
		}

		public bool ProgressBarVisible
		{
			get
			{
				return _ProgressBar.Visible;
			}
			set
			{
				_ProgressBar.Visible = value;
			}
		}

		public int Minimum
		{
			get
			{
				return _ProgressBar.Minimum;
			}
			set
			{
				_ProgressBar.Minimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				return _ProgressBar.Maximum;
			}
			set
			{
				_ProgressBar.Maximum = value;
			}
		}

		/// <summary>
		/// Forwards to the bar's Current value; Minimum and Maximum bound it.
		/// </summary>
		public int CurrentProgress
		{
			get
			{
				return _ProgressBar.Current;
			}
			set
			{
				_ProgressBar.Current = value;
			}
		}

		public string CurrentJobLabel
		{
			get
			{
				return _CurrentJobLabel.Text;
			}
			set
			{
				_CurrentJobLabel.Text = value;
			}
		}

		public string CurrentJobInfoLabel
		{
			get
			{
				return _CurrentJobInfoLabel.Text;
			}
			set
			{
				_CurrentJobInfoLabel.Text = value;
			}
		}

		public bool CancelButtonEnabled
		{
			get
			{
				return _CancelButton.Enabled;
			}
			set
			{
				_CancelButton.Enabled = value;
			}
		}

		public bool CancelButtonVisible
		{
			get
			{
				return _CancelButton.Visible;
			}
			set
			{
				_CancelButton.Visible = value;
			}
		}


		private void _CancelButton_Click( object sender, EventArgs e )
		{
			string WarningMessage = ResourcesFactory.Resources.StringResourceManager.GetString( Resources.CancelBackupQuery );
			string BackupDialogceTitle = ResourcesFactory.Resources.StringResourceManager.GetString( Resources.Backup );

			// Stays true while the question is open, and is cleared again if the user answers No.
			_Dwriter.IsCancelDialogueDisplayed = true;
			System.Windows.Forms.DialogResult Res = MessageDialog.Show( this, WarningMessage, BackupDialogceTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );

			if ( System.Windows.Forms.DialogResult.Yes == Res )
			{
				_Canceled = true;
				// The invoker is null when the form was built with the parameterless constructor.
				if ( _Invoker != null )
					_Invoker.Status = CloseStatus.Cancel;
				// IsCancelled is set before Abort so that EndWrite ignores any ending the abort
				// produces, leaving Status at Cancel.
				_Dwriter.IsCancelled = true;
				_Dwriter.Abort(false, false);

				this.Close();
			}
			else
			{
				// On No, every cancel flag is cleared and the burn goes on.
				_Canceled = false;
				_Dwriter.IsCancelled = false;
				_Dwriter.IsCancelDialogueDisplayed = false;
			}
		}

    private const int WM_QUERYENDSESSION = 0x11;
    private const int WM_POWERBROADCAST = 0x218;
    private const int PBT_APMQUERYSUSPEND = 0x0000;
    private const int BROADCAST_QUERY_DENY = 0x424D5144;    
    /// <summary>
    /// Static, so a session-end query seen by any ProgressForm affects the next Closing of any
    /// instance.
    /// </summary>
    private static bool _SystemShutdown = false;
  }
}
