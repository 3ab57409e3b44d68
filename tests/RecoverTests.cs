/*
 * Backs a two-image catalog up to a bind-mounted drive with BackupBuilder and an XPBurn-engine
 * writer. It then restores the images through the recover controls in wizard order: choose
 * backups, choose thumbnails, run the summary. A WinForms timer answers the warning forms and
 * closes message boxes during the synchronous steps. The tests cover deleted images, images edited
 * since the backup with each warning answer, verifying before any search, and finding backup sets
 * on the recorder's disc.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Gallery.BurnWrapper;
using Xunit;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class RecoverTests : GalleryTest
	{
		private readonly string _A = MountedDrive.NewFile("a.jpg", "image a");
		private readonly string _B;

		public RecoverTests()
		{
			_B = Path.Combine(Path.GetDirectoryName(_A), "b.png");
			File.WriteAllText(_B, "image b");
			Set("GALLERY_CATALOG", Path.GetDirectoryName(_A));
			Set("temp", MountedDrive.NewFolder());
		}

		/// <summary>
		/// Backs the catalog up to the drive with the backup's own builder and writer
		/// </summary>
		private static void BackUp(string drive)
		{
			BackupSession session = new BackupSession();
			// Lists the drives before choosing the mounted one as recorder; the drive path serves
			// as the recorder name.
			session.Dwriter.GetDrives();
			session.Dwriter.Recorder = drive;
			session.DriveTypeFixed = true;
			Assert.True(session.Dwriter.StartSession(MediaKind.FIXED));
			BackupBuilder builder = new BackupBuilder(session);
			// Both limits are 1L << 40 bytes, so neither image is rejected for size or space.
			builder.AssetBackupSizeLimitInBytes = builder.BytesFree = 1L << 40;
			Assert.True(builder.CollectAssetsToBackup());
			builder.AddCurrentAssets();
			session.Dwriter.TrackProgress += delegate { };
			session.Dwriter.WriteDisc(false, 0);
		}

		/// <summary>
		/// Recovers all the images of the drive's backup through the three recover steps as BackupForm joins
		/// them; clicks the given buttons of the warnings in turn and closes the message boxes
		/// </summary>
		private static bool Recover(string drive, params string[] answers)
		{
			using (Timer answer = new Timer())
			{
				Form answered = null;
				int next = 0;
				answer.Tick += delegate
				{
					// Each warning form is answered once, with the next button name in answers.
					// Remembering the form in answered keeps a warning that is still open from
					// taking a second answer on a later tick.
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						if (form is RecoverWarningForm && form != answered)
							Find<Button>(answered = form, answers[next++]).PerformClick();
						else if (form.GetType().Name == "MessageBoxForm")
							form.Close();
				};
				answer.Start();
				DiscWriter writer = new DiscWriter(BurnEngine.XPBURN);
				RecoverItemsControl backups = new RecoverItemsControl(writer);
				backups.FindBackupItemsOnDrives();
				foreach (ListViewItem item in Find<ListView>(backups, "_RecoverItemsListView").Items)
					item.Checked = item.SubItems[5].Text.StartsWith(drive + "/");
				backups.VerifySelection();
				RecoverImageSelectorControl images = new RecoverImageSelectorControl(backups.RecoverSources, writer);
				images.GetThumbnails();
				foreach (ListViewItem item in Find<ListView>(images, "_ThumbnailArea").Items)
					item.Checked = true;
				images.SaveSelection();
				RecoverSummaryControl summary = new RecoverSummaryControl(images.ItemsToRecover, backups.BackupItems, writer);
				bool complete = false;
				summary.RecoverCompleteEvent += delegate(bool done) { complete = done; };
				Find<Button>(summary, "_RecoverButton").PerformClick();
				return complete;
			}
		}

		[Fact]
		public void RecoversDeletedImagesFromAHardDriveBackup()
		{
			using (MountedDrive drive = new MountedDrive())
			{
				BackUp(drive.Path);
				File.Delete(_A);
				File.Delete(_B);
				Assert.True(Recover(drive.Path));
				Assert.Equal("image a", File.ReadAllText(_A));
				Assert.Equal("image b", File.ReadAllText(_B));
			}
		}

		/// <summary>
		/// The warnings come for a, then b. Replace restores a and Skip keeps the edited b;
		/// RecoverAll restores both; LimitRecovery restores neither.
		/// </summary>
		[Theory]
		[InlineData("image a", "edited b", "_ReplaceButton", "_SkipButton")]
		[InlineData("image a", "image b", "_RecoverAllButton")]
		[InlineData("edited a", "edited b", "_LimitRecoveryButton")]
		public void DoesTheWarningsAnswerForImagesStillInPlace(string a, string b, params string[] answers)
		{
			using (MountedDrive drive = new MountedDrive())
			{
				BackUp(drive.Path);
				File.WriteAllText(_A, "edited a");
				File.WriteAllText(_B, "edited b");
				Assert.True(Recover(drive.Path, answers));
				Assert.Equal(a, File.ReadAllText(_A));
				Assert.Equal(b, File.ReadAllText(_B));
			}
		}

		[Fact]
		public void WarnsWhenNoBackupIsChosenBeforeAnyIsFound()
		{
			RecoverItemsControl backups = new RecoverItemsControl(new DiscWriter(BurnEngine.XPBURN));
			int warnings = 0;
			using (Timer answer = new Timer())
			{
				answer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						if (form.GetType().Name == "MessageBoxForm")
						{
							warnings++;
							form.Close();
						}
				};
				answer.Start();
				// No search has run, so verifying raises one message box, which the timer closes,
				// and leaves RecoverSources empty.
				backups.VerifySelection();
			}
			Assert.Equal(1, warnings);
			Assert.Empty(backups.RecoverSources);
		}

		[Fact]
		public void FindsBackupsWithManifestAndAssetListOnTheRecordersDisc()
		{
			using (MountedDrive disc = new MountedDrive())
			{
				// Points the XPBurn recorder setting at the mounted folder, which
				// FindBackupItemsOnDrives then searches.
				Set("XPBURN_RECORDER", disc.Path);
				DateTime time = new DateTime(2024, 5, 6, 7, 8, 9);
				string sets = Path.Combine(disc.Path, "IXVEVO Photosmart Premier Backups");
				// Both sets get a manifest but only full gets AssetList.bin, so exactly one item
				// under the disc is expected: the full one.
				foreach (string set in new[] { "full", "no asset list" })
				{
					Directory.CreateDirectory(Path.Combine(sets, set));
					File.WriteAllText(Path.Combine(sets, set, "Manifest.ini"), "[Backup]\nName=Holiday\nBackup Type=Full\nTime Ticks=" + time.Ticks + "\nLabel=\nNumber Of Images=3\n");
				}
				File.WriteAllText(Path.Combine(sets, "full", "AssetList.bin"), "");
				RecoverItemsControl backups = new RecoverItemsControl(new DiscWriter(BurnEngine.XPBURN));
				backups.FindBackupItemsOnDrives();
				BackupItem found = backups.BackupItems.Single(item => item.SourcePath.StartsWith(disc.Path + "/"));
				Assert.Equal(Path.Combine(sets, "full"), found.SourcePath);
				Assert.Equal(5u, BackupUtilities.DriveInfo.DriveType(found.SourcePath));
				Assert.True(found.Full);
				Assert.Equal(new object[] { "Holiday", time, 3 }, new object[] { found.Label, found.DateCreated, found.NumberOfImages });
			}
		}
	}
}
