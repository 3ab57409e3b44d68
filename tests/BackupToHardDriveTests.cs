/*
 * Drives the backup wizard's controls and BackupBuilder against a temporary catalog folder holding
 * a.jpg ("image a", 7 bytes) and b.png ("image b2", 8 bytes). The catalog and temp settings are
 * set through Set, and GalleryTest restores them on Dispose. One test runs a whole backup to a
 * bind-mounted drive. The others check counts and sizes as settings change, the size limit, disc
 * counts, cancelling during collection, and a writer that takes no files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.AssetManagement;
using IXVEVO.CUE.Gallery.Backup;
using Xunit;
using Catalog = IXVEVO.CUE.Gallery.ImageManager.ImageManager;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class BackupToHardDriveTests : GalleryTest
	{
		private readonly string _Catalog = Path.GetDirectoryName(MountedDrive.NewFile("a.jpg", "image a"));

		public BackupToHardDriveTests()
		{
			File.WriteAllText(Path.Combine(_Catalog, "b.png"), "image b2");
			Set("GALLERY_CATALOG", _Catalog);
			Set("temp", MountedDrive.NewFolder());
		}

		[Fact]
		public void BacksUpTheCatalogToADriveAndMarksItArchived()
		{
			using (MountedDrive drive = new MountedDrive())
			using (Timer answer = new Timer())
			{
				BackupSession session = new BackupSession();
				new BackupSettingsControl(session);
				BackupDestinationControl destination = new BackupDestinationControl(session);
				destination.UpdateDriveInformation();
				ComboBox drives = Find<ComboBox>(destination, "_DriveComboBox");
				drives.SelectedIndex = drives.FindString(drive.Path);
				BackupSummaryControl summary = new BackupSummaryControl(session);
				bool complete = false;
				summary.BackupCompleteEvent += delegate(bool done) { complete = done; };
				// The WinForms timer closes each message box the backup raises, so the synchronous
				// click below can return.
				answer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
						box.Close();
				};
				answer.Start();
				Find<Button>(summary, "_BackupSummaryStartBackupButton").PerformClick();

				Assert.True(complete);
				// Exactly one backup set folder is expected, holding the four index files and an
				// images folder whose contents match both catalog images.
				string set = Directory.GetDirectories(Path.Combine(drive.Path, "IXVEVO Photosmart Premier Backups")).Single();
				Assert.Equal(new[] { "AssetData.bin", "AssetList.bin", "AssetList.txt", "Manifest.ini" }, Directory.GetFiles(set).Select(Path.GetFileName).OrderBy(n => n));
				Assert.Equal(new[] { "image a", "image b2" }, Directory.GetFiles(Path.Combine(set, "images")).Select(File.ReadAllText).OrderBy(t => t));
				// After a successful backup every catalog asset carries the archive flag, and the
				// history file exists in GALLERY_APPDATA.
				Assert.All((int[])Catalog.GetList(Catalog.ImageTagRead.Asset, 0), id => Assert.True(new AssetInfoProxy(id).Archive));
				Assert.True(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("GALLERY_APPDATA"), "BackupHistory.dat")));
			}
		}

		[Fact]
		public void SettingsCountFullIncrementalAudioVideoAndVault()
		{
			File.WriteAllText(Path.Combine(_Catalog, "v.avi"), "video");
			string vault = MountedDrive.NewFolder();
			File.WriteAllBytes(Path.Combine(vault, "o1"), new byte[BackupSession.ActualMegaByte]);
			File.WriteAllText(Path.Combine(vault, "vaultFiles.settings"), "o1");
			Set("GALLERY_VAULT", vault);
			// An empty BackupHistory.dat is written before the session is made, and the session is
			// then expected to start as incremental.
			File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("GALLERY_APPDATA"), "BackupHistory.dat"), "");
			Catalog.SetCatalogActive();
			int[] ids = (int[])Catalog.GetList(Catalog.ImageTagRead.Asset, 0);
			// The sizes checked below show that the first asset is a.jpg, so marking it archived
			// leaves only b.png for an incremental image backup.
			Catalog.SetImageData(Catalog.ImageTagModify.Archived, ids[0], true);

			BackupSession session = new BackupSession();
			BackupSettingsControl settings = new BackupSettingsControl(session);
			bool canGoOn = true;
			settings.SettingsChangedEvent += delegate(object from, ItemsSelectedEventArgs e) { canGoOn = e.AreItemsSelected; };
			Assert.True(session.IncrementalBackup);
			Assert.Equal(1, session.GetCurrentTotalFileCount());
			Find<CheckBox>(settings, "_AudioVideoCheckBox").Checked = true;
			Find<CheckBox>(settings, "_ImageVaultCheckBox").Checked = true;
			// With incremental, audio/video and vault on, the files are b.png, v.avi and o1: 3
			// files of 8 + 5 + ActualMegaByte bytes. Switching to full adds the archived a.jpg,
			// for 4.
			Assert.Equal(3, session.GetCurrentTotalFileCount());
			Assert.Equal(8 + 5 + BackupSession.ActualMegaByte, session.GetCurrentTotalFileSize());
			Find<RadioButton>(settings, "_FullBackupRadioButton").Checked = true;
			Assert.Equal(4, session.GetCurrentTotalFileCount());

			Catalog.SetImageData(Catalog.ImageTagModify.Archived, ids[1], true);
			Catalog.SetImageData(Catalog.ImageTagModify.Archived, ids[2], true);
			// With all three catalog assets archived, the control rereads the session. Then, with
			// the vault off and incremental on, nothing is left to back up, so
			// SettingsChangedEvent reports no items and Next is disabled.
			settings.GetStatusFromBackupSession();
			Assert.True(session.FullBackup);
			Find<CheckBox>(settings, "_ImageVaultCheckBox").Checked = false;
			Find<RadioButton>(settings, "_IncrementalBackupRadioButton").Checked = true;
			Assert.False(canGoOn);
			Assert.False(Find<Button>(settings, "_BackupSettingsNextButton").Enabled);
		}

		[Fact]
		public void SizeLimitRejectsLargeFilesAndCapacitySetsTheDiscsNeeded()
		{
			BackupSession session = new BackupSession();
			session.CountAssetsToBackup();
			BackupBuilder builder = new BackupBuilder(session);
			string rejected = null;
			builder.FileRejectedEvent += delegate(long limit, int size, string name) { rejected = name; };
			// An 8-byte limit keeps a.jpg (7 bytes) and rejects b.png (8 bytes), so a file exactly
			// at the limit is rejected.
			builder.AssetBackupSizeLimitInBytes = 8;
			Assert.True(builder.CollectAssetsToBackup());
			Assert.Equal(1, builder.FilesRejectedForSize);
			Assert.Equal(Path.Combine(_Catalog, "b.png"), rejected);
			Assert.Single(builder.AssetsToBackup);

			session.DriveTypeCD = true;
			// With 3 MB of stills and 2 MB plus padding per CD, two discs are expected. At 1 MB
			// plus padding, and also on a fixed drive, the expected result is -1.
			session.Capacity = 2 * BackupSession.ActualMegaByte + session.PaddingBytes;
			session.FullStillImageFileSize = 3 * BackupSession.ActualMegaByte;
			Assert.Equal(2, session.GetOpticalDiscsRequired());
			session.Capacity = BackupSession.ActualMegaByte + session.PaddingBytes;
			Assert.Equal(-1, session.GetOpticalDiscsRequired());
			session.DriveTypeFixed = true;
			Assert.Equal(-1, session.GetOpticalDiscsRequired());
		}

		[Fact]
		public void CancellingTheCollectionWithVaultFilesIncludedCollectsNothing()
		{
			string vault = MountedDrive.NewFolder();
			File.WriteAllText(Path.Combine(vault, "o1"), "original");
			File.WriteAllText(Path.Combine(vault, "vaultFiles.settings"), "o1");
			Set("GALLERY_VAULT", vault);
			BackupSession session = new BackupSession();
			session.IncludeImageVaultFiles = true;
			BackupBuilder builder = new BackupBuilder(session);
			// Any rejection sets Canceled. With the 8-byte limit, o1 and b.png (8 bytes each) are
			// rejected, so collection stops, returns false and leaves AssetsToBackup null.
			builder.FileRejectedEvent += delegate { builder.Canceled = true; };
			builder.AssetBackupSizeLimitInBytes = 8;
			Assert.False(builder.CollectAssetsToBackup());
			Assert.Null(builder.AssetsToBackup);
		}

		[Fact]
		public void FilesTheWriterDoesNotTakeAreNeitherListedNorMarkedArchived()
		{
			BackupSession session = new BackupSession();
			session.CountAssetsToBackup();
			session.DriveTypeFixed = true;
			// A fixed drive with a PRIMO_SDK writer: both images are collected under the 1 MB
			// limit. Yet AssetsBackingUp stays empty after AddCurrentAssets, and marking the
			// collection archives none of them.
			session.Dwriter = new IXVEVO.CUE.Gallery.BurnWrapper.DiscWriter(IXVEVO.CUE.Gallery.BurnWrapper.BurnEngine.PRIMO_SDK);
			BackupBuilder builder = new BackupBuilder(session);
			builder.AssetBackupSizeLimitInBytes = BackupSession.ActualMegaByte;
			builder.BytesFree = 2 * BackupSession.ActualMegaByte;
			Assert.True(builder.CollectAssetsToBackup());
			builder.AddCurrentAssets();
			Assert.Empty(builder.AssetsBackingUp);
			builder.MarkCurrentCollectionAsBackedUp();
			Assert.Equal(2, builder.AssetsToBackup.Count);
			Assert.All((int[])Catalog.GetList(Catalog.ImageTagRead.Asset, 0), id => Assert.False(new AssetInfoProxy(id).Archive));
		}
	}
}
