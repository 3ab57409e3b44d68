// Stand-in for the Gallery UI library's LimitedL10N controls: the plain WinForms controls under their names.
namespace IXVEVO.CUE.Windows.Controls.LimitedL10N
{
	/// <summary>A WinForms Form.</summary>
	public class Form : System.Windows.Forms.Form {}

	/// <summary>A WinForms UserControl.</summary>
	public class UserControl : System.Windows.Forms.UserControl {}

	/// <summary>A WinForms Label.</summary>
	public class Label : System.Windows.Forms.Label {}

	/// <summary>A WinForms Panel.</summary>
	public class Panel : System.Windows.Forms.Panel {}

	/// <summary>A WinForms ListView.</summary>
	public class ListView : System.Windows.Forms.ListView {}

	/// <summary>A WinForms CheckBox.</summary>
	public class CheckBox : System.Windows.Forms.CheckBox {}

	/// <summary>A WinForms RadioButton.</summary>
	public class RadioButton : System.Windows.Forms.RadioButton {}

	/// <summary>A WinForms ComboBox.</summary>
	public class ComboBox : System.Windows.Forms.ComboBox {}

	/// <summary>A WinForms TextBox.</summary>
	public class TextBox : System.Windows.Forms.TextBox {}

	/// <summary>A WinForms PictureBox.</summary>
	public class PictureBox : System.Windows.Forms.PictureBox {}
}
