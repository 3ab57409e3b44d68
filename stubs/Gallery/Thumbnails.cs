// Stand-in for the Gallery's thumbnail maker and the LEAD imaging library: System.Drawing does the work.
using System;
using System.Drawing;
using System.IO;

namespace LEAD.Drawing
{
	/// <summary>
	/// An image held by the imaging library.
	/// </summary>
	public class Image : IDisposable
	{
		private System.Drawing.Image _Image;

		internal Image(System.Drawing.Image image)
		{
			_Image = image;
		}

		/// <summary>
		/// A copy of the image as a .NET image (it outlives this one).
		/// </summary>
		public System.Drawing.Image ToImage()
		{
			return new Bitmap(_Image);
		}

		public void Dispose()
		{
			_Image.Dispose();
		}
	}
}

namespace IXVEVO.CUE.Gallery.LeadUtilities
{
	/// <summary>
	/// Loads images into the imaging library.
	/// </summary>
	public class Image
	{
		public static LEAD.Drawing.Image FromFile(string path)
		{
			return new LEAD.Drawing.Image(System.Drawing.Image.FromFile(path));
		}
	}
}

namespace IXVEVO.CUE.Gallery.Thumbnails
{
	/// <summary>
	/// Makes thumbnails of the catalog's files.
	/// </summary>
	public class GenerateThumbnail
	{
		/// <summary>
		/// A width x height thumbnail of the file, the picture fitted in; a file that is no picture
		/// (audio, video) shows its type.
		/// </summary>
		public static LEAD.Drawing.Image GenerateThumbnailInForeground(string path, int width, int height)
		{
			Bitmap thumb = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(thumb))
			{
				graphics.Clear(Color.White);
				try
				{
					using (System.Drawing.Image picture = System.Drawing.Image.FromFile(path))
					{
						float scale = Math.Min((float)width / picture.Width, (float)height / picture.Height);
						int w = (int)(picture.Width * scale), h = (int)(picture.Height * scale);
						graphics.DrawImage(picture, (width - w) / 2, (height - h) / 2, w, h);
					}
				}
				catch (Exception)
				{
					graphics.DrawString(Path.GetExtension(path).ToUpperInvariant(), SystemFonts.DefaultFont, Brushes.Black, 4, 4);
				}
			}
			return new LEAD.Drawing.Image(thumb);
		}
	}
}
