/*
 * Pairs an asset proxy with a byte count and a file path, and derives a content-based name for the
 * file. Only size, assetPath, recoverPath and the cached name are serialized; the proxy and the
 * archived flag are skipped.
 */
using System;
using IXVEVO.CUE.Gallery;
using IXVEVO.CUE.Gallery.AssetManagement;
using System.IO;
using IXVEVO.CUE.Gallery.ImageVault;

namespace IXVEVO.CUE.Gallery.Backup
{
	// common class for all runs
	[Serializable]
	public class AssetPlusSize
	{
		[NonSerialized]	public AssetInfoProxy asset = null;
		public			int size = 0;
		public			string assetPath;		// given path/filename (needed for Autobackup purge logic)
		[NonSerialized]	public bool archived = false;
		public			string recoverPath;		// given path to recover (needed for search & recovery)
		private			string hashName = null;

		public string HashName
		{
			get
			{
				FileInfo info = new FileInfo(assetPath);
				uint crc = 0;
				if (hashName == null) 
				{
					if (!info.Exists)
						throw new FileLoadException(assetPath + " doesn't exist!");
					crc = DigitalNegative.CalcCPC_CRC32(info.FullName);
					// The name is computed once, on first read. For example, a CRC of 0x1A2B over
					// a 500-byte photo.JPG gives 00001a2b_500.jpg.
					hashName = crc.ToString("x8") + "_" + info.Length.ToString() + info.Extension.ToLower();
				}
				return hashName;
			}
		}

		public string RecoverFilePath
		{
			get
			{
				// Reads the cached field rather than HashName, so HashName must be read first for
				// the name to be set.
				return System.IO.Path.Combine(recoverPath, hashName);
			}
		}

		public AssetPlusSize(AssetInfoProxy asset, int size)
		{
			this.asset = asset;
			this.size = size;
			this.assetPath = asset.Pathname;
		}

		public AssetPlusSize(AssetInfoProxy asset, int size, string path)
		{
			this.asset = asset;
			this.size = size;
			this.assetPath = path;
		}
	}
}
