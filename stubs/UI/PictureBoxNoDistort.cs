// Stand-in for the Gallery UI library's PictureBoxNoDistort: a plain WinForms PictureBox.
namespace IXVEVO.CUE.Windows.Controls
{
	/// <summary>A WinForms PictureBox.</summary>
	public class PictureBoxNoDistort : System.Windows.Forms.PictureBox {}
}
