/*
 * Callback type that reports erase progress as a single int status.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public delegate void NotifyEraseProgress(int status);
}
