/*
 * Exercises three host-level features: recovering vault originals into the catalog, the Help menu
 * item, and the backup preferences page. The vault test writes two originals and two settings
 * lists whose lines pair va with a.jpg and vb with b.jpg, then lets a timer answer the
 * RecoverOriginals dialog. Output from the help click is captured from the console.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Gallery.Host;
using IXVEVO.CUE.Gallery.ImageVault;
using Xunit;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class VaultHelpPreferencesTests : GalleryTest
	{
		[Fact]
		public void RecoversTwoOriginalsFromTheVaultIntoTheCatalog()
		{
			string vault = Path.GetDirectoryName(MountedDrive.NewFile("va", "original a"));
			File.WriteAllText(Path.Combine(vault, "vb"), "original b");
			// b.jpg is only a path here; the recovery is expected to create it and add it to the
			// catalog.
			string a = MountedDrive.NewFile("a.jpg", "edited a"), b = Path.Combine(Path.GetDirectoryName(a), "b.jpg");
			File.WriteAllLines(Path.Combine(vault, "vaultFiles.settings"), new[] { "va", "vb" });
			File.WriteAllLines(Path.Combine(vault, "assetFiles.settings"), new[] { a, b });
			Set("GALLERY_VAULT", vault);
			Set("GALLERY_VAULT_SETTING", "AutomaticallySaveImagesToTheImageVault");
			Set("GALLERY_CATALOG", Path.GetDirectoryName(a));
			using (GalleryHost host = new GalleryHost(""))
			using (Timer timer = new Timer())
			{
				timer.Tick += delegate
				{
					Form dialog = Application.OpenForms.OfType<RecoverOriginals>().FirstOrDefault();
					if (dialog == null) return;
					// Checks both listed originals, then clicks the dialog's second control to
					// confirm.
					CheckedListBox list = (CheckedListBox)dialog.Controls[0];
					list.SetItemChecked(0, true);
					list.SetItemChecked(1, true);
					((Button)dialog.Controls[1]).PerformClick();
				};
				timer.Start();
				host.Show();
				((Button)host.Controls.Find("_RecoverTab", true)[0]).PerformClick();
				Find<RecoverSubTabControl>(host).RecoverFromVaultButton.PerformClick();
			}
			Assert.Equal("original a", File.ReadAllText(a));
			Assert.Equal("original b", File.ReadAllText(b));
			Assert.Contains(b, (string[])ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.Pathname, 0));
		}

		[Fact]
		public void HelpItemShowsTheBackupTopicAndCountsTheLaunch()
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			using (GalleryHost host = new GalleryHost(""))
			{
				Console.SetOut(output);
				// Clicks the first item of the second menu; its console output is expected to name
				// the help topic and the launch count.
				host.Menu.MenuItems[1].MenuItems[0].PerformClick();
				Console.SetOut(console);
			}
			Assert.Contains("Help topic 10580", output.ToString());
			Assert.Contains("MIHelpLaunches (ContentArea, Application) = ", output.ToString());
		}

		[Fact]
		public void PreferencesPageSetsTheReminderAndRoundTrips()
		{
			BackupPreferences preferences = new BackupPreferences();
			Control page = preferences.GetPageData(preferences.GetPreferences()[0].PageID);
			// A fresh BackupPreferences defaults to a reminder every 3 months.
			Assert.Equal(BackupPreferences.Unit.Month, ((PreferencesBackupControl)page).Unit);
			Assert.Equal(3, ((PreferencesBackupControl)page).Amount);
			((RadioButton)page.Controls["_RemindRadioButton"]).Checked = true;
			((ComboBox)page.Controls["_AmountComboBox"]).SelectedIndex = 1;
			((ComboBox)page.Controls["_UnitComboBox"]).SelectedIndex = (int)BackupPreferences.Unit.Week;
			// Index 1 gives an amount of 2 and the unit is Week, so the next backup falls 14 days
			// ahead, stored as the last-write time of NextBackup.xml. A new instance then reads
			// back Week and 2 from the saved prefs.
			preferences.UpdateData();
			string appData = Environment.GetEnvironmentVariable("GALLERY_APPDATA");
			Assert.True(File.Exists(Path.Combine(appData, "BackupPrefs.dat")));
			Assert.Equal(DateTime.Now.AddDays(14).Date, File.GetLastWriteTime(Path.Combine(appData, "NextBackup.xml")).Date);
			BackupPreferences again = new BackupPreferences();
			PreferencesBackupControl shown = (PreferencesBackupControl)again.GetPageData(again.GetPreferences()[0].PageID);
			Assert.Equal(BackupPreferences.Unit.Week, shown.Unit);
			Assert.Equal(2, shown.Amount);

			// _AppSize must survive a serialize and deserialize through the stream.
			preferences._AppSize = new Size(640, 480);
			MemoryStream stream = new MemoryStream();
			preferences.SerializePreferences(stream);
			stream.Position = 0;
			Assert.Equal(preferences._AppSize, new BackupPreferences().DeserializePreferences(stream)._AppSize);
		}
	}
}
