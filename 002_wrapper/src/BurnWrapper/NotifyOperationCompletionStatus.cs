/*
 * Callback type that passes an operation's completion status as an unsigned integer.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public delegate void NotifyOperationCompletionStatus(uint status);
}
