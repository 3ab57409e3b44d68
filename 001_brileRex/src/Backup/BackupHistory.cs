using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// This class maintains a list of <see cref="BackupItem"/>. It 
	/// can be saved to and loaded from a file.
	/// </summary>
	/// 
	[Serializable]
	public class BackupHistory : CollectionBase
	{
		/// <summary>
		/// Initialze a new object of <see cref="BackupHistory"/>.
		/// </summary>
		public BackupHistory()
		{
		}

		/// <summary>
		/// Accessor to the information related to a particular backup operation.
		/// </summary>
		/// 
		public BackupItem this[int index]
		{
			get { return (BackupItem)List[index]; }
			set { List[index] = value; }
		}

		public void Add(BackupItem entry)
		{
			List.Add(entry);
		}

		public void Remove(BackupItem entry)
		{
			List.Remove(entry);
		}

		public int IndexOf(BackupItem entry)
		{
			return List.IndexOf(entry);
		}

		public void Insert(int index, BackupItem entry)
		{
			List.Insert(index, entry);
		}

		public void CopyTo(BackupItem[] array, int index)
		{
			((ICollection)this).CopyTo(array, index);
		}

		public bool Contains(BackupItem entry)
		{
			return List.Contains(entry);
		}

		/// <summary>
		/// Return the last <see cref="BackupItem"/>.
		/// </summary>
		/// 
		public BackupItem GetLastBackupItem()
		{
			// Returns null rather than throwing when the history is empty.
			if (Count > 0)
				return (BackupItem)List[Count - 1];
			else
				return null;
		}

		/// <summary>
		/// Return the last <see cref="BackupItem"/> that is a full backup.
		/// </summary>
		public BackupItem GetLastFullBackup()
		{
			if (Count > 0) {
				// Scans from the end, treating the highest index as the most recent backup, which
				// holds as long as new backups are appended with Add. Returns null when the list
				// is empty or no item is full.
				for (int i = Count - 1; i >= 0; --i) {
					BackupItem item = this[i];
					if (item.Full)
						return item;
				}
				return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Return the last incremental <see cref="BackupItem"/>.
		/// </summary>
		public BackupItem GetLastIncrementalBackup()
		{
			if (Count > 0) {
				// Same backward scan as GetLastFullBackup, matching the newest item whose Full
				// flag is false; null when there is none.
				for (int i = Count - 1; i >= 0; --i) {
					BackupItem item = this[i];
					if (!item.Full)
						return item;
				}
				return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Serialize a <see cref="BackupHistory"/> into the specified file.
		/// </summary>
		/// <param name="fileName">Full path of the file name.</param>
		/// 
		public void SerializeToFile(string fileName)
		{
			// FileMode.Create truncates an existing file before anything is written to it.
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);

			try
			{
				_Serializer.Serialize(fs, this);
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Deserialize an object of <see cref="BackupHistory"/> from a file.
		/// </summary>
		/// <param name="fileName">The specified file.</param>
		/// <returns>The object that is serialized in the file.</returns>
		/// 
		public static BackupHistory DeserializeFromFile(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

			try
			{
				try
				{
					// Assign our own de-serialization binder so that we can make sure
					// it correctly de-serializes this class. 
					//
					_Serializer.Binder = new BackupHistoryDeserializationBinder();
					// The binder stays attached to the shared static formatter after this call
					// returns.
					return (BackupHistory)_Serializer.Deserialize(fs);
				}
				catch
				{
					// The failed attempt may have moved the stream, so it is rewound to the start
					// before the single retry; an exception from the retry reaches the caller.
					fs.Position = 0;
					_Serializer.Binder = new BackupHistoryDeserializationBinder();
					return (BackupHistory)_Serializer.Deserialize(fs);
				}
			}
			finally
			{
				fs.Close();
			}
		}
	

		/// <summary>
		/// One formatter is shared by every instance and by both the static and the instance
		/// methods.
		/// </summary>
		static private BinaryFormatter _Serializer = new BinaryFormatter();
	}
}
