namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// How the burn progress dialog closed.
	/// </summary>
	public enum CloseStatus
	{
		/// <summary>
		/// Success is the zero value, so a status that was never set reads as Success.
		/// </summary>
		Success,
		Cancel,
		Error
	}

	/// <summary>
	/// The owner of the burn progress dialog: learns how it closed.
	/// </summary>
	public interface IProgressFormInvoker
	{
		/// <summary>
		/// How the dialog closed.
		/// </summary>
		CloseStatus Status { get; set; }
	}

	/// <summary>
	/// The strings the burn progress dialog shows.
	/// </summary>
	public interface IProgressFormInvokerResourceHandler
	{
	}
}
