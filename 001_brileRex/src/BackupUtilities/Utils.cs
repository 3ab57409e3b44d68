using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace IXVEVO.CUE.Gallery.BackupUtilities
{
	/// <summary>
	/// Small helpers shared by the backup and recover screens.
	/// </summary>
	public class Utils
	{
		#region Private Data
		/// <summary>
		/// The backup's settings key under HKEY_CURRENT_USER.
		/// </summary>
		private const string _BackupRegKey = @"Software\IXVEVO\Gallery\Backup";
		#endregion

		#region Public Functions
		/// <summary>
		/// True while a debugger is attached.
		/// </summary>
		public static bool Debugging
		{
			get { return Debugger.IsAttached; }
		}

		/// <summary>
		/// Writes a message, prefixed with the type of its source, to the trace and returns it.
		/// </summary>
		public static string Trace(object source, string format, params object[] args)
		{
			string message = source.GetType().Name + ": " + (args.Length > 0 ? String.Format(format, args) : format);
			System.Diagnostics.Trace.WriteLine(message);
			return message;
		}

		/// <summary>
		/// Joins two parts of a path with one separator; backslashes become this system's separator.
		/// </summary>
		public static string PathJoin(string first, string second)
		{
			char separator = Path.DirectorySeparatorChar;
			return first.Replace('\\', separator).TrimEnd(separator) + separator + second.Replace('\\', separator).TrimStart(separator);
		}

		/// <summary>
		/// The file version of a file.
		/// </summary>
		public static string GetFileVersionInfo(string path)
		{
			return FileVersionInfo.GetVersionInfo(path).FileVersion;
		}

		/// <summary>
		/// A value of the backup's settings key under HKEY_CURRENT_USER, or defaultValue when it isn't there.
		/// </summary>
		public static object GetHkcuValue(string name, object defaultValue)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_BackupRegKey))
			{
				return key == null ? defaultValue : key.GetValue(name, defaultValue);
			}
		}
		#endregion
	}
}
