// Stand-in for the Gallery's OneVoice skin: plain colours, and blank placeholders for its missing art.
using System.Drawing;

namespace IXVEVO.CUE.Skinning.OneVoiceSkin
{
	/// <summary>
	/// The skin's colours and pictures, by name.
	/// </summary>
	public class Skin
	{
		#region Methods
		/// <summary>
		/// The colour of the given name: Grey1 and Color5 as plain colours, others by their .NET name.
		/// </summary>
		public static Color GetColor(string name)
		{
			switch (name)
			{
				case "Grey1":	return Color.LightGray;
				case "Color5":	return Color.DarkRed;
				default:		return Color.FromName(name);
			}
		}

		/// <summary>
		/// The picture of the given id: a blank 32x32 placeholder (the flag changes nothing).
		/// </summary>
		public static Bitmap GetBitmapByID(string id, bool flag = false)
		{
			return new Bitmap(32, 32);
		}

		/// <summary>
		/// The icon of the given id: a blank 32x32 placeholder.
		/// </summary>
		public static Icon GetIconByID(string id)
		{
			return Icon.FromHandle(GetBitmapByID(id).GetHicon());
		}
		#endregion
	}
}
