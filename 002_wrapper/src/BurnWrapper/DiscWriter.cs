/*
 * DiscWriter puts several burning backends (PrimoSDKWrapper, XPBurnWrapper, HardDiscWrapper)
 * behind the one IDiscWriter surface and keeps the active one in diskWriter, re-pointing it to
 * suit each target drive. Files and folders are queued locally in _BurnFiles and only handed to
 * the active backend when WriteDisc runs. WriteDisc also forwards this object's events by
 * attaching their handler lists to the backend. The drive-kind checks (IsHardDrive, IsCD, IsDVD
 * and the rest) read _Drives, which only GetDrives fills, so GetDrives must run before Recorder,
 * SelectBurnEngine or StartSession can classify a drive. In multiple-disc mode each disc is burned
 * on a worker thread that takes queued items until the free space runs out. Media-change notices
 * enter through InvokeEvent and are raised later on a separate thread.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
    /// <summary>
    /// Implements IDiscWriter itself, so callers use the same surface as each backend while this
    /// class chooses which backend answers each call.
    /// </summary>
    public class DiscWriter:IDiscWriter 
    {
        /// <summary>
        /// These values match the return codes of the Win32 GetDriveType call; EnumerateDrives only
        /// acts on the removable, fixed and CD-ROM codes.
        /// </summary>
        private const uint DRIVE_UNKNOWN = 0;
        private const uint DRIVE_NO_ROOT_DIR = 1;
        private const uint DRIVE_REMOVABLE = 2;
        private const uint DRIVE_FIXED = 3;
        private const uint DRIVE_REMOTE = 4;
        private const uint DRIVE_CDROM = 5;
        private const uint DRIVE_RAMDISK = 6;

        /// <summary>
        /// Compared with the counter in AddFile's loop that renames duplicate destination names.
        /// </summary>
        private const int _BURN_FILES_LIMIT = 50;
        /// <summary>
        /// Returned by the licence queries when no Primo wrapper exists; it is negative, so it
        /// cannot be mistaken for a count of days or burns.
        /// </summary>
        private const int DISABLE_ERROR = -100;

        /// <summary>
        /// Changes as drives are classified; it can become HARDDRIVE, XPBURN or PRIMO_SDK after a
        /// call to SelectBurnEngine, StartSession or the Recorder setter.
        /// </summary>
        private BurnEngine _SelectedEngine;
        /// <summary>
        /// The engine that was established during initialisation; EnumerateDrives restores
        /// _SelectedEngine from it so that recorder listing is not steered by the last drive that
        /// was picked.
        /// </summary>
        private BurnEngine _InitializedEngine;
        private PrimoSDKWrapper _PrimoCDWriter;
        private HardDiscWrapper _HardDiscWrapper;
        private string _ImageName;
        private XPBurnWrapper _XPBurner;
        /// <summary>
        /// The backend that receives every forwarded call; it stays null when no backend could be
        /// created, and the Initialized guards keep most calls away from it in that case.
        /// </summary>
        private IDiscWriter diskWriter;
        private string _Recorder;
        /// <summary>
        /// These three are stored so the multiple-disc worker thread can read the settings that
        /// WriteDisc was given.
        /// </summary>
        private bool _MultipleDisc;
        private bool _SimulateWrite;
        private int _WriteSpeed;
        /// <summary>
        /// Holds the last result of GetRecorders; SelectBurnEngine reads it in BOTH mode to learn
        /// whether a drive was marked as DVD.
        /// </summary>
        private UnitInfoCollection _UnitCollections = new UnitInfoCollection();
        /// <summary>
        /// Passed to every PrimoSDKWrapper this class creates; it stays null unless the
        /// two-argument constructor set it.
        /// </summary>
        private string _GoldenKey = null;
        private bool _CheckForDuplicates = true;
        /// <summary>
        /// The local queue of files and folders to burn, each with a status; WriteDisc or the
        /// multiple-disc worker consumes it.
        /// </summary>
        private BurnFiles _BurnFiles = new BurnFiles();
        /// <summary>
        /// Recorders plus logical drives, rebuilt by GetDrives; all the Is* drive checks search
        /// this collection.
        /// </summary>
        private UnitInfoCollection _Drives = new UnitInfoCollection();
        private bool _Initialized = false;
        /// <summary>
        /// Volatile, so a value written by one thread (for example the UI) is seen by code running
        /// on another thread without locking.
        /// </summary>
        private volatile bool _IsCancelled = false;
        private volatile bool _IsCancelDialogueDisplayed = false;

        /// <summary>
        /// Takes a root path such as "C:\" and returns one of the DRIVE_* codes above.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
        public static extern uint GetDriveType(string rootPathName);

        /// <summary>
        /// Tries PrimoSDKWrapper first and falls back to XPBurnWrapper only when Primo does not
        /// initialise. A HardDiscWrapper is always created, so hard-drive targets have a backend
        /// either way.
        /// </summary>
        public DiscWriter()
        {
            _HardDiscWrapper = new HardDiscWrapper();
            _PrimoCDWriter = new PrimoSDKWrapper(_GoldenKey);
            if (_PrimoCDWriter.Initialized == false)
            { 
                // Any exception from the XPBurnWrapper constructor is swallowed; _Initialized then
                // stays false, and diskWriter stays null unless the assignment had already run.
                try{
                _XPBurner = new XPBurnWrapper();
                diskWriter = _XPBurner;
                _Initialized = _XPBurner.Initialized;
                _SelectedEngine = BurnEngine.XPBURN;
                _InitializedEngine = _SelectedEngine;
                    
                }
                catch(Exception)
                {                
                }

            }
            else
            {
                _Initialized = true;
                diskWriter = _PrimoCDWriter;
            }

		}
       #region "Public Methods"


         public bool Initialized 
         {
			get
             {return _Initialized;}
         }



         /// <summary>
         /// Reports false when no backend exists; otherwise it asks whichever backend is currently
         /// selected.
         /// </summary>
         public bool IsErasing
         {
             get
             {
                 if (diskWriter == null)
                 {
                     return false;
                 }
                 return diskWriter.IsErasing;
             }
         }


         /// <summary>
         /// The value is not passed on straight away; CreateNewImage copies it to the active
         /// backend before the image is created.
         /// </summary>
         public  bool CheckForDuplicates
         {
            get{return _CheckForDuplicates;}
            set
            {
                if (_CheckForDuplicates != value)
                    _CheckForDuplicates = value;
            }
         }



		public bool IsBurning
		{
			get
            {
				if (diskWriter == null)
				{
					return false;
				}
				return diskWriter.IsBurning;
			}
		}

        #region IDiscWriter Members
        /// <summary>
        /// Raised from RaiseEventThread on a worker thread, so WinForms handlers must marshal to
        /// the UI thread before they touch controls.
        /// </summary>
        public event NotifyMediaChange MediaChanged;
        /// <summary>
        /// Builds the backend or backends for the requested engine. PRIMO_SDK sets diskWriter only
        /// when the wrapper initialises, while XPBURN sets it even when the wrapper reports it did
        /// not initialise. BOTH builds both wrappers and prefers Primo as diskWriter. If neither
        /// works, BOTH returns early and skips the listener setup.
        /// </summary>
        private void CreateAndInitialize(BurnEngine engine)
        {
            // Created for every engine, so fixed and removable drives can be written whichever
            // disc engine was chosen.
            _HardDiscWrapper = new HardDiscWrapper();
            switch (engine)
            {
                case BurnEngine.PRIMO_SDK:
                    _PrimoCDWriter = new PrimoSDKWrapper(_GoldenKey);
                    if (_PrimoCDWriter.Initialized)
                    {
                        _Initialized = true;
                        diskWriter = _PrimoCDWriter;

                    }
                    else
                        _Initialized = false;
                    _SelectedEngine = BurnEngine.PRIMO_SDK;
                    break;
                case BurnEngine.XPBURN:
                    {
                        try
                        {
                            _XPBurner = new XPBurnWrapper();
                            diskWriter = _XPBurner;
                            _Initialized = _XPBurner.Initialized;
                        }
                        catch (System.Exception)
                        {
                            _Initialized = false;
                        }
                        _SelectedEngine = BurnEngine.XPBURN;
                        break;
                    }
                case BurnEngine.BOTH:
                    {
                        bool isInitializedXP, isInitializedPrimo;
                        isInitializedXP = false;
                        isInitializedPrimo = false;
                        try
                        {
                            _XPBurner = new XPBurnWrapper();
                            isInitializedXP = _XPBurner.Initialized;
                        }
                        catch (System.Exception)
                        {
                            isInitializedXP = false;
                        }
                        _PrimoCDWriter = new PrimoSDKWrapper(_GoldenKey);
                        if (_PrimoCDWriter.Initialized)
                        {
                            isInitializedPrimo = true;
                        }
                        else
                        {
                            isInitializedPrimo = false;
                        }

                        if (isInitializedPrimo == false && isInitializedXP == false)
                        {
                            _Initialized = false;
                            return;
                        }

                        // The engine becomes BOTH only when both wrappers initialise. For example,
                        // if XP works and Primo fails, the engine is XPBURN and diskWriter is
                        // _XPBurner.
                        if (isInitializedXP && isInitializedPrimo != false)
                            _SelectedEngine = BurnEngine.BOTH;
                        else if (isInitializedXP)
                            _SelectedEngine = BurnEngine.XPBURN;
                        else
                            _SelectedEngine = BurnEngine.PRIMO_SDK;
                        // The cast gives the conditional operator a common type, because the two
                        // wrappers are different classes that share IDiscWriter.
                        diskWriter = isInitializedPrimo ? (IDiscWriter)_PrimoCDWriter : _XPBurner;
                        _Initialized = true;
                        break;
                    }
            }
            // Only after a successful start is the engine recorded for EnumerateDrives to restore
            // and the disc event detector created.
            if (_Initialized)
            {
                _InitializedEngine = _SelectedEngine;
                // Hands this instance to a DiscEventsDetector.
                CreateListnerWindow();
            }
        }

        /// <summary>
        /// The key given here is stored before CreateAndInitialize, so every Primo wrapper created
        /// from then on receives it.
        /// </summary>
        public DiscWriter(BurnEngine engine, string goldenKey)
        {
            _GoldenKey = goldenKey;
            CreateAndInitialize(engine);
        }

        public DiscWriter(BurnEngine engine)
        {
            CreateAndInitialize(engine);
        }

        /// <summary>
        /// Constructs a DiscEventsDetector with this DiscWriter as its argument.
        /// </summary>
        private void CreateListnerWindow()
        {
            DiscEventsDetector listner = new DiscEventsDetector(this);
        }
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

       
        /// <summary>
        /// The setter switches to the hard-disc backend at once only when the value names a FIXED
        /// entry in _Drives. For any other drive it just stores the value, and the backend is
        /// chosen later by StartSession, Erase or SelectBurnEngine.
        /// </summary>
        public string Recorder
        {
            get
            {
                return _Recorder;
            }
            set
            {
                _Recorder = value;
                if (IsHardDrive(value))
                {
                    diskWriter = _HardDiscWrapper;
                    diskWriter.Recorder = value;
                    _SelectedEngine = BurnEngine.HARDDRIVE;
                }
                    
            }
        }

        /// <summary>
        /// The match is stored letter StartsWith(argument): a stored "D:" matches "D" or "D:", but
        /// not "D:\". Scanning continues past a non-FIXED match because one letter can be listed
        /// twice, as a recorder and as a logical drive.
        /// </summary>
        private bool IsHardDrive(string driveLetter)
        {
            for (int i = 0; i < _Drives.Count; i++)
            {
                if (_Drives[i].DriveLetter.StartsWith(driveLetter))
                {
                    if (_Drives[i].Unit == UnitKind.FIXED)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same prefix matching as IsHardDrive and is true if any entry for the letter has
        /// the OTHER kind.
        /// </summary>
        private bool IsOther(string driveLetter)
        {
            for (int i = 0; i < _Drives.Count; i++)
            {
                if (_Drives[i].DriveLetter.StartsWith(driveLetter))
                {
                    if (_Drives[i].Unit == UnitKind.OTHER)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// True if any matching entry in _Drives is listed as a CD unit.
        /// </summary>
        private bool IsCD(string driveLetter)
        {
            for (int i = 0; i < _Drives.Count; i++)
            {
                if (_Drives[i].DriveLetter.StartsWith(driveLetter))
                {
                    if (_Drives[i].Unit == UnitKind.CD)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Reports the kind of the first matching FIXED or REMOVABLE entry through kind; when it
        /// returns false, kind keeps the value the caller passed in.
        /// </summary>
        private bool IsFixedOrRemovable(string driveLetter, ref MediaKind kind)
        {
            for (int i = 0; i < _Drives.Count; i++)
            {
                if (_Drives[i].DriveLetter.StartsWith(driveLetter))
                {
                    if (_Drives[i].Unit == UnitKind.FIXED)
                    {
                        kind = MediaKind.FIXED;
                        return true;
                    }
                    if (_Drives[i].Unit == UnitKind.REMOVABLE)
                    {
                        kind = MediaKind.REMOVABLE;
                        return true;
                    }

                }
            }
            return false;
        }
        /// <summary>
        /// True if any matching entry is a DVD; GetRecorders applies that kind in BOTH mode.
        /// </summary>
        private bool IsDVD(string driveLetter)
        {
            for (int i = 0; i < _Drives.Count; i++)
            {
                if (_Drives[i].DriveLetter.StartsWith(driveLetter))
                {
                    if (_Drives[i].Unit == UnitKind.DVD)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The setter changes only the stored engine, not diskWriter; the next GetRecorders call
        /// re-points diskWriter for PRIMO_SDK or XPBURN.
        /// </summary>
        public BurnEngine SelectedBurnEngine
        {
            get
            {
                return _SelectedEngine;
            }
            set
            {
                _SelectedEngine = value;
            }
        }

        /// <summary>
        /// Set when the user cancelled the backup
        /// </summary>
        public bool IsCancelled
        {
            get { return _IsCancelled; }
            set { _IsCancelled = value; }
        }

        /// <summary>
        /// Set while the cancel question is shown; the backup waits meanwhile
        /// </summary>
        public bool IsCancelDialogueDisplayed
        {
            get { return _IsCancelDialogueDisplayed; }
            set { _IsCancelDialogueDisplayed = value; }
        }

        /// <summary>
        /// Drops the files added for writing
        /// </summary>
        public void ClearBurnFiles()
        {
            _BurnFiles.Clear();
        }
        /// <summary>
        /// Clears and refills the same collection object and returns it, so a reference from an
        /// earlier call sees the new contents.
        /// </summary>
        public UnitInfoCollection GetDrives()
        {
            _Drives.Clear();
            EnumerateDrives();
            return _Drives;
        }

        /// <summary>
        /// Recorders are added first, and then logical drives from the OS. Resetting
        /// _SelectedEngine first makes GetRecorders use the engine set at start-up. Without the
        /// reset, a HARDDRIVE choice would leave diskWriter on the hard-disc backend, which would
        /// then supply the recorder list.
        /// </summary>
        private void EnumerateDrives()
        {
            UnitInfo unit = null;
            _SelectedEngine = _InitializedEngine;
            foreach (UnitInfo recorder in GetRecorders())
                _Drives.Add(recorder);
            char separateChar = Path.DirectorySeparatorChar;
            foreach (string drive in Environment.GetLogicalDrives())
            {
                {
                    switch (GetDriveType(drive))
                    {
                        // A CD-ROM logical drive is skipped when a recorder already covers it. For
                        // example, "E:\" starts with the recorder letter "E:", so it is not added
                        // a second time.
                        case DRIVE_CDROM:
                            {
                                bool inList = false;
                                foreach (UnitInfo info in _Drives)
                                {
                                    if (drive.StartsWith(info.DriveLetter))
                                    {
                                        inList = true;
                                        break;
                                    }
                                }
                                if (inList)
                                    break;
                                UnitInfo driveInfo = new UnitInfo();
                                // Removes the trailing separator, so "E:\" is stored as "E:", the
                                // form the Is* prefix checks expect.
                                driveInfo.DriveID = drive.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                driveInfo.DriveLetter = driveInfo.DriveID;
                                driveInfo.Unit = UnitKind.CD;
                                _Drives.Add(driveInfo);
                            }
                            break;
                        case DRIVE_REMOVABLE:
                            // A:\ and B:\ are never listed, even when the OS reports them as
                            // removable.
                            if ((drive != "A:" + System.IO.Path.DirectorySeparatorChar) && (drive != "B:" + System.IO.Path.DirectorySeparatorChar))
                            {
                                unit = new UnitInfo();
                                unit.DriveLetter = drive.TrimEnd(separateChar);
                                unit.DriveID = unit.DriveLetter;
                                unit.Description = "DRIVE_REMOVABLE";
                                unit.Unit = UnitKind.REMOVABLE;
                                _Drives.Add(unit);
                            }
                            break;
                        // Fixed drives are not checked against the recorder list, so a letter can
                        // appear under more than one kind. Remote, RAM-disk and unknown drive
                        // types are left out entirely.
                        case DRIVE_FIXED:
                            {
                                unit = new UnitInfo();
                                unit.DriveLetter = drive.TrimEnd(separateChar);
                                unit.DriveID = unit.DriveLetter;
                                unit.Unit = UnitKind.FIXED;
                                unit.Description = "DRIVE_FIXED";
                                _Drives.Add(unit);
                            }
                            break;

                    }
                }



            }

        }



        /// <summary>
        /// Returns a new empty collection when nothing initialised or when BOTH lacks one of its
        /// two wrappers. For a single engine it re-points diskWriter to that engine's wrapper and
        /// returns its list. For HARDDRIVE, diskWriter is left as it is.
        /// </summary>
        public UnitInfoCollection GetRecorders()
        {
            bool error = ((_SelectedEngine == BurnEngine.BOTH) && ((_XPBurner == null) || (_PrimoCDWriter == null)));
            if ((_Initialized == false) || (error))
            {
                return new UnitInfoCollection();
            }
            if (_SelectedEngine != BurnEngine.BOTH)
            {
                if (_SelectedEngine == BurnEngine.PRIMO_SDK)
                    diskWriter = _PrimoCDWriter;
                else if (_SelectedEngine == BurnEngine.XPBURN)
                    diskWriter = _XPBurner;

                // Clear empties the collection object that the previous call returned, so a caller
                // still holding it sees it empty; _Drives keeps its own copies of the entries.
                _UnitCollections.Clear();
                if (diskWriter != null)
                    _UnitCollections = diskWriter.GetRecorders();


                return _UnitCollections;
            }
            UnitInfoCollection recorders = null;
            if (_SelectedEngine == BurnEngine.BOTH)
            {
                // In BOTH mode the XP list is the base, and Primo's list only upgrades entries.
                // Any XP unit whose letter begins with a Primo unit's letter is set to DVD in
                // place. Units that only Primo reports are not added.
                recorders = _XPBurner.GetRecorders();
                UnitInfoCollection primoRecorders = _PrimoCDWriter.GetRecorders();
                foreach (UnitInfo unit in recorders)
                {
                    foreach (UnitInfo primoUnit in primoRecorders)
                    {
                        if (unit.DriveLetter.StartsWith(primoUnit.DriveLetter))
                            unit.Unit = UnitKind.DVD;
                    }
                }

            }
            _UnitCollections = recorders;
            return _UnitCollections;

        }


        /// <summary>
        /// The two lists are paired by index, so destinationFileNames needs at least as many
        /// entries. The first failure returns false, and the files queued before it stay in the
        /// queue.
        /// </summary>
        public bool AddFiles(System.Collections.ArrayList sourceFileNames, System.Collections.ArrayList destinationFileNames)
        {
            if (_Initialized == false)
            {
                return false;
            }
            for (int nFile = 0; nFile < sourceFileNames.Count; nFile++)
            {
                if (!AddFile(sourceFileNames[nFile].ToString(), destinationFileNames[nFile].ToString()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each file keeps its own name under the folder. With "docs", "C:\x\a.txt" becomes
        /// "docs\a.txt", and AddFile then prefixes the separator to give "\docs\a.txt". With the
        /// root "\" it becomes "\a.txt" with no doubled separator.
        /// </summary>
        public bool AddFiles(System.Collections.ArrayList sourceFileNames, string relativeFolderPath)
        {
            if (_Initialized == false)
            {
                return false;
            }
            for (int nFile = 0; nFile < sourceFileNames.Count; nFile++)
            {
                string fileName = Path.GetFileName(sourceFileNames[nFile].ToString());


                if (relativeFolderPath != Path.DirectorySeparatorChar.ToString())
                {
                    if (!AddFile(sourceFileNames[nFile].ToString(), relativeFolderPath + Path.DirectorySeparatorChar + fileName))
                        return false;
                }
                else if (!AddFile(sourceFileNames[nFile].ToString(), relativeFolderPath + fileName))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only queues the file; nothing reaches a backend until WriteDisc. Returns false when not
        /// initialised or when the source file is missing, including when the source is a folder,
        /// which must go through AddFolder.
        /// </summary>
        public bool AddFile(string sourceFileName, string destinationFileName)
        {
            if (_Initialized == false)
            {
                return false;
            }
            // Destinations are kept rooted. "docs\a.txt" becomes "\docs\a.txt". When the caller
            // passes the source path as the destination, only the file name is kept at the root:
            // "C:\x\a.txt" becomes "\a.txt".
            if (destinationFileName.StartsWith(Path.DirectorySeparatorChar.ToString()) == false)
            {
                if (sourceFileName == destinationFileName)
                {
                    destinationFileName = Path.DirectorySeparatorChar.ToString() + Path.GetFileName(sourceFileName);
                }
                else
                {
                    destinationFileName = Path.DirectorySeparatorChar + destinationFileName;
                }
            }
            if (System.IO.File.Exists(sourceFileName))
            {
                int count = 0;
                bool exist = true;
                // This runs whatever CheckForDuplicates is set to. While the queue reports the
                // name as present, Helper.GetNewFileName produces another name and the check
                // repeats.
                do
                {
                    exist = _BurnFiles.Contains(destinationFileName);
                    if (exist)
                    {
                        destinationFileName = Helper.GetNewFileName(destinationFileName);
                    }
                }
                while ((exist) && (count < _BURN_FILES_LIMIT));
                BurnFile file = new BurnFile();
                file.SourceFileName = sourceFileName;
                file.DestinationFileName = destinationFileName;
                file.Status = BurnStatus.NEW;
                FileInfo info = new FileInfo(sourceFileName);
                // The size is taken when the file is queued; the multiple-disc space check and
                // GetEstimatedTime both use this stored value.
                file.FileSize = info.Length;
                _BurnFiles.Add(file);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the same folder-plus-name path as AddFiles; the Initialized check happens inside
        /// AddFile.
        /// </summary>
        public bool AddFileToFolder(string sourceFileName, string destinationFolderName)
        {
            string fileName = Path.GetFileName(sourceFileName);
            string fullFilePath;
            if (destinationFolderName != Path.DirectorySeparatorChar.ToString())
                fullFilePath = destinationFolderName + Path.DirectorySeparatorChar + fileName;
            else
                fullFilePath = destinationFolderName + fileName;
            return AddFile(sourceFileName, fullFilePath);
        }


        /// <summary>
        /// Removing each handler list before adding it stops repeated calls from attaching the same
        /// handlers twice. The value attached is this object's handler list at that moment, so
        /// subscribers added to DiscWriter afterwards only reach the backend on a later WriteDisc.
        /// </summary>
        public void WriteDisc(bool simulateWrite, int speed)
        {
            if (_Initialized == false)
            {
                return;
            }

            diskWriter.PreparingBurn -= PreparingBurn;
            diskWriter.PreparingBurn += PreparingBurn;

            diskWriter.TrackProgress -= TrackProgress;
            diskWriter.TrackProgress += TrackProgress;

            diskWriter.WriteComplete -= WriteComplete;
            diskWriter.WriteComplete += WriteComplete;

            diskWriter.ClosingDisc -= ClosingDisc;
            diskWriter.ClosingDisc += ClosingDisc;

            diskWriter.TrackTime -= TrackTime;
            diskWriter.TrackTime += TrackTime;



            diskWriter.WriteError -= WriteError;
            diskWriter.WriteError += WriteError;

			diskWriter.WrongDiscInserted -= WrongDiscInserted;
            diskWriter.WrongDiscInserted += WrongDiscInserted;
            // In single-disc mode the whole queue is handed over and written, and the queue is
            // cleared once the backend's WriteDisc returns.
            if (MultipleDiscs == false)
            {
                foreach (BurnFile file in _BurnFiles)
                {
                    if (file.IsFile)
                        diskWriter.AddFile(file.SourceFileName, file.DestinationFileName);
                    else
                        diskWriter.AddFolder(file.SourceFileName, file.DestinationFileName);
                }

                diskWriter.WriteDisc(simulateWrite, speed);
                _BurnFiles.Clear();
                return;
            }
            else
            {
                // In multiple-disc mode the call returns at once; the queue is kept because the
                // worker records each item's progress in its Status.
                _SimulateWrite = simulateWrite;
                _WriteSpeed = speed;
                Thread burnThread = new Thread(new ThreadStart(WriteMultipleDiscThread));
                if (burnThread == null)
                    return;
                burnThread.Start();

                return;
            }
        }

        /// <summary>
        /// Burns one disc per run. It creates the image, points the backend at _Recorder and takes
        /// NEW items in queue order while they fit. The free space comes from GetMediaInfo in MB:
        /// 4482 MB gives 4,699,717,632 bytes. An item is taken only if the remaining space is
        /// strictly larger than its size.
        /// </summary>
        private void WriteMultipleDiscThread()
        {
            // An empty image name is replaced with "NewImage" before the image is created.
            if (_ImageName == "")
                _ImageName = "NewImage";
            // When the image cannot be created, the worker stops without writing anything.
            if (diskWriter.CreateNewImage(_ImageName) == false)
            {
                diskWriter.GetErrorCode();
                return;
            }
            diskWriter.Recorder = _Recorder;
            long freeSpaceInMB = diskWriter.GetMediaInfo(_Recorder).FreeSpace;
            long freeSpaceInBytes = freeSpaceInMB * 1024 * 1024;
            foreach (BurnFile file in _BurnFiles)
            {
                if (file.Status == BurnStatus.NEW)
                {
                    if (freeSpaceInBytes > file.FileSize)
                    {
                        if (file.IsFile)
                        {
                            // Only items the backend accepts are marked BURNINPROGRESS and
                            // subtract their size; rejected items stay NEW for a later disc.
                            if (diskWriter.AddFile(file.SourceFileName, file.DestinationFileName))
                            {
                                file.Status = BurnStatus.BURNINPROGRESS;
                                freeSpaceInBytes -= file.FileSize;
                            }
                        }
                        else
                        {
                            if (diskWriter.AddFolder(file.SourceFileName, file.DestinationFileName))
                            {
                                file.Status = BurnStatus.BURNINPROGRESS;
                                freeSpaceInBytes -= file.FileSize;
                            }
                        }
                    }
                    else
                        break;
                }
            }
            //Workaround for last disc becomes black dvd
            if (FilesExistsToBurn() == false)
            {
                // Once no NEW item remains, this is the final disc. Turning MultipleDiscs off lets
                // the caller's EndSession reach the backend, and clearing the queue leaves it
                // empty for the next job.
                MultipleDiscs = false;
                _BurnFiles.Clear();
            }
            diskWriter.WriteDisc(_SimulateWrite, _WriteSpeed);
        }
        /// <summary>
        /// True when at least one queued item still has NEW status; false for an empty queue.
        /// </summary>
        private bool FilesExistsToBurn()
        {
            bool toreturn = false;
            if (_BurnFiles.Count == 0)
                return toreturn;

            foreach (BurnFile file in _BurnFiles)
            {
                if (file.Status == BurnStatus.NEW)
                {
                    toreturn = true;
                    break;
                }

            }
            return toreturn;

        }
        /// <summary>
        /// Stores the name for the multiple-disc worker and pushes the CheckForDuplicates setting
        /// to the backend before the image is created.
        /// </summary>
        public bool CreateNewImage(string imageName)
        {
            if (_Initialized == false)
            {
                return false;
            }
            _ImageName = imageName;
            diskWriter.CheckForDuplicates = _CheckForDuplicates;
            return diskWriter.CreateNewImage(imageName);
        }

        /// <summary>
        /// Queues the folder at the disc root; the result of the two-argument AddFolder is not
        /// checked, and that method returns true in all cases.
        /// </summary>
        public bool AddFolder(string folderName)
        {
            if (_Initialized == false)
            {
                return false;
            }
            AddFolder(folderName, Path.DirectorySeparatorChar.ToString());
            return true;
        }
        /// <summary>
        /// Fixed or removable drives not listed as CD go to the hard-disc backend. Otherwise a CD
        /// listing selects XPBURN and a DVD listing selects PRIMO_SDK, and DVD wins when both
        /// apply. An unlisted drive keeps the previous engine. The choice persists in
        /// _SelectedEngine, so a later BOTH-mode call only reaches the BOTH branch if nothing has
        /// replaced it.
        /// </summary>
        private bool SelectBurnEngine(string media)
        {
            MediaKind kind = MediaKind.NONE;
            if (IsHardDrive(media) || (IsFixedOrRemovable(media, ref kind) && (IsCD(media) == false)))
            {
                _SelectedEngine = BurnEngine.HARDDRIVE;
                diskWriter = _HardDiscWrapper;
                return true;
            }
            if (IsCD(media))
            {
                _SelectedEngine = BurnEngine.XPBURN;
            }
            if (IsDVD(media))
            {
                _SelectedEngine = BurnEngine.PRIMO_SDK;
            }
            // In BOTH mode, a drive counts as CD-only unless GetRecorders marked one of its
            // entries as DVD; a CD-only drive goes to XP when that wrapper initialised, and any
            // other drive goes to Primo.
            if (_SelectedEngine == BurnEngine.BOTH)
            {
                bool cdromOnly = true;
                foreach (UnitInfo unit in _UnitCollections)
                {
                    if (unit.DriveLetter.StartsWith(media))
                    {
                        if (unit.Unit == UnitKind.DVD)
                        {
                            cdromOnly = false;
                        }
                    }
                }
                if (cdromOnly == true)
                {
                    if (_XPBurner != null && _XPBurner.Initialized == true)
                    {
                        diskWriter = _XPBurner;
                    }
                }
                else
                {
                    if (_PrimoCDWriter != null)
                    {
                        diskWriter = _PrimoCDWriter;
                    }
                }
            }
            else
            {
                if (_SelectedEngine == BurnEngine.PRIMO_SDK)
                {
                    if (_PrimoCDWriter != null)
                    {
                        diskWriter = _PrimoCDWriter;
                    }
                }
                else if (_SelectedEngine == BurnEngine.XPBURN)
                {
                    if (_XPBurner != null && _XPBurner.Initialized == true)
                    {
                        diskWriter = _XPBurner;
                    }
                }
            }
            // Returns false only when no backend is selected; a wrapper that failed to initialise
            // can still be chosen.
            if (diskWriter == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns an empty MediaInfo when not initialised or when no backend exists. For fixed and
        /// removable drives, the Disc field is overwritten with that kind after the backend
        /// answers.
        /// </summary>
        public MediaInfo GetMediaInfo(string media)
        {
            MediaInfo info = new MediaInfo();
            if (_Initialized == false ||
                SelectBurnEngine(media) == false)
            {
                return info;
            }
            info = diskWriter.GetMediaInfo(media);
            MediaKind kind = MediaKind.NONE;
            if (IsFixedOrRemovable(media, ref kind))
                info.Disc = kind;
            return info;
        }

        /// <summary>
        /// Drives listed as OTHER get an empty UnitInfo without any backend call. For fixed and
        /// removable drives the backend's answer is relabelled, and the kind is added to
        /// SupportingKinds.
        /// </summary>
        public UnitInfo GetUnitInfo(string unit)
        {
            UnitInfo info = new UnitInfo();
            MediaKind kind = MediaKind.NONE;
            if (_Initialized == false ||
                  IsOther(unit) == true ||
                  SelectBurnEngine(unit) == false)
            {
                return info;
            }
            IsFixedOrRemovable(unit, ref kind);
            info = diskWriter.GetUnitInfo(unit);
            if (kind == MediaKind.FIXED)
            {
                info.Unit = UnitKind.FIXED;
                info.SupportingKinds.Add(UnitKind.FIXED);
            }
            else if (kind == MediaKind.REMOVABLE)
            {
                info.Unit = UnitKind.REMOVABLE;
                info.SupportingKinds.Add(UnitKind.REMOVABLE);
            }
            return info;
        }

        /// <summary>
        /// Reselects the backend for the unit and returns its raw CD and DVD speed lists unchanged.
        /// </summary>
        public void GetUnitSpeeds(string unit, ref ArrayList cdSpeeds, ref ArrayList dvdSpeeds)
        {
            if (_Initialized == false)
            {
                return;
            }
            SelectBurnEngine(unit);
            diskWriter.GetUnitSpeeds(unit, ref cdSpeeds, ref dvdSpeeds);
        }

        /// <summary>
        /// The list is read as runs separated by "-1" entries, compared by ToString so numbers and
        /// strings both match. For [48, 40, -1, 24, 16, -1, 10, 4, -1] it starts at index Count-2
        /// and walks backwards, giving 4 then 10 before it reaches the -1.
        /// </summary>
        private bool GetWriteSpeeds(ArrayList speeds, ref ArrayList writeSpeeds)
        {

            if ((speeds == null) || (speeds.Count == 0) || (writeSpeeds == null))
            {
                return false;
            }
            for (int i = speeds.Count - 2; i >= 0; i--)
            {
                if (speeds[i].ToString() == "-1")
                { 
                    break;
                }
                writeSpeeds.Add(speeds[i]);
            }
            return true;
        }

        /// <summary>
        /// Skips past the first "-1" and copies the run up to the next one; for [48, 40, -1, 24,
        /// 16, -1, 10, 4, -1] that gives 24, 16.
        /// </summary>
        private bool GetWriteOnceSpeeds(ArrayList speeds, ref ArrayList writeSpeeds)
        {

            if ((speeds == null) || (speeds.Count == 0) || (writeSpeeds == null))
            {
                return false;
            }
            int index = 0;
            while (true)
            {
                if (speeds[index].ToString() == "-1")
                {
                    index++;
                    break;
                }
                index++;
            }
            while (true)
            {
                if (speeds[index].ToString() == "-1")
                {
                    break;
                }
                writeSpeeds.Add(speeds[index++]);
            }
            return true;
        }

		/// <summary>
		/// Copies the run before the first "-1"; for [48, 40, -1, 24, 16, -1, 10, 4, -1] that gives
		/// 48, 40.
		/// </summary>
		private bool GetROMSpeeds(ArrayList speeds, ref ArrayList writeSpeeds)
		{

			if( ( speeds == null ) || ( speeds.Count == 0 ) || ( writeSpeeds == null ) )
			{
				return false;
			}
			int index = 0;
			while( true )
			{
				if( speeds[index].ToString() == "-1" )
				{
					break;
				}
				writeSpeeds.Add( speeds[index++] );
			}
			return true;
		}

        /// <summary>
        /// Fetches both lists and then extracts the run that fits the requested medium. Extracted
        /// values are appended to speeds without clearing it first. Kinds not listed in the switch
        /// leave speeds unchanged.
        /// </summary>
        public void GetUnitSpeeds(string unit, ref ArrayList speeds, UnitKind kind)
        {
            if (_Initialized == false)
            {
                return;
            }
            SelectBurnEngine(unit);
            ArrayList cdRomSpeeds = new ArrayList();
            ArrayList dvdRomSpeeds = new ArrayList();
            diskWriter.GetUnitSpeeds(unit, ref cdRomSpeeds, ref dvdRomSpeeds);
            switch (kind)
            {
                // DVDRW and DVDPRW share the rewritable run; DVDR and DVDPR9 share the write-once
                // run.
                case UnitKind.DVDRW:
                case UnitKind.DVDPRW:
                    {
                        GetWriteSpeeds(dvdRomSpeeds, ref speeds);
                        break;
                    }
                case UnitKind.CDRW:
                    {
                        GetWriteSpeeds(cdRomSpeeds, ref speeds);
                        break;
                    }
                case UnitKind.DVDR:
                case UnitKind.DVDPR9:
                    {
                        GetWriteOnceSpeeds(dvdRomSpeeds, ref speeds);
                        break;
                    }
                case UnitKind.CDR:
                    {
                        GetWriteOnceSpeeds(cdRomSpeeds, ref speeds);
                        break;
                    }
                case UnitKind.DVDROM:
                    {
                        GetROMSpeeds(dvdRomSpeeds, ref speeds);
                        break;
                    }
                case UnitKind.CDROM:
                    {
                        GetROMSpeeds(cdRomSpeeds, ref speeds);
                        break;
                    }

            }//switch
        }

        /// <summary>
        /// Acts on whichever backend is current without reselecting one. When erasing, the recorder
        /// and the erase events are attached first, so progress and completion reach this object's
        /// subscribers.
        /// </summary>
        public bool Abort(bool eraseContents, bool synchronousErase)
        {
            if (_Initialized == false)
            {
                return false;
            }
            if (eraseContents)
            {
                diskWriter.Recorder = _Recorder;
                diskWriter.EraseProgress -= EraseProgress;
                diskWriter.EraseProgress += EraseProgress;

                diskWriter.EraseComplete -= EraseComplete;
                diskWriter.EraseComplete += EraseComplete;

                diskWriter.EraseError -= EraseError;
                diskWriter.EraseError += EraseError;

            }
            return diskWriter.Abort(eraseContents, synchronousErase);
        }

        /// <summary>
        /// Needs Recorder to be set. It reselects the backend for that drive and attaches the erase
        /// events with the same remove-then-add pairing as WriteDisc, so repeated erases do not
        /// attach handlers twice.
        /// </summary>
        public bool Erase(bool quickErase, bool synchronous)
        {
            if (_Initialized == false)
            {
                return false;
            }
            if (_Recorder == null)
            {
                return false;
            }
            SelectBurnEngine(_Recorder);
            diskWriter.Recorder = _Recorder;
            diskWriter.EraseProgress -= EraseProgress;
            diskWriter.EraseProgress += EraseProgress;

            diskWriter.EraseComplete -= EraseComplete;
            diskWriter.EraseComplete += EraseComplete;

            diskWriter.EraseError -= EraseError;
            diskWriter.EraseError += EraseError;
            return diskWriter.Erase(quickErase, synchronous);
        }

        /// <summary>
        /// Reselects the backend for the unit before ejecting; the result of the selection is not
        /// checked.
        /// </summary>
        public bool Eject(string unit)
        {
            if (_Initialized == false)
            {
                return false;
            }
            SelectBurnEngine(unit);
            return diskWriter.Eject(unit);
        }

        /// <summary>
        /// In BOTH mode the media kind picks the backend: CD to XP, DVD to Primo, fixed or
        /// removable to the hard-disc wrapper, and anything else to Primo. Otherwise the recorder's
        /// listed drive kind decides, with CD checked before DVD, and OTHER drives are refused.
        /// </summary>
        public bool StartSession(MediaKind media)
        {
            if (_SelectedEngine == BurnEngine.BOTH)
            {
                switch (media)
                {
                    case MediaKind.CDR:
                    case MediaKind.CDRW:
                        {
                            diskWriter = _XPBurner;
                            break;
                        }
                    case MediaKind.DVDR:
                    case MediaKind.DVDRW:
                        {
                            diskWriter = _PrimoCDWriter;
                            break;
                        }
					case MediaKind.FIXED:
						{
							diskWriter = _HardDiscWrapper;
							break;
						}
                    case MediaKind.REMOVABLE:
                        {
                            diskWriter = _HardDiscWrapper;
                            break;
                        }

                    default:
                        {
                            diskWriter = _PrimoCDWriter;
                            break;
                        }

                }
            }
            else
            {
                // If the recorder matches none of the drive kinds below, diskWriter stays as it
                // was.
                if (IsOther(_Recorder))
                    return false;
                MediaKind mediaKind = MediaKind.NONE;
                if (IsCD(_Recorder))
                {
                    if (_XPBurner == null)
                    {
                        return false;
                    }
                    _SelectedEngine = BurnEngine.XPBURN;
                    diskWriter = _XPBurner;
                    
                }
                else if (IsDVD(_Recorder))
                {
                    if (_PrimoCDWriter == null)
                    {
                        return false;
                    }
                    _SelectedEngine = BurnEngine.PRIMO_SDK;
                    diskWriter = _PrimoCDWriter;
                }
                else if (IsFixedOrRemovable(_Recorder,ref mediaKind))
                {
                    if (_HardDiscWrapper == null)
                    {
                        return false;
                    }
                    _SelectedEngine = BurnEngine.HARDDRIVE;
                    diskWriter = _HardDiscWrapper;
                }
            }
            // The session is started only after the recorder is passed on, so the backend knows
            // which drive to open.
            diskWriter.Recorder = _Recorder;
            return diskWriter.StartSession(media);
        }

        /// <summary>
        /// While several discs are being written, the backend session is kept open across discs;
        /// the worker clears MultipleDiscs on the final disc so this call then reaches the backend.
        /// </summary>
        public bool EndSession()
        {
            if (MultipleDiscs)
                return true;
            return diskWriter.EndSession();
        }

        /// <summary>
        /// Reports NOT_INITIALIZED when no backend was ever selected.
        /// </summary>
        public ErrorCode GetErrorCode()
        {
            if (diskWriter != null)
                return diskWriter.GetErrorCode();
            return ErrorCode.NOT_INITIALIZED;
        }

        /// <summary>
        /// Unlike AddFile, this method does not check Initialized or existence and does not rename
        /// duplicates. The size is the total from Helper.DirSize, and IsFile set to false makes
        /// WriteDisc pass the item to the backend's AddFolder.
        /// </summary>
        public bool AddFolder(string folderName, string relativeFolderPath)
        {
            
                BurnFile file = new BurnFile();
                file.IsFile = false;
                file.SourceFileName = folderName;
                file.DestinationFileName = relativeFolderPath;
                file.Status = BurnStatus.NEW;
                DirectoryInfo info = new DirectoryInfo(folderName);
                file.FileSize = Helper.DirSize(info);
                _BurnFiles.Add(file);
            
            return true;
        }


        /// <summary>
        /// Starts a new thread per notice, and only when MediaChanged has subscribers.
        /// </summary>
        public void InvokeEvent(string driveLetter, MediaEventKinds eventKind)
        {
            if (MediaChanged != null)
            {

                Thread invokeEvent = new Thread(delegate() { RaiseEventThread(driveLetter, eventKind); });
                invokeEvent.Start();
            }
        }
        /// <summary>
        /// Waits 1000 ms before raising the event. Copying the delegate to a local first means an
        /// unsubscribe between the check and the call cannot leave it null. A ':' is appended, so
        /// "E" is raised as "E:".
        /// </summary>
        private void RaiseEventThread(string driveLetterArg, MediaEventKinds mediaEventKindArg)
        {
            Thread.Sleep(1000);
            NotifyMediaChange mediaChanged = MediaChanged;
            if (mediaChanged != null)
                mediaChanged(driveLetterArg + ':', mediaEventKindArg);
        }

        /// <summary>
        /// The default constructor always creates a Primo wrapper; the engine constructors create
        /// one only for PRIMO_SDK and BOTH, and in other cases this returns DISABLE_ERROR.
        /// </summary>
        public int GetNumberOfDaysRemaining()
        {
            if (_PrimoCDWriter != null)
            {
                return _PrimoCDWriter.GetNumberOfDaysRemaining();
            }
            else
            {
                return DISABLE_ERROR;
            }
        }

        public int GetNumberOfBurnsRemainging()
        {
            if (_PrimoCDWriter != null)
            {
                return _PrimoCDWriter.GetNumberOfBurnsRemaining();
            }
            else
            {
                return DISABLE_ERROR;
            }
        }

        /// <summary>
        /// Calls the Primo wrapper directly, whatever engine is selected.
        /// </summary>
        public bool GetDVDUpgradeURL(ref string upgradeURL)
        {
            return _PrimoCDWriter.GetDVDUpgradeURL(ref upgradeURL);
        }

        public bool UnlockFullDVDBurning(string serialKey)
        {
            return _PrimoCDWriter.UnlockFullDVDBurning(serialKey);
        }

        /// <summary>
        /// Sums the queued sizes, multiplies by a fixed seconds-per-byte rate, raises the result to
        /// at least 60 and adds 30. 10,000,000 bytes gives about 20.03 s, which becomes 60 and then
        /// 90. An empty queue starts at -1 and also returns 90.
        /// </summary>
        public long GetEstimatedTime()
        {
            double estimatedSeconds = -1;
           
            if (_BurnFiles.Count > 0)
            {
                double secondsPerByte = 2.002716064453125E-06;
                ulong totalBytes =0;
                foreach (BurnFile file in _BurnFiles)
                {
                    totalBytes += (UInt64)file.FileSize;
                }
                estimatedSeconds = totalBytes * secondsPerByte;
            }
            

            if (estimatedSeconds < 60)
                estimatedSeconds = 60;
            estimatedSeconds += 30;
            
            return (long)(estimatedSeconds);
        }
       
        /// <summary>
        /// The multiple-disc worker sets this back to false after it queues the final disc.
        /// </summary>
        public bool MultipleDiscs 
        {
            get
            {
                return _MultipleDisc;
            }
            set
            {
                _MultipleDisc = value;
            }
        }
        #endregion

        #endregion
       
    }
}
