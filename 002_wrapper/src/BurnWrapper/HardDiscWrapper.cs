/*
 * Implements IDiscWriter by copying files and folders onto an ordinary drive instead of burning
 * media. Callers set Recorder to a drive without a trailing separator (e.g. "E:"), then queue
 * items with AddFile, AddFiles or AddFolder, each of which maps the source to a path under
 * Recorder and stores it in _BurnFiles. WriteDisc then copies the queue in order, raises
 * TrackProgress, TrackTime, WriteComplete or WriteError, and empties the queue. Abort only sets a
 * flag that WriteDisc reads between items; StartSession clears it. Failures set _ErrorCode, which
 * GetErrorCode returns.
 */
using System;
using System.Collections;
using System.IO;


namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public class HardDiscWrapper : IDiscWriter
	{
		/// <summary>
		/// Result codes of CopyFile that WriteDisc maps to errors; only SUCCESS lets the copy loop
		/// go on.
		/// </summary>
		private const int DRIVE_NOT_FOUND = -1;
		private const int SUCCESS = 1;
		private const int ACCESS_DENIED = 0;

		private  bool _IsWriting = false;
		private  bool _Aborted = false;
		private  bool _Initialized = false;
		private  bool _CheckForDuplicates = true;
		private  UnitInfoCollection _recorders = new UnitInfoCollection();
		private  string _Recorder = String.Empty;
		private  BurnFiles _BurnFiles = new BurnFiles();

		public HardDiscWrapper()
		{
		}
		public bool Eject(String unit)
		{
			return true;
		}


		/// <summary>
		/// Clears any abort flag from an earlier Abort call so the next WriteDisc is not stopped
		/// after its first item.
		/// </summary>
		public bool StartSession(MediaKind media)
		{
			_Aborted = false;
			return true;
		}

		public bool EndSession()
		{
			return true;
		}

		/// <summary>
		/// A folder is queued as one entry with IsFile false, aimed at the recorder root; its whole
		/// tree is copied later by CopyDirectory.
		/// </summary>
		public bool AddFolder(string folderName)
		{
			if (_Recorder.Length == 0)
			{
				_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
				return false;
			}

			if (System.IO.Directory.Exists(folderName))
			{
				BurnFile burnFile = new BurnFile();
				burnFile.SourceFileName = folderName;
				burnFile.DestinationFileName = GetAbsolutePath(folderName, String.Empty);
				burnFile.Status = BurnStatus.NEW;
				burnFile.IsFile = false;
				_BurnFiles.Add(burnFile);
				return true;
			}

			_ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
			return false;
		}

		/// <summary>
		/// Like the one-argument overload, but the destination comes from relativeFolderPath
		/// through GetAbsolutePath, e.g. Recorder "E:" and "album" place "C:\pics\photos" at
		/// "E:\album\photos".
		/// </summary>
		public bool AddFolder(string folderName, string relativeFolderPath)
		{
			if (_Recorder.Length == 0)
			{
				_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
				return false;
			}

			if (System.IO.Directory.Exists(folderName))
			{
				BurnFile burnFile = new BurnFile();
				burnFile.SourceFileName = folderName;
				burnFile.DestinationFileName = GetAbsolutePath(folderName, relativeFolderPath);
				burnFile.Status = BurnStatus.NEW;
				burnFile.IsFile = false;
				_BurnFiles.Add(burnFile);
				return true;
			}

			_ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
			return false;
		}

		/// <summary>
		/// Pairs sources and destinations by index and stops at the first failure, leaving the
		/// earlier items queued; destinationFileNames needs at least as many entries as
		/// sourceFileNames.
		/// </summary>
		public bool AddFiles(ArrayList sourceFileNames, ArrayList destinationFileNames)
		{
			for (int i = 0; i < sourceFileNames.Count; i++)
			{
				if (!AddFile(sourceFileNames[i].ToString(), destinationFileNames[i].ToString()))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Strips the drive or share root but keeps a leading separator, e.g. "C:\pics\a.jpg"
		/// becomes "\pics\a.jpg"; a name that is not rooted is returned unchanged.
		/// </summary>
		private string GetRelativePath(string fileName)
		{
			string relativePath = fileName;
			if (System.IO.Path.IsPathRooted(fileName))
			{
				string root = System.IO.Path.GetPathRoot(fileName);
				string rest = fileName.Substring(root.Length, fileName.Length - root.Length);
				relativePath = System.IO.Path.DirectorySeparatorChar + rest;
			}
			return relativePath;
		}

		/// <summary>
		/// Keeps only the source's file name, e.g. Recorder "E:", folder "\album" and
		/// "C:\pics\a.jpg" give "E:\album\a.jpg"; nothing is inserted between Recorder and
		/// relativeFolderPath, so the folder should start with a separator.
		/// </summary>
		private bool AddFileInRelativeFolder(string sourceFileName, string relativeFolderPath)
		{
			if (_Recorder.Length == 0)
			{
				_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
				return false;
			}

			if (System.IO.File.Exists(sourceFileName))
			{
				BurnFile burnFile = new BurnFile();
				burnFile.SourceFileName = sourceFileName;
				string fileName = sourceFileName.Substring(sourceFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				burnFile.DestinationFileName = _Recorder + relativeFolderPath + System.IO.Path.DirectorySeparatorChar + fileName;
				burnFile.Status = BurnStatus.NEW;
				burnFile.IsFile = true;
				_BurnFiles.Add(burnFile);
				return true;
			}

			_ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
			return false;
		}

		/// <summary>
		/// The destination's own root is dropped and its folder rebuilt under Recorder, e.g.
		/// "C:\pics\a.jpg" with Recorder "E:" becomes "E:\pics\a.jpg". The source must exist now,
		/// but nothing is copied until WriteDisc.
		/// </summary>
		public bool AddFile(string sourceFileName, string destinationFileName)
		{
			if (_Recorder.Length == 0)
			{
				_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
				return false;
			}

			string destinationFolder = System.IO.Path.GetDirectoryName(GetRelativePath(destinationFileName));
			string destination = _Recorder + destinationFolder + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(destinationFileName);

			if (System.IO.File.Exists(sourceFileName))
			{
				BurnFile burnFile = new BurnFile();
				burnFile.SourceFileName = sourceFileName;
				burnFile.DestinationFileName = destination;
				burnFile.Status = BurnStatus.NEW;
				burnFile.IsFile = true;
				_BurnFiles.Add(burnFile);
				return true;
			}

			_ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
			return false;
		}

		/// <summary>
		/// Checks Recorder once up front, then queues each file in order; a missing file stops the
		/// loop and returns false, with the earlier files still queued.
		/// </summary>
		public bool AddFiles(ArrayList sourceFileNames, string relativeFolderPath)
		{
			if (_Recorder.Length == 0)
			{
				_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
				return false;
			}

			for (int i = 0; i < sourceFileNames.Count; i++)
			{
				if (!AddFileInRelativeFolder(sourceFileNames[i].ToString(), relativeFolderPath))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Progress counts items, not bytes: with 4 items, TrackProgress(1, 0) fires before the
		/// first copy and TrackProgress(50, 2) after the second. The abort flag is checked only
		/// after each copy, so the item in progress always finishes. WriteComplete gets 2 after an
		/// abort and 1 otherwise, including for an empty queue.
		/// </summary>
		public void WriteDisc(bool simulateWrite, int speed)
		{
			double copiedFiles = 0;
			double totalFiles = _BurnFiles.Count;
			double percent = 0;

			_IsWriting = true;
			try
			{
				foreach (BurnFile burnFile in _BurnFiles)
				{
					if (copiedFiles == 0 && TrackProgress != null)
						TrackProgress(1, 0);

					int result = CopyFile(burnFile);
					// On a lost drive the stored code is DEVICE_NOTACCESSIBLE while the event
					// carries NO_DISC_IN_THE_DEVICE; returning here skips WriteComplete, but the
					// finally block still empties the queue.
					if (result == DRIVE_NOT_FOUND)
					{
						_ErrorCode = ErrorCode.DEVICE_NOTACCESSIBLE;
						_IsWriting = false;
						if (WriteError != null)
							WriteError(ErrorCode.NO_DISC_IN_THE_DEVICE);
						return;
					}
					if (result == ACCESS_DENIED)
					{
						_ErrorCode = ErrorCode.ACCESS_DENIED;
						_IsWriting = false;
						if (WriteError != null)
							WriteError(ErrorCode.ACCESS_DENIED);
						return;
					}

					if (_Aborted)
						break;

					copiedFiles++;
					percent = copiedFiles / totalFiles;
					percent = percent * 100;

					if (TrackProgress != null)
						TrackProgress(System.Convert.ToInt32(percent), System.Convert.ToInt32(copiedFiles));

					if (TrackTime != null)
						TrackTime(-1);
				}

				_IsWriting = false;
				if (_Aborted)
				{
					_Aborted = false;
					if (WriteComplete != null)
						WriteComplete(2);
				}
				else if (WriteComplete != null)
					WriteComplete(1);
			}
			catch (Exception)
			{
				_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
				_IsWriting = false;
				if (WriteError != null)
					WriteError(_ErrorCode);
			}
			finally
			{
				// Runs on every exit, so a failed or aborted write discards the rest of the queue,
				// and callers must queue items again before retrying.
				_BurnFiles.Clear();
			}
		}

		/// <summary>
		/// Returns SUCCESS for a null entry. For a file, the folder part, up to and including the
		/// last separator, is created first; a DirectoryNotFoundException there means the drive is
		/// gone, while other errors are ignored and left for the copy to report.
		/// </summary>
		private int CopyFile(BurnFile burnFile)
		{
			if (burnFile != null)
			{
				if (burnFile.IsFile)
				{
					string destinationFolder = burnFile.DestinationFileName.Substring(0, burnFile.DestinationFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
					try
					{
						if (!System.IO.Directory.Exists(destinationFolder))
							System.IO.Directory.CreateDirectory(destinationFolder);
					}
					catch (DirectoryNotFoundException)
					{
						return DRIVE_NOT_FOUND;
					}
					catch (Exception)
					{
					}

					int attempts = 0;
					bool copied = false;
					string destinationFileName = burnFile.DestinationFileName;
					// File.Copy here never overwrites, and any copy failure other than
					// UnauthorizedAccessException is treated as a possible name clash. The drive
					// root is first probed with a temporary file; if the probe works, the name is
					// bumped through Helper.GetNewFileName ("a.jpg", then "a_2.jpg", "a_3.jpg")
					// for up to 50 tries, after which ACCESS_DENIED is returned.
					do
					{
						try
						{
							System.IO.File.Copy(burnFile.SourceFileName, destinationFileName, false);
							copied = true;
						}
						catch (UnauthorizedAccessException)
						{
							_ErrorCode = ErrorCode.ACCESS_DENIED;
							return ACCESS_DENIED;
						}
						catch (Exception)
						{
							// Make sure the drive can still be written before trying another name
							string root = System.IO.Path.GetPathRoot(destinationFileName);
							string testFilePath = root + Guid.NewGuid().ToString() + ".tmp";
							try
							{
								StreamWriter sw = new StreamWriter(testFilePath, true);
								sw.WriteLine(DateTime.Now.ToString());
								sw.Close();
								if (System.IO.File.Exists(testFilePath))
									System.IO.File.Delete(testFilePath);
							}
							catch (DirectoryNotFoundException)
							{
								return DRIVE_NOT_FOUND;
							}
							catch (IOException)
							{
								return DRIVE_NOT_FOUND;
							}
							catch (Exception)
							{
							}

							copied = false;
							destinationFileName = Helper.GetNewFileName(destinationFileName);
							attempts++;
						}
					} while (!copied && attempts < 50);
					if (!copied)
						return ACCESS_DENIED;
				}
				else
				{
					// Folder contents are copied with overwrite, so existing files are replaced
					// rather than renamed; IO failures map to DRIVE_NOT_FOUND and anything else to
					// ACCESS_DENIED.
					try
					{
						CopyDirectory(burnFile.SourceFileName, burnFile.DestinationFileName);
					}
					catch (DirectoryNotFoundException)
					{
						return DRIVE_NOT_FOUND;
					}
					catch (IOException)
					{
						return DRIVE_NOT_FOUND;
					}
					catch (Exception)
					{
						return ACCESS_DENIED;
					}
				}
			}
			return SUCCESS;
		}

	public bool CreateNewImage(String imageName)
	{
		return true;
	}

	/// <summary>
	/// Sizes come from DriveInfo in megabytes. Usable needs more than 1 MB free, and only a usable
	/// drive gets the write probe, which creates and deletes a temporary file on it. Erasable and
	/// ReadWrite are always true, and Protected always false.
	/// </summary>
	public MediaInfo GetMediaInfo(string media)
	{
		MediaInfo mediaInfo = new MediaInfo();
		DriveInfo driveInfo = new DriveInfo();

		ulong freeSpace = 0;
		ulong totalSpace = 0;
		driveInfo.GetDiscSpaceDetails(media, ref freeSpace, ref totalSpace);

		mediaInfo.FreeSpace = (long)freeSpace;
		mediaInfo.TotalSpace = (long)totalSpace;
		mediaInfo.UsedSpace = (long)(totalSpace - freeSpace);
		mediaInfo.Erasable = true;
		mediaInfo.Protected = false;
		mediaInfo.ReadWrite = true;

		if (mediaInfo.FreeSpace > 1)
		{
			mediaInfo.Usable = true;
		}
		else
		{
			mediaInfo.Usable = false;
		}
		if (mediaInfo.Usable)
		{
			mediaInfo.Writable = driveInfo.IsWritableDrive(media);
		}
		else
		{
			mediaInfo.Writable = false;
		}
		mediaInfo.System = driveInfo.IsSystemDrive(media);

		return mediaInfo;
	}



	public void GetUnitSpeeds(String unit, ref System.Collections.ArrayList cdSpeeds, ref System.Collections.ArrayList dvdSpeeds)
	{
	}

	public bool IsErasing
	{
		get
		{
			return false;
		}
	}

	public bool IsBurning
	{
		get
		{
			return _IsWriting;
		}
	}

	/// <summary>
	/// Both the letter and the ID are the given unit name; the description is the volume label read
	/// through DriveInfo.
	/// </summary>
	public UnitInfo GetUnitInfo(String unitName)
	{
		UnitInfo unitInfo = new UnitInfo();
		DriveInfo driveInfo = new DriveInfo();

		unitInfo.DriveLetter = unitName;
		unitInfo.DriveID = unitName;
		unitInfo.Description = driveInfo.GetVolumeName(unitName);

		return unitInfo;
	}

	public bool Initialized
	{
		get
		{
			return _Initialized;
		}
	}

	/// <summary>
	/// Returns the same collection on every call; nothing in this class adds to it.
	/// </summary>
	public UnitInfoCollection GetRecorders()
	{
		return _recorders;
	}

	public string Recorder
	{
		get
		{
			return _Recorder;
		}
		set
		{
			_Recorder = value;
		}
	}

	public bool CheckForDuplicates
	{
		get
		{
			return _CheckForDuplicates;
		}
		set
		{
			if (_CheckForDuplicates != value)
			{
				_CheckForDuplicates = value;
			}
		}
	}



	//
	// Abort the burn
	//
	public bool Abort(bool eraseContents, bool synchronousErase)
	{
		// Only raises the flag; WriteDisc acts on it after the file in progress, and the erase
		// arguments have no effect.
		_Aborted = true;
		return true;
	}

	//
	// Erase the media
	//
	public bool Erase(bool quickErase, bool synchronous)
	{
		return true;
	}
	//
	// Event that is generated to notify Prepare Burn progress
	// For Data Discs, this event notifies the overall addition of files/folders/tracks
	//
	public event NotifyWriteProgress PreparingBurn;

	//
	// Event that is generated to notify track progress during burn
	// For Data Discs, this event notifies the overall burn progress
	//
	public event NotifyWriteProgress TrackProgress;

	//
	// Event that is generated to notify the erase progress
	//
	public event NotifyEraseProgress EraseProgress;

	//
	// Event that is generated to notify the completion of media erase
	//
	public event NotifyOperationCompletionStatus EraseComplete;

	//
	// Event that is generated to notify the completion of the media writing
	//
	public event NotifyOperationCompletionStatus WriteComplete;

	//
	// Event that is generated when a media writing error occurs
	//
	public event NotifyErrorCode WriteError;

	//
	// Event that is generated when a media erase error occurs
	//
	public event NotifyErrorCode EraseError;

	//
	// Event that is generated when estimated time for track burning
	// is received
	//
	public event NotifyEstimatedTime TrackTime;

	//
	// Event that is generated when estimated time for closing the disc
	// is received
	//
	public event NotifyEstimatedTime ClosingDisc;

	//
	// Event that is generated when WRONG DRIVE is detected.
	//
	public event NotifyErrorCode WrongDiscInserted;

	/// <summary>
	/// Last failure reason, set by the Add methods and WriteDisc. It is never reset on success, so
	/// it is only meaningful after a call returns false or WriteError fires.
	/// </summary>
	private ErrorCode _ErrorCode;

	public ErrorCode GetErrorCode()
	{
		return _ErrorCode;
	}

	/// <summary>
	/// A relativeFolderPath containing ':' is used as given, e.g. "F:\backup" with "C:\pics\photos"
	/// gives "F:\backup\photos"; any other path is placed under Recorder, with a separator added if
	/// it lacks one.
	/// </summary>
	private string GetAbsolutePath(string sourceFolderName, string relativeFolderPath)
	{
		string absolutePath = String.Empty;

		if (relativeFolderPath.Length == 0 || relativeFolderPath.Equals("\\\\") || relativeFolderPath.Equals("\\"))
		{
			absolutePath = _Recorder + System.IO.Path.DirectorySeparatorChar.ToString();
			if (sourceFolderName.Length != 0)
				absolutePath += sourceFolderName.Substring(sourceFolderName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
		}
		else
		{
			if (relativeFolderPath.IndexOf(":") == -1)
			{
				if (relativeFolderPath[0] != System.IO.Path.DirectorySeparatorChar)
					absolutePath = _Recorder + System.IO.Path.DirectorySeparatorChar + relativeFolderPath;
				else
					absolutePath = _Recorder + relativeFolderPath;
			}
			else
			{
				absolutePath = relativeFolderPath;
			}

			if (absolutePath[absolutePath.Length - 1] != System.IO.Path.DirectorySeparatorChar)
			{
				absolutePath = absolutePath +
					sourceFolderName.Substring(sourceFolderName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			}
			else
			{
				absolutePath += sourceFolderName.Substring(sourceFolderName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			}
		}

		return absolutePath;
	}

	/// <summary>
	/// Recurses depth-first and appends a separator to Dst so entry names can be joined directly;
	/// files are overwritten, and any exception is rethrown for CopyFile to classify.
	/// </summary>
	private void CopyDirectory(string Src, string Dst)
	{
		try
		{
			if (Dst[Dst.Length - 1] != System.IO.Path.DirectorySeparatorChar)
				Dst = Dst + System.IO.Path.DirectorySeparatorChar;
			if (!System.IO.Directory.Exists(Dst))
				System.IO.Directory.CreateDirectory(Dst);

			string[] entries = System.IO.Directory.GetFileSystemEntries(Src);

			foreach (string entry in entries)
			{
				if (System.IO.Directory.Exists(entry))
					CopyDirectory(entry, Dst + System.IO.Path.GetFileName(entry));
				else
					System.IO.File.Copy(entry, Dst + System.IO.Path.GetFileName(entry), true);
			}
		}
		catch (Exception)
		{
			throw;
		}
	}

	/// <summary>
	/// The percentage is truncated by the int cast, e.g. 1 of 3 gives 33; with no tracks, no event
	/// is raised.
	/// </summary>
	private void AddProgress(int currentTrack, int totalTracks)
	{
		double percent = 0;

		if (totalTracks > 0)
		{
			percent = ((double)currentTrack / totalTracks);
			percent = percent * 100;

			if (PreparingBurn != null)
				PreparingBurn((int)percent, currentTrack);
		}
	}

	private void BurnProgress(int currentTrack, int totalTracks)
	{
		double percent = 0;
		if (totalTracks > 0)
		{
			percent = ((double)currentTrack / totalTracks);
			percent = percent * 100;

			if (TrackProgress != null)
				TrackProgress((int)percent, currentTrack);
		}
	}

	/// <summary>
	/// Resets erase progress to 0 before reporting the status, so a listener sees progress end
	/// before completion arrives.
	/// </summary>
	private void EraseCompleteStatus(uint status)
	{
		if (EraseProgress != null)
			EraseProgress(0);

		if (EraseComplete != null)
			EraseComplete(status);
	}
	}
}
