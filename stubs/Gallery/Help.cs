// Stand-in for the Gallery's help launcher (Tapas): shows the topic asked for in a small window and on the console.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVEVO.CETI.Components.Interop
{
	/// <summary>
	/// Help topics, by number.
	/// </summary>
	public enum TapasCode
	{
	}

	/// <summary>
	/// Opens help.
	/// </summary>
	public class Tapas
	{
		/// <summary>
		/// Shows the help topic.
		/// </summary>
		public static void LaunchHelp(IntPtr ownerWindow, IntPtr reserved, TapasCode topic)
		{
			string text = "Help topic " + (int)topic;
			Console.WriteLine(text);
			Form window = new Form();
			window.Text = "Help";
			window.Size = new Size(300, 120);
			Label label = new Label();
			label.Text = text;
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			window.Controls.Add(label);
			window.Show();
		}
	}
}
