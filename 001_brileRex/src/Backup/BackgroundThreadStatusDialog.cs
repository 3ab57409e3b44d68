using System;
using System.Windows.Forms;
using System.Threading;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// The background status dialog class with which the backup/validate/restore 
	/// process updates the status of the work.
	/// </summary>
	public partial class BackgroundThreadStatusDialog : IDisposable
	{
		/// <summary>
		/// Contains the device writer instance.
		/// </summary>
		private IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter _Dwriter;

		/// <summary>
		/// The current job status text field.
		/// </summary>
		private string _CurrentJob = "";

		/// <summary>
		/// The current job status text field.
		/// </summary>
		private string _CurrentJobInfo = "";

		/// <summary>
		/// The progress bar current value.
		/// </summary>
		private int _CurrentProgress = 0;

		/// <summary>
		/// The progress bar minimum value.
		/// </summary>
		private int _MinimumProgress = 0;

		/// <summary>
		/// The progress bar maximum value.
		/// </summary>
		private int _MaximumProgress = 100;

		/// <summary>
		/// The parent background thread for the dialog.
		/// </summary>
		private BackgroundThread _BackgroundThread = null;

		/// <summary>
		/// Has the dialog been canceled.
		/// </summary>
		private bool _IsCanceled = false;

		/// <summary>
		/// Is the Cancel command button available.
		/// </summary>
		private bool _CancelEnabled = true;

		/// <summary>
		/// Create a new status dialog instance. It
		/// automatically shows itself.
		/// </summary>
		/// <param name="dwriter">Contains the device writer object reference.</param>
		public BackgroundThreadStatusDialog( IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter dwriter ) : this( false )
		{
			// The chained constructor passes false so _Dwriter is assigned before Show starts the
			// thread. Run copies _Parent._Dwriter into the form, and it would read null if Show
			// ran first.
			_Dwriter = dwriter;
			Show();
		}

		/// <summary>
		/// Create a new status dialog instance.
		/// </summary>
		/// <param name="show">If true, the dialog is shown automatically.</param>
		public BackgroundThreadStatusDialog( bool show )
		{
			if ( show )
				Show();
		}

		/// <summary>
		/// Disposing only closes the progress window and waits for its thread to end.
		/// </summary>
		void IDisposable.Dispose()
		{
			Close();
		}

       
		public string CurrentJob
		{
			get
			{
				return _CurrentJob;
			}
			set
			{
				// The value is stored before the update is posted. Before Show, or after Close,
				// _BackgroundThread is null and the exception is swallowed. The value is kept, and
				// Run applies it when it creates the form.
				if ( _CurrentJob != value )
				{
					try
					{
						_CurrentJob = value;
						_BackgroundThread.UpdateStatusDialog();
					}
					catch ( Exception ex )
					{
					}
				}
			}
		}

		public string CurrentJobInfo
		{
			get
			{
				return _CurrentJobInfo;
			}
			set
			{
				if ( _CurrentJobInfo != value )
				{
					try
					{
						_CurrentJobInfo = value;
						_BackgroundThread.UpdateStatusDialog();
					}
					catch ( Exception ex )
					{
					}
				}
			}
		}

		public int CurrentProgress
		{
			get
			{
				return _CurrentProgress;
			}
			set
			{
				if ( _CurrentProgress != value )
				{
					try
					{
						_CurrentProgress = value;
						_BackgroundThread.UpdateStatusDialog();
					}
					catch ( Exception ex )
					{
					}
				}
			}
		}

		public int MinimumProgress
		{
			get
			{
				return _MinimumProgress;
			}
			set
			{
				if ( _MinimumProgress != value )
				{
					try
					{
						_MinimumProgress = value;
						_BackgroundThread.UpdateStatusDialog();
					}
					catch ( Exception ex )
					{
					}
				}
			}
		}

		public int MaximumProgress
		{
			get
			{
				return _MaximumProgress;
			}
			set
			{
				if ( _MaximumProgress != value )
				{
					try
					{
						_MaximumProgress = value;
						_BackgroundThread.UpdateStatusDialog();
					}
					catch ( Exception ex )
					{
					}
				}
			}
		}

		public bool CancelEnabled
		{
			get
			{
				return _CancelEnabled;
			}
			set
			{
				if ( _CancelEnabled != value )
				{
					try
					{
						_CancelEnabled = value;
						_BackgroundThread.UpdateStatusDialog();
					}
					catch ( Exception ex )
					{
					}
				}
			}
		}

		public bool IsCanceled
		{
			get
			{
				return _IsCanceled;
			}
			set
			{
				_IsCanceled = value;
			}
		}

		/// <summary>
		/// True once the background thread object exists, which can be before the form window is
		/// created or shown.
		/// </summary>
		public bool IsDialogVisible
		{
			get
			{
				return _BackgroundThread != null;
			}
		}

		public IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter Dwriter
		{
			get
			{
				return _Dwriter;
			}
			set
			{
				_Dwriter = value;
			}
		}

		public void Show()
		{
			// do nothing - already showing
			if ( IsDialogVisible )
				return;

			if ( _BackgroundThread == null )
				_BackgroundThread = new BackgroundThread( this );

			if ( _BackgroundThread != null )
			{
				_BackgroundThread.UpdateStatusDialog();
				// A cancel flagged before this point closes the dialog again at once.
				if ( _IsCanceled )
					Close();
			}
		}

		public void Close()
		{
			if ( _BackgroundThread != null )
				_BackgroundThread.Stop();
		}

		private partial class BackgroundThread
		{
			private BackgroundThreadStatusDialog _Parent;
			private ProgressForm _ProgressDialog;
			private Thread _Thread;
			private bool _AlreadyStopped = false;

			internal BackgroundThread( BackgroundThreadStatusDialog parent )
			{
				_Parent = parent;
				_Thread = new Thread( new ThreadStart( Run ) );
				// Windows Forms needs a single-threaded apartment on the thread that owns the
				// window.
				_Thread.ApartmentState = ApartmentState.STA;
				_Thread.Start();
			}

			private void Run()
			{
				try
				{
					// Shares the lock with Stop. A Stop that arrives before this block prevents
					// the form from being created.
					lock ( this )
					{
						if ( !_AlreadyStopped )
						{
							_ProgressDialog = new ProgressForm();
							ThreadUnsafeUpdateStatusDialog();

							//Set the dwriter pointer in progress form
							_ProgressDialog._Dwriter = _Parent._Dwriter;
							_ProgressDialog.Visible = true;
						}
					}

					// Checked again because Stop may have run between the lock above and the start
					// of the message loop.
					if ( !_AlreadyStopped )
					{
						try
						{
							Application.Run( _ProgressDialog );
						}
						catch ( System.Exception ex )
						{
							// it's okay, the thread was aborted
						}
					}
				}
				finally
				{
					// Runs whether the loop ended normally or with an exception, so the form is
					// always disposed on its own thread.
					lock ( this )
					{
						if ( _ProgressDialog != null )
						{
							_ProgressDialog.Dispose();
							_ProgressDialog = null;
						}
					}
				}
			}

			/// <summary>
			/// Touches the form directly, so it must run on the dialog thread. UpdateStatusDialog
			/// posts it there with BeginInvoke, and Run calls it on that thread before the loop
			/// starts.
			/// </summary>
			private void ThreadUnsafeUpdateStatusDialog()
			{
				try
				{
					lock ( this )
					{
						_ProgressDialog.CurrentJobLabel = _Parent.CurrentJob;
						_ProgressDialog.CurrentJobInfoLabel = _Parent.CurrentJobInfo;
						_ProgressDialog.CurrentProgress = _Parent.CurrentProgress;
						_ProgressDialog.CancelButtonEnabled = _Parent.CancelEnabled;
						
						_ProgressDialog.Minimum = _Parent.MinimumProgress;
						_ProgressDialog.Maximum = _Parent.MaximumProgress;

						_ProgressDialog.Refresh();
					}
				}
				catch ( Exception ex )
				{
				}
			}

			/// <summary>
			/// Closes the progress dialog and waits for its thread to end (Mono's Windows Forms
			/// can't have two threads showing windows at once).
			/// </summary>
			internal void Stop()
			{
				lock ( this )
				{
					_AlreadyStopped = true;
					if ( _ProgressDialog != null && _ProgressDialog.IsHandleCreated )
						_ProgressDialog.BeginInvoke( new MethodInvoker( _ProgressDialog.Close ) );
				}
				// Skips the join when Stop runs on the dialog thread itself, since that thread
				// would wait on itself forever.
				if ( Thread.CurrentThread != _Thread )
					_Thread.Join();
				// Clearing the reference makes IsDialogVisible false and lets a later Show start a
				// fresh thread.
				_Parent._BackgroundThread = null;
			}

			internal void UpdateStatusDialog()
			{
				// Updates made before the window handle exists are dropped here; the form instead
				// picks up the values current at its creation.
				if ( _ProgressDialog != null && _ProgressDialog.IsHandleCreated )
				{
					_ProgressDialog.BeginInvoke( new MethodInvoker( ThreadUnsafeUpdateStatusDialog ) );
					// The form's cancel state is copied to the parent only here, so it is noticed
					// only when some property changes.
					if ( _ProgressDialog.IsCanceled )
						_Parent.IsCanceled = true;
				}
			}
		}
	}
}
