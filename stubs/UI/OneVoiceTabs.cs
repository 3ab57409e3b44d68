// Stand-in for the Gallery UI library's OneVoice tab header: tab buttons that switch the view shown in a panel.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IXVEVO.CUE.Windows.Controls.OneVoice
{
	/// <summary>Whether a tab is the selected one.</summary>
	public enum TabStateEnum { NOT_SELECTED, SELECTED }

	/// <summary>The look of a tab.</summary>
	public enum TabButtonStyleEnum { Home }

	/// <summary>Handles TabHeader.ViewChanged.</summary>
	public delegate void TabChangedEventHandler(object sender, TabChangedEventArgs args);

	/// <summary>
	/// Tells which tab was selected.
	/// </summary>
	public class TabChangedEventArgs : EventArgs
	{
		/// <summary>The tab now selected.</summary>
		public readonly Tab NewTab;

		/// <summary>Creates the arguments.</summary>
		public TabChangedEventArgs(Tab newTab)
		{
			NewTab = newTab;
		}
	}

	/// <summary>
	/// A tab of a TabHeader: a WinForms Button drawn white while selected.
	/// </summary>
	public class Tab : Button
	{
		#region Private Data
		private TabStateEnum _TabState;
		#endregion

		#region Properties
		/// <summary>The tab's look (the stand-in draws all alike).</summary>
		public TabButtonStyleEnum TabButtonStyle { get; set; }

		/// <summary>The tab's offset from the tab before it (the stand-in keeps the designer's places).</summary>
		public Size PreviousNeighborOffset { get; set; }

		/// <summary>Whether the tab is selected.</summary>
		public TabStateEnum TabState
		{
			get { return _TabState; }
			set
			{
				_TabState = value;
				BackColor = value == TabStateEnum.SELECTED ? Color.White : Color.Empty;
			}
		}
		#endregion
	}

	/// <summary>
	/// A WinForms Panel of tabs: clicking a tab selects it and shows its view in the swap panel.
	/// </summary>
	public class TabHeader : Panel
	{
		#region Private Data
		private Hashtable _Views = new Hashtable();
		#endregion

		/// <summary>Raised when another tab is selected.</summary>
		public event TabChangedEventHandler ViewChanged;

		/// <summary>The panel that shows the selected tab's view.</summary>
		public Panel SwapPanel { get; set; }

		#region Methods
		/// <summary>
		/// Adds a tab and its view; the view shows while the tab is selected.
		/// </summary>
		public void AddTab(Tab tab, Control view)
		{
			_Views[tab] = view;
			view.Visible = tab.TabState == TabStateEnum.SELECTED;
			SwapPanel.Controls.Add(view);
			tab.Click += new EventHandler(OnTabClick);
		}

		private void OnTabClick(object sender, EventArgs e)
		{
			Tab selected = (Tab)sender;
			if (selected.TabState == TabStateEnum.SELECTED)
				return;
			foreach (Tab tab in _Views.Keys)
			{
				tab.TabState = tab == selected ? TabStateEnum.SELECTED : TabStateEnum.NOT_SELECTED;
				((Control)_Views[tab]).Visible = tab == selected;
			}
			if (ViewChanged != null)
				ViewChanged(this, new TabChangedEventArgs(selected));
		}
		#endregion
	}
}
