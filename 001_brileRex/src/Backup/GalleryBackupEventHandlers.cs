/*
 * Delegate signatures and argument classes that tell a backup/recover screen which task, step, tab
 * or navigation index was picked. Each argument class takes its values in its constructor and
 * exposes them only through getters, so handlers read what the raiser set.
 */
using System;
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Backup {
	public delegate void TaskButtonPressedEventHandler(object sender,TaskButtonPressedEventArgs args );
	public class TaskButtonPressedEventArgs : EventArgs {
		/// <summary>
		/// Nested here, so it is a separate type from StepButtonPressedEventArgs.Mode even though
		/// the members match; moving a value between them needs a cast.
		/// </summary>
		public enum Mode { None, Backup, Recover }
		
		/// <summary>
		/// Protected rather than private, so a derived class can change what Task and CurrentMode
		/// report.
		/// </summary>
		protected int _task;
		protected Mode _mode;
		
		public TaskButtonPressedEventArgs(Mode mode, int task) {
			_mode= mode; _task=task;
			}
		public int Task {
			get { return _task; }
			}
		public Mode CurrentMode {
			get { return _mode; }
			}
		};

	public delegate void TabSelectedEventHandler(object sender, TabSelectedEventArgs args);
	public class TabSelectedEventArgs : EventArgs {
		public enum Tab { None, Backup, Recover}
		
		protected Tab _tab;
		
		public TabSelectedEventArgs(Tab tab) {
			_tab = tab;
			}
		public Tab NewTab {
			get { return _tab; }
			}
		};

	public delegate void StepButtonPressedEventHandler(object sender,StepButtonPressedEventArgs args);
	public class StepButtonPressedEventArgs : EventArgs {
		public enum Mode { None, Backup, Recover}
		
		protected int _step;
		protected Mode _mode;
		
		public StepButtonPressedEventArgs(Mode mode, int step) {
			_mode= mode; _step=step;
			}
		public int Step {
			get { return _step; }
			}
		public Mode CurrentMode {
			get { return _mode; }
			}
		}

	public delegate void NavButtonPressedEventHandler(object sender,NavButtonPressedEventArgs args);
	public class NavButtonPressedEventArgs  : EventArgs {
		protected int _nav;

		/// <summary>
		/// Any int is accepted unchecked; what the number means is agreed between raiser and
		/// handler.
		/// </summary>
		public NavButtonPressedEventArgs(int nav) { _nav=nav; }
		public int Nav { get { return _nav; } }
		}

	public delegate void SettingsSelectedEventDelegate(object from, ItemsSelectedEventArgs args);
	public delegate void DiscCompletedEventDelegate(object from, BackupFinishedEventArgs args);
}
