// Stand-in for the XPBurn component (a CD-RW recorder over Windows IMAPI): the recorder's drive is the
// folder named by XPBURN_RECORDER; recording copies the staged files onto it at its write speed, erasing
// empties it, ejecting leaves the recorder without a disc.
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace IXVEVO.CUE.Gallery.XPburn
{
	public delegate void NotifyCDProgress(int current, int total);
	public delegate void NotifyCompletionStatus(uint status);
	public delegate void NotifyEstimatedTime(int seconds);
	public delegate void NotifyError(string error);

	/// <summary>
	/// Kinds of recorder
	/// </summary>
	public enum RecorderType { CDR, CDRW }

	/// <summary>
	/// Kinds of erase
	/// </summary>
	public enum EraseKind { QUICK, FULL }

	/// <summary>
	/// Errors of the recorder, raised as decimal strings
	/// </summary>
	public enum ErrorCode
	{
		XP_ERROR_GENERAL = 1, XP_ERROR_FILE_DOESNT_EXIST, XP_ERROR_API_NOTFOUND, XP_ERROR_DISC_NOT_RECOGNIZED,
		XP_ERROR_DISC_NOT_REWRITABLE, XP_ERROR_DISC_READ_ERROR, XP_ERROR_DISC_NOT_REWRITABLEE, XP_ERROR_GET_INFO_RW,
		XP_ERROR_INVALID_ARGUMENT, XP_ERROR_NO_IMAGE, XP_ERROR_INITPROC1, XP_ERROR_INITPROC2, XP_ERROR_INITPROC3,
		XP_ERROR_INITPROC4, XP_ERROR_NODISC, XP_ERROR_MEDIA_TYPE_DIFFERENT, XP_ERROR_INVALIDPARAM, XP_ERROR_UNIT_NOT_READY,
		XP_ERROR_UNIT_INVALID_CD_DRIVE_ID, XP_ERROR_ADDTRK_INVALID_FILENAME, XP_ERROR_ADDERROR, XP_ERROR_ADDTRACK,
		XP_ERROR_ADDFILE_INVALID_PATH_NAME, XP_ERROR_EXIT, XP_ERROR_UNIT_READ_ERROR, XP_ERROR_UNIT_ERROR,
		XP_ERROR_PREPAREIMAGE, XP_ERROR_UNIT_NO_SPACE, XP_ERROR_DISC_NOT_FINALIZED, XP_ERROR_UNKNOWN_MEDIA_TYPE,
		XP_ERROR_UNIT_INUSE_ERASE_SESSION, XP_ERROR_STSETPRINTIDROYALTIES, XP_ERROR_UNIT_INUSE_ERASE_SESSION2,
		XP_ERROR_UNIT_MEDIA_NOT_INSERTED, XP_ERROR_ADDFILE_EXIST, XP_ERROR_TISBOXIFOPEN,
		XP_ERROR_BURNCD_DISC_CHARACTERISTIC_MISMATCH, XP_ERROR_UNIT_INVALID_CD_DRIVE_ID2, XP_ERROR_CHOOSETRACK,
		XP_ERROR_UNIT_MEDIA_CLOSED, XP_ERROR_UNIT_MEDIA_IS_NOT_WRITABLE, XP_ERROR_NO_SPACE, XP_ERROR_MEDIA_NOT_WRITABLE,
		XP_ERROR_REGIONINFORMATION
	}

	/// <summary>
	/// An error of the recorder; the message is the ErrorCode as a decimal string
	/// </summary>
	public class XPBurnException : Exception
	{
		public XPBurnException(ErrorCode code) : base(((int)code).ToString()) { }
	}

	/// <summary>
	/// The disc in the recorder; spaces in MB
	/// </summary>
	public class Media
	{
		public bool isBlank, isReadWrite, isWritable, isUsable;
		public long FreeSpace, TotalSpace;
	}

	/// <summary>
	/// A CD-RW recorder whose disc is the folder XPBURN_RECORDER
	/// </summary>
	public class XPBurnCD
	{
		#region Private Members
		private const long _CDSizeInMB = 650;
		private const uint _UserAbort = 0x8004020D;
		private ArrayList _Staged = new ArrayList();
		private string _BurnerDrive = String.Empty;
		private bool _IsBurning, _IsErasing, _Ejected;
		#endregion

		#region Public Members
		public event NotifyCDProgress AddProgress;
		public event NotifyCDProgress BlockProgress;
		public event NotifyCompletionStatus BurnComplete;
		public event NotifyCompletionStatus EraseComplete;
		public event NotifyEstimatedTime PreparingBurn;
		public event NotifyEstimatedTime ClosingDisc;
		public event NotifyError RecordingError;

		public string BurnerDrive { get { return _BurnerDrive; } set { _BurnerDrive = value; } }
		public string VolumeName { get; set; }
		public bool UserAborted { get; set; }
		public bool IsBurning { get { return _IsBurning; } }
		public bool IsErasing { get { return _IsErasing; } }
		public RecorderType RecorderType { get { return RecorderType.CDRW; } }
		public int WriteSpeed { get { return 24; } }
		public string Vendor { get { return "XPBurn"; } }
		public string ProductID { get { return "CD-RW"; } }

		/// <summary>
		/// The recorder's drive, when XPBURN_RECORDER names a folder
		/// </summary>
		public ArrayList RecorderDrives
		{
			get
			{
				ArrayList drives = new ArrayList();
				string folder = Environment.GetEnvironmentVariable("XPBURN_RECORDER");
				if (!String.IsNullOrEmpty(folder) && Directory.Exists(folder))
					drives.Add(folder.TrimEnd(Path.DirectorySeparatorChar));
				return drives;
			}
		}

		/// <summary>
		/// The disc in BurnerDrive
		/// </summary>
		public Media MediaInfo
		{
			get
			{
				Media media = new Media();
				media.isUsable = !_Ejected && Directory.Exists(_BurnerDrive);
				if (!media.isUsable)
					return media;
				media.isBlank = Directory.GetFileSystemEntries(_BurnerDrive).Length == 0;
				media.isReadWrite = media.isWritable = true;
				media.TotalSpace = _CDSizeInMB;
				media.FreeSpace = _CDSizeInMB - (UsedBytes() + 1048575) / 1048576;
				return media;
			}
		}

		/// <summary>
		/// Opens the tray: the recorder has no disc from then on
		/// </summary>
		public void Eject() { _Ejected = true; }
		public void CleanUpResources() { }
		public void CloseFileSteam() { }

		public bool AddFileEx(string sourceFileName, string destinationFileName)
		{
			if (!File.Exists(sourceFileName))
				throw new FileNotFoundException(sourceFileName);
			_Staged.Add(new DictionaryEntry(sourceFileName, destinationFileName.Replace('\\', '/').TrimStart('/')));
			return true;
		}

		public bool AddFilesEx(ArrayList sourceFileNames, string relativeFolderPath)
		{
			foreach (string file in sourceFileNames)
				AddFileEx(file, Path.Combine(relativeFolderPath, Path.GetFileName(file)));
			return true;
		}

		public bool AddFolderToDisc(string folderName)
		{
			return AddFolderToDisc(folderName, String.Empty);
		}

		/// <summary>
		/// Stages a folder's files under relativeFolderPath\name of the folder
		/// </summary>
		public bool AddFolderToDisc(string folderName, string relativeFolderPath)
		{
			string folder = Path.Combine(relativeFolderPath, Path.GetFileName(folderName.TrimEnd('/')));
			foreach (string file in Directory.GetFiles(folderName))
				AddFileEx(file, Path.Combine(folder, Path.GetFileName(file)));
			foreach (string sub in Directory.GetDirectories(folderName))
				AddFolderToDisc(sub, folder);
			return true;
		}

		/// <summary>
		/// Records the staged files onto the disc on a thread
		/// </summary>
		public void RecordDiscEx(bool simulate, bool ejectAfterBurn)
		{
			if (!MediaInfo.isUsable)
				throw new XPBurnException(ErrorCode.XP_ERROR_NODISC);
			if (_Staged.Count == 0)
				throw new XPBurnException(ErrorCode.XP_ERROR_NO_IMAGE);
			UserAborted = false;
			_IsBurning = true;
			new Thread(delegate() { Record(simulate); }).Start();
		}

		/// <summary>
		/// Empties the disc; an erase on a thread tells its end by EraseComplete
		/// </summary>
		public void Erase(EraseKind kind, bool synchronous)
		{
			if (!MediaInfo.isUsable)
				throw new XPBurnException(ErrorCode.XP_ERROR_NODISC);
			_IsErasing = true;
			ThreadStart erase = delegate()
			{
				foreach (string file in Directory.GetFiles(_BurnerDrive))
					File.Delete(file);
				foreach (string dir in Directory.GetDirectories(_BurnerDrive))
					Directory.Delete(dir, true);
				_IsErasing = false;
				if (!synchronous && EraseComplete != null)
					EraseComplete(0);
			};
			if (synchronous)
				erase();
			else
				new Thread(erase).Start();
		}
		#endregion

		#region Private Members
		private long UsedBytes()
		{
			long used = 0;
			foreach (string file in Directory.GetFiles(_BurnerDrive, "*", SearchOption.AllDirectories))
				used += new FileInfo(file).Length;
			return used;
		}

		/// <summary>
		/// Takes off what an aborted recording wrote: a session not closed is not on the disc
		/// </summary>
		private void Unrecord(ArrayList before)
		{
			string[] entries = Directory.GetFileSystemEntries(_BurnerDrive, "*", SearchOption.AllDirectories);
			Array.Sort(entries);
			Array.Reverse(entries);
			foreach (string entry in entries)
				if (!before.Contains(entry))
				{
					if (File.Exists(entry))
						File.Delete(entry);
					else
						Directory.Delete(entry);
				}
		}

		private void Record(bool simulate)
		{
			uint status = 0;
			try
			{
				long total = 0;
				foreach (DictionaryEntry entry in _Staged)
					total += new FileInfo((string)entry.Key).Length;
				if ((total + 1048575) / 1048576 > MediaInfo.FreeSpace)
					throw new XPBurnException(ErrorCode.XP_ERROR_NO_SPACE);
				if (PreparingBurn != null)
					PreparingBurn((int)(total / (WriteSpeed * 153600L)) + 1);
				ArrayList before = new ArrayList(Directory.GetFileSystemEntries(_BurnerDrive, "*", SearchOption.AllDirectories));
				for (int i = 0; i < _Staged.Count && !UserAborted; i++)
				{
					DictionaryEntry entry = (DictionaryEntry)_Staged[i];
					if (AddProgress != null)
						AddProgress(i + 1, _Staged.Count);
					string destination = Path.Combine(_BurnerDrive, (string)entry.Value);
					if (!simulate)
					{
						Directory.CreateDirectory(Path.GetDirectoryName(destination));
						File.Copy((string)entry.Key, destination, true);
					}
					Thread.Sleep((int)(new FileInfo((string)entry.Key).Length * 1000 / (WriteSpeed * 153600L)));
					if (BlockProgress != null)
						BlockProgress(i + 1, _Staged.Count);
				}
				if (UserAborted)
				{
					status = _UserAbort;
					Unrecord(before);
				}
				else if (ClosingDisc != null)
					ClosingDisc(0);
			}
			catch (Exception ex)
			{
				_IsBurning = false;
				_Staged.Clear();
				if (RecordingError != null)
					RecordingError(ex is XPBurnException ? ex.Message : ((int)ErrorCode.XP_ERROR_GENERAL).ToString());
				return;
			}
			_IsBurning = false;
			_Staged.Clear();
			if (BurnComplete != null)
				BurnComplete(status);
		}
		#endregion
	}
}
