/*
 * Supplies a backup progress form with its close status and localized text. Each string property
 * looks up its key from Resources in the string resource manager of the Resources object fetched
 * once by the constructor, so every read calls GetString again rather than caching the text. The
 * object hands itself out as its own resource handler, so both interfaces share one instance's
 * state.
 */
using System.Windows.Forms;
using System.Security;
using IXVEVO.CUE.Gallery.BurnWrapper;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for ProgressFormInvoker.
	/// </summary>

	public class ProgressFormInvoker: IProgressFormInvoker, IProgressFormInvokerResourceHandler
	{
		/// <summary>
		/// Holds whatever a caller last assigned; nothing in this class sets it.
		/// </summary>
		private CloseStatus _Status;
		/// <summary>
		/// Every string getter dereferences this, so it must be set before any of them is read.
		/// </summary>
		private Resources		_Resources = null;
		
		/// <summary>
		/// The Resources lookup happens here, before any string property can be called.
		/// </summary>
		public ProgressFormInvoker()
		{
			// let's make sure the resources are around and load up!!!
			_Resources = ResourcesFactory.Resources;
		}

		// This class is its own resource handler...
		public IProgressFormInvokerResourceHandler ProgressFormResourceHandler
		{
			// Returning this means the handler and the invoker share _Status and _Resources.
			get{ return this; }
		}
		
		public CloseStatus Status
		{
			get{return _Status;}
			set{_Status=value;}
		}

		public string BackupAborted
		{
			get{return _Resources.StringResourceManager.GetString(Resources.BackupAborted);}
		}
		
		public string DiscWriteErrorMessage
		{
			get{return _Resources.StringResourceManager.GetString(Resources.DiscWriteErrorMessage);}
		}

		public string Backup
		{
			get{return _Resources.StringResourceManager.GetString(Resources.Backup);}
		}

		public string CancelBackupQuery
		{
			get{return _Resources.StringResourceManager.GetString(Resources.CancelBackupQuery);}
		}

		public string ConfirmRecording
		{
			get{return _Resources.StringResourceManager.GetString(Resources.ConfirmRecording);}
		}

		public string RemainingTimeRef
		{
			get{return _Resources.StringResourceManager.GetString(Resources.RemainingTimeRef);}
		}

		public string Seconds
		{
			get{return _Resources.StringResourceManager.GetString(Resources.Seconds);}
		}

		public string Second
		{
			get{return _Resources.StringResourceManager.GetString(Resources.Second);}
		}

		public string Minute
		{
			get{return _Resources.StringResourceManager.GetString(Resources.Minute);}
		}

		public string Minutes
		{
			get{return _Resources.StringResourceManager.GetString(Resources.Minutes);}
		}

		public string FinishedWritingFiles
		{
			get{return _Resources.StringResourceManager.GetString(Resources.FinishedWritingFiles);}
		}

		public string ClosingDisc
		{
			get{return _Resources.StringResourceManager.GetString(Resources.ClosingDisc);}
		}
	}
}
