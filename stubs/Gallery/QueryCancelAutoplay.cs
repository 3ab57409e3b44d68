// Stand-in for the Gallery's QueryCancelAutoplay hook (keeps Windows' AutoPlay off while a tab owns the drives):
// nothing to hook here.
namespace IXVEVO.CUE.Gallery.QueryCancelAutoplay
{
	/// <summary>
	/// Turns the AutoPlay hook on and off.
	/// </summary>
	public class QCA
	{
		public static void Register()
		{
		}

		public static void Revoke()
		{
		}
	}
}
