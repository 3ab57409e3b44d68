// Stand-in for the Gallery's asset management: an asset of the catalog (ImageManager stand-in) by its ID.
using System;
using System.IO;
using System.Linq;

namespace IXVEVO.CUE.Gallery.AssetManagement
{
	/// <summary>
	/// An asset of the catalog, read by its ID (an ID the catalog doesn't hold reads as no file).
	/// </summary>
	public class AssetInfoProxy
	{
		private int _ID;
		private string _Pathname;

		public AssetInfoProxy(int id)
		{
			_ID = id;
			_Pathname = ImageManager.ImageManager.PathOf(id);
		}

		#region Properties
		public int ID { get { return _ID; } }
		public string Pathname { get { return _Pathname; } }
		public string Filename { get { return Path.GetFileName(_Pathname); } }
		public int FileSize { get { return File.Exists(_Pathname) ? (int)new FileInfo(_Pathname).Length : 0; } }
		public bool Archive { get { return ImageManager.ImageManager.IsArchived(_Pathname); } }

		/// <summary>
		/// Whether the Image Vault keeps the photographic original of the asset.
		/// </summary>
		public bool PhotographicOriginal
		{
			get
			{
				string[] ids, paths;
				ImageVault.ImageVault.AssetMapping(out ids, out paths);
				return _Pathname != null && paths.Contains(_Pathname);
			}
		}
		#endregion
	}

	/// <summary>
	/// What a backup keeps of an asset it wrote.
	/// </summary>
	[Serializable]
	public class AssetData
	{
		private int _ID;
		private string _Pathname;
		private int _FileSize;
		private DateTime _LastWriteTime;

		public AssetData(AssetInfoProxy asset)
		{
			_ID = asset.ID;
			_Pathname = asset.Pathname;
			_FileSize = asset.FileSize;
			_LastWriteTime = File.GetLastWriteTime(asset.Pathname);
		}
	}

	/// <summary>
	/// Counts over the catalog.
	/// </summary>
	public class ImageManagerProxy
	{
		/// <summary>
		/// The number of assets not backed up yet (archive flag not set).
		/// </summary>
		public static int NeedBackupCount
		{
			get
			{
				ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);
				int[] ids = (int[])ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.Asset, ImageManager.ImageManager.ImageTagExtended.Integer);
				return ids.Count(id => !new AssetInfoProxy(id).Archive);
			}
		}
	}
}
