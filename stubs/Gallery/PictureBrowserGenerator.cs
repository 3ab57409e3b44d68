// Stand-in for the Gallery's picture browser generator: thumbnails and one browsing page for a backup disc.
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using IXVEVO.CUE.Gallery.Thumbnails;

namespace IXVEVO.CUE.Gallery.PBEngine.BurnUtilities
{
	/// <summary>
	/// Writes under BaseDirectory a thumbnail (ThumbsDirectory) of each file added and a page (FilesDirectory\index.html)
	/// showing them, each linked to its file in SourceDirectory.
	/// </summary>
	public class PictureBrowserGenerator
	{
		private List<string> _Names = new List<string>();

		#region Properties
		public string BaseDirectory { get; set; }
		public string ThumbsDirectory { get; set; }
		public string FilesDirectory { get; set; }
		public string SourceDirectory { get; set; }
		public string Title { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Whether the browser has pages in the user's language: it has here in all.
		/// </summary>
		public bool LanguageSupported()
		{
			return true;
		}

		/// <summary>
		/// Writes the thumbnail of the file that the disc holds as name; returns its path.
		/// </summary>
		public string AddThumb(string sourcePath, string name)
		{
			string dir = Path.Combine(BaseDirectory, ThumbsDirectory);
			Directory.CreateDirectory(dir);
			string thumbPath = Path.Combine(dir, Path.ChangeExtension(name, ".jpg"));
			using (LEAD.Drawing.Image thumb = GenerateThumbnail.GenerateThumbnailInForeground(sourcePath, 160, 120))
			using (System.Drawing.Image image = thumb.ToImage())
				image.Save(thumbPath, ImageFormat.Jpeg);
			_Names.Add(name);
			return thumbPath;
		}

		/// <summary>
		/// Writes the browsing page.
		/// </summary>
		public void WritePage()
		{
			string dir = Path.Combine(BaseDirectory, FilesDirectory);
			Directory.CreateDirectory(dir);
			string title = WebUtility.HtmlEncode(Title);
			StringBuilder page = new StringBuilder("<html><head><title>" + title + "</title></head><body><h1>" + title + "</h1>\n");
			foreach (string name in _Names)
				page.AppendFormat("<a href=\"../{0}/{2}\"><img src=\"../{1}/{3}\" alt=\"{2}\"></a>\n", SourceDirectory, ThumbsDirectory, name, Path.ChangeExtension(name, ".jpg"));
			File.WriteAllText(Path.Combine(dir, "index.html"), page.Append("</body></html>\n").ToString());
		}
		#endregion
	}
}
