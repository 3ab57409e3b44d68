/*
 * Callback type that passes the percentage completed together with the current track number.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public delegate void NotifyWriteProgress(int percentageCompleted, int currentTrack);
}
