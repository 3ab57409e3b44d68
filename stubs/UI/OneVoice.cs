// Stand-in for the Gallery UI library's OneVoice controls: thin subclasses of the WinForms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVEVO.CUE.Windows.Controls.OneVoice
{
	#region Buttons
	/// <summary>The look of a CommandButton.</summary>
	public enum CommandButtonStyleEnum { Standard, Primary, Medium, Cancel, OK_STYLE, ButtonInverse, Arrowheadon, LeftArrow }

	/// <summary>
	/// A plain WinForms Button with a style.
	/// </summary>
	public class CommandButton : Button
	{
		/// <summary>The button's look (the stand-in draws all alike).</summary>
		public CommandButtonStyleEnum CommandButtonStyle { get; set; }
	}

	/// <summary>
	/// A button that stays pressed: pressing it releases the pressed buttons of its kind beside it.
	/// </summary>
	public class PressButton : CheckBox
	{
		/// <summary>Raised when Pressed changes.</summary>
		public event EventHandler PressedChanged;

		/// <summary>Creates a released button.</summary>
		public PressButton()
		{
			Appearance = Appearance.Button;
			AutoCheck = false;
		}

		/// <summary>Whether the button is pressed.</summary>
		public bool Pressed
		{
			get { return Checked; }
			set { Checked = value; }
		}

		/// <summary>Clicks the button, when it is enabled.</summary>
		public void PerformClick()
		{
			if (Enabled)
				OnClick(EventArgs.Empty);
		}

		/// <summary>A click presses the button.</summary>
		protected override void OnClick(EventArgs e)
		{
			Pressed = true;
			base.OnClick(e);
		}

		/// <summary>Releases the buttons of this kind beside it, then raises PressedChanged.</summary>
		protected override void OnCheckedChanged(EventArgs e)
		{
			if (Checked && Parent != null)
				foreach (Control control in Parent.Controls)
					if (control != this && control.GetType() == GetType())
						((PressButton)control).Pressed = false;
			base.OnCheckedChanged(e);
			if (PressedChanged != null)
				PressedChanged(this, e);
		}
	}

	/// <summary>A task button of the control area.</summary>
	public class ControlAreaRadioButton : PressButton {}

	/// <summary>
	/// A numbered step of a wizard.
	/// </summary>
	public class NumberedStepControl : PressButton
	{
		/// <summary>The step's number.</summary>
		public int StepNumber { get; set; }
	}
	#endregion

	#region Others
	/// <summary>
	/// A WinForms ProgressBar whose Current stays within Minimum and Maximum.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.ProgressBar
	{
		/// <summary>The progress shown.</summary>
		public int Current
		{
			get { return Value; }
			set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
	}

	/// <summary>
	/// A WinForms GroupBox with a text colour and a border colour.
	/// </summary>
	public class ColorBorderGroupBox : GroupBox
	{
		/// <summary>The border's colour (the stand-in draws the usual border).</summary>
		public Color BorderColor { get; set; }

		/// <summary>The caption's colour.</summary>
		public Color TextColor
		{
			get { return ForeColor; }
			set { ForeColor = value; }
		}
	}

	/// <summary>
	/// The library's message box: a WinForms MessageBox.
	/// </summary>
	public class MessageDialog
	{
		/// <summary>Shows the message and returns the button chosen.</summary>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, MessageBoxOptions options = 0)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
		}
	}
	#endregion
}
