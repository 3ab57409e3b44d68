using System;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Event data carrying the value of a pressed task button and the mode
	/// of the tab it belongs to.
	/// </summary>
	public class ButtonPressedEventArgs:EventArgs
	{
		public enum Mode
		{   
			None      = 0, // this is used when no value is declared
			Backup    = 1,
			Recover   = 2,       	
		}
	
		protected      int						_buttonValue;
		protected      Mode						_mode;
		public ButtonPressedEventArgs(Mode mode, int buttonValue)
		{
			_mode = mode;
			_buttonValue = buttonValue;
		}
		/// <summary>
		/// ButtonValue stays 0 when only the mode is given.
		/// </summary>
		public ButtonPressedEventArgs(Mode mode)
		{
			_mode = mode;
		}
		/// <summary>
		/// CurrentMode falls back to None, the enum's zero value, when only the button value is
		/// given.
		/// </summary>
		public ButtonPressedEventArgs(int buttonValue)
		{
			_buttonValue = buttonValue;
		}
		public int ButtonValue
		{
			get{return _buttonValue;}
		}
		public Mode CurrentMode
		{
			get{return _mode;}
		}

	}

}
