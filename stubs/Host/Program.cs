// Stand-in for the Gallery host program: a main window that starts the Backup & Recover component as the Gallery does.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Gallery.Framework.Tray;
using IXVEVO.CUE.Gallery.Interfaces;

namespace IXVEVO.CUE.Gallery.Host
{
	/// <summary>
	/// The host's main window: a control area, a work area, the item tray and a status bar.
	/// </summary>
	public class GalleryHost : Form, IGalleryFramework2
	{
		#region Private Data
		private BackupForm _Component = new BackupForm();
		private Panel _ControlArea = new Panel();
		private Panel _WorkArea = new Panel();
		private StatusBar _StatusBar = new StatusBar();
		#endregion

		#region Construction
		/// <summary>
		/// Builds the window and activates the component with the command line.
		/// </summary>
		public GalleryHost(string args)
		{
			ClientSize = new Size(1024, 720);
			_ControlArea.Dock = DockStyle.Left;
			_ControlArea.Width = 220;
			_WorkArea.Dock = DockStyle.Fill;
			ItemTray tray = new ItemTray();
			tray.Dock = DockStyle.Bottom;
			Controls.AddRange(new Control[] { _WorkArea, _ControlArea, tray, _StatusBar });

			_Component.Initialize();
			_Component.SetTray(tray);
			_Component.Activate(this, _ControlArea, _WorkArea, args);

			Menu = new MainMenu(new MenuItem[] {
				new MenuItem("&Tools", new MenuItem[] { new MenuItem("&Preferences...", new EventHandler(OnPreferences)) }),
				new MenuItem("&Help", new MenuItem[] { new MenuItem(_Component.HelpMenuItemLabel(), new EventHandler(OnHelp)) }) });
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new GalleryHost(String.Join(" ", args)));
		}
		#endregion

		#region IGalleryFramework2
		/// <summary>The host's status bar.</summary>
		public StatusBar GalleryStatusBar()
		{
			return _StatusBar;
		}

		/// <summary>Shows the title in the window's title bar.</summary>
		public void SetTitleBar(string title)
		{
			Text = title;
		}

		/// <summary>The main window's handle.</summary>
		public IntPtr GetMainWindowHandle()
		{
			return Handle;
		}
		#endregion

		#region Menu and closing
		private void OnHelp(object sender, EventArgs e)
		{
			_Component.ShowHelp();
		}

		/// <summary>
		/// Shows the component's preference pages in a dialog; OK keeps them.
		/// </summary>
		private void OnPreferences(object sender, EventArgs e)
		{
			IPreference2 preferences = new BackupPreferences();
			TabControl pages = new TabControl();
			pages.Dock = DockStyle.Fill;
			foreach (PreferencePage page in preferences.GetPreferences())
			{
				Control pageControl = preferences.GetPageData(page.PageID);
				pageControl.Dock = DockStyle.Fill;
				TabPage tab = new TabPage(page.PageName);
				tab.Controls.Add(pageControl);
				pages.TabPages.Add(tab);
			}
			Form dialog = new Form();
			dialog.Text = "Preferences";
			dialog.ClientSize = new Size(480, 360);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 34;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			dialog.Controls.AddRange(new Control[] { pages, buttons });
			dialog.AcceptButton = ok;
			dialog.CancelButton = cancel;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				preferences.UpdateData();
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Closes only when the component agrees, then ends it.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = !_Component.OkToTerminate();
			if (!e.Cancel)
			{
				_Component.DeActivate(String.Empty);
				_Component.Terminate();
			}
			base.OnClosing(e);
		}
		#endregion
	}
}
