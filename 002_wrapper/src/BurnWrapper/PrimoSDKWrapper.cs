using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Collections;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
    /// <summary>
    /// Implements IDiscWriter over PrimoSDK.dll. The usual order is to set Recorder, call
    /// StartSession, call CreateNewImage, add files and folders, then call WriteDisc. Each add
    /// method checks the first three steps and returns false with _ErrorCode set. Progress is
    /// polled on a Windows Forms timer, so the thread that starts a job needs a message loop for
    /// any events to fire.
    /// </summary>
    class PrimoSDKWrapper : IDiscWriter
    {
        #region string constants

        /// <summary>
        /// There is no disc in the device
        /// </summary>
        private const uint NO_DISC = 0xFFFFFFFF;

        //Export of the image writing thread
        private const int WRITECOMPLETE = 1;
        /// <summary>
        /// These values are passed to WriteComplete: 1 (WRITECOMPLETE) on success, 0 after an SDK
        /// error seen by CheckStatus, and 2 (WRITEABORT) from Abort.
        /// </summary>
        private const int WRITEERROR = 0;
        private const int WRITEABORT = 2;

        //Constants
        private const int CD_SPEED = 75;
        /// <summary>
        /// Together with CD_SPEED, these are sectors per second per unit of write speed.
        /// EstimateWriteTimes divides the remaining sectors by constant times speed: 36000 CD
        /// sectors at speed 8 gives 36000 / (75 * 8) = 60.
        /// </summary>
        private const int DVD_SPEED = 638;
        private const long DVDMRW_SPEED = 675;
        private const int DVDPR_SPEED = 675;

        //Return codes of the SDK
        private const long SDK_OK = 0;
        /// <summary>
        /// Local copies of SDK return codes, which must stay equal to the PrimoSDK values: 3
        /// INTERR, 6 ALREADYEXIST, 10 RUNNING, 24 USERABORT, 25 BADHANDLE, 40 LIMITEXPIRED.
        /// </summary>
        private const long SDK_NOT_INITIALIZED = 1;
        private const long SDK_INITIALIZED = 1;
        private const long SDK_ERROR = 3;
        private const long SDK_ALREADY_EXISTS = 6;
        private const long SDK_CONTINUE = 10;
        private const long SDK_ABORTED = 24;
        private const long SDK_INTERNAL_ERROR = 25;
        private const long SDK_FUNCTION_NOT_FOUND = 40;
        private const long SDK_LIMITED = 1028;

        //Options for a new image and for writing it
        private const int IMAGE_OPTIONS = 0x01000400;
        /// <summary>
        /// Equals PRIMOSDK_CHECKDUPLI. CreateNewImage ORs it into IMAGE_OPTIONS only when
        /// _CheckForDuplicates is true.
        /// </summary>
        private const int IMAGE_OPTION_CHECK_DUPLICATES = 0x04000000;
        /// <summary>
        /// Flags for PrimoSDK_WriteImage. WriteDisc picks SIMULATE, which has the PRIMOSDK_TEST
        /// bit, or BURN according to its simulateWrite argument.
        /// </summary>
        private const int WRITE_OPTIONS_SIMULATE = 0x10;
        private const int WRITE_OPTIONS_BURN = 0x820;

        //Media codes without a matching unit type
        private const int MEDIA_DVDPR = 528;
        /// <summary>
        /// With MEDIA_DVDPR above: 528 and 544 are 0x0210 and 0x0220, the PRIMOSDK_DVDPR and
        /// PRIMOSDK_OTHER codes. Unit_Type has no member for them, so GetMediaInfo matches them
        /// directly.
        /// </summary>
        private const int MEDIA_OTHER = 544;

        #endregion

        #region Private Members

        /// <summary>
        /// Shared by write and erase polling. Only one of them runs at a time, because each
        /// operation refuses to start while the other's in-progress flag is set.
        /// </summary>
        private System.Windows.Forms.Timer _Timer = null;

        /// <summary>
        /// The name of the class passed to the device when blocking access
        /// </summary>
        private StringBuilder _ClassName = new StringBuilder("PrimoSDKWrapper", 256);

        /// <summary>
        /// Unused member
        /// </summary>
        private int _Type;

        /// <summary>
        /// Specifies whether the preparing burn event has been raised
        /// </summary>
        private bool _TriggeredPreparingBurn = false;

        /// <summary>
        /// Specifies if the burn device is currently burning a disc
        /// </summary>
        private static bool _WriteInProgress = false;

        /// <summary>
        /// Specifies if the burn device is currently erasing a disc
        /// </summary>
        private static bool _EraseInProgress = false;

        /// <summary>
        /// Specifies if a write session has been started
        /// </summary>
        private bool _SessionStarted = false;

        /// <summary>
        /// Specifies if a new image session has been started
        /// </summary>
        private bool _NewImageInitialized = false;

        /// <summary>
        /// The path of the folder added to the DVD that needs to be removed before
        /// adding the sub-folders and files in the folder for the DVD burn
        /// </summary>
        private string _FolderPathToRemove;

        /// <summary>
        /// The size of the files added to the burn image, used to check for DVD full
        /// </summary>
        private long _SizeOfFilesAndFoldersAdded = 0;

        /// <summary>
        /// The free space in a disc after a disk is found
        /// </summary>
        private long _FreeSpaceIndisc = 0;

        /// <summary>
        /// The kind of media that's currently in the recorder, found when the write image was started
        /// </summary>
        private MediaKind _RecorderMediaKind = MediaKind.NONE;

        /// <summary>
        /// The speed set by the user when starting the burn. -1 if not in write mode
        /// </summary>
        private int _WriteSpeed = -1;

        /// <summary>
        /// If true, processes as many calls as possible synchronously rather
        /// than async.
        /// </summary>
        private bool _SyncErase = true;

        /// <summary>
        /// Specifies whether the current write is only simulated
        /// </summary>
        private bool _SimulateWrite = false;

        /// <summary>
        /// Specifies whether the disc is ejected after a successful burn
        /// </summary>
        private bool _EjectAfterBurn = false;

        /// <summary>
        /// Specifies whether the erase is a quick erase
        /// </summary>
        private bool _QuickErase = false;

        #endregion

        #region Public Members

        /// <summary>
        /// Action and property ids for PrimoSDK_GetLimitProperty, used by the days-left, burns-left
        /// and upgrade address queries.
        /// </summary>
        private int PRIMOSDK_Action_BurnToDVD = 0x1000002;

        private int PRIMOSDK_LimitPropBurnsLeft = 1;
        private int PRIMOSDK_LimitPropDaysLeft = 2;
        private int PRIMOSDK_LimitPropURLtoActivate = 3;

        /// <summary>
        /// true if CD-R, DVD-R/W, DVD-R/W specified before adding a
        /// new file with the same name as an old one to avoid duplicates
        /// </summary>
        private bool _CheckForDuplicates = true;

        /// <summary>
        /// The total time in second for the lead-out of the disc
        /// </summary>
        private int _LeadOutTime = -1;

        /// <summary>
        /// The golden key used to unlock the SDK
        /// </summary>
        private string _GoldenKey = null;

        /// <summary>
        /// The recorder we are burning to
        /// </summary>
        private string _Recorder = null;

        /// <summary>
        /// The ID of the selected recorder
        /// </summary>
        private int _SelectedRecorder = 0;

        /// <summary>
        /// contains the list of all available recorders
        /// </summary>
        private UnitInfoCollection _Recorders = null;

        /// <summary>
        /// The error code set by the class
        /// </summary>
        private ErrorCode _ErrorCode = ErrorCode.SUCCESS;

        /// <summary>
        /// The handle of the SDK session
        /// </summary>
        private int _Handle = -1;

        /// <summary>
        /// True if the library is initialized successfully
        /// </summary>
        private bool _Initialized = false;

        /// <summary>
        /// Trigerred when the burn or erase operation is aborted
        /// </summary>
        private bool _Abort = false;

        #endregion

        #region Events

        /// <summary>
        /// Triggered when the drive is preparing to burn the CD or DVD
        /// </summary>
        public event NotifyWriteProgress PreparingBurn;

        /// <summary>
        /// Called to report disc burning progress. Callbacks to this event are always
        /// in a separate multi-threaded task.
        /// </summary>
        public event NotifyWriteProgress TrackProgress;

        /// <summary>
        /// Called to report disc erase progress. Callbacks to this event are always
        /// in a separate multi-threaded task.
        /// </summary>
        public event NotifyEraseProgress EraseProgress;

        /// <summary>
        /// Raised when disc erase has completed
        /// </summary>
        public event NotifyOperationCompletionStatus EraseComplete;

        /// <summary>
        /// Raised when disc burning has finished
        /// </summary>
        public event NotifyOperationCompletionStatus WriteComplete;

        /// <summary>
        /// Raised when the hardware drive begins burning a track to disc
        /// </summary>
        public event NotifyEstimatedTime TrackTime;

        /// <summary>
        /// Raised when the disc is being closed out after the last track
        /// has been successfully written
        /// </summary>
        public event NotifyEstimatedTime ClosingDisc;

        /// <summary>
        /// Raised when an error occurs in the Write process
        /// </summary>
        public event NotifyErrorCode WriteError;

        /// <summary>
        /// Raised when an error occurs in the Erase process
        /// </summary>
        public event NotifyErrorCode EraseError;

        /// <summary>
        /// Unused event
        /// </summary>
        public event NotifyErrorCode WrongDiscInserted;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor. Supply the golden key and call isInitialized to check
        /// if the library has been initialized successfully.
        /// </summary>
        /// <param name="goldenKey"></param>
        public PrimoSDKWrapper(string goldenKey)
        {
            // The key is kept for the limited init, which runs when the full init does not return
            // true.
            _GoldenKey = goldenKey;

            //Attempt to initialize the library and setup the recorder dictionaries
            bool result = true;
            // InitializePrimoSDK returns true only for SDK_LIMITED, so every other result goes on
            // to the limited init. _Initialized, not the return value, decides below whether a
            // handle is taken.
            if (!InitializePrimoSDK(result))
            {
                // if initialization failed try to initialize the limited sdk
                InitializePrimoSDK(false);
            }

            if (_Initialized)
            {
                _ErrorCode = ErrorCode.SUCCESS;
                // Every SDK call below takes this handle. The finalizer releases it only when it
                // is no longer -1.
                long retVal = PrimoSDK.PrimoSDK_GetHandle(ref _Handle);
                if (retVal != SDK_OK)
                {
                    _Initialized = false;
                    //Store the error code for the error, userful when instantiation error
                    SetErrorCode(retVal);
                }
            }
        }

        /// <summary>
        /// Function to attempt initialization of the Primo SDK library
        /// </summary>
        /// <param name="checkOld">if true will initialize the full sdk, else will initialize the limited sdk</param>
        /// <returns></returns>
        private bool InitializePrimoSDK(bool checkOld)
        {
            // Receives the release value that the SDK writes through its ref parameter. It is not
            // read afterwards.
            int errorCount = 0;

            try
            {
                long retVal = 0;

                if (checkOld)
                {
                    retVal = PrimoSDK.PrimoSDK_Init(ref errorCount);
                }
                else
                {
                    // Limited init with the golden key, which is marshaled as a Unicode string.
                    retVal = PrimoSDK.PrimoSDK_InitLimited(ref errorCount, 1, _GoldenKey);
                }

                // SDK_LIMITED is the only result that returns true and turns on SDK tracing. This
                // branch also replaces any existing recorder collection.
                if (retVal == SDK_LIMITED)
                {
                    PrimoSDK.PrimoSDK_Trace(1);
                    _Recorders = new UnitInfoCollection();
                    _Initialized = true;
                    _ErrorCode = ErrorCode.SUCCESS;
                    return true;
                }
                else if (retVal == SDK_INITIALIZED)
                {
                    // Unlike the SDK_LIMITED branch, this keeps an existing collection.
                    if (_Recorders == null)
                    {
                        _Recorders = new UnitInfoCollection();
                        _ErrorCode = ErrorCode.SUCCESS;
                    }
                    _Initialized = true;
                }
            }
            catch (DllNotFoundException)
            {
                // Each catch leaves _Initialized false, so the constructor skips GetHandle.
                _Initialized = false;
                _ErrorCode = ErrorCode.DLL_NOT_FOUND;
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                _Initialized = false;
                _ErrorCode = ErrorCode.ENTRY_POINT_DLL_NOT_FOUND;
                return false;
            }
            catch (Exception ex)
            {
                _Initialized = false;
                _ErrorCode = ErrorCode.UNEXPECTED_ERROR;
                return false;
            }
            // Also reached from the SDK_INITIALIZED branch, which leaves _Initialized true, so
            // callers go by _Initialized rather than this value.
            return false;
        }

        /// <summary>
        /// Clears memory allocated to Primo SDK
        /// </summary>
        ~PrimoSDKWrapper()
        {
            // -1 means no handle was obtained, so neither ReleaseHandle nor End is called. This
            // runs on the finalizer thread.
            if (_Handle != -1)
            {
                PrimoSDK.PrimoSDK_ReleaseHandle(_Handle);
                PrimoSDK.PrimoSDK_End();
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type"></param>
        public PrimoSDKWrapper(int type)
        {
            // This constructor does not call the SDK, so _Handle stays -1 and _Initialized stays
            // false.
            _Type = type;
            _Recorders = new UnitInfoCollection();
        }

        #endregion

        #region IDiscWriter functions

        /// <summary>
        /// Finds the available recorders
        /// </summary>
        public UnitInfoCollection GetRecorders()
        {
            // Clears and refills the same collection object, so a reference kept from an earlier
            // call shows the new list.
            _Recorders.Clear();
            FindDVDRecorders();
            return _Recorders;
        }

        /// <summary>
        /// Finds the DVD recorders
        /// </summary>
        private void FindDVDRecorders()
        {
            // Probes drive letters D through Z. Only DVD-RW, DVD+RW and DVD+R9 units are listed.
            int unit = 0;
            int unitKind = 0;
            int ready = 0;
            long retVal = 0;
            StringBuilder unitName = new StringBuilder(64);

            //Initialize variable
            _Recorders.Clear();
            // Get the storage drives
            for (int letter = (int)DriveLetters.drvD; letter <= (int)DriveLetters.drvZ; letter++)
            {
                // Reset on each pass, because the SDK overwrites unit with the full unit id.
                unit = letter;
                retVal = PrimoSDK.PrimoSDK_UnitInfo(_Handle,
                                     ref unit,        /* unit id */
                                     ref unitKind,    /* unit type */
                                     unitName,           /* unit name */
                                     ref ready  /* unit ready */
                                      );
                if (retVal == SDK_OK)
                {
                    if ((unitKind != (int)Unit_Type.UNIT_DVDRW) &&
                        (unitKind != (int)Unit_Type.UNIT_DVDPRW) &&
                        (unitKind != (int)Unit_Type.UNIT_DVDPR9))
                    {
                        // Other unit kinds are skipped without setting an error.
                        continue;
                    }
                    // Unit id layout: slot in the top byte, channel in the third byte, target in
                    // the low byte. For example, 0x01020045 gives slot 1, channel 2 and target
                    // 0x45, which is 'E'.
                    long slot = unit / 0x01000000; /* slot number, 1 based */
                    long channel = (unit / 0x00010000) & 0x000000FF;
                    int target = (unit & 0x000000FF);/* target id */

                    bool isChar = false;
                    // Targets 0 and 20 are not taken as drive letters. For those units the
                    // position is the slot followed by the channel, for example "12".
                    if (target != 0 && target != 20)
                    {
                        isChar = true;
                    }
                    string drivePosition;
                    //When target id is the ASCII code of a drive letter
                    // then show the drive letter
                    if (isChar)
                    {
                        char targetLetter = Convert.ToChar(target);
                        drivePosition = Convert.ToString(targetLetter);

                    }
                    else
                    {
                        drivePosition = slot + "" + channel;
                    }

                    // GetUnitInfo queries the SDK again using this position string.
                    UnitInfo drive = GetUnitInfo(drivePosition);
                    _Recorders.Add(drive);
                      
                }
                else if (retVal == SDK_NOT_INITIALIZED)
                {
                    // These codes stop the whole scan. Any other error skips only this letter.
                    _ErrorCode = ErrorCode.NOT_INITIALIZED;
                    return;
                }
                else if (retVal == SDK_ERROR || retVal == SDK_INTERNAL_ERROR)
                {
                    _ErrorCode = ErrorCode.UNEXPECTED_ERROR;
                    return;
                }
            }
        }

        /// <summary>
        /// Finds available recorders
        /// </summary>
        private void FindRecorders()
        {
            // Same scan as FindDVDRecorders with a different filter: CD-R, CD-RW, DVD-RAM, DVD-R,
            // DVD-RW and DVD+RW are listed, DVD+R9 is not.
            int unit = 0;
            int unitKind = 0;
            int ready = 0;
            long retVal = 0;
            StringBuilder unitName = new StringBuilder(64);

            //Initialize variable
            _Recorders.Clear();

            // Get the storage drives
            for (int letter = (int)DriveLetters.drvD; letter <= (int)DriveLetters.drvZ; letter++)
            {
                unit = letter;
                retVal = PrimoSDK.PrimoSDK_UnitInfo(_Handle,
                                     ref unit,        /* unit id */
                                     ref unitKind,    /* unit type */
                                     unitName,           /* unit name */
                                     ref ready  /* unit ready */
                                      );
                if (retVal == SDK_OK)
                {
                    if ((unitKind == (int)Unit_Type.UNIT_CDR) ||
                        (unitKind == (int)Unit_Type.UNIT_CDRW) ||
                        (unitKind == (int)Unit_Type.UNIT_DVDRAM) ||
                        (unitKind == (int)Unit_Type.UNIT_DVDR) ||
                        (unitKind == (int)Unit_Type.UNIT_DVDRW) ||
                        (unitKind == (int)Unit_Type.UNIT_DVDPRW))
                    {
                        long slot = unit / 0x01000000; /* slot number, 1 based */
                        long channel = (unit / 0x00010000) & 0x000000FF;
                        int target = (unit & 0x000000FF);/* target id */

                        bool isChar = false;
                        if (target != 0 && target != 20)
                        {
                            isChar = true;
                        }
                        string drivePosition;
                        //When target id is the ASCII code of a drive letter
                        // then show the drive letter
                        if (isChar)
                        {
                            char targetLetter = Convert.ToChar(target);
                            drivePosition = Convert.ToString(targetLetter);

                        }
                        else
                        {
                            drivePosition = slot + "" + channel;
                        }

                        UnitInfo drive = GetUnitInfo(drivePosition);
                        _Recorders.Add(drive);
                    }
                }
                else if (retVal == SDK_NOT_INITIALIZED)
                {
                    _ErrorCode = ErrorCode.NOT_INITIALIZED;
                    return;
                }
                else if (retVal == SDK_ERROR || retVal == SDK_INTERNAL_ERROR)
                {
                    _ErrorCode = ErrorCode.UNEXPECTED_ERROR;
                    return;
                }
            }
        }

        /// <summary>
        /// Adds a folder specified by it's path name to the CD or DVD session
        /// </summary>
        /// <param name="folderName"></param>
        public bool AddFolder(string folderName)
        {
            // All three guards must pass before anything is added. Each failure only sets
            // _ErrorCode.
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                return false;
            }
            if (!_NewImageInitialized)
            {
                _ErrorCode = ErrorCode.NO_NEW_IMAGE;
                return false;
            }
            // A local rooted path such as C:\Data has a root of length 3 and is copied
            // recursively. \Data (root \) or Data (empty root) is only created as a folder in the
            // image.
            if (Path.GetPathRoot(folderName).Length > 1)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folderName);
                long directorySize = 0;
                try
                {
                    // Helper.DirSize is wrapped here so that I/O errors become error codes instead
                    // of exceptions.
                    directorySize = Helper.DirSize(directoryInfo);
                }
                catch (DirectoryNotFoundException error)
                {
                    _ErrorCode = ErrorCode.DIRECTORY_NOT_FOUND;
                    return false;
                }
                catch (PathTooLongException error)
                {
                    _ErrorCode = ErrorCode.PATH_TOO_LONG;
                    return false;
                }
                catch (Exception error)
                {
                    _ErrorCode = ErrorCode.UNEXPECTED_ERROR;
                    return false;
                }
                // _FreeSpaceIndisc is in MB, so it is scaled to bytes: 4000 MB allows
                // 4,194,304,000 bytes. The running total counts only folders added through
                // AddFolder.
                if (directorySize + _SizeOfFilesAndFoldersAdded > (_FreeSpaceIndisc * 1048576))
                {
                    _ErrorCode = ErrorCode.NO_SPACE;
                    return false;
                }
                _SizeOfFilesAndFoldersAdded += directorySize;
                // An empty string tells EnumerateAndProcessDirectory to take this folder's parent
                // as the prefix to strip.
                _FolderPathToRemove = "";
                // The size is counted before copying. If the copy fails part way, the size stays
                // counted and the entries already added stay in the image.
                if (!EnumerateAndProcessDirectory(folderName))
                {
                    return false;
                }
            }
            else
            {
                // A name that is not a local rooted path is passed unchanged as a folder in the
                // image.
                long retVal = PrimoSDK.PrimoSDK_AddFolderWCS(_Handle, folderName);
                if (retVal != SDK_OK)
                {
                    SetErrorCode(retVal);
                    return false;
                }
            }
            _ErrorCode = ErrorCode.SUCCESS;
            return true;
        }

        /// <summary>
        /// Iterates directory and files within the folder with the class PrimoSDK
        /// </summary>
        /// <param name="directoryPath"></param>
        private bool EnumerateAndProcessDirectory(string directoryPath)
        {
            // Mirrors a local folder tree into the image. For C:\Data\Photos the prefix C:\Data is
            // stripped, so the folder becomes \Photos. A file inside goes to \Photos\a.jpg, and
            // the subfolder C:\Data\Photos\Raw becomes \Photos\Raw.
            string name = directoryPath;
            // Empty only on the top-level call. Recursive calls reuse the prefix set there.
            if (_FolderPathToRemove == "")
            {
                if (Path.IsPathRooted(directoryPath) == true)
                {
                    _FolderPathToRemove = Path.GetDirectoryName(directoryPath);
                    name = directoryPath.Substring(_FolderPathToRemove.Length,
                        directoryPath.Length - _FolderPathToRemove.Length);
                    // When the parent is a drive root, as C:\ is for C:\Photos, the remainder
                    // Photos has no leading separator, so one is added here.
                    if (Path.IsPathRooted(name) == false)
                    {
                        name = Path.DirectorySeparatorChar + name;
                    }
                }
            }
            else
            {
                name = directoryPath.Substring(_FolderPathToRemove.Length,
                       directoryPath.Length - _FolderPathToRemove.Length);
                if (Path.IsPathRooted(name) == false)
                {
                    name = Path.DirectorySeparatorChar + name;
                }
            }

            // The folder is added before its files and subfolders, so every entry's parent is
            // already in the image.
            long retVal = PrimoSDK.PrimoSDK_AddFolderWCS(_Handle, name);
            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                return false;
            }
            string[] fileNames = Directory.GetFiles(directoryPath);
            string fileOnCD;
            foreach (string fileName in fileNames)
            {
                fileOnCD = name + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
                // Stops at the first failure. Entries already added stay in the image.
                if (!AddFileTodiscImage(fileOnCD, fileName))
                {
                    return false;
                }
            }

            string[] subdirectoryEntries = Directory.GetDirectories(directoryPath);
            // Recursion 
            foreach (string subdirectory in subdirectoryEntries)
            {
                if (!EnumerateAndProcessDirectory(subdirectory))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the sub folder and file list ignoring the root folder
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetRelativePath(string fileName)
        {
            // Strips the drive root and keeps a leading separator. C:\Out\x.txt becomes
            // \Out\x.txt, \Out\x.txt comes back unchanged, and a relative path such as Out\x.txt
            // is also returned unchanged.
            string result = fileName;
            if (Path.IsPathRooted(fileName))
            {
                string directoryRoot;
                string destinationFile;
                directoryRoot = Path.GetPathRoot(fileName);
                destinationFile = fileName.Substring(directoryRoot.Length,
                    fileName.Length - directoryRoot.Length);
                result = Path.DirectorySeparatorChar + destinationFile;
            }
            return result;
        }

        /// <summary>
        /// Adds a file to the root with error checking
        /// </summary>
        /// <param name="fileOnCD"></param>
        /// <param name="fileOnDrive"></param>
        /// <returns></returns>
        private bool AddFileTodiscImage(string fileOnCD, string fileOnDrive)
        {

            // Image paths handled here always start with a separator, so one is added when it is
            // missing.
            if (!fileOnCD.StartsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fileOnCD = Path.DirectorySeparatorChar + fileOnCD;
            }
            long retVal = PrimoSDK.PrimoSDK_AddFileWCS(_Handle, fileOnCD, fileOnDrive);

            // On a name clash the file is retried under names from Helper.GetNewFileName, at most
            // 50 more times. If the last try still clashes, SetErrorCode reports ALREADY_EXIST.
            if (retVal == SDK_ALREADY_EXISTS)
            {
                int fileExistsCount = 0;
                do
                {
                    fileOnCD = Helper.GetNewFileName(fileOnCD);
                    fileExistsCount++;
                    retVal = PrimoSDK.PrimoSDK_AddFileWCS(_Handle, fileOnCD, fileOnDrive);
                } while ((retVal == SDK_ALREADY_EXISTS) && (fileExistsCount < 50));
            }
            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                return false;
            }

            _ErrorCode = ErrorCode.SUCCESS;
            return true;
        }

        /// <summary>
        /// Adds single file to the image at the specified location
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destinationFileName"></param>
        public bool AddFile(string sourceFileName, string destinationFileName)
        {
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                return false;
            }
            if (!_NewImageInitialized)
            {
                _ErrorCode = ErrorCode.NO_NEW_IMAGE;
                return false;
            }
            // Examples: the destination C:\Out\x.txt gives folder \Out and image path \Out\x.txt.
            // \x.txt gives folder \, and the length check avoids a doubled separator. A plain
            // x.txt gives an empty folder, and AddFileTodiscImage adds the separator later.
            string folderPath = Path.GetDirectoryName(GetRelativePath(destinationFileName));
            string fileOnCD;
            if (folderPath.Length > 1)
            {
                fileOnCD = folderPath + Path.DirectorySeparatorChar + Path.GetFileName(destinationFileName);
            }
            else
            {
                fileOnCD = folderPath + Path.GetFileName(destinationFileName);
            }

            // && short-circuits, so the file is not added when a folder level cannot be created.
            return CreateSubFolder(folderPath) && AddFileTodiscImage(fileOnCD, sourceFileName);
        }

        /// <summary>
        /// Adds the specified files to the CD image
        /// </summary>
        /// <param name="sourceFileNames"></param>
        /// <param name="destinationFileNames"></param>
        public bool AddFiles(ArrayList sourceFileNames, ArrayList destinationFileNames)
        {
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                return false;
            }
            if (!_NewImageInitialized)
            {
                _ErrorCode = ErrorCode.NO_NEW_IMAGE;
                return false;
            }
            // The two lists are paired by index, and each item is converted with ToString.
            // destinationFileNames needs at least as many items as sourceFileNames, or indexing
            // throws. The first failure stops the loop, and earlier files stay in the image.
            for (int i = 0; i < sourceFileNames.Count; i++)
            {
                if (!AddFile(sourceFileNames[i].ToString(), destinationFileNames[i].ToString()))
                {
                    return false;
                }
            }

            _ErrorCode = ErrorCode.SUCCESS;
            return true;
        }

        /// <summary>
        /// Adds a list of files to the destination folder
        /// </summary>
        /// <param name="sourceFileNames"></param>
        /// <param name="relativeFolderPath"></param>
        /// <returns></returns>
        public bool AddFiles(ArrayList sourceFileNames, string relativeFolderPath)
        {
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                return false;
            }
            if (!_NewImageInitialized)
            {
                _ErrorCode = ErrorCode.NO_NEW_IMAGE;
                return false;
            }
            //Remove the root folder entered by the user as we can't add a root
            //path to the CD or DVD
            for (int i = 0; i < sourceFileNames.Count; i++)
            {
                // Only the file name of each source is kept. It goes under relativeFolderPath, or
                // at the image root when that is a lone separator: C:\a\b.txt with \Docs goes to
                // \Docs\b.txt.
                string destinationfileName = sourceFileNames[i].ToString();
                string FileFullName = sourceFileNames[i].ToString();

                if (relativeFolderPath != Convert.ToString(Path.DirectorySeparatorChar))
                {
                    destinationfileName = relativeFolderPath + Path.DirectorySeparatorChar + Path.GetFileName(destinationfileName);
                }
                else
                {
                    destinationfileName = Path.DirectorySeparatorChar + Path.GetFileName(destinationfileName);
                }

                // Any failure of the first add leads to creating the folder chain and one retry.
                // The error from the retry is the one reported.
                if (!(AddFileTodiscImage(destinationfileName, FileFullName)))
                {
                    CreateSubFolder(relativeFolderPath);
                    if (!AddFileTodiscImage(destinationfileName, FileFullName))
                    {
                        return false;
                    }
                }
            }

            _ErrorCode = ErrorCode.SUCCESS;
            return true;
        }

        /// <summary>
        /// Creates a sub-folder in the image in the session if the folder doesn't already exist 
        /// </summary>
        /// <param name="folderPath"></param>
        private bool CreateSubFolder(string folderPath)
        {
            // Adds each level in turn, so \Out\Sub adds \Out and then \Out\Sub. Empty segments
            // from leading or doubled separators are skipped. SDK_ALREADY_EXISTS counts as
            // success, so repeating a call is harmless.
            char[] delimiter = Convert.ToString(Path.DirectorySeparatorChar).ToCharArray();
            string[] folders = folderPath.Split(delimiter);
            string folderOnCD = Convert.ToString(Path.DirectorySeparatorChar);
            long retVal;

            foreach (string folder in folders)
            {
                if (folder.Length > 0)
                {
                    folderOnCD += folder;
                    retVal = PrimoSDK.PrimoSDK_AddFolderWCS(_Handle, folderOnCD);
                    if (retVal != SDK_OK && retVal != SDK_ALREADY_EXISTS)
                    {
                        SetErrorCode(retVal);
                        return false;
                    }
                    folderOnCD += Path.DirectorySeparatorChar;
                }
            }
            _ErrorCode = ErrorCode.SUCCESS;
            return true;
        }

        /// <summary>
        /// Creates a CD or DVD image to a new blank CD/DVD in the drive
        /// </summary>
        /// <param name="imageName"></param>
        public bool CreateNewImage(string imageName)
        {
            // The unit and its medium are checked on every call, even when an image already
            // exists.
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                return false;
            }
            long retVal;
            // Fails with the SDK code when the recorder has no disc or is not ready.
            retVal = PrimoSDK.PrimoSDK_UnitReady(_Handle, ref _SelectedRecorder);
            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                return false;
            }
            int discKind = 0;
            int discMode = 0;
            int discStatus = 0;
            int tracks = 0;
            int freeSector = 0;
            int usedSector = 0;

            retVal = PrimoSDK.PrimoSDK_DiscInfo(_Handle, ref _SelectedRecorder,
                                         ref discKind, ref discMode, ref discStatus,
                                         ref tracks, ref usedSector, ref freeSector);
            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                return false;
            }
            // discKind receives the MediumType output of DiscInfo. Only BLANK and COMPLIANTGOLD
            // media are accepted.
            if ((discKind != (int)StatusOfMedium.STATUS_MEDIUM_UNFORMATTED) &&
                (discKind != (int)StatusOfMedium.STATUS_MEDIUM_WRITABLE))
            {
                _ErrorCode = ErrorCode.MEDIA_NOT_WRITABLE;
                return false;
            }
            //The session is already initialized, we need to see what needs to be burned
            //and start the burn sequence.
            if (_NewImageInitialized)
            {
                // The medium check above has still run, but the existing image is kept as it is.
                return true;
            }

            int medium = 0;
            int protectedDVD = 0;
            int trackKind = 0;
            int numOfTrack = 0;
            int lastSession = 0;
            // Defaults to the disc's track count. For DVD-RW and DVD+RW media reported by
            // DiscInfo2, it becomes 0 on an empty disc and 1 otherwise. If DiscInfo2 fails, the
            // default stands.
            int trackToLoad = tracks;

            retVal = PrimoSDK.PrimoSDK_DiscInfo2(_Handle, ref _SelectedRecorder,
                                          ref medium, ref protectedDVD,
                                          ref trackKind, ref numOfTrack, ref lastSession);

            if (retVal == SDK_OK)
            {
                if ((medium == (int)Unit_Type.UNIT_DVDRW) ||
                    (medium == (int)Unit_Type.UNIT_DVDPRW))
                {
                    if (tracks == 0)
                        trackToLoad = 0;
                    else
                        trackToLoad = 1;
                }
            }

            int imageFlags = IMAGE_OPTIONS;
            if (_CheckForDuplicates)
            {
                // we want duplicate checking
                imageFlags |= IMAGE_OPTION_CHECK_DUPLICATES;
            }

            // The list has room for 16 entries. Here it holds only the selected unit, followed by
            // NO_DISC to end the list.
            uint[] pWriteUnits = new uint[16];
            pWriteUnits[0] = (uint)_SelectedRecorder;
            pWriteUnits[1] = NO_DISC;
            // Temporary folder for the SDK, passed as an ANSI string.
            StringBuilder tempFolder = new StringBuilder("C:\\");

            retVal = PrimoSDK.PrimoSDK_NewImage(_Handle, pWriteUnits, imageName,
                                 trackToLoad, imageFlags,
                                 0, // no iso level
                                 tempFolder);

            if (retVal == SDK_OK)
            {
                _ErrorCode = ErrorCode.SUCCESS;
                // Set only on success, so a failed NewImage can be retried by calling again.
                _NewImageInitialized = true;
                return true;
            }
            else
            {
                SetErrorCode(retVal);
                return false;
            }
        }

        /// <summary>
        /// Blocks all disk access and locks the drive (or unlocks as requested)
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="lockIt"></param>
        /// <returns></returns>
        private bool LockAndBlock(ref int unit, bool lockIt)
        {
            // Locking only denies other programs access through UnitVxBlock. A failure there is
            // the only case that returns false.
            if (lockIt && PrimoSDK.PrimoSDK_UnitVxBlock(_Handle, ref unit, (int)UnitVxBlock.DEVICE_AIN_DENY, _ClassName) != 0)
            {
                return false;
            }
            // Unlocking releases only PrimoSDK_UnitLock and never fails. The VxBlock deny is
            // undone by RestoreAIN, which Eject calls.
            if (!lockIt)
            {
                PrimoSDK.PrimoSDK_UnitLock(_Handle, ref unit, (int)UnitLock.PRIMO_LOCK_RELEASE);
                Trace.WriteLine("Drive Unlock called");
            }
            return true;
        }

        /// <summary>
        /// Unblocks all disk access (restores access to the disk)
        /// </summary>
        /// <param name="unit"></param>
        private void RestoreAIN(ref int unit)
        {
            // Runs after every eject, whether or not the eject worked.
            PrimoSDK.PrimoSDK_UnitAIN(_Handle, ref unit, (int)UnitAIN.DEVICE_AIN_RESTORE);
            PrimoSDK.PrimoSDK_UnitVxBlock(_Handle, ref unit, (int)UnitVxBlock.DEVICE_AIN_RESTORE, _ClassName);
        }

        /// <summary>
        /// Writes a CD or DVD. Triggers the progress events
        /// </summary>
        public void WriteDisc(bool simulateWrite, int speed)
        {
            // Errors are reported through WriteError, not through a return value. Reaching the end
            // only means the burn started; CheckStatus reports how it ends.
            int retVal = 0;
            // _WriteInProgress and _EraseInProgress are static, so this also refuses a write while
            // another wrapper instance is burning or erasing.
            if (_WriteInProgress)
            {
                if (WriteError != null)
                {
                    WriteError.Invoke(ErrorCode.BURN_IN_PROGRESS);
                }
                return;
            }
            if (_EraseInProgress)
            {
                if (WriteError != null)
                {
                    WriteError.Invoke(ErrorCode.ERASE_IN_PROGRESS);
                }
                return;
            }
            ///If a recorder is not specified or a new image was not initialized or a session was not
            ///started, raise an error
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                if (WriteError != null)
                {
                    WriteError.Invoke(_ErrorCode);
                }
                return;
            }
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                if (WriteError != null)
                {
                    WriteError.Invoke(_ErrorCode);
                }
                return;
            }
            if (!_NewImageInitialized)
            {
                _ErrorCode = ErrorCode.NO_NEW_IMAGE;
                if (WriteError != null)
                {
                    WriteError.Invoke(_ErrorCode);
                }
                return;
            }

            //determine the type of media the drive is using before burning
            MediaInfo mediaInfo = GetMediaInfo(_Recorder);
            // A medium that is neither writable nor blank returns here with no event. _ErrorCode
            // holds whatever GetMediaInfo left in it.
            if (!mediaInfo.Writable)
            {
                return;
            }
            else
            {
                _RecorderMediaKind = mediaInfo.Disc;
                _WriteSpeed = speed;

                _SimulateWrite = simulateWrite;
                // Set on every write, so CheckStatus ejects the disc after each successful burn.
                _EjectAfterBurn = true;
                int unused = 0;

                // Set before locking, so a second WriteDisc call is refused while this one is
                // still starting.
                _WriteInProgress = true;
                if (!LockAndBlock(ref _SelectedRecorder, true))
                {
                    Trace.WriteLine("Could not lock drive");
                    // On a lock failure the image is closed and the drive unlocked before the busy
                    // flag is cleared.
                    PrimoSDK.PrimoSDK_CloseImage(_Handle);
                    LockAndBlock(ref _SelectedRecorder, false);
                    _WriteInProgress = false;
                    if (WriteError != null)
                    {
                        WriteError.Invoke(ErrorCode.UNIT_NOT_READY);
                    }
                    return;
                }

                if (_SimulateWrite)
                {
                    retVal = PrimoSDK.PrimoSDK_WriteImage(_Handle,
                                                    WRITE_OPTIONS_SIMULATE,
                                                    _WriteSpeed,        // write speed
                                                    ref unused);
                }
                else
                {
                    try
                    {
                        Trace.WriteLine("Drive locked, attempting write...");
                        retVal = PrimoSDK.PrimoSDK_WriteImage(_Handle,
                                                        WRITE_OPTIONS_BURN,
                                                        _WriteSpeed,
                                                        ref unused);
                    }
                    catch
                    {
                        // Unlocks the drive if the P/Invoke call throws.
                        LockAndBlock(ref _SelectedRecorder, false);
                    }
                }

                if (retVal != SDK_OK)
                {
                    Trace.WriteLine("Attempting write failed. Drive unlocking...");
                    LockAndBlock(ref _SelectedRecorder, false);
                    _WriteInProgress = false;
                    // 40 is PRIMOSDK_LIMITEXPIRED. It is reported as LICENCE_EXPIRED without
                    // changing _ErrorCode.
                    if (retVal == SDK_FUNCTION_NOT_FOUND)
                    {
                        if (WriteError != null)
                        {
                            WriteError.Invoke(ErrorCode.LICENCE_EXPIRED);
                        }
                        return;
                    }
                    SetErrorCode(retVal);
                    if (WriteError != null)
                    {
                        WriteError.Invoke(_ErrorCode);
                    }
                    return;
                }

                //Start a timer to monitor progress of the burn procedure
                _Timer = new System.Windows.Forms.Timer();
                // Windows Forms timer ticks run on the message loop of the thread that creates the
                // timer. Without a message loop, no progress or completion events fire.
                _Timer.Interval = 500;
                _Timer.Tick += new EventHandler(CheckStatus);
                _Timer.Start();
            }
        }

        /// <summary>
        /// Checks the progress of disc erase
        /// </summary>
        /// <param name="state"></param>
        /// <param name="e"></param>
        private void CheckErasingStatus(Object state, EventArgs e)
        {
            int currentSector = 0;
            int totalSectors = 0;
            // While _Abort is set, each poll passes the abort flag, so every tick also asks the
            // job to stop.
            long returnValue = PrimoSDK.PrimoSDK_RunningStatus(_Handle, (_Abort) ? (int)BurnerRunStatisticsKind.RS_ERASE :
                (int)BurnerRunStatisticsKind.RS_BURN,
                ref currentSector, ref totalSectors);

            if (returnValue == SDK_CONTINUE)
            {
                if (EraseProgress != null)
                {
                    // Only 0 and 1 are reported. The sector counts are not used for erase
                    // progress.
                    EraseProgress.Invoke(0);
                }
            }
            else
            {
                // Any status other than SDK_CONTINUE, success or error, ends the erase.
                if (_Timer != null)
                {
                    //Clean up the timer
                    _Timer.Stop();
                    _Timer.Dispose();
                    _Timer = null;
                }
                if (EraseProgress != null)
                {
                    EraseProgress.Invoke(1);
                }
                //check if the event contains anything
                if (EraseComplete != null)
                {
                    
                    // Blocks the timer's thread for 5 seconds. _EraseInProgress is cleared just
                    // before EraseComplete, so the handler may start a new job.
                    System.Threading.Thread.Sleep(5000);
                    //inform the application
                    //reset state variables
                    _EraseInProgress = false;
                    EraseComplete(1);
                }
                // Covers the case where EraseComplete has no subscribers.
                _EraseInProgress = false;
            }
        }

        /// <summary>
        ///  Checks the progress of disc write
        /// </summary>
        /// <param name="state"></param>
        /// <param name="e"></param>
        private void CheckStatus(Object state, EventArgs e)
        {
            // Called every 500 ms while a write runs. SDK_CONTINUE reports progress, and SDK_ERROR
            // or SDK_OK ends the write. Any other code leaves the timer polling.
            int currentSector = 0;
            int totalSectors = 0;
            //Get the current progress
            long returnValue = PrimoSDK.PrimoSDK_RunningStatus(_Handle, (_Abort) ? (int)BurnerRunStatisticsKind.RS_ERASE :
                                                             (int)BurnerRunStatisticsKind.RS_BURN,
                                                              ref currentSector, ref totalSectors);

            if (returnValue == SDK_CONTINUE)
            {
                // Nothing resets this flag, so PreparingBurn is raised once per wrapper instance,
                // on the first busy poll.
                if (_TriggeredPreparingBurn == false)
                {
                    if (PreparingBurn != null)
                    {
                        PreparingBurn.Invoke(100, currentSector);
                    }
                    _TriggeredPreparingBurn = true;
                }
                // EstimateWriteTimes runs only when TrackTime has subscribers, and it is the only
                // place that sets _LeadOutTime.
                if (TrackTime != null)
                {
                    TrackTime.Invoke((int)EstimateWriteTimes(_RecorderMediaKind, _WriteSpeed, totalSectors - currentSector));
                }
                double fraction = 0;
                if (totalSectors > 0 && TrackProgress != null)
                {
                    // Percent from the sector counts: 1500 of 6000 gives 25. Skipped while
                    // totalSectors is 0.
                    fraction = (double)currentSector / (double)totalSectors;
                    fraction *= 100;
                    TrackProgress.Invoke((int)fraction, currentSector);
                }
                // Raised on every poll that sees the last sector written. _LeadOutTime is set only
                // for CD-R and CD-RW media and only when TrackTime has subscribers. Otherwise it
                // is -1, or a value left from an earlier CD write.
                if (currentSector != 0 && currentSector == totalSectors && ClosingDisc != null)
                {
                    ClosingDisc.Invoke(_LeadOutTime);
                }
            }
            if (returnValue == SDK_ERROR)
            {
                //There is an error detected,  turn off the progress monitoring
                //timer
                _Timer.Stop();
                //Close the image and get the status
                returnValue = PrimoSDK.PrimoSDK_CloseImage(_Handle);
                // The image is closed before the drive is unlocked, the same order as on the
                // success path.
                LockAndBlock(ref _SelectedRecorder, false);
                //Cleanup and stop the write progress timer
                _Timer.Dispose();
                _Timer = null;
                _WriteInProgress = false;
                if (WriteError != null)
                {
                    // WriteComplete(WRITEERROR) follows only when WriteError has subscribers.
                    WriteError.Invoke(ErrorCode.UNEXPECTED_ERROR);
                    if (WriteComplete != null)
                    {
                        WriteComplete.Invoke(WRITEERROR);
                    }
                }
            }
            //If we are complete, trigger the event
            else if (returnValue == SDK_OK) //write successful!
            {
                _Timer.Stop();
                returnValue = PrimoSDK.PrimoSDK_CloseImage(_Handle);
                LockAndBlock(ref _SelectedRecorder, false);
                if (_EjectAfterBurn == true)
                {
                    // Eject also unlocks the drive and restores other programs' access to it.
                    Eject(_SelectedRecorder);
                }
                //Cleanup and stop the write progress timer
                _Timer.Dispose();
                _Timer = null;
                _WriteInProgress = false;
                //check if the event contains anything
                if (WriteComplete != null)
                {
                    //reset state variables
                    _NewImageInitialized = false;
                    // _NewImageInitialized is cleared only when WriteComplete has subscribers.
                    WriteComplete.Invoke(WRITECOMPLETE);
                }
                // Resets the write-mode markers: no media kind, and a speed of -1, meaning not
                // writing.
                _RecorderMediaKind = MediaKind.NONE;
                _WriteSpeed = -1;
            }
        }

        /// <summary>
        /// Gets information about the disc in the given recorder
        /// </summary>
        public MediaInfo GetMediaInfo(string media)
        {
            // Accepts E or E:. The SDK unit id is the letter's character code, 69 for E. If
            // DiscInfo fails, the result has Usable false. If DiscInfo2 fails, Disc, ReadWrite and
            // Protected stay at their defaults.
            MediaInfo discInfo;
            int device_ID;
            int mediaState = 0;
            int mediaKind = 0;
            int erasable = 0;
            int medium = 0;
            int protectedDVD = 0;
            int trackKind = 0;
            int freeSector = 0;
            int usedSector = 0;
            int totalTracks = 0;
            long retVal = 0;
            int trackMode = 0;

            if (media.EndsWith(":"))
            {
                // TrimEnd removes every trailing colon.
                media = media.TrimEnd(new char[] { ':' });
            }

            discInfo = new MediaInfo();
            if (media == null || media == "")
            {
                _ErrorCode = ErrorCode.INVALID_ARGUMENT;
                return discInfo;
            }
            // Convert.ToChar(string) needs exactly one character, so a value such as "12" throws
            // FormatException.
            device_ID = Convert.ToInt16(Convert.ToChar(media));

            retVal = PrimoSDK.PrimoSDK_DiscInfo(_Handle, ref device_ID, ref mediaState, ref mediaKind,
                ref erasable, ref totalTracks, ref usedSector, ref freeSector);
            if (retVal != SDK_OK)
            {
                discInfo.Usable = false;
                SetErrorCode(retVal);
                return discInfo;
            }
            else //SUCCESS
            {
                discInfo.Usable = true;

                // mediaState receives the MediumType output of DiscInfo. COMPLIANTGOLD means
                // writable, and BLANK means blank and also writable.
                if (mediaState == (int)StatusOfMedium.STATUS_MEDIUM_WRITABLE)
                {
                    discInfo.Writable = true;
                }
                else
                {
                    discInfo.Writable = false;
                }
                if (mediaState == (int)StatusOfMedium.STATUS_MEDIUM_UNFORMATTED)
                {
                    discInfo.Blank = true;
                    discInfo.Writable = true;
                }
                else
                {
                    discInfo.Blank = false;
                }
                if (erasable == 0)
                {
                    discInfo.Erasable = false;
                }
                else
                {
                    discInfo.Erasable = true;
                }

                discInfo.FreeSectors = freeSector;
                discInfo.UsedSectors = usedSector;
                discInfo.TotalSectors = freeSector + usedSector;
                discInfo.TotalTracks = totalTracks;
                // Sectors are 2048 bytes, and sizes are whole MB by integer division: 2,295,104
                // sectors is 4,700,372,992 bytes, which gives 4482 MB.
                discInfo.TotalSpace = (freeSector + usedSector) * 2048L / 1048576L;
                // With no free sectors, FreeSpace keeps its default, and UsedSpace is derived from
                // that value.
                if (freeSector > 0)
                {
                    discInfo.FreeSpace = ((discInfo.FreeSectors * 2048L) / 1048576L);//Only advertised size. Might even be 0
                }
                discInfo.UsedSpace = discInfo.TotalSpace - discInfo.FreeSpace;
            }

            int pRecordingType = 0;
            retVal = PrimoSDK.PrimoSDK_DiscInfo2(_Handle, ref device_ID, ref medium, ref protectedDVD,
                ref trackKind, ref trackMode, ref pRecordingType);
            if (retVal != SDK_OK)
            {
                return discInfo;
            }
            // A medium code not listed here leaves Disc at its default.
            switch (medium)
            {
                case (int)Unit_Type.UNIT_CDROM:
                    discInfo.Disc = MediaKind.CDROM;
                    break;
                case (int)Unit_Type.UNIT_CDR:
                    discInfo.Disc = MediaKind.CDR;
                    break;
                case (int)Unit_Type.UNIT_CDRW:
                    discInfo.Disc = MediaKind.CDRW;
                    break;
                case (int)Unit_Type.UNIT_DVD:
                    discInfo.Disc = MediaKind.DVDROM;
                    break;
                case (int)Unit_Type.UNIT_DVDR:
                    discInfo.Disc = MediaKind.DVDR;
                    break;
                case (int)Unit_Type.UNIT_DVDRW:
                    discInfo.Disc = MediaKind.DVDRW;
                    break;
                case MEDIA_DVDPR:
                    discInfo.Disc = MediaKind.DVDPR;
                    break;
                case (int)Unit_Type.UNIT_DVDPRW:
                    discInfo.Disc = MediaKind.DVDPRW;
                    break;
                case (int)Unit_Type.UNIT_DVDRAM:
                    discInfo.Disc = MediaKind.DVDRAM;
                    break;
                case (int)Unit_Type.UNIT_DVDPR9:
                    discInfo.Disc = MediaKind.DVDPR9;
                    break;
                case MEDIA_OTHER:
                    discInfo.Disc = MediaKind.OTHER;
                    break;
            }
            switch (medium)
            {
                case (int)Unit_Type.UNIT_CDRW:
                case (int)Unit_Type.UNIT_DVDRW:
                case (int)Unit_Type.UNIT_DVDPRW:
                    discInfo.ReadWrite = true;
                    break;
                default:
                    discInfo.ReadWrite = false;
                    break;
            }
            // Only the value 1 counts as protected.
            if (protectedDVD == 1)
            {
                discInfo.Protected = true;
            }
            else
            {
                discInfo.Protected = false;
            }
            return discInfo;
        }

        /// <summary>
        /// Get supported speeds for CDs and DVDs, adding it to the res array
        /// </summary>
        public void GetUnitSpeeds(string unit, ref ArrayList arrCDSpeeds, ref ArrayList arrDVDSpeeds)
        {
            // Each SDK array holds three groups of speeds, each ended by -1, and both lists are
            // copied in that shape. For example, CD values 4800, 2400, -1, 1600, -1, 800, -1 are
            // copied as they are. The lists passed in are appended to, not cleared, and an SDK
            // error leaves them untouched.
            int deviceID;
            int[] cdSpeeds;
            int[] dvdSpeeds;
            if (unit.EndsWith(":"))
            {
                unit = unit.TrimEnd(new char[] { ':' });
            }
            deviceID = Convert.ToInt16(Convert.ToChar(unit));
            int speedCounter = 0;

            cdSpeeds = new int[32];
            dvdSpeeds = new int[32];

            long retVal = PrimoSDK.PrimoSDK_UnitSpeeds(_Handle, ref deviceID, cdSpeeds, dvdSpeeds, ref speedCounter);

            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                return;
            }

            int i;
            // There is no bounds check here: each of the three groups must end with -1 within the
            // 32 entries.
            for (i = 0; cdSpeeds[i] != -1; i++)
            {
                arrCDSpeeds.Add(cdSpeeds[i]);
            }

            arrCDSpeeds.Add(-1);
            i++;

            for (; cdSpeeds[i] != -1; i++)
            {
                arrCDSpeeds.Add(cdSpeeds[i]);
            }
            arrCDSpeeds.Add(-1);
            i++;

            for (; cdSpeeds[i] != -1; i++)
            {
                arrCDSpeeds.Add(cdSpeeds[i]);
            }
            arrCDSpeeds.Add(-1);

            // DVD groups are read only when at least one of the first three entries is not -1.
            if ((dvdSpeeds[0] != -1) || (dvdSpeeds[1] != -1) || (dvdSpeeds[2] != -1))
            {

                for (i = 0; dvdSpeeds[i] != -1; i++)
                {
                    arrDVDSpeeds.Add(dvdSpeeds[i]);
                }

                arrDVDSpeeds.Add(-1);
                i++;
                for (; dvdSpeeds[i] != -1; i++)
                {
                    arrDVDSpeeds.Add(dvdSpeeds[i]);
                }
                arrDVDSpeeds.Add(-1);
                i++;
                for (; dvdSpeeds[i] != -1; i++)
                {
                    arrDVDSpeeds.Add(dvdSpeeds[i]);
                }
            }
            // Either way the DVD list ends with -1, so a unit with no DVD speeds yields just [-1].
            arrDVDSpeeds.Add(-1);
        }

        /// <summary>
        /// Gets status information for a specific drive
        /// </summary>
        /// <param name="unit"></param>
        public UnitInfo GetUnitInfo(string unit)
        {
            // DriveLetter and DriveID are both set to a value such as "E:" before any SDK call, so
            // a failed query still returns a UnitInfo naming the drive. The description, supported
            // kinds and speeds are filled in only as each call succeeds.
            UnitInfo driveInfo;
            int unitID;
            int unitKind;
            StringBuilder unitName;
            long retVal;
            int ready;
            int[] compatibleDevices;
            int versionMajor;
            int versionMinor;

            //Get the unit name
            if (unit.EndsWith(":"))
            {
                unit = unit.TrimEnd(new char[] { ':' });
            }
            driveInfo = new UnitInfo();
            if (unit == null)
            {
                _ErrorCode = ErrorCode.INVALID_ARGUMENT;
                return driveInfo;
            }
            unitID = Convert.ToInt16(Convert.ToChar(unit));
            driveInfo.DriveLetter = unit + ":";
            driveInfo.DriveID = driveInfo.DriveLetter;

            unitKind = 0;
            ready = 0;
            // The capacity of 65 sets the size of the ANSI buffer the SDK writes the description
            // into.
            unitName = new StringBuilder(65);
            //Get unit status information
            retVal = PrimoSDK.PrimoSDK_UnitInfo(_Handle, ref unitID, ref unitKind, unitName, ref ready);
            if (retVal != SDK_OK)
            {
                return driveInfo;
            }
            driveInfo.Description = unitName.ToString();

            // 16 zeroed entries. Entries the SDK leaves unused stay 0 and match no Unit_Type.
            versionMajor = 0; versionMinor = 0; compatibleDevices = new int[16];
            //Get the unit type
            retVal = PrimoSDK.PrimoSDK_UnitInfo2(_Handle, ref unitID, compatibleDevices, ref versionMajor,
                ref versionMinor, ref versionMinor);
            if (retVal != SDK_OK)
            {
                return driveInfo;
            }
            foreach (int kind in compatibleDevices)
            {
                if (kind == (int)Unit_Type.UNIT_CDROM)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.CDROM);
                }
                if (kind == (int)Unit_Type.UNIT_CDR)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.CDR);
                }
                if (kind == (int)Unit_Type.UNIT_CDRW)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.CDRW);
                }
                if (kind == (int)Unit_Type.UNIT_DVD)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.DVDROM);
                }
                if (kind == (int)Unit_Type.UNIT_DVDRAM)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.DVDRAM);
                }
                if (kind == (int)Unit_Type.UNIT_DVDR)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.DVDR);
                }
                if (kind == (int)Unit_Type.UNIT_DVDRW)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.DVDRW);
                }
                if (kind == (int)Unit_Type.UNIT_DVDPRW)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.DVDPRW);
                }
                if (kind == (int)Unit_Type.UNIT_DVDPR9)
                {
                    driveInfo.SupportingKinds.Add(UnitKind.DVDPR9);
                }
            }
            // Unit is DVD if DVD-ROM is among the kinds, otherwise CD if CD-ROM is. With neither,
            // Unit stays at its default.
            if (driveInfo.SupportingKinds.Contains(UnitKind.DVDROM))
            {
                driveInfo.Unit = UnitKind.DVD;
            }
            else
            {
                if (driveInfo.SupportingKinds.Contains(UnitKind.CDROM))
                {
                    driveInfo.Unit = UnitKind.CD;
                }
            }

            //Get the speed information
            ArrayList arrCDSpeeds = driveInfo.CDSpeeds;
            ArrayList arrDVDSpeeds = driveInfo.DVDSpeeds;
            // Speeds are appended to the UnitInfo lists themselves, because the locals refer to
            // the same ArrayList objects.
            GetUnitSpeeds(unit, ref arrCDSpeeds, ref arrDVDSpeeds);
            return driveInfo;
        }

        /// <summary>
        /// Aborts the burn or erase operation
        /// </summary>
        /// <param name="eraseContents"></param>
        /// <param name="synchronousErase"></param>
        public bool Abort(bool eraseContents, bool synchronousErase)
        {
            // Stops the progress timer first, so no tick polls while the abort loop runs.
            if (_Timer != null)
            {
                _Timer.Stop();
                _Timer.Dispose();
            }
            _Timer = null;
            // With _Abort set, every RunningStatus call, here and in both timer handlers, passes
            // the abort flag.
            _Abort = true;
            
            int currentSector = 0;
            int totalSectors = 0;
            long retVal;
            
            retVal = PrimoSDK.PrimoSDK_RunningStatus(_Handle, (_Abort) ? (int)BurnerRunStatisticsKind.RS_ERASE :
                                                            (int)BurnerRunStatisticsKind.RS_BURN,
                                                            ref currentSector, ref totalSectors);
            
            if (_Abort)
            {
                // Blocks the caller, polling with no delay, until the SDK returns SDK_ABORTED.
                // After the loop, the SDK_ABORTED test below always holds.
                while (retVal != SDK_ABORTED)
                {
                    retVal = PrimoSDK.PrimoSDK_RunningStatus(_Handle, (_Abort) ? (int)BurnerRunStatisticsKind.RS_ERASE :
                                                            (int)BurnerRunStatisticsKind.RS_BURN,
                                                            ref currentSector, ref totalSectors);
                }
                // The image is closed and the write state cleared, so a new image must be created
                // before the next write.
                PrimoSDK.PrimoSDK_CloseImage(_Handle);
                LockAndBlock(ref _SelectedRecorder, false);
                _NewImageInitialized = false;
                _WriteInProgress = false;
                if (retVal == SDK_ABORTED)
                {
                    if (WriteComplete != null)
                    {
                        WriteComplete(WRITEABORT);
                    }                    
                    Eject(_SelectedRecorder);
                }
                // Cleared so that later polls go back to plain status requests.
                _Abort = false;
            }

            _ErrorCode = ErrorCode.SUCCESS;
            return true;
        }

        /// <summary>
        /// Erases a CD or DVD
        /// </summary>
        /// <returns>True if the erase procedure was called successfully</returns>
        public bool Erase(bool quickErase, bool synchronous)
        {
            // Uses the Recorder property. Once the checks pass this returns true, and later
            // failures are reported only through EraseError. With synchronous set, the call
            // returns only after the erase has ended.
            if (Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            if (_EraseInProgress)
            {
                if (EraseError != null)
                {
                    EraseError.Invoke(ErrorCode.ERASE_IN_PROGRESS);
                }
                _ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
                return false;
            }
            if (_WriteInProgress)
            {
                if (EraseError != null)
                {
                    EraseError.Invoke(ErrorCode.BURN_IN_PROGRESS);
                }
                _ErrorCode = ErrorCode.BURN_IN_PROGRESS;
                return false;
            }

            _QuickErase = quickErase;
            _SyncErase = synchronous;
            EraseThread();

            return true;
        }

        /// <summary>
        /// Erases CDR-W or DVDR-W
        /// </summary>
        private void EraseThread()
        {
            // A full erase unless quickErase was requested.
            int eraseMode = (int)EraseOptions.ERASE_COMPLETELY;
            if (_QuickErase)
            {
                eraseMode = (int)EraseOptions.ERASE_QUICKY;
            }

            // Recorder is a single letter, so its character code is the unit id.
            int device_ID = Convert.ToInt16(Convert.ToChar(Recorder));

            int NextWritableAddress = 0;
            int FreeBlocks = 0;
            int LastRecordedAddress = 0;
            int discKind = 0;
            int discMode = 0;
            int discStatus = 0;
            // Only the return code is checked. The outputs are not used to decide anything.
            long retVal = PrimoSDK.PrimoSDK_DiscInfo(_Handle, ref device_ID,
                ref NextWritableAddress, ref FreeBlocks, ref LastRecordedAddress, ref discKind, 
                ref discMode, ref discStatus);

            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                if (EraseError != null)
                {
                    EraseError.Invoke(ErrorCode.CANNOT_PROCEED);
                }
                _EraseInProgress = false;
                return;
            }

            // Set only after DiscInfo succeeds, so a failed check leaves the flag clear.
            _EraseInProgress = true;
            retVal = PrimoSDK.PrimoSDK_EraseMedium(_Handle, ref device_ID, eraseMode);
            if (retVal != 0)
            {
                SetErrorCode(retVal);
                if (EraseError != null)
                {
                    EraseError.Invoke(ErrorCode.CANNOT_PROCEED);
                }
                _EraseInProgress = false;
                return;
            }
            if (!_SyncErase)
            {
                // Asynchronous case: CheckErasingStatus polls every 500 ms on this thread's
                // message loop.
                _Timer = new System.Windows.Forms.Timer();
                _Timer.Interval = 500;
                _Timer.Tick += new EventHandler(CheckErasingStatus);
                _Timer.Start();
            }
            else
            {
                int currentSector = 0;
                //Check till erase is complete 
                retVal = PrimoSDK.PrimoSDK_RunningStatus(_Handle, (_Abort) ? (int)BurnerRunStatisticsKind.RS_ERASE :
                                                                (int)BurnerRunStatisticsKind.RS_BURN,
                                                                 ref currentSector, ref discKind);
                // Polls on the caller's thread, with no delay, until the SDK stops reporting
                // SDK_CONTINUE. EraseProgress(1) and EraseComplete(1) follow whatever status ended
                // the loop.
                while (retVal == SDK_CONTINUE)
                {
                    retVal = PrimoSDK.PrimoSDK_RunningStatus(_Handle, (_Abort) ? (int)BurnerRunStatisticsKind.RS_ERASE :
                                                    (int)BurnerRunStatisticsKind.RS_BURN,
                                                     ref currentSector, ref discKind);
                }
                if (EraseProgress != null)
                {
                    EraseProgress.Invoke(1);
                }
                if (EraseComplete != null)
                {
                    EraseComplete.Invoke(1);
                }
                _EraseInProgress = false;
            }
        }

        /// <summary>
        /// Private method to eject the disc from the given unit
        /// </summary>
        /// <returns>True if eject successful</returns>
        private bool Eject(int unit)
        {
            // Unlocks the drive first. Access is restored after the move, whatever its result.
            LockAndBlock(ref unit, false);
            int ejectResult = PrimoSDK.PrimoSDK_MoveMedium(_Handle, ref unit, (int)EjectKind.PRIMO_EJECT_MEDIUM);
            if (ejectResult != SDK_OK)
            {
                SetErrorCode(ejectResult);
            }
            RestoreAIN(ref unit);

            return ejectResult == SDK_OK;
        }

        /// <summary>
        /// Ejects the disc from the given unit
        /// </summary>
        /// <returns>True is eject successful</returns>
        public bool Eject(string unit)
        {
            if (unit == null)
            {
                _ErrorCode = ErrorCode.INVALID_ARGUMENT;
                return false;
            }
            if (unit.EndsWith(":"))
            {
                unit = unit.TrimEnd(new char[] { ':' });
            }
            // "E:" and "E" both give unit id 69.
            int device_ID = Convert.ToInt16(Convert.ToChar(unit));
            
            return Eject(device_ID);
        }

        /// <summary>
        /// Starts a session for the write process
        /// /// </summary>
        /// <param name="media">The desired initial media type for the session. Valid options are CDRW and DVDRW</param>
        /// <returns></returns>
        public bool StartSession(MediaKind media)
        {
            // The busy checks raise WriteError as well as setting _ErrorCode. Only CDRW and DVDRW
            // are accepted, and media is used for nothing beyond that check.
            if (_WriteInProgress)
            {
                if (WriteError != null)
                {
                    WriteError.Invoke(ErrorCode.BURN_IN_PROGRESS);
                }
                _ErrorCode = ErrorCode.BURN_IN_PROGRESS;
                return false;
            }
            if (_EraseInProgress)
            {
                if (WriteError != null)
                {
                    WriteError.Invoke(ErrorCode.ERASE_IN_PROGRESS);
                }
                _ErrorCode = ErrorCode.ERASE_IN_PROGRESS;
                return false;
            }
            else if (media != MediaKind.DVDRW && media != MediaKind.CDRW)
            {
                _ErrorCode = ErrorCode.INVALID_ARGUMENT;
                return false;
            }
            // Reset before the recorder check, so even a failing call clears the size total.
            _SizeOfFilesAndFoldersAdded = 0;
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            // Reset first because GetMediaInfo leaves _ErrorCode unchanged on success, so the
            // check below sees only failures from that call.
            _ErrorCode = ErrorCode.SUCCESS;
            MediaInfo mediaDrive = GetMediaInfo(_Recorder);
            if (GetErrorCode() != ErrorCode.SUCCESS)
            {
                return false;
            }
            // Free space in MB, the unit that AddFolder scales to bytes for its space check.
            _FreeSpaceIndisc = mediaDrive.FreeSpace;
            _SessionStarted = true;
            return true;
        }

        /// <summary>
        /// Ends the write session and cleans up allocated memory
        /// </summary>
        public bool EndSession()
        {
            // Clears only these four event lists. PreparingBurn, WriteError and the erase events
            // keep their subscribers. The SDK handle and any image are left as they are.
            TrackProgress = null;
            TrackTime = null;
            WriteComplete = null;
            ClosingDisc = null;
			_SessionStarted = false;
			_NewImageInitialized = false;
			
            
            return true;
        }
		
        /// <summary>
        /// Gets the last error message set
        /// </summary>
        /// <returns></returns>
        public ErrorCode GetErrorCode()
        {
            return _ErrorCode;
        }

        /// <summary>
        /// Calculates how long it could take for a write to complete
        /// </summary>
        /// <param name="media"></param>
        /// <param name="speed"></param>
        /// <param name="sectorsRemaining"></param>
        /// <returns></returns>
        private long EstimateWriteTimes(MediaKind media, int speed, long sectorsRemaining)
        {
            // speed must not be 0, because every branch divides by it. All division is integer, so
            // small terms vanish at high speeds: at speed 16, 11 / 16 adds 0. Media kinds not
            // listed give 0.
            long retVal = 0;

            switch (media)
            {
                case MediaKind.CDR:
                case MediaKind.CDRW:
                    retVal = sectorsRemaining / (CD_SPEED * speed);
                    // Lead-out estimate for CD: at speed 8 it is 115 / 8 + 12 = 14 + 12 = 26.
                    _LeadOutTime = 115 / speed + 12;
                    break;
                case MediaKind.DVDR:
                case MediaKind.DVDRW:
                    // DVD-RW uses DVDMRW_SPEED plus a fixed 110 / speed term. DVD-R uses DVD_SPEED
                    // plus the 660, 70 and 82 terms below.
                    if (media == MediaKind.DVDRW)
                    {
                        retVal = sectorsRemaining / (speed * DVDMRW_SPEED);
                    }
                    else
                    {
                        retVal = sectorsRemaining / (speed * DVD_SPEED);
                    }
                    if (media != MediaKind.DVDRW)
                    {
                        if (retVal > (660 / speed))
                        {
                            retVal += (70 / speed);
                        }
                        else
                        {
                            retVal += (retVal - (660 / speed));
                        }
                        retVal += (82 / speed);
                    }
                    else// DVDRW
                    {
                        retVal += 110 / speed;
                    }
                    break;
                case MediaKind.DVDPR:
                case MediaKind.DVDPRW:
                    retVal = sectorsRemaining / (speed * DVDPR_SPEED);
                    if (media == MediaKind.DVDPRW)
                    {
                        retVal += 11 / speed;
                    }
                    else
                    {
                        retVal += 25 / speed;
                    }
                    break;
                case MediaKind.DVDRAM:
                    // DVD-RAM shares DVD_SPEED with DVD-R.
                    retVal = sectorsRemaining / (speed * DVD_SPEED);
                    retVal += 6 / speed;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Sets the class error code based on the external error code   
        /// </summary>
        /// <param name="errorCode"></param>
        private void SetErrorCode(long errorCode)
        {
            // Maps an SDK status to an ErrorCode. Any code not listed, including 0, becomes
            // UNEXPECTED_ERROR, so call this only after a failure.
            switch (errorCode)
            {
                case PrimoSDK.PRIMOSDK_CMDSEQUENCE:
                    _ErrorCode = ErrorCode.NOT_INITIALIZED;
                    break;
                case PrimoSDK.PRIMOSDK_INTERR:
                case PrimoSDK.PRIMOSDK_BADHANDLE:
                    _ErrorCode = ErrorCode.UNEXPECTED_ERROR;
                    break;
                case PrimoSDK.PRIMOSDK_BADPARAM:
                    _ErrorCode = ErrorCode.INVALID_ARGUMENT;
                    break;
                case PrimoSDK.PRIMOSDK_ALREADYEXIST:
                    _ErrorCode = ErrorCode.ALREADY_EXIST;
                    break;
                case PrimoSDK.PRIMOSDK_NOTREADABLE:
                    _ErrorCode = ErrorCode.NOT_READABLE;
                    break;
                case PrimoSDK.PRIMOSDK_NOSPACE:
                    _ErrorCode = ErrorCode.NO_SPACE;
                    break;
                case PrimoSDK.PRIMOSDK_UNITERROR:
                    _ErrorCode = ErrorCode.MEDIA_READ_ERROR;
                    break;
                case PrimoSDK.PRIMOSDK_NOTREADY:
                    _ErrorCode = ErrorCode.UNIT_NOT_READY;
                    break;
                case PrimoSDK.PRIMOSDK_BADUNIT:
                    _ErrorCode = ErrorCode.BAD_UNIT;
                    break;
                case PrimoSDK.PRIMOSDK_ERRORLOADING:
                    _ErrorCode = ErrorCode.TRACK_LOADING_ERROR;
                    break;
                default:
                    _ErrorCode = ErrorCode.UNEXPECTED_ERROR;
                    break;
            }
        }

        /// <summary>
        /// Adds a folder specified by it's path name to the CD or DVD session
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="relativeFolderPath"></param>
        public bool AddFolder(string folderName,string relativeFolderPath)
        {
            // Like AddFolder(string), but places the folder under relativeFolderPath. Here,
            // exceptions from Helper.DirSize reach the caller. A full disc returns false without
            // changing _ErrorCode, and success does not reset it.
            if (_Recorder == null)
            {
                _ErrorCode = ErrorCode.RECORDER_NOT_SPECIFIED;
                return false;
            }
            if (!_SessionStarted)
            {
                _ErrorCode = ErrorCode.SESSION_NOT_STARTED;
                return false;
            }
            if (!_NewImageInitialized)
            {
                _ErrorCode = ErrorCode.NO_NEW_IMAGE;
                return false;
            }
            //Make sure the destination folder exists
            CreateSubFolder(relativeFolderPath);
            // The destination folder chain has already been created above, and the result of that
            // call is not checked.
            if (Path.GetPathRoot(folderName).Length > 1)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folderName);
                long directorySize = Helper.DirSize(directoryInfo);
                // Same MB-to-bytes scaling as the one-argument overload.
                if (directorySize + _SizeOfFilesAndFoldersAdded > (_FreeSpaceIndisc * 1048576))
                {
                    return false;
                }
                _SizeOfFilesAndFoldersAdded += directorySize;
                _FolderPathToRemove = "";
                if (!EnumerateAndProcessDirectory(folderName, relativeFolderPath))
                {
                    return false;
                }
            }
            else
            {
                long retVal = PrimoSDK.PrimoSDK_AddFolderWCS(_Handle, folderName);
                if (retVal != SDK_OK)
                {
                    SetErrorCode(retVal);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Iterates directory and files within the folder with the class PrimoSDK
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <param name="relativeFolderPath"></param>
        private bool EnumerateAndProcessDirectory(string directoryPath,string relativeFolderPath)
        {
            // Same walk as the one-argument overload. A name without a leading separator is placed
            // under relativeFolderPath: Photos under \Backup becomes \Backup\Photos, and under a
            // lone separator it becomes \Photos.
            string name = directoryPath;
            if (_FolderPathToRemove == "")
            {
                if (Path.IsPathRooted(directoryPath) == true)
                {
                    _FolderPathToRemove = Path.GetDirectoryName(directoryPath);
                    name = directoryPath.Substring(_FolderPathToRemove.Length, 
                        directoryPath.Length - _FolderPathToRemove.Length);
                }
            }
            else
            {
                name = directoryPath.Substring(_FolderPathToRemove.Length, 
                       directoryPath.Length - _FolderPathToRemove.Length);
            }
            if (Path.IsPathRooted(name) == false)
            {
                if (relativeFolderPath != Convert.ToString(Path.DirectorySeparatorChar))
                {
                    name = relativeFolderPath + Path.DirectorySeparatorChar + name;
                }
                else
                {
                    name = relativeFolderPath + name;
                }                
            }

            long retVal = PrimoSDK.PrimoSDK_AddFolderWCS(_Handle, name);
            if (retVal != SDK_OK)
            {
                SetErrorCode(retVal);
                return false;
            }
            string[] fileNames = Directory.GetFiles(directoryPath);
            string fileOnCD;
            foreach (string fileName in fileNames)
            {
                fileOnCD = name + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
                if (!AddFileTodiscImage(fileOnCD, fileName))
                {
                    return false;
                }
            }

            string[] subdirectoryEntries = Directory.GetDirectories(directoryPath);
            // Recursion 
            foreach (string subdirectory in subdirectoryEntries)
            {
                // relativeFolderPath is passed down unchanged to every level.
                if (!EnumerateAndProcessDirectory(subdirectory,relativeFolderPath))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///  returns number of days remaining given that the limited version of Primo licensing is present.
        /// </summary>
        /// <returns>integer value for number of days remaining it returns -100 when error occurs</returns>
        public int GetNumberOfDaysRemaining()
        {
            // Returns -100 when the SDK call fails or throws. The parse is outside the try, so a
            // value that is not a number in Int16 range throws to the caller.
            long retVal = 0;
            StringBuilder value = new StringBuilder((int)1000);
            try
            {
                int pLen = 0;
                retVal = PrimoSDK.PrimoSDK_GetLimitProperty(PRIMOSDK_Action_BurnToDVD,
                                                     PRIMOSDK_LimitPropDaysLeft, (int)1000, value, ref pLen);
            }
            catch (Exception exp)
            {
                retVal = -1;
            }
            if (retVal != SDK_OK)
                return -100;
            return (int)Convert.ToInt16(value.ToString());
        }

        /// <summary>
        /// returns number of burns remaining given that the limited version of Primo licensing is present.
        /// </summary>
        /// <returns>integer value for number of burns remaining it returns -100 when error occurs</returns>
        public int GetNumberOfBurnsRemaining()
        {
            // Same pattern and -100 error value as GetNumberOfDaysRemaining, for the burns-left
            // property.
            long retVal = 0;
            StringBuilder value = new StringBuilder((int)1000);
            try
            {
                int pLen = 0;
                retVal = PrimoSDK.PrimoSDK_GetLimitProperty(PRIMOSDK_Action_BurnToDVD,
                                                       PRIMOSDK_LimitPropBurnsLeft, (int)1000, value, ref pLen);
            }
            catch (Exception exp)
            {
                retVal = -1;
            }
            if (retVal != SDK_OK)
                return -100;
            return (int)Convert.ToInt16(value.ToString());
        }

        /// <summary>
        /// When the limited version of the SDK is licensed, retrieves the address
        /// where a user can upgrade to the full version of the SDK.
        /// </summary>
        /// <param name="upgradeURL">receives the upgrade address</param> 
        /// <returns>true if successful else returns false</returns>
        public bool GetDVDUpgradeURL(ref string upgradeURL)
        {
            // Only an exception gives false. The SDK's return code is not checked, so the buffer
            // text is returned as it stands.
            try
            {
                int pLen = 0;
                StringBuilder value = new StringBuilder((int)1000);
                PrimoSDK.PrimoSDK_GetLimitProperty(PRIMOSDK_Action_BurnToDVD,
                                            PRIMOSDK_LimitPropURLtoActivate, (int)1000, value, ref pLen);
                upgradeURL = value.ToString();
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlocks full DVD burning; always succeeds
        /// </summary>
        /// <param name="serialKey"></param>
        /// <returns></returns>
        public bool UnlockFullDVDBurning(string serialKey)
        {
            return true;
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Specifies whether duplicate file names are checked when files are added to the image
        /// </summary>
        public bool CheckForDuplicates
        {
            get { return _CheckForDuplicates; }
            // A new value takes effect at the next CreateNewImage. An image already created keeps
            // the setting it was made with.
            set
            {
                //Only if something changes
                if (_CheckForDuplicates != value)
                {
                    _CheckForDuplicates = value;
                }
            }
        }

        /// <summary>
        /// The recorder to burn to, given as a drive letter
        /// </summary>
        public string Recorder
        {
            get
            {
                return _Recorder;
            }

            set
            {
                // null is ignored, and the previous recorder is kept.
                if (value != null)
                {
                    _Recorder = value;
                    if (_Recorder.EndsWith(":"))
                    {
                        //Remove the :
                        _Recorder = _Recorder.TrimEnd(new char[] { ':' });
                    }
					// The unit id is the drive letter's character code: "E:" trims to E, which
					// gives id 69. Convert.ToChar throws FormatException unless exactly one
					// character remains.
					_SelectedRecorder = Convert.ToInt16(Convert.ToChar(_Recorder));
                }
            }
        }

        /// <summary>
        /// set by the constructor, false if the library failed to initialize
        /// </summary>
        public bool Initialized
        {
            get { return _Initialized; }
        }

        /// <summary>
        /// Specifies whether an erase operation is in progress
        /// </summary>
        public bool IsErasing
        {
            get { return _EraseInProgress; }
        }

        /// <summary>
        /// Specifies whether a burn operation is in progress
        /// </summary>
        public bool IsBurning
        {
            get { return _WriteInProgress; }
        }
        #endregion
    }
}
