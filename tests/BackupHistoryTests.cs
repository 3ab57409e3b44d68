/*
 * Checks that the backup history screen lists each backup recorded through the summary control,
 * one row per backup with name, kind, date, count and source path, and that a history file it
 * cannot read leaves the list empty and is deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using Xunit;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class BackupHistoryTests : GalleryTest
	{
		/// <summary>
		/// A full and an incremental backup, recorded as the summary records a finished backup
		/// </summary>
		private static void RecordTwoBackups()
		{
			BackupSession session = new BackupSession();
			session.CountAssetsToBackup();
			BackupSummaryControl summary = new BackupSummaryControl(session);
			// AddToBackupHistory is non-public, so it is called by reflection on the summary
			// control that owns the session.
			MethodInfo record = typeof(BackupSummaryControl).GetMethod("AddToBackupHistory", BindingFlags.NonPublic | BindingFlags.Instance);
			summary.BackupName = "One";
			summary.RecoverSourcePath = "/mnt/d/b1";
			session.DateOfBackup = new DateTime(2024, 1, 2);
			record.Invoke(summary, null);
			// With FullBackup cleared, the second record shows as Incremental in the list.
			session.FullBackup = false;
			summary.BackupName = "Two";
			session.DateOfBackup = new DateTime(2024, 3, 4);
			record.Invoke(summary, null);
		}

		[Fact]
		public void ListsTheRecordedBackups()
		{
			// The catalog folder holds a single file, so CountAssetsToBackup has exactly one asset
			// to count.
			Set("GALLERY_CATALOG", Path.GetDirectoryName(MountedDrive.NewFile("a.jpg", "x")));
			BackupHistoryControl screen = new BackupHistoryControl();
			ListView list = Find<ListView>(screen);
			screen.PopulateListView();
			Assert.Empty(list.Items);
			RecordTwoBackups();
			screen.PopulateListView();
			Assert.Equal(new[] { "One|Full|" + new DateTime(2024, 1, 2).ToShortDateString() + "|1|/mnt/d/b1",
				"Two|Incremental|" + new DateTime(2024, 3, 4).ToShortDateString() + "|1|/mnt/d/b1" },
				list.Items.Cast<ListViewItem>().Select(i => String.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));

			// Garbage written over the history file must be rejected, and the file removed.
			string file = Path.Combine(Environment.GetEnvironmentVariable("GALLERY_APPDATA"), "BackupHistory.dat");
			File.WriteAllText(file, "not a history");
			screen.PopulateListView();
			Assert.Empty(list.Items);
			Assert.False(File.Exists(file));
		}
	}
}
