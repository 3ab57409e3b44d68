// Stand-in for the Gallery UI library's OneVoice PicturePickerControl: a WinForms ListView of thumbnails, asked for as items are drawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVEVO.CUE.Windows.Controls.OneVoice
{
	/// <summary>Handles PicturePickerControl.ThumbnailRequired.</summary>
	public delegate void ThumbnailRequiredEventHandler(object sender, ThumbnailRequiredEventArgs args);

	/// <summary>
	/// An item of a PicturePickerControl: a picture file.
	/// </summary>
	public class PicturePickerItem : ListViewItem
	{
		/// <summary>The picture file.</summary>
		public string FileName;
	}

	/// <summary>
	/// Asks for the thumbnail of an item; the handler sets Image.
	/// </summary>
	public class ThumbnailRequiredEventArgs : EventArgs
	{
		/// <summary>The item that needs a thumbnail.</summary>
		public readonly PicturePickerItem ImageInfo;

		/// <summary>The largest size the thumbnail may have.</summary>
		public readonly Size ThumbnailSize;

		/// <summary>The thumbnail, set by the handler.</summary>
		public Image Image;

		/// <summary>Creates the arguments.</summary>
		public ThumbnailRequiredEventArgs(PicturePickerItem imageInfo, Size thumbnailSize)
		{
			ImageInfo = imageInfo;
			ThumbnailSize = thumbnailSize;
		}
	}

	/// <summary>
	/// A WinForms ListView that shows a thumbnail for each picture file.
	/// </summary>
	public class PicturePickerControl : System.Windows.Forms.ListView
	{
		/// <summary>Raised for each item drawn that has no thumbnail yet.</summary>
		public event ThumbnailRequiredEventHandler ThumbnailRequired;

		/// <summary>Creates an empty picker.</summary>
		public PicturePickerControl()
		{
			LargeImageList = new ImageList();
			LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
			LargeImageList.ImageSize = new Size(96, 96);
			OwnerDraw = true;
		}

		#region Methods
		/// <summary>
		/// Adds a picture file as an item with the given name, text and tag.
		/// </summary>
		public void AddItem(string fileName, string name, string text, object tag)
		{
			PicturePickerItem item = new PicturePickerItem();
			item.FileName = fileName;
			item.ImageKey = fileName;
			item.Name = name;
			item.Text = text;
			item.Tag = tag;
			Items.Add(item);
		}

		/// <summary>
		/// Asks for the item's thumbnail if it has none, centres it in a cell, and draws the item.
		/// </summary>
		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			PicturePickerItem item = e.Item as PicturePickerItem;
			if (item != null && ThumbnailRequired != null && !LargeImageList.Images.ContainsKey(item.FileName))
			{
				Size size = LargeImageList.ImageSize;
				ThumbnailRequiredEventArgs args = new ThumbnailRequiredEventArgs(item, size);
				ThumbnailRequired(this, args);
				if (args.Image != null)
				{
					Bitmap cell = new Bitmap(size.Width, size.Height);
					using (Graphics graphics = Graphics.FromImage(cell))
						graphics.DrawImage(args.Image, (size.Width - args.Image.Width) / 2, (size.Height - args.Image.Height) / 2, args.Image.Width, args.Image.Height);
					LargeImageList.Images.Add(item.FileName, cell);
				}
			}
			e.DrawDefault = true;
			base.OnDrawItem(e);
		}
		#endregion
	}
}
