// Stand-in for the Gallery host's item tray (the strip of chosen images under the work area): a plain panel.
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
	/// <summary>
	/// The host's item tray.
	/// </summary>
	public class ItemTray : Panel
	{
		/// <summary>
		/// Turns the tray on or off.
		/// </summary>
		public void SetTrayState(bool enabled)
		{
			Enabled = enabled;
		}

		/// <summary>
		/// Shows or hides the tray.
		/// </summary>
		public void SetTrayVisibility(bool visible)
		{
			Visible = visible;
		}

		/// <summary>
		/// Redraws the tray's thumbnails.
		/// </summary>
		public void VerifyAllThumbnailsUpToDate()
		{
			Invalidate(true);
		}
	}
}
