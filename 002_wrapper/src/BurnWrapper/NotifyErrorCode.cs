/*
 * Callback type that hands one ErrorCode value to its listener.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public delegate void NotifyErrorCode(ErrorCode errorCode);
}
