using System;
using System.Collections;
using System.IO;

namespace IXVEVO.CUE.Gallery.BackupUtilities
{
	/// <summary>
	/// The drives a path is on, and the drives a backup can be recovered from.
	/// A drive is a logical drive as Environment.GetLogicalDrives() lists it ("D:\" or a mount point).
	/// </summary>
	public class DriveInfo
	{
		#region Private Data
		/// <summary>
		/// These values match the drive types that kernel32's GetDriveType returns.
		/// </summary>
		private const uint DRIVE_REMOVABLE = 2;
		private const uint DRIVE_FIXED = 3;
		private const uint DRIVE_CDROM = 5;
		#endregion

		#region Public Functions
		/// <summary>
		/// The file whose presence marks a Memories Disc backup, relative to the drive.
		/// </summary>
		public const string MemDiscBackupKeyFile = @"MEMDISC\MEMDISC.INF";

		/// <summary>
		/// The removable, fixed and CD-ROM drives: those that can hold a backup.
		/// </summary>
		public static string[] PotentialRecoverSourceDrives
		{
			// Entries keep their closing separator, as in "D:\".
			get
			{
				ArrayList drives = new ArrayList();
				foreach (string drive in Environment.GetLogicalDrives())
				{
					uint type = DriveType(drive);
					if (type == DRIVE_REMOVABLE || type == DRIVE_FIXED || type == DRIVE_CDROM)
					{
						drives.Add(drive);
					}
				}
				return (string[])drives.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// The drive of a path without its colon: "D" (or the mount point).
		/// </summary>
		public static string ToOneLetterDrive(string path)
		{
			// Example: "D:\Pics\a.jpg" gives "D".
			return ToTwoLetterDrive(path).TrimEnd(':');
		}

		/// <summary>
		/// The drive of a path without a closing separator: "D:" (or the mount point).
		/// </summary>
		public static string ToTwoLetterDrive(string path)
		{
			string drive = LogicalDrive(path);
			// A path on no listed drive is returned whole, less any closing separator.
			return (drive == null ? path : drive).TrimEnd(Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// The drive of a path with a closing separator: "D:\" (or the mount point).
		/// </summary>
		public static string ToThreeLetterDrive(string path)
		{
			return ToTwoLetterDrive(path) + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// The type of the drive of a path, as kernel32's GetDriveType gives it (5 is a CD-ROM drive).
		/// </summary>
		public static uint DriveType(string path)
		{
			// GetDriveType wants a root with a closing separator, which is why the three-letter
			// form is passed.
			return BurnWrapper.DiscWriter.GetDriveType(ToThreeLetterDrive(path));
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// The logical drive that holds the path (the longest that does), or null.
		/// </summary>
		private static string LogicalDrive(string path)
		{
			string found = null;
			foreach (string drive in Environment.GetLogicalDrives())
			{
				string root = drive.TrimEnd(Path.DirectorySeparatorChar);
				// The match must end at a separator or at the end of the path, so "C:\Mnt" does
				// not claim "C:\Mntx". The longest root wins, so with "C:\" and "C:\Mnt\" mounted,
				// "C:\Mnt\a" belongs to "C:\Mnt\".
				if (path.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (path.Length == root.Length || path[root.Length] == Path.DirectorySeparatorChar)
					&& (found == null || drive.Length > found.Length))
				{
					found = drive;
				}
			}
			return found;
		}
		#endregion
	}
}
