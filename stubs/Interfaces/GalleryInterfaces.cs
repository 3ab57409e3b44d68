// Stand-in for the Gallery host's plug-in interfaces (IXVEVO.CUE.Gallery.Interfaces): the members the host and the Backup component use.
using System;
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Interfaces
{
	#region Host
	/// <summary>
	/// What the host's main window offers a component.
	/// </summary>
	public interface IGalleryFramework
	{
		/// <summary>The host's status bar.</summary>
		StatusBar GalleryStatusBar();

		/// <summary>Sets the text of the host's title bar.</summary>
		void SetTitleBar(string title);

		/// <summary>The handle of the host's main window.</summary>
		IntPtr GetMainWindowHandle();
	}

	/// <summary>
	/// The host's main window as a component's Activate receives it.
	/// </summary>
	public interface IGalleryFramework2 : IGalleryFramework
	{
	}
	#endregion

	#region Components
	/// <summary>
	/// A component (tab) the host starts, shows and ends.
	/// </summary>
	public interface IGalleryComponent2
	{
		/// <summary>Called once, after the component is created.</summary>
		void Initialize();

		/// <summary>Hands the component the host's item tray; called before Activate.</summary>
		void SetTray(IXVEVO.CUE.Gallery.Framework.Tray.ItemTray tray);

		/// <summary>Shows the component in the host's control area and work area.</summary>
		void Activate(IGalleryFramework2 framework, Control controlParent, Control workareaParent, string args);

		/// <summary>Takes the component out of the host's areas.</summary>
		void DeActivate(string switchingToThisTab);

		/// <summary>Whether the host may close now.</summary>
		bool OkToTerminate();

		/// <summary>Called once, before the host closes.</summary>
		void Terminate();
	}

	/// <summary>
	/// A component's entry in the host's Help menu.
	/// </summary>
	public interface IHelp
	{
		/// <summary>The label of the Help menu item.</summary>
		string HelpMenuItemLabel();

		/// <summary>Shows the component's help.</summary>
		void ShowHelp();
	}
	#endregion

	#region Preferences
	/// <summary>
	/// A component's pages in the host's Preferences dialog.
	/// </summary>
	public interface IPreference2
	{
		/// <summary>The pages to show.</summary>
		PreferencePage[] GetPreferences();

		/// <summary>The control of the page with that id.</summary>
		Control GetPageData(int pageID);

		/// <summary>Keeps what the pages show; called on OK.</summary>
		void UpdateData();
	}

	/// <summary>
	/// One page of the Preferences dialog.
	/// </summary>
	public class PreferencePage
	{
		/// <summary>The page's title.</summary>
		public string PageName;

		/// <summary>The id GetPageData is asked with.</summary>
		public int PageID;

		/// <summary>The page's help topic.</summary>
		public int HelpLink;
	}
	#endregion
}
