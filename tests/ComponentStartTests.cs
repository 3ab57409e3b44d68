using System;
using System.IO;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Gallery.Framework.Tray;
using IXVEVO.CUE.Gallery.Interfaces;
using Xunit;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class ComponentStartTests
	{
		/// <summary>
		/// The host's main window, as the framework the component is activated with
		/// </summary>
		private class Host : Form, IGalleryFramework2
		{
			public StatusBar GalleryStatusBar() { return null; }
			public void SetTitleBar(string title) { Text = title; }
			public IntPtr GetMainWindowHandle() { return Handle; }
		}

		/// <summary>
		/// The first control of type T under root, or null
		/// </summary>
		public static T Find<T>(Control root) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				T found = child as T ?? Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Points GALLERY_APPDATA at a new empty folder; returns the setting it had
		/// </summary>
		public static string NewAppData()
		{
			string old = Environment.GetEnvironmentVariable("GALLERY_APPDATA");
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GALLERY_APPDATA", dir);
			return old;
		}

		[Fact]
		public void StartsOnTheBackupIntro()
		{
			string appData = NewAppData();
			using (Host host = new Host())
			{
				Panel controlArea = new Panel(), workArea = new Panel();
				host.Controls.AddRange(new Control[] { controlArea, workArea });
				IGalleryComponent2 component = new BackupForm();
				component.Initialize();
				component.SetTray(new ItemTray());
				component.Activate(host, controlArea, workArea, "");
				host.Show();
				Assert.True(Find<BackupIntroControl>(workArea).Visible);
				LeftPanelControl left = Find<LeftPanelControl>(controlArea);
				Assert.True(Find<BackupSubTabControl>(left).Visible);
				Assert.False(Find<RecoverSubTabControl>(left).Visible);
				component.DeActivate("");
			}
			Environment.SetEnvironmentVariable("GALLERY_APPDATA", appData);
		}
	}
}
