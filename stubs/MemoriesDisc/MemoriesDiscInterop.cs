// Stand-in for HP's Memories Disc album interop libraries (hpodai, hpodmpv_md: COM readers of a disc's ALBUM.PVM).
// The PVM format is not here: this reader takes a PVM as plain text, one original's path a line, relative to the PVM.
using System;
using System.Collections;
using System.IO;

namespace hpodai.interop
{
	public enum tagHPODAssetTypeGroup { HPODAssetGroupStillOriginal, HPODAssetGroupVideoOrigianl }

	public interface IHPODAIBase
	{
		tagHPODAssetTypeGroup GetAssetTypeGroup();
	}

	public interface IHPODAIStillAudio
	{
		string StillSourceFile { get; }
		string StillOriginalFile { get; }
	}

	public interface IHPODAIVideoAudio
	{
		string VisualSourceFile { get; }
		string VisualOriginalFile { get; }
	}

	/// <summary>
	/// One original on the disc: a still or a video, by its extension.
	/// </summary>
	public class HPODAsset : IHPODAIBase, IHPODAIStillAudio, IHPODAIVideoAudio
	{
		private string _Path;

		public HPODAsset(string path)
		{
			_Path = path;
		}

		public tagHPODAssetTypeGroup GetAssetTypeGroup()
		{
			string ext = Path.GetExtension(_Path).ToLower();
			return Array.IndexOf(new string[] { ".avi", ".mpg", ".mpeg", ".mov", ".wmv", ".mp4" }, ext) >= 0 ? tagHPODAssetTypeGroup.HPODAssetGroupVideoOrigianl : tagHPODAssetTypeGroup.HPODAssetGroupStillOriginal;
		}

		public string StillSourceFile { get { return _Path; } }
		public string StillOriginalFile { get { return _Path; } }
		public string VisualSourceFile { get { return _Path; } }
		public string VisualOriginalFile { get { return _Path; } }
	}

	/// <summary>
	/// The album's assets, indexed from 1 as the COM list is.
	/// </summary>
	public interface IHPODAIAssetList
	{
		int Count { get; }
		object this[int index] { get; }
	}

	public class HPODAIAssetList : IHPODAIAssetList
	{
		internal ArrayList _Assets = new ArrayList();

		public int Count { get { return _Assets.Count; } }
		public object this[int index] { get { return _Assets[index - 1]; } }
	}

	public interface IHPODAlbumInfo
	{
		object ForegroundAssetList { get; }
	}

	public class HPODAlbumInfoClass : IHPODAlbumInfo
	{
		internal HPODAIAssetList _List = new HPODAIAssetList();

		public object ForegroundAssetList { get { return _List; } }
	}
}

namespace hpodmpv_md.interop
{
	public interface HPODAIMapper
	{
		void extractFromManifestAbsolutized(string manifest, hpodai.interop.IHPODAlbumInfo album);
	}

	/// <summary>
	/// Reads a PVM into an album, each path made absolute against the PVM's folder.
	/// </summary>
	public class HPODAIMapperClass : HPODAIMapper
	{
		public void extractFromManifestAbsolutized(string manifest, hpodai.interop.IHPODAlbumInfo album)
		{
			string folder = Path.GetDirectoryName(manifest);
			foreach (string line in File.ReadAllLines(manifest))
			{
				if (line.Trim().Length > 0)
				{
					((hpodai.interop.HPODAlbumInfoClass) album)._List._Assets.Add(new hpodai.interop.HPODAsset(Path.Combine(folder, line.Trim())));
				}
			}
		}
	}
}
