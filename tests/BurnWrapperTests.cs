using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.BurnWrapper;
using Xunit;

// The tests share mounts, settings (environment variables) and Windows Forms: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVEVO.CUE.Gallery.Tests
{
	/// <summary>
	/// A temporary folder bind-mounted under /mnt: a drive Mono lists (needs root)
	/// </summary>
	public class MountedDrive : IDisposable
	{
		/// <summary>
		/// The path is unique per instance, so drives of separate tests never share a mount point.
		/// </summary>
		public readonly string Path = "/mnt/bw" + Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// The drive's contents live in this temp folder, and Dispose deletes it with everything
		/// written to the drive.
		/// </summary>
		private readonly string _Source = NewFolder();

		public MountedDrive()
		{
			Directory.CreateDirectory(Path);
			// Run fails the test on a nonzero exit, so lacking root shows up here, at
			// construction.
			Run("mount", "--bind " + _Source + " " + Path);
		}

		public static string NewFolder()
		{
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string NewFile(string name, string text)
		{
			string file = System.IO.Path.Combine(NewFolder(), name);
			File.WriteAllText(file, text);
			return file;
		}

		/// <summary>
		/// Makes the drive read-only, as a write-protected drive
		/// </summary>
		public void WriteProtect()
		{
			// Remounting with bind changes only this mount point; the source folder stays
			// writable.
			Run("mount", "-o remount,ro,bind " + Path);
		}

		private static void Run(string cmd, string args)
		{
			Process p = Process.Start(new ProcessStartInfo(cmd, args) { UseShellExecute = false });
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
		}

		public void Dispose()
		{
			// Unmount first. Only once the bind is gone is the mount point empty, and so deletable
			// without recursion.
			Run("umount", Path);
			Directory.Delete(Path);
			Directory.Delete(_Source, true);
		}
	}

	/// <summary>
	/// A test that sets settings (environment variables), GALLERY_APPDATA a new empty folder; Dispose restores them
	/// </summary>
	public class GalleryTest : IDisposable
	{
		private readonly Dictionary<string, string> _Old = new Dictionary<string, string>();

		public GalleryTest()
		{
			// Each test gets its own empty app data folder.
			Set("GALLERY_APPDATA", MountedDrive.NewFolder());
		}

		protected void Set(string name, string value)
		{
			// Only the first Set of a name saves the value from before the test, so Dispose
			// restores that value however often the name is set. A saved null deletes the variable
			// again.
			if (!_Old.ContainsKey(name))
				_Old[name] = Environment.GetEnvironmentVariable(name);
			Environment.SetEnvironmentVariable(name, value);
		}

		public virtual void Dispose()
		{
			foreach (KeyValuePair<string, string> old in _Old)
				Environment.SetEnvironmentVariable(old.Key, old.Value);
		}

		/// <summary>
		/// The first control of type T under root, or null
		/// </summary>
		public static T Find<T>(Control root) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				// The search is depth first: a child and its whole subtree are searched before the
				// next sibling.
				T found = child as T ?? Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The control of that name under root
		/// </summary>
		public static T Find<T>(Control root, string name) where T : Control
		{
			// This throws rather than returning null when no control has the name or it is of
			// another type.
			return (T)root.Controls.Find(name, true)[0];
		}
	}

	public class BurnWrapperTests
	{
		/// <summary>
		/// A writer made for that engine (null: by the default constructor), which ends a session before any drive
		/// is asked for, then starts one on the drive
		/// </summary>
		private static DiscWriter StartHardDriveSession(BurnEngine? engine, MountedDrive drive)
		{
			DiscWriter writer = engine.HasValue ? new DiscWriter(engine.Value) : new DiscWriter();
			// Ending a session when none has started must still report success.
			Assert.True(writer.EndSession());
			// The mounted folder must be listed exactly once, under its path, as a fixed unit.
			UnitInfo unit = writer.GetDrives().Cast<UnitInfo>().Single(u => u.DriveLetter == drive.Path);
			Assert.Equal(UnitKind.FIXED, unit.Unit);
			writer.Recorder = unit.DriveLetter;
			Assert.True(writer.StartSession(MediaKind.FIXED));
			return writer;
		}

		/// <summary>
		/// An XPBurn writer's session on the drive whose write ends and errors are recorded
		/// </summary>
		private static DiscWriter StartWatchedSession(MountedDrive drive, List<uint> ends, List<ErrorCode> errors)
		{
			DiscWriter writer = StartHardDriveSession(BurnEngine.XPBURN, drive);
			writer.WriteComplete += delegate(uint s) { ends.Add(s); };
			writer.WriteError += delegate(ErrorCode e) { errors.Add(e); };
			return writer;
		}

		[Theory]
		[InlineData(BurnEngine.XPBURN)]
		[InlineData(BurnEngine.BOTH)]
		[InlineData(null)]
		public void WritesFilesToAMountedHardDrive(BurnEngine? engine)
		{
			using (MountedDrive drive = new MountedDrive())
			{
				DiscWriter writer = StartHardDriveSession(engine, drive);
				uint status = 0;
				List<bool> burning = new List<bool>();
				// Every progress report must arrive while IsBurning is true.
				writer.TrackProgress += delegate(int percent, int file) { burning.Add(writer.IsBurning); };
				writer.WriteComplete += delegate(uint s) { status = s; };
				Assert.True(writer.AddFile(MountedDrive.NewFile("a.txt", "one"), "/set/a.txt"));
				// A second file for the same target name is written as a_2.txt, and the first
				// keeps the name.
				Assert.True(writer.AddFile(MountedDrive.NewFile("a.txt", "two"), "/set/a.txt"));
				// A missing source is refused, whether added alone or in a list.
				Assert.False(writer.AddFile("/no/such/file", "/set/c.txt"));
				Assert.False(writer.AddFiles(new ArrayList { "/no/such/file" }, new ArrayList { "/set/c.txt" }));
				writer.WriteDisc(false, 0);
				// WriteComplete reports 1 when the write succeeds.
				Assert.Equal(1u, status);
				Assert.All(burning, Assert.True);
				Assert.False(writer.IsBurning);
				Assert.Equal("one", File.ReadAllText(drive.Path + "/set/a.txt"));
				Assert.Equal("two", File.ReadAllText(drive.Path + "/set/a_2.txt"));
			}
		}

		[Fact]
		public void EndsEveryWriteToAHardDrive()
		{
			using (MountedDrive drive = new MountedDrive())
			{
				List<uint> ends = new List<uint>();
				List<ErrorCode> errors = new List<ErrorCode>();
				DiscWriter writer = StartWatchedSession(drive, ends, errors);
				// a backup cancelled before its write; the next one has nothing to write and nobody watching its progress
				Assert.True(writer.Abort(false, false));
				Assert.True(writer.StartSession(MediaKind.FIXED));
				writer.WriteDisc(false, 0);
				Assert.Equal(new uint[] { 1 }, ends);
				Assert.False(writer.IsBurning);

				// the file can't be copied under any name
				File.WriteAllText(drive.Path + "/set", "a file where the folder goes");
				Assert.True(writer.AddFile(MountedDrive.NewFile("a.txt", "one"), "/set/a.txt"));
				writer.WriteDisc(false, 0);
				// The blocked copy raises one ACCESS_DENIED error and no second WriteComplete, and
				// IsBurning is cleared.
				Assert.Equal(ErrorCode.ACCESS_DENIED, Assert.Single(errors));
				Assert.Equal(new uint[] { 1 }, ends);
				Assert.False(writer.IsBurning);
			}
		}

		[Fact]
		public void WritesFoldersToAMountedHardDrive()
		{
			using (MountedDrive drive = new MountedDrive())
			{
				List<uint> ends = new List<uint>();
				List<ErrorCode> errors = new List<ErrorCode>();
				DiscWriter writer = StartWatchedSession(drive, ends, errors);
				string folder = Path.GetDirectoryName(MountedDrive.NewFile("a.txt", "one"));
				// The folder lands under set/ in a subfolder named after it.
				Assert.True(writer.AddFolder(folder, "set/"));
				writer.WriteDisc(false, 0);
				Assert.Equal(new uint[] { 1 }, ends);
				Assert.Equal("one", File.ReadAllText(drive.Path + "/set/" + Path.GetFileName(folder) + "/a.txt"));

				// On the read-only drive the write raises one error and no completion.
				drive.WriteProtect();
				Assert.True(writer.AddFolder(Path.GetDirectoryName(MountedDrive.NewFile("b.txt", "two")), "set/"));
				writer.WriteDisc(false, 0);
				Assert.Single(errors);
				Assert.Equal(new uint[] { 1 }, ends);
				Assert.False(writer.IsBurning);
			}
		}
	}
}
