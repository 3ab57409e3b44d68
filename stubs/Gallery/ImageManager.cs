// Stand-in for the Gallery's catalog (ImageManager): the images, audio and video files under the folder GALLERY_CATALOG
// names, each with an integer ID (from 1, kept while the program runs); archive flags kept in
// <UserLocalAppDataDir>/catalog-archived.txt (the archived paths, one a line). The catalog holds no albums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXVEVO.CUE.Utilities.InteropServices.ContextManager;

namespace IXVEVO.CUE.Gallery.ImageManager
{
	/// <summary>
	/// The catalog's searches, reads and updates.
	/// </summary>
	public class ImageManager
	{
		#region Enums
		public enum ImageTagSearch { List }
		public enum ImageTagRead { Asset, FileSize, Pathname }
		public enum ImageTagExtended { Integer }
		public enum ImageTagModify { Archived }
		public enum GroupTag { GroupPointer }
		public enum GroupProperty { ThumbnailFilename }
		public enum AlbumTypes { Album }
		#endregion

		#region Fields
		private static readonly string[] _Extensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff",
			".wav", ".mp3", ".wma", ".avi", ".mpg", ".mpeg", ".mov", ".wmv", ".mp4" };
		private static readonly object _Lock = new object();
		private static string _Root;
		private static bool _Scanned;
		private static List<string> _Paths = new List<string>();
		private static HashSet<string> _Archived = new HashSet<string>();
		#endregion

		#region Methods
		/// <summary>
		/// Makes the catalog current: reads its folder again.
		/// </summary>
		public static void SetCatalogActive()
		{
			Scan();
		}

		/// <summary>
		/// Starts a new search: the whole catalog, read again.
		/// </summary>
		public static void ClearSearch(ImageTagSearch search)
		{
			Scan();
		}

		/// <summary>
		/// One tag of each asset found, in ID order: int[] of IDs, int[] of sizes or string[] of paths.
		/// </summary>
		public static object GetList(ImageTagRead tag, ImageTagExtended extended)
		{
			string[] paths;
			lock (_Lock)
			{
				paths = _Paths.Where(File.Exists).ToArray();
				if (tag == ImageTagRead.Asset)
					return paths.Select(path => _Paths.IndexOf(path) + 1).ToArray();
			}
			if (tag == ImageTagRead.FileSize)
				return paths.Select(path => (int)new FileInfo(path).Length).ToArray();
			return paths;
		}

		/// <summary>
		/// A property of a group (album): none here, as the catalog holds no albums.
		/// </summary>
		public static object GetGroupInfo(GroupTag tag, short groupID, short property)
		{
			return null;
		}

		/// <summary>
		/// Sets the asset's archive flag and keeps it.
		/// </summary>
		public static void SetImageData(ImageTagModify tag, int assetID, bool value)
		{
			lock (_Lock)
			{
				string path = PathOf(assetID);
				if (path == null)
					return;
				if (value)
					_Archived.Add(path);
				else
					_Archived.Remove(path);
				File.WriteAllLines(ArchiveFile(), _Archived.ToArray());
			}
		}

		/// <summary>
		/// The path of the asset, or null for an ID the catalog doesn't hold.
		/// </summary>
		internal static string PathOf(int assetID)
		{
			lock (_Lock)
			{
				if (!_Scanned)
					Scan();
				return assetID > 0 && assetID <= _Paths.Count ? _Paths[assetID - 1] : null;
			}
		}

		internal static bool IsArchived(string path)
		{
			lock (_Lock)
				return path != null && _Archived.Contains(path);
		}

		private static string ArchiveFile()
		{
			return Path.Combine(new ContextManager().GetPath(MacroStrings.UserLocalAppDataDir), "catalog-archived.txt");
		}

		private static void Scan()
		{
			lock (_Lock)
			{
				string root = Environment.GetEnvironmentVariable("GALLERY_CATALOG");
				if (root != _Root)
					_Paths.Clear();
				_Root = root;
				_Scanned = true;
				if (Directory.Exists(root))
				{
					foreach (string path in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal))
					{
						if (_Extensions.Contains(Path.GetExtension(path).ToLowerInvariant()) && !_Paths.Contains(path))
							_Paths.Add(path);
					}
				}
				string file = ArchiveFile();
				_Archived = new HashSet<string>(File.Exists(file) ? File.ReadAllLines(file) : new string[0]);
			}
		}
		#endregion
	}

	/// <summary>
	/// Checks an image that changed on disk into the catalog.
	/// </summary>
	public class CatalogValidator
	{
		public static void ValidateImage(string path)
		{
			ImageManager.SetCatalogActive();
		}
	}

	/// <summary>
	/// The catalog's albums.
	/// </summary>
	public class Album
	{
		/// <summary>
		/// The IDs of the albums of the type: none here.
		/// </summary>
		public static short[] GetAlbumIDList(ImageManager.AlbumTypes type, bool all)
		{
			return new short[0];
		}
	}
}
