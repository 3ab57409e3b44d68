namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// How the burn progress dialog closed.
	/// </summary>
	public enum CloseStatus
	{
		Success,
		Cancel,
		Error
	}

	/// <summary>
	/// The owner of the burn progress dialog: learns how it closed, and gives its strings.
	/// </summary>
	public interface IProgressFormInvoker
	{
		/// <summary>
		/// How the dialog closed.
		/// </summary>
		CloseStatus Status { get; set; }

		/// <summary>
		/// The strings the dialog shows.
		/// </summary>
		IProgressFormInvokerResourceHandler ProgressFormResourceHandler { get; }
	}

	/// <summary>
	/// The strings the burn progress dialog shows.
	/// </summary>
	public interface IProgressFormInvokerResourceHandler
	{
		string BackupAborted { get; }
		string DiscWriteErrorMessage { get; }
		string Backup { get; }
		string CancelBackupQuery { get; }
		string ConfirmRecording { get; }
		string RemainingTimeRef { get; }
		string Seconds { get; }
		string Second { get; }
		string Minute { get; }
		string Minutes { get; }
		string FinishedWritingFiles { get; }
		string ClosingDisc { get; }
	}
}
