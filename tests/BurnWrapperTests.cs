using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
		public readonly string Path = "/mnt/bw" + Guid.NewGuid().ToString("N").Substring(0, 8);
		private readonly string _Source = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public MountedDrive()
		{
			Directory.CreateDirectory(_Source);
			Directory.CreateDirectory(Path);
			Run("mount", "--bind " + _Source + " " + Path);
		}

		public static string NewFile(string name, string text)
		{
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), name);
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
			return file;
		}

		private static void Run(string cmd, string args)
		{
			Process p = Process.Start(new ProcessStartInfo(cmd, args) { UseShellExecute = false });
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
		}

		public void Dispose()
		{
			Run("umount", Path);
			Directory.Delete(Path);
			Directory.Delete(_Source, true);
		}
	}

	public class BurnWrapperTests
	{
		private static UnitInfo FindDrive(DiscWriter writer, string path)
		{
			foreach (UnitInfo unit in writer.GetDrives())
				if (unit.DriveLetter == path)
					return unit;
			return null;
		}

		[Fact]
		public void WritesFilesToAMountedHardDrive()
		{
			using (MountedDrive drive = new MountedDrive())
			{
				DiscWriter writer = new DiscWriter(BurnEngine.XPBURN);
				UnitInfo unit = FindDrive(writer, drive.Path);
				Assert.Equal(UnitKind.FIXED, unit.Unit);
				writer.Recorder = unit.DriveLetter;
				Assert.True(writer.StartSession(MediaKind.FIXED));
				uint status = 0;
				writer.TrackProgress += delegate(int percent, int file) { };
				writer.WriteComplete += delegate(uint s) { status = s; };
				Assert.True(writer.AddFile(MountedDrive.NewFile("a.txt", "one"), "/set/a.txt"));
				Assert.True(writer.AddFile(MountedDrive.NewFile("a.txt", "two"), "/set/a.txt"));
				Assert.False(writer.AddFile("/no/such/file", "/set/c.txt"));
				writer.WriteDisc(false, 0);
				Assert.Equal(1u, status);
				Assert.Equal("one", File.ReadAllText(drive.Path + "/set/a.txt"));
				Assert.Equal("two", File.ReadAllText(drive.Path + "/set/a_2.txt"));
			}
		}

		[Fact]
		public void WritesFilesToTheRecordersDisc()
		{
			using (MountedDrive disc = new MountedDrive())
			{
				Environment.SetEnvironmentVariable("XPBURN_RECORDER", disc.Path);
				DiscWriter writer = new DiscWriter(BurnEngine.XPBURN);
				UnitInfo unit = FindDrive(writer, disc.Path);
				Assert.Equal(UnitKind.CD, unit.Unit);
				writer.Recorder = unit.DriveLetter;
				Assert.True(writer.StartSession(MediaKind.CDRW));
				Assert.True(writer.CreateNewImage("Backup"));
				ManualResetEvent done = new ManualResetEvent(false);
				uint status = 99;
				writer.WriteComplete += delegate(uint s) { status = s; done.Set(); };
				writer.AddFile(MountedDrive.NewFile("b.jpg", "image"), "/set/images/b.jpg");
				writer.WriteDisc(false, 0);
				Assert.True(done.WaitOne(10000));
				Assert.Equal(0u, status);
				Assert.Equal("image", File.ReadAllText(disc.Path + "/set/images/b.jpg"));
				Assert.Equal(649, writer.GetMediaInfo(unit.DriveLetter).FreeSpace);
				Environment.SetEnvironmentVariable("XPBURN_RECORDER", null);
			}
		}
	}
}
