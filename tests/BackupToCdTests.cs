using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Gallery.BurnWrapper;
using Xunit;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class BackupToCdTests : GalleryTest
	{
		/// <summary>
		/// The folder that stands in for the recorder's disc; Dispose releases it.
		/// </summary>
		private readonly MountedDrive _Disc = new MountedDrive();
		private readonly string _Catalog = MountedDrive.NewFolder();
		private BackupSession _Session;

		public BackupToCdTests()
		{
			// A real 40x30 JPEG, so the catalog holds one picture that can be decoded.
			new Bitmap(40, 30).Save(Path.Combine(_Catalog, "a.jpg"), ImageFormat.Jpeg);
			Set("GALLERY_CATALOG", _Catalog);
			Set("XPBURN_RECORDER", _Disc.Path);
			Set("temp", MountedDrive.NewFolder());
		}

		/// <summary>
		/// The recorder's folder is released before the base class's own cleanup runs.
		/// </summary>
		public override void Dispose()
		{
			_Disc.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// The wizard's first screens as BackupForm builds them, the recorder chosen as destination
		/// </summary>
		private BackupDestinationControl Destination()
		{
			// Each call starts a new session; the settings screen is built before the destination
			// screen, as the wizard builds them.
			_Session = new BackupSession();
			new BackupSettingsControl(_Session);
			BackupDestinationControl destination = new BackupDestinationControl(_Session);
			destination.UpdateDriveInformation();
			ComboBox drives = Find<ComboBox>(destination, "_DriveComboBox");
			// The trailing space makes the prefix match pick the entry for exactly this folder and
			// not a longer path that begins with it.
			drives.SelectedIndex = drives.FindString(_Disc.Path + " ");
			return destination;
		}

		/// <summary>
		/// Clicks Start Backup; the user answers each message with its first button (Yes, OK); with an answer (0 Yes, 1 No)
		/// the user clicks Cancel in the progress dialog and gives that answer to the question
		/// </summary>
		private bool Start(int answer)
		{
			// An answer of -1 means the user never clicks Cancel.
			bool cancel = answer >= 0;
			BackupSummaryControl summary = new BackupSummaryControl(_Session);
			bool complete = false;
			// Completion counts only when the event reports success and the writer has already
			// stopped burning.
			summary.BackupCompleteEvent += delegate(bool done) { complete = done && !_Session.Dwriter.IsBurning; };
			// A WinForms timer ticks through the message loop on the UI thread, so it can act as
			// the user while the dialogs are showing.
			using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer())
			{
				user.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						if (form.GetType().Name == "MessageBoxForm")
						{
							// BeginInvoke defers the click until the tick returns; the button
							// index is the answer, so 1 clicks No to the cancel question, and
							// answer is then reset to 0 so that every later message gets its first
							// button.
							form.BeginInvoke((MethodInvoker)form.Controls.OfType<Button>().ElementAt(Math.Max(answer, 0)).PerformClick);
							answer = 0;
						}
						else if (cancel && form is ProgressForm && form.Visible)
						{
							// Cleared first, so Cancel is clicked only once.
							cancel = false;
							form.BeginInvoke((MethodInvoker)Find<Button>(form, "_CancelButton").PerformClick);
						}
				};
				user.Start();
				Find<Button>(summary, "_BackupSummaryStartBackupButton").PerformClick();
			}
			// Waits up to five seconds for the burn to stop before reading the result.
			Assert.True(SpinWait.SpinUntil(() => !_Session.Dwriter.IsBurning, 5000));
			return complete;
		}

		private static bool HistoryWritten()
		{
			return File.Exists(Path.Combine(Environment.GetEnvironmentVariable("GALLERY_APPDATA"), "BackupHistory.dat"));
		}

		[Fact]
		public void BacksUpOntoABlankDiscInTheRecorder()
		{
			// 647 MB used leaves 650 - 647 = 3 MB free and a disc that is not blank, so the drive
			// must be refused.
			string full = Path.Combine(_Disc.Path, "full");
			using (FileStream file = File.Create(full))
				file.SetLength(647L << 20);
			BackupDestinationControl destination = Destination();
			Assert.Equal(UnitKind.CD, _Session.CurrentUnitInfo.Unit);
			Assert.False(_Session.DriveIsValid);
			Assert.Equal(ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.InsertBlank), Find<Label>(destination, "_DiscErrorMsgLabel").Text);
			File.Delete(full);
			destination.OnMediaChanged(_Disc.Path, MediaEventKinds.MEDIA_INSERTION);
			Assert.True(_Session.DriveIsValid);
			Assert.Equal(new object[] { 24 }, Find<ComboBox>(destination, "_WriteSpeedComboBox").Items.Cast<object>());

			Assert.True(Start(-1));
			// The disc root holds one entry, whose only subfolder is the backup set, with one file
			// in each of its three folders.
			string set = Directory.GetDirectories(Directory.GetFileSystemEntries(_Disc.Path).Single()).Single();
			Assert.Equal(new[] { "images", "pages", "thumbs" }, Directory.GetDirectories(set).Select(Path.GetFileName).OrderBy(n => n));
			Assert.All(Directory.GetDirectories(set), folder => Assert.Single(Directory.GetFiles(folder)));
			Assert.True(HistoryWritten());
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void CancelAsksAndOnlyYesAbortsTheBackup(int answer)
		{
			File.WriteAllBytes(Path.Combine(_Catalog, "b.jpg"), new byte[2 << 20]);
			Destination();
			// Yes aborts the burn, so the disc is left empty and no history is written; No lets
			// the backup finish.
			Assert.Equal(answer == 1, Start(answer));
			Assert.Equal(answer == 1, Directory.GetFileSystemEntries(_Disc.Path).Any());
			Assert.Equal(answer == 1, HistoryWritten());
		}

		[Fact]
		public void WritesErasesAndEjectsTheRecordersDisc()
		{
			DiscWriter writer = new DiscWriter(BurnEngine.XPBURN);
			UnitInfo unit = writer.GetDrives().Cast<UnitInfo>().Single(u => u.DriveLetter == _Disc.Path);
			Assert.Equal(UnitKind.CD, unit.Unit);
			writer.Recorder = unit.DriveLetter;
			// errors with no one subscribed to them: a write before the session, a file too large for the disc
			writer.WriteDisc(false, 0);
			Assert.Equal(ErrorCode.SESSION_NOT_STARTED, writer.GetErrorCode());
			Assert.True(writer.StartSession(MediaKind.CDRW));
			Assert.True(writer.CreateNewImage("Backup"));
			string tooLarge = MountedDrive.NewFile("large.jpg", "");
			using (FileStream file = File.OpenWrite(tooLarge))
				file.SetLength(700L << 20);
			writer.AddFile(tooLarge, "/set/images/large.jpg");
			writer.WriteDisc(false, 0);
			Assert.True(SpinWait.SpinUntil(() => writer.GetErrorCode() == ErrorCode.NO_SPACE, 5000));
			ManualResetEvent done = new ManualResetEvent(false);
			// Starts at 99, so reading 0 proves the completion event set it.
			uint status = 99;
			writer.WriteComplete += delegate(uint s) { status = s; done.Set(); };
			writer.AddFile(MountedDrive.NewFile("b.jpg", "image"), "/set/images/b.jpg");
			writer.WriteDisc(false, 0);
			Assert.True(done.WaitOne(10000));
			Assert.Equal(0u, status);
			Assert.Equal("image", File.ReadAllText(_Disc.Path + "/set/images/b.jpg"));
			// a simulated write over several discs writes nothing
			done.Reset();
			writer.MultipleDiscs = true;
			writer.AddFile(MountedDrive.NewFile("c.jpg", "image"), "/set/images/c.jpg");
			writer.WriteDisc(true, 0);
			Assert.True(done.WaitOne(10000));
			Assert.False(File.Exists(_Disc.Path + "/set/images/c.jpg"));

			// an erase that ends on its own: its end comes a minute later, with the recorder's status
			ManualResetEvent erased = new ManualResetEvent(false);
			writer.EraseComplete += delegate(uint s) { status = s; erased.Set(); };
			// An erase on a thread reports its end only through EraseComplete, hence the long
			// wait.
			Assert.True(writer.Erase(true, false));
			Assert.True(erased.WaitOne(90000));
			Assert.Equal(0u, status);
			Assert.True(writer.GetMediaInfo(_Disc.Path).Blank);
			Assert.True(writer.Erase(true, true));
			Assert.True(writer.GetMediaInfo(_Disc.Path).Blank);
			Assert.True(writer.Eject(_Disc.Path));
			Assert.False(writer.GetMediaInfo(_Disc.Path).Usable);
			Assert.False(writer.Erase(true, true));
			Assert.Equal(ErrorCode.NO_DISC_IN_THE_DEVICE, writer.GetErrorCode());
		}

		[Fact]
		public void UpgradeFormOffersNoContinueWithoutTrialLeft()
		{
			DiscWriter writer = new BackupSession().Dwriter;
			int burns = writer.GetNumberOfBurnsRemainging(), days = writer.GetNumberOfDaysRemaining();
			// The test depends on a fresh session having no trial burns or days left.
			Assert.True(burns <= 0 && days <= 0);
			using (UpgradeForm form = new UpgradeForm())
			{
				form.TrialExpiresMessage = String.Format(ResourcesFactory.Resources.StringResourceManager.GetString(Backup.Resources.TrialExpiresDaysOrNumber), days, burns);
				// Continue is offered only while both counts are positive, which here they are
				// not.
				form.ContinueEnabled = (burns > 0) && (days > 0);
				form.Show();
				Assert.False(Find<RadioButton>(form, "_ContinueRadio").Enabled);
				// With Continue disabled, accepting must return the Upgrade choice.
				Find<Button>(form, "_AcceptButton").PerformClick();
				Assert.Equal(UpgradeForm.UpgradeChoice.Upgrade, form.Choice);
			}
		}
	}
}
