using System;
using System.Collections;
using System.IO;
using System.Threading;
using IXVEVO.CUE.Gallery.XPburn;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
 /// <summary>
 /// Wraps XPBurnCD behind IDiscWriter. Synchronous failures are stored in _ErrorCode and read
 /// through GetErrorCode rather than thrown. Burn and erase results arrive through events.
 /// </summary>
 internal class XPBurnWrapper:IDiscWriter
 {
	#region variables
	XPBurnCD _XPBurn;
	ErrorCode _ErrorCode;
	UnitInfoCollection _recorders = new UnitInfoCollection();
	string _Recorder= String.Empty;
	bool _Initialized = false;
	bool _CheckForDuplicates = true;
	bool _NewImageInitialized = false;
	bool _SessionStarted = false;
	Timer _Timer;
	uint _EraseStatus;
	/// <summary>
	/// Value passed to WriteComplete in place of the one non-zero burn status that
	/// WriteCompleteStatus forwards.
	/// </summary>
	private const int WRITEABORT = 2;

	#region Events
	public event NotifyWriteProgress PreparingBurn;
	public event NotifyWriteProgress TrackProgress;
	public event NotifyEraseProgress EraseProgress;
	public event NotifyOperationCompletionStatus EraseComplete;
	public event NotifyOperationCompletionStatus WriteComplete;
	public event NotifyErrorCode WriteError;
	public event NotifyErrorCode EraseError;
	public event NotifyEstimatedTime TrackTime;
	public event NotifyEstimatedTime ClosingDisc;
	public event NotifyErrorCode WrongDiscInserted;

	#endregion
	#endregion

	#region Write Proc

	/// <summary>
	/// If construction fails, _XPBurn stays null and Initialized is false. Callers must check
	/// Initialized first, because most members use _XPBurn without a null check.
	/// </summary>
	public XPBurnWrapper()
	{
		try
		{
			this.WrongDiscInserted = this.WrongDiscInserted;
			_XPBurn = new XPBurnCD();
			_Initialized = true;
		}
		catch (XPBurnException ex)
		{
			// SetWrapperError expects the message to hold the numeric XP error code as text.
			SetWrapperError(ex.Message);
			_Initialized = false;
		}
		catch (Exception)
		{
			// Non-XP exceptions go through the same mapping using the general XP code, which ends
			// as UNEXPECTED_ERROR.
			SetWrapperError(((int)XPburn.ErrorCode.XP_ERROR_GENERAL).ToString());
			_Initialized = false;
		}
	}


	/// <summary>
	/// Releases engine resources only when construction got as far as creating the engine.
	/// </summary>
	~XPBurnWrapper()
	{
		if (_XPBurn != null)
		{
			_XPBurn.CleanUpResources();
		}
	}

	public bool Initialized
	{
		get { return _Initialized; }

	}
	#endregion
	#region Public Members

	/// <summary>
	/// Refused while burning or erasing. It sets BurnerDrive, so later engine calls target this
	/// unit until another call changes it. Any failure is reported as DISC_INUSE_ERROR.
	/// </summary>
	public bool Eject(String unit)
	{ 
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			return false;
		}
		if (_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return false;
		}
		try
		{
			_XPBurn.BurnerDrive = unit;
			_XPBurn.Eject();
		}
		catch (Exception ex)
			{
				ex.Equals(ex);
				_ErrorCode = ErrorCode.DISC_INUSE_ERROR;
				return false;
		}
		return true;
	}
	public String Recorder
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

	/// <summary>
	/// Indicates if duplicate objects are not included in the image
	/// </summary>
	public bool CheckForDuplicates
	{
		get{return _CheckForDuplicates;}
		set
		{ 
				if(_CheckForDuplicates != value)
				{
					_CheckForDuplicates = value;
				}
		}

	}
	/// <summary>
	/// Indicates if the media is being erased
	/// </summary>
	public bool IsErasing
	{
		get
		{
			return (_XPBurn != null
				&& _XPBurn.IsErasing);
		}
	}

	/// <summary>
	/// Indicates if the media is being burnt
	/// </summary>
	public bool IsBurning
	{
		get
		{
			return (_XPBurn != null
				&& _XPBurn.IsBurning);
		}
	}

	/// <summary>
	/// Start a burn session on a media
	/// </summary>
	/// <param name="media">Medium to start burn session</param>
	/// <returns>True if successful false otherwise</returns>
	public bool StartSession(MediaKind media)
	{
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS	;
			return false;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return false;
		}
		if(media != MediaKind.CDRW)
		{
			_ErrorCode = ErrorCode.INVALID_ARGUMENT;
			return false;
		}
		if(_Recorder == null 
			|| _Recorder.Length ==0)
		{
			_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
			return false;
		}
		_SessionStarted = true;
		return true;
	}

	/// <summary>
	/// Stops the current burn session
	/// </summary>
	/// <returns>True if operation successful false otherwise</returns>
	public bool EndSession()
	{
		// Clearing both flags means the next write needs StartSession and then CreateNewImage
		// again.
		_NewImageInitialized = false;
		_SessionStarted = false;
		return true;
	}

	public ErrorCode GetErrorCode()
	{
		return _ErrorCode;
	}

	/// <summary>
	/// Adds a folder to the list of folders to be written to the medium
	/// </summary>
	/// <param name="folderName">Name of the folder to be added</param>
	/// <returns>True if successful false otherwise</returns>
	public bool AddFolder(String folderName)
	{
		if(!ValidateForWrite())
		{
			return false;
		}
		
		try
		{
			return _XPBurn.AddFolderToDisc(folderName);
		}
		catch(System.IO.DirectoryNotFoundException ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
            return false;
         }
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			return false;
		}
	}
	public bool AddFolder(String folderName,
		String relativeFolderPath)
	{
		if(!ValidateForWrite())
		{
			return false;
		}
		try
		{
			return _XPBurn.AddFolderToDisc(folderName, relativeFolderPath);
		}
		catch(System.IO.DirectoryNotFoundException ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
            return false;
         }
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			return false;
		}
	}
	/// <summary>
	/// Adds a number of files to the the list of files to be written to the medium.
	/// The source file name and destination file names are specified as array lists
	/// </summary>
	/// <param name="sourceFileNames">array list containing names of files to be added</param>
	/// <param name="destinationFileNames">array list containing names of files to the added files as to be named in the image.
	/// The path must be specified as the root may be different
	/// </param>
	public bool AddFiles(ArrayList sourceFileNames,
		ArrayList destinationFileNames)
	{
		if(!ValidateForWrite())
		{
			return false;
		}

		String fileName = String.Empty;
		String destinationFileName = String.Empty;
		try
		{
			// Entries are paired by index, so destinationFileNames needs at least as many items as
			// sourceFileNames. A shorter list throws inside the loop and is reported as
			// UNEXPECTED_ERROR. Files before the failing index have already been passed to
			// AddFileEx.
			for(int ndx =0; ndx < sourceFileNames.Count; ndx++)
			{
				destinationFileName = destinationFileNames[ndx].ToString();
				if(Path.GetPathRoot(destinationFileName).Length > 1)
				{
					fileName =  Path.GetFileName(destinationFileName);
				}
				try
				{
					_XPBurn.AddFileEx(sourceFileNames[ndx].ToString(),
						destinationFileName);
				}
				catch(FileNotFoundException ex)
				{
					ex.Equals(ex);
                    _ErrorCode = ErrorCode.FILE_NOT_FOUND;
					return false;
				}
			}
			return true;
		}
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			return false;
		}
		
	}

	/// <summary>
	/// Add a file to teh list of files to be written to the medium
	/// </summary>
	/// <param name="srcFileName">File name to be added with full path name</param>
	/// <param name="relativeFileName">Relative path of the file from the root</param>
	/// <returns>True if successful false otherwise</returns>
	public bool AddFile(String srcFileName,
		String relativeFileName)
	{
		if(!ValidateForWrite())
		{
			return false;
		}
		try
		{
			// File.Exists is also false for a null or inaccessible path, so those cases report
			// FILE_NOT_FOUND without calling the engine.
			if(File.Exists(srcFileName))
			{
				ArrayList fileList = new ArrayList();
				fileList.Add(srcFileName);
				// When the source equals the relative name, the file goes to the root: the
				// directory separator (for example "\" on Windows) is passed as the folder.
				if(srcFileName.Equals(relativeFileName))
				{
					return AddFiles(fileList,
						Path.DirectorySeparatorChar.ToString());
				}
				else
				{
					ArrayList relativeFiles = new ArrayList();
					relativeFiles.Add(relativeFileName);
					return AddFiles(fileList,
						relativeFiles);
				}
			}
			else
			{
				_ErrorCode = ErrorCode.FILE_NOT_FOUND;
				return false;
			}
		}
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			return false;
		}
	}

	/// <summary>
	/// Add a number of files to the list files to be written to the medium. The source file name is 
	/// specified as array lists. All files specified in the array will be added to 
	/// the same folder male
	/// </summary>
	/// <param name="srcFileNames">Array list containing names of the files to be added</param>
	/// <param name="relativeFolderPath">Destination folder to be added with the root path</param>
	/// <returns>True if the operation was successful, false otherwise</returns>
	public bool AddFiles(ArrayList srcFileNames,
		String relativeFolderPath)
	{
		if(!ValidateForWrite())
		{
			return false;
		}
		try
		{
			return _XPBurn.AddFilesEx(srcFileNames,
				relativeFolderPath);
		}
		catch(FileNotFoundException ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.FILE_NOT_FOUND;
			return false;
		}
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			return false;
		}
	}

	/// <summary>
	/// Write the image to the disc
	/// </summary>
	/// <param name="simulateWrite">Indicates if this is a simulated write</param>
	/// <param name="speed">Speed at which to write</param>
	public void WriteDisc(bool simulateWrite,
		int speed)
	{
		// Returns nothing. Validation failures, engine errors and completion all come back through
		// WriteError and WriteComplete.
		if(!ValidateForWrite())
		{
			if (WriteError != null)
				WriteError(_ErrorCode);
			return;
		}
		// Other calls such as GetMediaInfo, Eject and recorder enumeration move BurnerDrive, so it
		// is reset to the chosen recorder here.
		_XPBurn.BurnerDrive = _Recorder;
		// attach the progress events
		_XPBurn.AddProgress -= new NotifyCDProgress(AddProgress);
		_XPBurn.AddProgress += new NotifyCDProgress(AddProgress);
		_XPBurn.BlockProgress -= new NotifyCDProgress(BurnProgress);
		_XPBurn.BlockProgress += new NotifyCDProgress(BurnProgress);
	
		// Attach the completion event
		_XPBurn.BurnComplete  -=  new NotifyCompletionStatus(WriteCompleteStatus);
		_XPBurn.BurnComplete += new NotifyCompletionStatus(WriteCompleteStatus);

		//Attach the estimated time events
		if (TrackTime != null)
		{
			_XPBurn.PreparingBurn -= new XPburn.NotifyEstimatedTime(TrackTime);
			_XPBurn.PreparingBurn += new XPburn.NotifyEstimatedTime(TrackTime);
		}

		if (ClosingDisc != null)
		{
			_XPBurn.ClosingDisc -= new XPburn.NotifyEstimatedTime(ClosingDisc);
			_XPBurn.ClosingDisc += new XPburn.NotifyEstimatedTime(ClosingDisc);
		}


		_XPBurn.RecordingError -=new NotifyError(_XPBurn_RecordingError);
		_XPBurn.RecordingError += new NotifyError(_XPBurn_RecordingError);

		// Start the burn.

		try
		{
			// Only XPBurnException is handled here; other exceptions reach the caller.
			_XPBurn.RecordDiscEx(simulateWrite,
				true);
		}
		catch(XPBurnException ex)
		{
			SetWrapperError(ex.Message);
			if (WriteError != null)
				WriteError(_ErrorCode);
		}
	}
	
	/// <summary>
	/// Create a new image to be burnt on the media. If an existing image exists it is eliminated and a new image is created
	/// </summary>
	/// <param name="imageName">Name of the image to be burnt</param>
	/// <returns>Returns true if the operation was successful false otherwise</returns>
	public bool CreateNewImage(String imageName)
	{
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			return false;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return false;
		}
		// Requires StartSession first. The image name becomes the volume name, and the flag set
		// below gates every add and write.
		if(_Recorder== null)
		{
			_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
			_NewImageInitialized = false;
			return false;
		}
		if(!this._SessionStarted)
		{
			_NewImageInitialized = false;
			_ErrorCode = ErrorCode.SESSION_NOT_STARTED;
			return false;
		}
		try
		{
			_XPBurn.VolumeName = imageName;
			_NewImageInitialized = true;
			return true;
		}
		catch(Exception)
		{
			_NewImageInitialized = false;
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			return false;
		}
	}
	/// <summary>
	/// get properties about the a medium
	/// </summary>
	/// <param name="unit">Unit for which media is to be queried</param>
	/// <returns>MediaInfo structure containing media properties</returns>
	public MediaInfo GetMediaInfo(String media)
	{
		// Every failure returns a default MediaInfo, so callers must read GetErrorCode. This call
		// also moves BurnerDrive to the given unit.
		MediaInfo mediaInfo = new MediaInfo();
		if(media == null
			|| media.Length == 0)
		{
			_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
			return mediaInfo;
		}
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			return mediaInfo;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return mediaInfo;
		}
		try
		{
			_XPBurn.BurnerDrive = media;
			XPburn.Media xpMedia = _XPBurn.MediaInfo;
			mediaInfo.Blank = xpMedia.isBlank;
			// Erasable mirrors isReadWrite.
			mediaInfo.Erasable = xpMedia.isReadWrite;
			mediaInfo.ReadWrite = xpMedia.isReadWrite;
			mediaInfo.Writable= xpMedia.isWritable;
			mediaInfo.Usable = xpMedia.isUsable;
			mediaInfo.FreeSpace = xpMedia.FreeSpace;
			mediaInfo.TotalSpace = xpMedia.TotalSpace;
			// Derived value in the engine's units, for example total 700 and free 200 give used
			// 500.
			mediaInfo.UsedSpace = mediaInfo.TotalSpace- mediaInfo.FreeSpace;	
			// Disc follows the recorder type, not the inserted disc. It stays at its default for
			// any type other than CDR or CDRW.
			if(_XPBurn.RecorderType == XPburn.RecorderType.CDR)
			{
				mediaInfo.Disc = MediaKind.CDR;
			}
			if(_XPBurn.RecorderType == XPburn.RecorderType.CDRW)
			{
				mediaInfo.Disc = MediaKind.CDRW;
			}
		}
		catch(XPBurnException ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.DISC_INUSE_ERROR;
		}
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
		}

		return mediaInfo;
	}

	/// <summary>
	/// Appends to the caller's lists without clearing them, so two calls leave eight CD entries.
	/// The third slot holds the engine write speed and the others hold -1. dvdSpeeds is left
	/// unchanged.
	/// </summary>
	public void GetUnitSpeeds(String unit,
		ref ArrayList cdSpeeds,
		ref ArrayList dvdSpeeds)
	{
		if(unit == null
			|| unit.Length == 0)
		{
			_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
			return ;
		}
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			return ;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return ;
		}
		try
		{
			_XPBurn.BurnerDrive = unit;
			cdSpeeds.Add(-1);
			cdSpeeds.Add(-1);
			cdSpeeds.Add(Convert.ToInt32(_XPBurn.WriteSpeed));
			cdSpeeds.Add(-1);
		}
		catch(Exception ex)
		{
			ex.Equals(ex);
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
		}
	}
	
	/// <summary>
	/// Get information about the recorder
	/// </summary>
	/// <param name="unit">Logical recorder name for which information is to be assembled</param>
	/// <returns>UnitInfo Structure containing unit information</returns>
	public UnitInfo GetUnitInfo(String unitName)
	{
		UnitInfo ui = new UnitInfo();
		if(unitName == null
			|| unitName.Length == 0)
		{
			_ErrorCode = ErrorCode.UNIT_NOT_FOUND;
			return ui;
		}
		_XPBurn.BurnerDrive = unitName;

		ArrayList cdSpeeds;
		
		// These are the UnitInfo's own lists, so GetUnitSpeeds fills ui.CDSpeeds directly.
		cdSpeeds = ui.CDSpeeds;
		ArrayList dvdSpeeds = ui.DVDSpeeds;
		GetUnitSpeeds(unitName,
			ref cdSpeeds,
			ref dvdSpeeds);

		ui.Description = _XPBurn.Vendor + " " + _XPBurn.ProductID;
		ui.DriveID = unitName;
		// DriveID and DriveLetter both hold the unit name.
		ui.DriveLetter = unitName;
		// Add the supported types if any
		ArrayList types = GetSupportingTypes();
		foreach(UnitKind kind in types)
		{
			ui.SupportingKinds.Add(kind);
		}
		// Unit stays NONE unless the recorder type is CDR or CDRW.
		if(ui.SupportingKinds.Count >0)
		{
			ui.Unit = UnitKind.CD;
		}

		return ui;
	}
	
	/// <summary>
	/// Get properties of all the recorders available in the system
	/// </summary>
	/// <returns>Returns an array list of UnitInfo structure containing recorder information</returns>
	public UnitInfoCollection GetRecorders()
	{
		// Always returns the same collection instance. A busy engine leaves the previous contents
		// in place; otherwise they are rebuilt, and references returned earlier see the new list.
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			return _recorders;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return _recorders;
		}
		this.EnumerateRecorders();
		if(_recorders.Count ==0)
		{
			_ErrorCode = ErrorCode.UNIT_NOT_FOUND;
		}
		return _recorders;

	}

	/// <summary>
	/// Abort a write or an erase operation
	/// </summary>
	/// <param name="eraseContents">Indicates if the media is erasable the disc is erased after 
	/// aborting the operation. Invalid if the media is not erasable unit</param>
	/// <param name="synchronousErase">Indicates if the erase operation is synchronous. This field is invalid if the
	/// writing is in progress. If this is an asynchronous erase the caller must keep the hInstance field valid until
	/// EraseComplete or error event is returned</param>
	public bool Abort(
		bool eraseContents,
		bool synchronousErase)
	{ 
		// Only sets the engine's abort flag and returns at once. The outcome arrives through the
		// completion events.
		_XPBurn.UserAborted = true;
		return true;
	} 

	/// <summary>
	/// Erase the media
	/// </summary>
	/// <param name="quickErase">Indicates if a quick erase is to be perform</param>
	/// <param name="synchronous">Indicates if the erase is to be synchronous</param>
	/// <returns>True if the erase operation succeeded</returns>
	public bool Erase(bool quickErase,
		bool synchronous)
	{ 
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			if (EraseError != null)
			{
				EraseError(ErrorCode.BURN_IN_PROGRESS);
			}
			return false;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			if (EraseError != null)
			{
				EraseError(ErrorCode.ERASE_IN_PROGRESS);
			}
			return false;
		}
		// Attach the completion event
		_XPBurn.EraseComplete  -=  new NotifyCompletionStatus(EraseCompleteStatus);
		_XPBurn.EraseComplete += new NotifyCompletionStatus(EraseCompleteStatus);
		try
		{
			if(quickErase)
			{
				_XPBurn.Erase(EraseKind.QUICK,
					synchronous);
			}
			else
			{
				_XPBurn.Erase(EraseKind.FULL,
					synchronous);
			}
		}
		catch(XPBurnException ex)
		{
			SetWrapperError(ex.Message);
			if (EraseError != null)
				EraseError(_ErrorCode);
			return false;
		}
		// Asynchronous erase: a timer first fires after 100 ms and then every 100 ms, raising
		// EraseProgress while the engine is still erasing. EraseCompleteStatus disposes it.
		if(!synchronous)
		{
			TimerCallback timerDelegate = new TimerCallback(CheckEraseStatus);
			_Timer = new Timer(timerDelegate,this,100, 100);	
		}
		else
		{
			// Synchronous erase: progress 0 is raised, then EraseComplete(0) after a 2 s pause on
			// the caller's thread. The pause happens only when EraseComplete has subscribers.
			if (EraseProgress != null)
			{
				EraseProgress(0);
			}
			if (EraseComplete != null)
			{
				Thread.Sleep(2000);
				EraseComplete(0);
			}
		}
		
		return true;

	}
	#endregion
	#region Private Members
	/// <summary>
	/// private members
	/// </summary>
	private void EnumerateRecorders()
	{ 
		ArrayList recorderList = _XPBurn.RecorderDrives;
		string unit = String.Empty;
		// Cleared before refilling. Afterwards BurnerDrive points at the last recorder listed.
		_recorders.Clear();
		for(int ndx = 0; ndx < recorderList.Count; ndx ++)
		{
			unit = recorderList[ndx].ToString();
			_XPBurn.BurnerDrive = unit;
			UnitInfo ui = this.GetUnitInfo(unit);
			_recorders.Add(ui);
		}
	}

	private ArrayList GetSupportingTypes()
	{ 
		ArrayList types = new ArrayList();
		if(_XPBurn.RecorderType == XPburn.RecorderType.CDR)
		{
			types.Add(UnitKind.CDR);
		}
		if(_XPBurn.RecorderType == XPburn.RecorderType.CDRW)
		{
			types.Add(UnitKind.CDRW);
		}
		return types;
	} 
	private void SetWrapperError(String xpError)
	{
		// Maps a numeric XP code given as text to a wrapper code. Several XP codes share one
		// wrapper code, and unknown values become UNEXPECTED_ERROR. Convert.ToInt32 turns null
		// into 0 and throws FormatException for non-numeric text.
		switch (Convert.ToInt32(xpError))
		{
		case (int)XPburn.ErrorCode.XP_ERROR_FILE_DOESNT_EXIST	:
			_ErrorCode = ErrorCode.FILE_NOT_FOUND;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_API_NOTFOUND:
			_ErrorCode = ErrorCode.API_NOTFOUND;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_DISC_NOT_RECOGNIZED	:
			_ErrorCode = ErrorCode.UNSUPPORTED_FORMAT;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_DISC_NOT_REWRITABLE	 :
			_ErrorCode = ErrorCode.MEDIA_IS_NOT_CDRW;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_DISC_READ_ERROR	:
			_ErrorCode = ErrorCode.MEDIA_IN_USE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_DISC_NOT_REWRITABLEE	:
			_ErrorCode = ErrorCode.MEDIA_IS_NOT_CDRW;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_GET_INFO_RW	:
			_ErrorCode = ErrorCode.MEDIA_READ_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_GENERAL	:
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_INVALID_ARGUMENT	:
			_ErrorCode = ErrorCode.INVALID_ARGUMENT;
			break;
		case (int) XPburn.ErrorCode.XP_ERROR_NO_IMAGE		 :
			_ErrorCode = ErrorCode.NO_SPACE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_INITPROC1		:
			_ErrorCode = ErrorCode.CAN_NOT_INITILIZE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_INITPROC2		 :
			_ErrorCode = ErrorCode.CAN_NOT_INITILIZE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_INITPROC3	 :
			_ErrorCode = ErrorCode.USER_CANCEL_THE_OPERATION;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_INITPROC4	 :
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_NODISC		:
			_ErrorCode = ErrorCode.NO_DISC_IN_THE_DEVICE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_MEDIA_TYPE_DIFFERENT	 :
			_ErrorCode = ErrorCode.MEDIA_TYPE_MISMATCH;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_INVALIDPARAM	 :
			_ErrorCode = ErrorCode.INVALID_ARGUMENT;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_NOT_READY		:
			_ErrorCode = ErrorCode.DEVICE_NOTACCESSIBLE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_INVALID_CD_DRIVE_ID	:
			_ErrorCode = ErrorCode.DEVICE_IS_NOT_FOUND_OR_REMOVED;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_ADDTRK_INVALID_FILENAME	 :
			_ErrorCode = ErrorCode.TRACK_LOADING_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_ADDERROR		 :
			_ErrorCode = ErrorCode.NOT_INITIALIZED;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_ADDTRACK		 :
			_ErrorCode = ErrorCode.NOT_INITIALIZED;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_ADDFILE_INVALID_PATH_NAME	:
			_ErrorCode = ErrorCode.ERROR_IN_ACCESSING_FILES;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_EXIT		 :
			_ErrorCode = ErrorCode.ERROR_IN_WRITING_IMAGE_FILE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_READ_ERROR	:
			_ErrorCode = ErrorCode.MEDIA_READ_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_ERROR			:
			_ErrorCode = ErrorCode.NOT_INITIALIZED;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_PREPAREIMAGE	:
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_NO_SPACE:
			_ErrorCode = ErrorCode.NO_SPACE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_DISC_NOT_FINALIZED	:
			_ErrorCode = ErrorCode.NO_NEW_IMAGE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNKNOWN_MEDIA_TYPE	:
			_ErrorCode = ErrorCode.UNSUPPORTED_FORMAT;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_INUSE_ERASE_SESSION	:
			_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_STSETPRINTIDROYALTIES	:
			_ErrorCode = ErrorCode.UNSUPPORTED_FORMAT;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_INUSE_ERASE_SESSION2	:
			_ErrorCode = ErrorCode.DISC_INUSE_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_MEDIA_NOT_INSERTED	:
			_ErrorCode = ErrorCode.NO_DISC_IN_THE_DEVICE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_ADDFILE_EXIST		:
			_ErrorCode = ErrorCode.ALREADY_EXIST;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_TISBOXIFOPEN		:
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_BURNCD_DISC_CHARACTERISTIC_MISMATCH:
			_ErrorCode = ErrorCode.MEDIA_IN_USE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_INVALID_CD_DRIVE_ID2	:
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_CHOOSETRACK	 :
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_MEDIA_CLOSED		:
			_ErrorCode = ErrorCode.NO_SPACE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_UNIT_MEDIA_IS_NOT_WRITABLE	 :
			_ErrorCode = ErrorCode.MEDIA_NOT_WRITABLE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_NO_SPACE		 :
			_ErrorCode = ErrorCode.NO_SPACE;
			break;
		case (int)XPburn.ErrorCode.XP_ERROR_MEDIA_NOT_WRITABLE	 :
			_ErrorCode = ErrorCode.MEDIA_NOT_WRITABLE;
			break;		
		case (int)XPburn.ErrorCode.XP_ERROR_REGIONINFORMATION	 :
			_ErrorCode = ErrorCode.API_NOTFOUND;
			break;
		default :
			_ErrorCode = ErrorCode.UNEXPECTED_ERROR;
			break;
		}
	}

	/// <summary>
	/// Checks run in this order: recorder, session, image, then busy. A missing session is
	/// therefore reported before a running burn. An empty recorder string passes this check.
	/// </summary>
	private bool ValidateForWrite()
	{
		// See if a valid recoreder has been specified
		if(_Recorder == null)
		{
			_ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
			return false;
		}
		// See if the write session has been started
		if(!_SessionStarted)
		{
			_ErrorCode = ErrorCode.SESSION_NOT_STARTED;
			return false;
		}
		// See if a new image has been initialized
		if(!_NewImageInitialized)
		{
			_ErrorCode = ErrorCode.NO_NEW_IMAGE;
			return false;
		}
		// See if any write or erase is in process
		if(_XPBurn.IsBurning)
		{
			_ErrorCode = ErrorCode.BURN_IN_PROGRESS;
			return false;
		}
		if(_XPBurn.IsErasing)
		{
			_ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
			return false;
		}
		return true;

	}

	#endregion



	#region CallBacks
	/// <summary>
	/// The engine reports recording errors as numeric code strings, which are mapped before
	/// WriteError is raised.
	/// </summary>
	private void _XPBurn_RecordingError(String error)
	{
		SetWrapperError(error);
		if (this.WriteError != null)
			this.WriteError(_ErrorCode);
	}
	/// <summary>
	/// Callback for track progress notification
	/// </summary>
	/// <param name="currentTrack">Track being written currently</param>
	/// <param name="totalTracks">Total number of tracks to be written</param>
	private void AddProgress(int currentTrack,
		int totalTracks)
	{
		double percentage =0;
		if(totalTracks > 0)
		{
			// For example, track 3 of 4 gives 75. The int cast truncates, so 1 of 3 gives 33. A
			// total of zero or less raises no event.
			percentage = (double)currentTrack/(double) totalTracks;
			percentage *=100;
		if(this.PreparingBurn != null)
			{this.PreparingBurn((int)percentage,
				 currentTrack);}

		}
	}

	private void WriteCompleteStatus(uint status)
	{
		// The file stream is closed for every status. Only 0 and the status below raise
		// WriteComplete; any other status raises nothing here.
		_XPBurn.CloseFileSteam();
		if(0x8004020D == status)
		{
			if(this.WriteComplete != null)
				this.WriteComplete(WRITEABORT);
		}
		if(status ==0)
		{
			if(this.WriteComplete != null)
				this.WriteComplete(status);
		}
	}
	/// <summary>
	/// Callback for block progress notification
	/// </summary>
	/// <param name="currentBlock">Current block being written</param>
	/// <param name="totalBlocks">Total number of blocks to be written</param>
	private void BurnProgress(int currentBlock,
		int totalBlocks)
	{
		double percentage =0;
		if(totalBlocks >0)
		{
			// For example, block 150 of 600 gives 25.
			percentage = (double)currentBlock/(double) totalBlocks;
		percentage *=100;
		if(this.TrackProgress != null)
			{this.TrackProgress((int)percentage,
				currentBlock);}
		}
	}

		
		/// <summary>
		/// Runs on its own thread, so subscribers get these calls off the caller's thread. It
		/// raises progress 0 once, then 600 more times at 100 ms intervals (about 60 s), then
		/// progress 1, and finally EraseComplete with the stored status.
		/// </summary>
		private void RaiseEvents()
		{
			if(EraseProgress != null)
				EraseProgress(0);
			for(int ndx = 0; ndx < 600; ndx++)
			{
				Thread.Sleep(100);
				if(EraseProgress != null)
					EraseProgress(0);
			}
			if(EraseProgress != null)
				EraseProgress(1);
			
			if(EraseComplete != null)
				EraseComplete(_EraseStatus);
		}
	/// <summary>
	/// Callback for erase complete notification
	/// </summary>
	/// <param name="status">Status of current erase operation</param>
	private void EraseCompleteStatus (uint status)
	{
		if(_Timer!= null)
		{
			// Disposed first so timer progress stops before the delayed reporting begins.
			_Timer.Dispose();
		}
		// Stored before the thread starts so RaiseEvents reads this erase's status.
		_EraseStatus = status;
		Thread eraseEvents = new Thread(new ThreadStart(this.RaiseEvents));
		eraseEvents.Start();
	}

	/// <summary>
	/// Timer callback raising erase progress while the erase is running
	/// </summary>
	/// <param name="state">State object passed by the timer</param>
	private  void CheckEraseStatus(Object state)
	{
		// Runs on a thread-pool thread, so EraseProgress may arrive on a thread other than the
		// caller's.
		if(_XPBurn.IsErasing)
		{
			if(EraseProgress != null)
				EraseProgress ( 0);
			}
		
	}
	#endregion

}
}
