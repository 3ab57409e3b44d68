/*
 * Callback type that passes an estimated duration as whole seconds.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public delegate void NotifyEstimatedTime(int nEstimatedSeconds);
}
