// Stand-in for the Gallery's context manager: the folders its macro strings name, from GALLERY_APPDATA and GALLERY_PROGRAM_DIR.
using System;
using System.IO;
using System.Reflection;

namespace IXVEVO.CUE.Utilities.InteropServices.ContextManager
{
	/// <summary>
	/// The folders a context manager resolves.
	/// </summary>
	public enum MacroStrings
	{
		UserLocalAppDataDir,
		ProgramDir
	}

	/// <summary>
	/// Resolves the Gallery's folders.
	/// </summary>
	public class ContextManager
	{
		#region Properties
		/// <summary>
		/// The context asked for (null: the default one, the only one here).
		/// </summary>
		public string ContextID { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// The folder of the macro: the user's local application data (created on use) or the program's folder.
		/// </summary>
		public string GetPath(MacroStrings macro)
		{
			if (macro == MacroStrings.ProgramDir)
			{
				Assembly entry = Assembly.GetEntryAssembly();
				return Environment.GetEnvironmentVariable("GALLERY_PROGRAM_DIR")
					?? (entry != null ? Path.GetDirectoryName(entry.Location) : AppDomain.CurrentDomain.BaseDirectory);
			}
			string dir = Environment.GetEnvironmentVariable("GALLERY_APPDATA")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gallery", "appdata");
			Directory.CreateDirectory(dir);
			return dir;
		}
		#endregion
	}
}
