// Stand-in for the Gallery's Image Vault (originals of edited images), from the settings GALLERY_VAULT (its folder,
// default <UserLocalAppDataDir>/ImageVault) and GALLERY_VAULT_SETTING (Off | AutomaticallySaveImagesToTheImageVault).
// The folder holds the originals, vaultFiles.settings (their file names, one a line) and assetFiles.settings
// (on the same line, the path of the image each is the original of).
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXVEVO.CUE.Utilities.InteropServices.ContextManager;

namespace IXVEVO.CUE.Gallery.ImageVault
{
	/// <summary>
	/// The Image Vault's settings and contents.
	/// </summary>
	public class ImageVault
	{
		#region Enums
		public enum VaultSettingTypes { Off, AutomaticallySaveImagesToTheImageVault }

		/// <summary>
		/// Units of size, as the shift from bytes.
		/// </summary>
		public enum SizeUnitTypes { MBytes = 20 }
		#endregion

		#region Properties
		public static VaultSettingTypes VaultSetting
		{
			get { return (VaultSettingTypes)Enum.Parse(typeof(VaultSettingTypes), Environment.GetEnvironmentVariable("GALLERY_VAULT_SETTING") ?? "Off"); }
		}

		public static string VaultLocation
		{
			get
			{
				return Environment.GetEnvironmentVariable("GALLERY_VAULT")
					?? Path.Combine(new ContextManager().GetPath(MacroStrings.UserLocalAppDataDir), "ImageVault");
			}
		}

		/// <summary>
		/// Whether the vault leaves audio (video) files out: it keeps all kinds here.
		/// </summary>
		public static bool ExcludeAudio { get { return false; } }
		public static bool ExcludeVideo { get { return false; } }

		/// <summary>
		/// Whether the user may change the vault's preferences now.
		/// </summary>
		public static bool ChangePreferencesEnabled { get; set; }

		/// <summary>
		/// The number of originals the vault keeps.
		/// </summary>
		public static int Count
		{
			get
			{
				string[] ids, paths;
				AssetMapping(out ids, out paths);
				return ids.Length;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The size of the originals the vault keeps, in the unit.
		/// </summary>
		public static long Size(SizeUnitTypes unit)
		{
			string[] ids, paths;
			AssetMapping(out ids, out paths);
			return ids.Select(DigitalNegative.PathInVault).Where(File.Exists).Sum(path => new FileInfo(path).Length) >> (int)unit;
		}

		/// <summary>
		/// The vault's originals (ids) and the paths of the images they are the originals of.
		/// </summary>
		public static void AssetMapping(out string[] ids, out string[] paths)
		{
			ids = ReadList("vaultFiles.settings");
			paths = ReadList("assetFiles.settings");
		}

		private static string[] ReadList(string name)
		{
			string file = Path.Combine(VaultLocation, name);
			return File.Exists(file) ? File.ReadAllLines(file).Where(line => line.Length > 0).ToArray() : new string[0];
		}
		#endregion
	}

	/// <summary>
	/// An original kept in the vault.
	/// </summary>
	public class DigitalNegative
	{
		private static readonly uint[] _CrcTable = CrcTable();

		/// <summary>
		/// The path of the original of the id in the vault.
		/// </summary>
		public static string PathInVault(string id)
		{
			return Path.Combine(ImageVault.VaultLocation, id);
		}

		/// <summary>
		/// The CRC-32 of the file's contents.
		/// </summary>
		public static uint CalcCPC_CRC32(string path)
		{
			uint crc = 0xFFFFFFFF;
			byte[] block = new byte[65536];
			using (FileStream stream = File.OpenRead(path))
			{
				for (int n = stream.Read(block, 0, block.Length); n > 0; n = stream.Read(block, 0, block.Length))
				{
					for (int i = 0; i < n; i++)
						crc = _CrcTable[(crc ^ block[i]) & 0xFF] ^ (crc >> 8);
				}
			}
			return ~crc;
		}

		private static uint[] CrcTable()
		{
			uint[] table = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint crc = i;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				table[i] = crc;
			}
			return table;
		}
	}

	/// <summary>
	/// Raised for each image put back from the vault.
	/// </summary>
	public delegate void PostRecoverEventHandler(string path);

	/// <summary>
	/// The Image Vault's dialog: lists the images whose originals the vault keeps; Recover puts the chosen
	/// originals back at their images' paths.
	/// </summary>
	public class RecoverOriginals : Form
	{
		private CheckedListBox _ImageList = new CheckedListBox();
		private string[] _Ids;

		public event PostRecoverEventHandler PostRecover;

		public RecoverOriginals()
		{
			string[] paths;
			ImageVault.AssetMapping(out _Ids, out paths);
			Text = "Recover Originals";
			Size = new System.Drawing.Size(480, 320);
			_ImageList.Dock = DockStyle.Fill;
			_ImageList.CheckOnClick = true;
			_ImageList.Items.AddRange(paths);
			Button recover = new Button();
			recover.Text = "Recover";
			recover.Dock = DockStyle.Bottom;
			recover.Click += OnRecover;
			Controls.Add(_ImageList);
			Controls.Add(recover);
		}

		private void OnRecover(object sender, EventArgs e)
		{
			foreach (int i in _ImageList.CheckedIndices)
			{
				string path = (string)_ImageList.Items[i];
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.Copy(DigitalNegative.PathInVault(_Ids[i]), path, true);
				if (PostRecover != null)
					PostRecover(path);
			}
			Close();
		}
	}
}
