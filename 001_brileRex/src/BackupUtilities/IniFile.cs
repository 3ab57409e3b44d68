using System;
using System.Collections;
using System.IO;

namespace IXVEVO.CUE.Gallery.BackupUtilities
{
	/// <summary>
	/// A Windows .ini file: [section] lines followed by key=value lines.
	/// Each value set is written to the file at once.
	/// </summary>
	public class IniFile : IDisposable
	{
		#region Private Data
		private string _Path;
		private ArrayList _Lines;
		#endregion

		#region Construction and Destruction
		/// <summary>
		/// Opens the file; it is created by the first value set.
		/// </summary>
		public IniFile(string path)
		{
			_Path = path;
			_Lines = new ArrayList(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
		}

		/// <summary>
		/// Nothing is held open: the values were written as they were set.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// The value of a key, or defaultValue when the key isn't there.
		/// </summary>
		public string GetString(string section, string key, string defaultValue)
		{
			int line = FindKey(section, key);
			return line < 0 ? defaultValue : ((string)_Lines[line]).Substring(((string)_Lines[line]).IndexOf('=') + 1).Trim();
		}

		/// <summary>
		/// Sets the value of a key, adding the key and its section when they aren't there, and writes the file.
		/// </summary>
		public void SetValue(string section, string key, object value)
		{
			string entry = key + "=" + value;
			int line = FindKey(section, key);
			if (line >= 0)
			{
				_Lines[line] = entry;
			}
			else
			{
				int start = FindSection(section);
				if (start < 0)
				{
					_Lines.Add("[" + section + "]");
					_Lines.Add(entry);
				}
				else
				{
					int end = start + 1;
					while (end < _Lines.Count && !((string)_Lines[end]).TrimStart().StartsWith("["))
					{
						end++;
					}
					_Lines.Insert(end, entry);
				}
			}
			File.WriteAllLines(_Path, (string[])_Lines.ToArray(typeof(string)));
		}
		#endregion

		#region Private Functions
		private int FindSection(string section)
		{
			for (int i = 0; i < _Lines.Count; i++)
			{
				if (String.Compare(((string)_Lines[i]).Trim(), "[" + section + "]", true) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		private int FindKey(string section, string key)
		{
			int start = FindSection(section);
			for (int i = start + 1; start >= 0 && i < _Lines.Count && !((string)_Lines[i]).TrimStart().StartsWith("["); i++)
			{
				string line = (string)_Lines[i];
				int equals = line.IndexOf('=');
				if (equals > 0 && String.Compare(line.Substring(0, equals).Trim(), key, true) == 0)
				{
					return i;
				}
			}
			return -1;
		}
		#endregion
	}
}
