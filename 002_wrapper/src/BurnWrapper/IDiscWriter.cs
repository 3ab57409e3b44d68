using System; 
using System.Collections; 

namespace IXVEVO.CUE.Gallery.BurnWrapper
{ 
	/// <summary>
	/// Levels of burning attempted using the burn engines
	/// </summary>
	public enum BurnEngine
	{

		/// <summary>
		/// Members are numbered 0 to 4 by position, so reordering them changes any stored integer
		/// value.
		/// </summary>
		PRIMO_SDK ,
		XPBURN,
		HARDDRIVE,
		BOTH,
		NERO
}

	/// <summary>
	/// Error code used by the wrapper
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>
		/// Numbered implicitly from 0. SUCCESS is also the value of an ErrorCode field that was
		/// never set.
		/// </summary>
		SUCCESS  ,
		SESSION_NOT_STARTED  ,
		NOT_INITIALIZED    , 
		INVALID_ARGUMENT ,
		UNEXPECTED_ERROR ,
		BAD_UNIT  ,
		UNIT_NOT_READY ,
		MEDIA_READ_ERROR  ,
		MEDIA_NOT_WRITABLE    ,
		ALREADY_EXIST ,
		NO_SPACE ,
		TRACK_LOADING_ERROR ,
		/// <summary>
		/// HardDiscWrapper also reports a missing source file with this code.
		/// </summary>
		DIRECTORY_NOT_FOUND ,
		PATH_TOO_LONG ,
		DISC_INUSE_ERROR  ,
		RECORDER_NOT_SPECIFIED  ,
		FILE_NOT_FOUND  ,
		NOT_IMPLEMENTED  ,
		NOT_READABLE   ,
		/// <summary>
		/// Pinned to 20, so 19 is unused and the members after it run from 21 to 43. Inserting one
		/// member above this line renumbers only the ones above it; a second insertion would give
		/// NOT_READABLE the same value as LICENCE_EXPIRED.
		/// </summary>
		LICENCE_EXPIRED = 20 ,
		MEDIA_TYPE_MISMATCH  ,
		API_NOTFOUND  ,
		UNSUPPORTED_FORMAT  ,
		UNIT_NOT_FOUND  ,
		MEDIA_IN_USE  ,
		MEDIA_IS_NOT_CDRW  ,
		NO_NEW_IMAGE  ,
		ERASE_IN_PROGRESS  ,
		BURN_IN_PROGRESS   ,
		DLL_NOT_FOUND   ,
		ENTRY_POINT_DLL_NOT_FOUND  ,
		CANNOT_PROCEED  ,
		ERROR_IN_ACCESSING_FILES  ,
		ERROR_IN_WRITING_IMAGE_FILE ,
		CAN_NOT_INITILIZE  ,
		USER_CANCEL_THE_OPERATION  ,
		/// <summary>
		/// Value 37. HardDiscWrapper raises this through WriteError when the target drive cannot be
		/// reached, while GetErrorCode then returns DEVICE_NOTACCESSIBLE (39).
		/// </summary>
		NO_DISC_IN_THE_DEVICE  ,
		DEVICE_IS_NOT_FOUND_OR_REMOVED  ,
		DEVICE_NOTACCESSIBLE  ,
		/// <summary>
		/// Value 40. This is unrelated to the private ACCESS_DENIED result code (0) in
		/// HardDiscWrapper.
		/// </summary>
		ACCESS_DENIED,
		/// <summary>
		/// These last members use a different naming style. New members are only safe at the end,
		/// since anything inserted earlier shifts every later value.
		/// </summary>
		BlankMedia,
		NoCartridge,
		NoBlankMedia
	}

	/// <summary>
	/// Describes the status of a burn operation
	/// </summary>
	public enum BurnStatus
	{
		/// <summary>
		/// NEW is pinned to 0, so it is also the value of an unset BurnStatus. The others follow as
		/// 1 to 3.
		/// </summary>
		NEW = 0 , 
		BURNINPROGRESS  ,BURNSUCCESSFULLY , NONE 
	}
	
	/// <summary>
	/// Internal, so code outside this assembly only sees the public implementing classes. Calls
	/// report success as bool, with detail from GetErrorCode. WriteDisc returns nothing, so its
	/// outcome comes only through WriteComplete or WriteError.
	/// </summary>
	internal  interface IDiscWriter
	{
		
		/// <summary>
		/// Start a burn session on a media
		/// </summary>
		/// <param name="media">Medium to start burn session</param>
		/// <returns>True if successful false otherwise</returns>
		bool StartSession(MediaKind media); 

		/// <summary>
		/// Stops the current burn session
		/// </summary>
		/// <returns>True if operation successful false otherwise</returns>
		bool EndSession();

		/// <summary>
		/// Get properties of all the recorders available in the system
		/// </summary>
		/// <returns>Returns an array list of UnitInfo structure containing recorder information</returns>
		UnitInfoCollection GetRecorders();
		/// <summary>
		/// Create a new image to be burnt on the media. If an existing image exists it is eliminated and a new image is created
		/// </summary>
		/// <param name="imageName">Name of the image to be burnt</param>
		/// <returns>Returns true if the operation was successful false otherwise</returns>
		bool CreateNewImage(String imageName);
		/// <summary>
		/// Adds a folder to the list of folders to be written to the medium
		/// </summary>
		/// <param name="folderName">Name of the folder to be added</param>
		/// <returns>True if successful false otherwise</returns>
		bool AddFolder(String folderName); 
		/// <summary>
		/// Adds a folder to the list of folders to be written to the medium
		/// </summary>
		/// <param name="folderName">Name of the folder to be added</param>
		/// <param name="relativeFolderPath">Relative path of the folder to be added. The specified path will specify full path of the folder written in the image</param>
		/// <returns>True if successful false otherwise</returns>
		bool AddFolder(String folderName,
			String relativeFolderPath);
		/// <summary>
		/// Add a file to teh list of files to be written to the medium
		/// </summary>
		/// <param name="sourceFileName">File name to be added with full path name</param>
		/// <param name="relativeFileName">Relative path of the file from the root</param>
		/// <returns>True if successful false otherwise</returns>
		bool AddFile(String sourceFileName, 
			String relativeFileName);
		/// <summary>
		/// Add a number of files to the list files to be written to the medium. The source file name is 
		/// specified as array lists. All files specified in the array will be added to 
		/// the same folder male
		/// </summary>
		/// <param name="sourceFileNames">Array list containing names of the files to be added</param>
		/// <param name="relativeFolderPath">Destination folder to be added with the root path</param>
		/// <returns>True if the operation was successful, false otherwise</returns>
		bool AddFiles(ArrayList sourceFileNames,
			String relativeFolderPath);
		/// <summary>
		/// Adds a number of files to the the list of files to be written to the medium.
		/// The source file name and destination file names are specified as array lists
		/// </summary>
		/// <param name="sourceFileNames">array list containing names of files to be added</param>
		/// <param name="destinationFileNames">array list containing names of files to the added files as to be named in the image.
		/// The path must be specified as the root may be different
		/// </param>
		bool AddFiles(ArrayList sourceFileNames, ArrayList destinationFileNames);
		/// <summary>
		/// get properties about the a medium
		/// </summary>
		/// <param name="unit">Unit for which media is to be queried</param>
		/// <returns>MediaInfo structure containing media properties</returns>
		MediaInfo GetMediaInfo(String unit);
		/// <summary>
		/// Get information about the recorder
		/// </summary>
		/// <param name="unit">Logical recorder name for which information is to be assembled</param>
		/// <returns>UnitInfo Structure containing unit information</returns>
		UnitInfo GetUnitInfo(String unit);
		/// <summary>
		/// Get the CD and DVD speeds supported by the recorder
		/// </summary>
		/// <param name="unit">The unit being polled</param>
		/// <param name="cdSpeeds">An array array containing four CD speeds supported by the drive in the sequence - Low, Average, High, Max</param>
		/// <param name="dvdSpeeds">An array array containing four DVD speeds supported by the drive in the sequence - Low, Average, High, Max</param>
		void GetUnitSpeeds(String unit,
			ref ArrayList cdSpeeds,
			ref ArrayList dvdSpeeds);
		/// <summary>
		/// Write the image to the disc
		/// </summary>
		/// <param name="simulateWrite">Indicates if this is a simulated write</param>
		/// <param name="speed">Speed at which to write</param>
		void WriteDisc(bool simulateWrite, int speed); 

		/// <summary>
		/// Abort a write or an erase operation
		/// </summary>
		/// <param name="eraseContents">Indicates if the media is erasable the disc is erased after 
		/// aborting the operation. Invalid if the media is not erasable unit</param>
		/// <param name="synchronousErase">Indicates if the erase operation is synchronous. This field is invalid if the
		/// writing is in progress. If this is an asynchronous erase the caller must keep the hInstance field valid until
		/// EraseComplete or error event is returned</param>
		bool Abort(
			bool eraseContents,
			bool synchronousErase);

		/// <summary>
		/// Erase the media
		/// </summary>
		/// <param name="quickErase">Indicates if a quick erase is to be perform</param>
		/// <param name="synchronous">Indicates if the erase is to be synchronous</param>
		/// <returns>True if the erase operation succeeded</returns>
		bool Erase(bool quickErase,
			bool synchronous);
		/// <summary>
		/// Eject the drive.
		/// </summary>
		/// <returns>True if the eject was successful</returns>
		bool Eject(String unit);
		/// <summary>
		/// Get the error code for the operation
		/// </summary>
		/// <returns>Error code resulting from the last operation</returns>
		ErrorCode GetErrorCode();

		/// <summary>
		/// Get or set the recorder being used to operate these methods
		/// </summary>
		String Recorder{get;set;}
		/// <summary>
		/// Indicates if duplicat objects are not included in the image
		/// </summary>
		bool CheckForDuplicates{get;set;}
		/// <summary>
		/// Indicates if the media is being erased
		/// </summary>
		bool IsErasing{get;}
		/// <summary>
		/// Indicates if the media is being burnt
		/// </summary>
		bool IsBurning {get;}

		/// <summary>
		/// Callback for track progress notification
		/// </summary>
		/// <param name="currentTrack">Track being written currently</param>
		/// <param name="totalTracks">Total number of tracks to be written</param>
		
		event NotifyWriteProgress PreparingBurn  ;
        /// <summary>
		/// Callback for block progress notification
		/// </summary>
		/// <param name="currentBlock">Current block being written</param>
		/// <param name="totalBlocks">Total number of blocks to be written</param>
		event NotifyWriteProgress TrackProgress ;
        /// <summary>
		/// Callback for erase progress notification
		/// </summary>
		/// <param name="status">Percentage of completion of erase operation</param>
		event  NotifyEraseProgress EraseProgress; 
		/// <summary>
		/// Callback for erase complete notification
		/// </summary>
		/// <param name="iCurrentProgress">Status of current erase operation</param>
		event  NotifyOperationCompletionStatus EraseComplete; 
		/// <summary>
		/// Callback for write complete notification
		/// </summary>
		/// <param name="iCurrentProgress">Status of current erase operation</param>
		event NotifyOperationCompletionStatus WriteComplete; 
		/// <summary>
		/// Callback for write error notification
		/// </summary>
		/// <param name="status">Status of current erase operation</param>
			event NotifyErrorCode WriteError;
		/// <summary>
		/// Callback for erase error notification
		/// </summary>
		/// <param name="iCurrentProgress">Status of current erase operation</param>
		event NotifyErrorCode EraseError;
		/// <summary>
		/// Callback for Calculation of Estimated time for current track
		/// </summary>
		/// <param name="estimatedTime">Estimated time to complete the track</param>
		event NotifyEstimatedTime TrackTime;
		/// <summary>
		/// Callback for calculation of estimated time for closing the disc
		/// </summary>
		/// <param name="estimatedTime">Estimated time to complete the disc</param>
		event NotifyEstimatedTime ClosingDisc;
		/// <summary>
		/// Callback indicating the drive has found a disc of the wrong type
		/// </summary>
		/// <param name="status">Indicates the mismatch in the format of the disc</param>
		event NotifyErrorCode WrongDiscInserted;
		



	}
}
