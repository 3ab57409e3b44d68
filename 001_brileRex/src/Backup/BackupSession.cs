/*
 * Tracks the size and state of one backup run. CountAssetsToBackup reads every asset from the
 * image manager and the image vault, and tallies files and bytes as full and incremental totals
 * for still images and audio/video. SetBackupType then picks incremental or full from those
 * tallies and the presence of a history file. The GetCurrent* methods, RequiredBytes and the
 * disc-count methods combine the tallies chosen by the backup type and the include flags. The
 * disc-count methods divide them by Capacity minus a padding that depends on the drive type. The
 * constructor picks a DiscWriter, falling back from one burn engine to another.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Soap;
using Microsoft.Win32;

using IXVEVO.CUE.Utilities.InteropServices.ContextManager;

using IXVEVO.CUE.Gallery.AssetManagement;
using IXVEVO.CUE.Gallery.BackupUtilities;
using IXVEVO.CUE.Gallery.ImageManager;
using IXVEVO.CUE.Gallery.BurnWrapper;
using IXVEVO.CUE.Gallery.ImageVault;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for BackupSession.
	/// </summary>
	public class BackupSession
	{
		#region Class Constants   
		/// <summary>
		/// Decimal (Approx) and binary (Actual) unit sizes. Every byte conversion in this class
		/// uses the binary ActualMegaByte; the other constants are only exposed through the static
		/// properties.
		/// </summary>
		private const int	_ApproxKiloByte				= 1000;
		private const int	_ActualKiloByte				= 1024;

		private const int	_ApproxMegaByte				= 1000000;
		private const int	_ActualMegaByte				= 1048576;

		private const int   _ApproxGigaByte				= 1000000000;
		private const int	_ActualGigaByte				= 1073741824;

		/// <summary>
		/// Key string passed to the DiscWriter constructors when CheckForCPCFullPrimo finds its
		/// program file.
		/// </summary>
		private const string _PrimoGoldenKey			= "<PRIMO_LICENSE_KEY>";
		#endregion

		#region Class Members
		/// <summary>
		/// Size in bytes of the destination medium, set by callers. The disc-count methods subtract
		/// PaddingBytes from it before dividing.
		/// </summary>
		private long		_Capacity;

		/// <summary>
		/// Full* totals cover every asset of a kind, while Incremental* totals cover only assets
		/// whose Archive flag is false. CountAssetsToBackup fills them, and the GetCurrent* methods
		/// pick one pair according to IncrementalBackup.
		/// </summary>
		private int			_FullStillImageFileCount;
		private long		_FullStillImageFileSize;

		private int			_IncrementalStillImageFileCount;
		private long		_IncrementalStillImageFileSize;

		private int			_ImageVaultFileCount;
		private long		_ImageVaultFileSize;

		private int			_FullAudioVideoFileCount;
		private long		_FullAudioVideoFileSize;

		private int			_IncrementalAudioVideoFileCount;
		private long		_IncrementalAudioVideoFileSize;

		/// <summary>
		/// Written and returned by GetCurrentTotalFileSize on every call, so it holds the most
		/// recently computed total.
		/// </summary>
		private long		_ThisBackupAllFilesSize;

		/// <summary>
		/// Headroom kept free on the medium: PaddingBytes picks 4 MiB for CD/DVD and 1 MiB for any
		/// other drive. If Capacity minus padding is not above the 1 MiB minimum, the disc-count
		/// methods return -1.
		/// </summary>
		private long		_PaddingCdDvdBytes				= 4 * ActualMegaByte;
		private long		_PaddingFixedDiskBytes			= 1 * ActualMegaByte;
		private long		_MinimumCapacityCD				= 1 * ActualMegaByte;

		private int			_DiscWriteSpeed;

		/// <summary>
		/// Both limit fields are kept in step by their properties; converting bytes to megabytes
		/// truncates.
		/// </summary>
		private long		_BackupFileSizeLimitInMbytes;
		private long		_BackupFileSizeLimitInBytes;

		private bool		_IncludeAVfiles					= false;
		private bool		_IncludeImageVault				= false;
		private bool		_VaultOn						= false;
		private bool		_AudioVaultOn					= false;
		private bool		_VideoVaultOn					= false;

		/// <summary>
		/// The two backup-type flags are kept as opposites by both setters. Full is the default
		/// until SetBackupType or a caller changes it.
		/// </summary>
		private bool		_IncrementalBackup				= false;
		private bool		_FullBackup						= true;

		/// <summary>
		/// Whenever a setter sets one of these drive flags to true, it clears the others, so at
		/// most one stays true. Unknown starts true. Setting a flag to false never sets another
		/// one.
		/// </summary>
		private bool		_DriveTypeDVD					= false;
		private bool		_DriveTypeCD					= false;
		private bool		_DriveTypeFixed					= false;
		private bool		_DriveTypeRemovable				= false;
		private bool		_DriveTypeUnknown				= true;
		private bool		_DriveIsValid					= false;
		
		/// <summary>
		/// Session-state flags that are only stored and reported through properties.
		/// BackupCancelled also raises BackupCancelledEvent.
		/// </summary>
		private bool		_BackupSessionStarted			= false;
		private bool		_BackupCompleted				= false;
		private bool		_BackupCancelled				= false;
		private bool		_BackupInProgress				= false;
		private bool		_BackupClosing					= false;
		private bool		_BackupFilePrepInProgress		= false;
		private bool		_BackupWritingInProgress		= false;

        private bool        _UsingGoldenKey                 = false;
        
		private string		_DestinationDrive;

		private DiscWriter	_Dwriter;

		private UnitInfoCollection	_DrivesInfo;
		private UnitInfo			_CurrentUnitInfo;
		private MediaInfo			_CurrentMediaInfo;

		private DateTime	_DateOfBackup;

		private bool _UpgradeInvoked;
		private bool _UpgradeCancelled;

		/// <summary>
		/// Raised with true by the BackupCancelled setter when the flag changes from false to true.
		/// </summary>
		public event BackupCancelledEventDelegate BackupCancelledEvent;

		public bool UpgradeInvoked
		{
			get
			{
				return _UpgradeInvoked;
			}

			set
			{
				if (_UpgradeInvoked != value)
				{
					_UpgradeInvoked = value;
				}
			}
		}
		public bool UpgradeCancelled
		{
			get
			{
				return _UpgradeCancelled;
			}

			set
			{
				if (_UpgradeCancelled != value)
				{
					_UpgradeCancelled = value;
				}
			}
		}
		#endregion

		#region Public
		public BackupSession()
		{
			// Initialize picks the DiscWriter, which stays null if every engine constructor
			// throws. It also creates empty unit, media and drive-collection objects, so those
			// three are never null after construction.
			Initialize();
		}

        /// <summary>
        /// Counts the backup image vault,images , video and audio.
        /// </summary>
        public void CountAssetsToBackup()
        {
            AssetInfoProxy[]	proxies;
            bool				isAudio;
            bool				isVideo;
            bool				isPhotographic;
            bool				isArchive;

            #region Count Files/Size in Image Vault
            // Every counter is reset first, so calling this again recounts instead of adding to
            // the previous totals.
            ImageVaultFileCount			= 0;
            ImageVaultFileSize			= 0;
            IncrementalAudioVideoFileCount			= 0;
            IncrementalAudioVideoFileSize			= 0;
            FullAudioVideoFileCount			= 0;
            FullAudioVideoFileSize			= 0;

            IncrementalStillImageFileCount		= 0;
            IncrementalStillImageFileSize		= 0;

            FullStillImageFileCount		= 0;
            FullStillImageFileSize		= 0;

            // The vault reports its size in megabytes. Multiplying by ActualMegaByte (1,048,576)
            // converts it to bytes so it can be added to the per-asset byte sizes.
            ImageVaultFileCount					= ImageVault.ImageVault.Count;
            ImageVaultFileSize					= ImageVault.ImageVault.Size(ImageVault.ImageVault.SizeUnitTypes.MBytes) * ActualMegaByte;
            #endregion
            #region Get AssetInfoProxies and sizes for all assets, avis, stock...
            // GetAllAssets returns an empty array rather than null when the collection has no
            // assets; the loop below then leaves every asset total at zero.
            proxies				= GetAllAssets();
            long[]	lengths		= GetAllAssetSizes();
            #endregion

            #region Calc Asset count to be archived
            // Each asset is classed by filename as audio/video, or otherwise as a still image. It
            // is added to the full total of its class and, if Archive is false, to the incremental
            // total as well. Example: an archived 2 MB photo, an unarchived 3 MB photo and an
            // unarchived 10 MB video give full still 2 files/5 MB, incremental still 1 file/3 MB,
            // and full and incremental audio/video 1 file/10 MB each.
            for (int i = 0; i < proxies.Length; i++)
            {
                isAudio				= FileType.IsAudio(proxies[i].Filename);
                isVideo				= FileType.IsVideo(proxies[i].Filename);
                isPhotographic		= proxies[i].PhotographicOriginal;
                isArchive			= proxies[i].Archive;

                if (isAudio || isVideo)
                {
                    if (isArchive == false)
                    {
                        IncrementalAudioVideoFileCount++;
                        IncrementalAudioVideoFileSize					+= proxies[i].FileSize;
                    }
                }

                if (isAudio || isVideo)
                {
                    FullAudioVideoFileCount++;
                    FullAudioVideoFileSize					+= proxies[i].FileSize;
                }

                if (isAudio == false && isVideo == false && isArchive == false)
                {
                    IncrementalStillImageFileCount++;
                    IncrementalStillImageFileSize			+= proxies[i].FileSize;
                }

                if (isAudio == false && isVideo == false)
                {
                    FullStillImageFileCount++;
                    FullStillImageFileSize			+= proxies[i].FileSize;
                }
            }
            #endregion
        }
		
        /// <summary>
        /// Observes the Backupfiles directory for previous backup
        /// history file. If found, backup type is automatically set to
        /// incremental backup.
        /// </summary>
        public void SetBackupType()
        {
            // The history file is looked up in the default context's local application data
            // folder. Only whether it exists is checked; its contents are never read.
            ContextManager		cm;
            string				zsAppDataDir;
            string				zsFile;

            cm					= new ContextManager();
            cm.ContextID		= null; //default context manager

            #region Determine if this is a incremental backup
            zsAppDataDir		= cm.GetPath(MacroStrings.UserLocalAppDataDir);
            zsFile				= Path.Combine(zsAppDataDir, "BackupHistory.dat");
            if (File.Exists(zsFile))
            {
                // Incremental is chosen only when the history file exists and there is at least
                // one unarchived still image, no more than the full count. Audio/video and vault
                // counts play no part. CountAssetsToBackup adds each unarchived still image to
                // both counts, so this must run after it; run earlier, it sees zero counts and
                // picks full.
                if (this.IncrementalStillImageFileCount <= this.FullStillImageFileCount)
                {
                    if (this.IncrementalStillImageFileCount > 0)
                    {
                        this.IncrementalBackup		= true;
                    }
                    else
                    {
                        this.IncrementalBackup		= false;
                    }
                }
                else
                {
                    this.IncrementalBackup		= false;
                }
            }
            else
            {
                this.IncrementalBackup		= false;
            }
            #endregion
        }

        /// <summary>
        /// Get optical discs required for backup
        /// </summary>
        public int GetOpticalDiscsRequired()
        {
            // Returns -1 when the drive is not CD or DVD. The chosen method also returns -1 when
            // the disc is too small after padding.
            if(DriveTypeCDDVD == true)
            {
                if(FullBackup)
                {
                    return GetRequiredDiscQuantityForFullBackup();	
                }
                else
                {
                    return GetRequiredDiscQuantityForIncrementalBackup();
                }
            }
            return -1;
        }

        /// <summary>
        /// Get the number of discs required for incremental backup.
        /// </summary>
        public int GetRequiredDiscQuantityForIncrementalBackup()
        {
            long	zlBackupSize;

            // Still-image bytes are always counted; audio/video and vault bytes are added only
            // when their include flags are set.
            zlBackupSize		= this._IncrementalStillImageFileSize;
            if (this.IncludeAudioVideoFiles == true)
            {
                zlBackupSize += this._IncrementalAudioVideoFileSize;
            }

            if (this.IncludeImageVaultFiles == true)
            {
                zlBackupSize += this._ImageVaultFileSize;
            }
            // Ceiling division of the total by the usable bytes per disc. Example: Capacity
            // 734,003,200 minus CD/DVD padding 4,194,304 leaves 729,808,896. A 1,000,000,000-byte
            // backup gives 999,999,999 / 729,808,896 = 1, plus 1, so 2 discs. A total of 0 gives
            // -1 / usable = 0 under C# truncation, so 1 disc.
            if(this.Capacity - this.PaddingBytes > this._MinimumCapacityCD)
            {
                return (int)((zlBackupSize - 1) / (this.Capacity - this.PaddingBytes) + 1);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Get the number of discs required for full backup
        /// </summary>
        public int GetRequiredDiscQuantityForFullBackup()
        {
            long	 zlBackupSize;

            zlBackupSize		= this._FullStillImageFileSize;
            if (this.IncludeAudioVideoFiles == true)
            {
                zlBackupSize += this._FullAudioVideoFileSize;
            }

            if (this.IncludeImageVaultFiles == true)
            {
                zlBackupSize += this._ImageVaultFileSize;
            }

            // Same ceiling division and -1 rule as the incremental count, applied to the full
            // totals.
            if(this.Capacity - this.PaddingBytes > this._MinimumCapacityCD)
            {
                return (int)((zlBackupSize - 1) / (this.Capacity - this.PaddingBytes) + 1);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Get the current total file size
        /// </summary>
        public long GetCurrentTotalFileSize()
        {
            long	zlBackupSize;

            // Each part already applies the backup type and the include flags, so the sum is the
            // size of what this backup would copy.
            zlBackupSize	= GetCurrentStillImageFileSize();
            zlBackupSize   += GetCurrentAudioVideoFileSize();
            zlBackupSize   += GetCurrentImageVaultFileSize();
            this._ThisBackupAllFilesSize = zlBackupSize;

            return _ThisBackupAllFilesSize;
        }

        /// <summary>
        /// Get the current total file size in megabytes.
        /// </summary>
        public float GetCurrentTotalFileSizeInMegaBytes()
        {
            // Converts with the binary megabyte of 1,048,576 bytes; the float cast keeps the
            // fraction, so 1,572,864 bytes reads as 1.5.
            return (float)this.GetCurrentTotalFileSize() / ActualMegaByte;
        }

        /// <summary>
        /// Get the current total file count
        /// </summary>
        public int GetCurrentTotalFileCount()
        {
            int	zlFileCount;

            // Like the size total, each count already reflects the backup type and the include
            // flags.
            zlFileCount			= GetCurrentStillImageFileCount();
            zlFileCount        += GetCurrentAudioVideoFileCount();
            zlFileCount        += GetCurrentImageVaultFileCount();

            return zlFileCount;
        }

        /// <summary>
        /// Get the current file size of a all pictures
        /// </summary>
        public long GetCurrentStillImageFileSize()
        {
            long	zlFileSize	= 0;

            // Still images are never excluded; only the backup type decides between the
            // incremental and full totals.
            if (this.IncrementalBackup == true)
            {
                zlFileSize		= this.IncrementalStillImageFileSize;
            }
            else
            {
                zlFileSize		= this.FullStillImageFileSize;
            }
            return zlFileSize;
        }

        /// <summary>
        /// Get the current file size of all video/audio files
        /// </summary>
        public long GetCurrentAudioVideoFileSize()
        {
            long	zlFileSize	= 0;

            if (this.IncrementalBackup == true)
            {
                zlFileSize		= this.IncrementalAudioVideoFileSize;
            }
            else
            {
                zlFileSize		= this.FullAudioVideoFileSize;
            }

            // The type-selected size is worked out first, but 0 is returned instead when
            // audio/video files are excluded.
            if (this.IncludeAudioVideoFiles == true)
            {
                return zlFileSize;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Get the current file size of the required image vault pictures
        /// </summary>
        public long GetCurrentImageVaultFileSize()
        {
            // The vault total is the same for full and incremental backups; only the include flag
            // decides.
            if (this.IncludeImageVaultFiles == true)
            {
                return this.ImageVaultFileSize;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Get the current still image file count
        /// </summary>
        public int GetCurrentStillImageFileCount()
        {
            int	zlFileCount	= 0;

            if (this.IncrementalBackup == true)
            {
                zlFileCount		= this.IncrementalStillImageFileCount;
            }
            else
            {
                zlFileCount		= this.FullStillImageFileCount;
            }
            return zlFileCount;
        }

        /// <summary>
        /// Get the current file count of audio and video files
        /// </summary>
        public int GetCurrentAudioVideoFileCount()
        {
            int	zlFileCount = 0;

            if (this.IncrementalBackup == true)
            {
                zlFileCount		= this.IncrementalAudioVideoFileCount;
            }
            else
            {
                zlFileCount		= this.FullAudioVideoFileCount;
            }

            // Same gating as GetCurrentAudioVideoFileSize: the count matches the backup type but
            // is 0 when audio/video is excluded.
            if (this.IncludeAudioVideoFiles == true)
            {
                return zlFileCount;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Get the current image vault file count
        /// </summary>
        public int GetCurrentImageVaultFileCount()
        {
            if (this.IncludeImageVaultFiles == true)
            {
                return this.ImageVaultFileCount;
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region Private
		private void Initialize()
		{
			// The vault mode and the audio/video exclusion settings are read once, at
			// construction; later changes to the vault settings are not reflected here.
			_VaultOn		= ImageVault.ImageVault.VaultSetting != ImageVault.ImageVault.VaultSettingTypes.Off ;
			_AudioVaultOn	= ImageVault.ImageVault.ExcludeAudio			!= true;
			_VideoVaultOn	= ImageVault.ImageVault.ExcludeVideo			!= true;
	
            // Engine order: PRIMO_SDK first, given the key when CheckForCPCFullPrimo finds its
            // file. XPBURN is tried next if that constructor threw or the writer reports it is not
            // Initialized. Constructor exceptions are only traced, never rethrown.
            bool hasGoldenKey = CheckForCPCFullPrimo();
            
            if (hasGoldenKey)
            {
                try
                {
                    // call the constructor with golden key. 
                    UsingGoldenKey = true;
                    // UsingGoldenKey is set before the constructor runs, so it stays true even if
                    // this constructor throws and XPBURN is used instead.
                    _Dwriter = new DiscWriter(BurnEngine.PRIMO_SDK, _PrimoGoldenKey);
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("Primo Failed");
                }
            }
            else
            {
                try
                {
                    // there is no golden Key, so use Primo without it
                    _Dwriter		= new DiscWriter(BurnEngine.PRIMO_SDK);
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("Primo Failed");
                }
            }
            
            // if the kernel library is not initialized... because it failed to load
            if (_Dwriter == null)
			{
                // Primo failed to load, so fall back to XPBurn
				try
				{
                   // This fallback, taken after the PRIMO_SDK constructor threw, passes the key
                   // when one was found; the not-Initialized fallback below never passes it.
                   if (hasGoldenKey)
                    {
                        _Dwriter = new DiscWriter(BurnEngine.XPBURN,_PrimoGoldenKey);
                    }
                    else
                    {
                        _Dwriter = new DiscWriter(BurnEngine.XPBURN);
                    }
                    
				}
				catch
				{
					System.Diagnostics.Trace.WriteLine("XPBURN Failed");
				}
			}
            else if (!_Dwriter.Initialized)
            {
                // Primo did not initialize, so fall back to XPBurn
               System.Diagnostics.Trace.WriteLine("Primo did not initialize");
                // If this XPBURN constructor throws, _Dwriter keeps the uninitialized PRIMO_SDK
                // writer rather than becoming null.
                try
                {
                    _Dwriter = new DiscWriter(BurnEngine.XPBURN);
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("XPBURN Failed after Primo did not initialize");
                }
                
            }


			// These are created whichever engine, if any, loaded.
			_CurrentUnitInfo	= new UnitInfo();
			_CurrentMediaInfo	= new MediaInfo();
			_DrivesInfo			= new UnitInfoCollection();
		}


        /// <summary>
        /// Determine whether this is a CPC Full Primo machine
        /// by looking for its program file.
        /// </summary>
        private bool CheckForCPCFullPrimo()
        {
            // Any exception while resolving the program directory or checking the file counts as
            // no key.
            bool hasCPC = false;
            try
            {
                //Get program directory
                ContextManager zoContextManager	= new ContextManager();
                zoContextManager.ContextID     = null;
                string			zsProgramDir	= zoContextManager.GetPath(MacroStrings.ProgramDir);	
            
                // Only whether this executable exists in the program directory is checked.
                string			zsFileName		= Path.Combine(zsProgramDir,"hpdns_01.exe");

                if (File.Exists(zsFileName))
                {
                   hasCPC = true;
                }
            }
            catch
            {
                hasCPC = false;
            }
            return hasCPC;
        }
		/// <summary>
		/// Get all the assets from the Image Collection.
		/// </summary>
		private AssetInfoProxy[] GetAllAssets()
		{
			int[] assetIds;

			ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);

			assetIds = ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.Asset, 
				ImageManager.ImageManager.ImageTagExtended.Integer) as int[];

			// A null result, which the cast gives whenever GetList returns something other than an
			// int[], yields an empty array, as does an empty list; this method never returns null.
			if(assetIds != null && assetIds.Length > 0)
			{
				AssetInfoProxy[] assets = new AssetInfoProxy[assetIds.Length];
				for(int i = 0; i < assetIds.Length; i++)
				{
					// Each proxy is built from its asset id alone; CountAssetsToBackup later reads
					// its filename, size and flags through it.
					assets[i] = new AssetInfoProxy(assetIds[i]);
				}
				return assets;
			}
			return new AssetInfoProxy[0];
		}

		/// <summary>
		/// Get the file sizes for each file in the Image Collection.
		/// </summary>
		/// <returns>An array of longs.</returns>
		private long[] GetAllAssetSizes()
		{
			ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);

			// The 'as long[]' cast gives null if GetList returns anything other than a long array.
			return ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.FileSize, ImageManager.ImageManager.ImageTagExtended.Integer) as long[];
		}

		/// <summary>
		/// Forwards to Utils.Trace with this instance as the first argument and returns its string.
		/// </summary>
		private string Trace(string msg, params object[] things)
		{
			return Utils.Trace(this, msg, things);
		}
		#endregion
		#region Properties

		public DateTime DateOfBackup
		{
			get
			{
				return _DateOfBackup;
			}
			set
			{
				if(_DateOfBackup != value)
				{
					_DateOfBackup = value;
				}
			}
		}
        
		/// <summary>
		/// Set to true by Initialize when the key was passed to the PRIMO_SDK constructor.
		/// </summary>
		public bool UsingGoldenKey
        {
            get
            {
                return _UsingGoldenKey;
            }
            set
            {
                _UsingGoldenKey = value;
            }
        }
		public string DestinationDrive
		{
			get
			{
				return _DestinationDrive;
			}
			set
			{
				_DestinationDrive = value;
			}
		}

		/// <summary>
		/// Null when every engine constructor in Initialize threw, so callers must check before
		/// use.
		/// </summary>
		public DiscWriter Dwriter
		{
			get
			{
				return _Dwriter;
			}

			set
			{
				_Dwriter = value;
			}
		}

        public UnitInfoCollection DrivesInfo
		{
			get
			{
				return _DrivesInfo;
			}

			set
			{
				_DrivesInfo = value;
			}
		}

        public UnitInfo CurrentUnitInfo
		{
			get
			{
				return _CurrentUnitInfo;
			}

			set
			{
				_CurrentUnitInfo = value;
			}
		}

        public MediaInfo CurrentMediaInfo
		{
			get
			{
				return _CurrentMediaInfo;
			}

			set
			{
				_CurrentMediaInfo = value;
			}
		}

        public static int ApproxKiloByte
        {
            get
            {
                return _ApproxKiloByte;
            }
        }

        public static int ActualKiloByte
        {
            get
            {
                return _ActualKiloByte;
            }
        }

        public static int ApproxMegaByte
        {
            get
            {
                return _ApproxMegaByte;
            }
        }

        public static int ActualMegaByte
        {
            get
            {
                return _ActualMegaByte;
            }
        }

        public static int ApproxGigaByte
        {
            get
            {
                return _ApproxGigaByte;
            }
        }

        public static int ActualGigaByte
        {
            get
            {
                return _ActualGigaByte;
            }
        }

		public bool BackupInProgress
		{
			get
			{
				return _BackupInProgress;
			}
			set
			{
				if (_BackupInProgress != value)
				{
					_BackupInProgress = value;
				}
			}
		}

		public bool BackupClosing
		{
			get
			{
				return _BackupClosing;
			}
			set
			{
				if (_BackupClosing != value)
				{
					_BackupClosing = value;
				}
			}
		}

		public bool BackupCancelled
		{
			get
			{
				return _BackupCancelled;
			}
			set
			{
				if (_BackupCancelled != value)
				{
					_BackupCancelled = value;

					// The event fires only on the change to true, and only when handlers are
					// attached. Setting true again, or setting false, raises nothing.
					if (_BackupCancelled && this.BackupCancelledEvent != null)
					{
						this.BackupCancelledEvent(value);
					}
				}
			}
		}

		public bool BackupCompleted
		{
			get
			{
				return _BackupCompleted;
			}
			set
			{
				if (_BackupCompleted != value)
				{
					_BackupCompleted = value;
				}
			}
		}

		public bool PreparingFiles
		{
			get
			{
				return _BackupFilePrepInProgress;
			}
			set
			{
				if (_BackupFilePrepInProgress != value)
				{
					_BackupFilePrepInProgress = value;
				}
			}
		}

		public bool WritingFiles
		{
			get
			{
				return _BackupWritingInProgress;
			}
			set
			{
				if (_BackupWritingInProgress != value)
				{
					_BackupWritingInProgress = value;
				}
			}
		}

		public bool BackupSessionStarted
		{
			get
			{
				return _BackupSessionStarted;
			}
			set
			{
				if (_BackupSessionStarted != value)
				{
					_BackupSessionStarted = value;
				}
			}
		}

		/// <summary>
		/// True for either non-optical flag. PaddingBytes gives the same 1 MiB to every drive that
		/// is not CD or DVD, including unknown ones.
		/// </summary>
		public bool DriveTypeFixedRemovable
		{
			get
			{
				return _DriveTypeFixed || this.DriveTypeRemovable ;
			}
		}

		public bool DriveTypeFixed
		{
			get
			{
				return _DriveTypeFixed;
			}
			set
			{
				// Setting true clears every other drive flag. Setting false clears only this one,
				// which can leave all flags false, Unknown included.
				_DriveTypeFixed		= value;
				if (_DriveTypeFixed == true)
				{
					_DriveTypeRemovable		= false;
					_DriveTypeCD			= false;
					_DriveTypeDVD			= false;
					_DriveTypeUnknown		= false;
				}
			}
		}

		public bool DriveTypeRemovable
		{
			get
			{
				return _DriveTypeRemovable;
			}
			set
			{
				_DriveTypeRemovable		= value;
				if (_DriveTypeRemovable == true)
				{
					_DriveTypeFixed			= false;
					_DriveTypeCD			= false;
					_DriveTypeDVD			= false;
					_DriveTypeUnknown		= false;
				}
			}
		}

		/// <summary>
		/// GetOpticalDiscsRequired and PaddingBytes read this to decide whether discs are counted
		/// and which padding applies.
		/// </summary>
		public bool DriveTypeCDDVD
		{
			get
			{
				return _DriveTypeCD || _DriveTypeDVD;
			}
		}
        

		public  bool DriveTypeCD
		{
			get
			{
				return _DriveTypeCD;
			}
			set
			{
				_DriveTypeCD		= value;
				if (_DriveTypeCD == true)
				{
					_DriveTypeDVD			= false;
					_DriveTypeFixed			= false;
					_DriveTypeRemovable		= false;
					_DriveTypeUnknown		= false;
				}
			}
		}

		public bool DriveTypeUnknown
		{
			get
			{
				return _DriveTypeUnknown;
			}
			set
			{
				_DriveTypeUnknown	= value;
				if (_DriveTypeUnknown == true)
				{
					_DriveTypeCD			= false;
					_DriveTypeDVD			= false;
					_DriveTypeFixed			= false;
					_DriveTypeRemovable		= false;
				}
			}
		}

		public bool DriveTypeDVD
		{
			get
			{
				return _DriveTypeDVD;
			}
			set
			{
				_DriveTypeDVD				= value;
				if (_DriveTypeDVD == true)
				{
					_DriveTypeCD			= false;
					_DriveTypeFixed			= false;
					_DriveTypeRemovable		= false;
					_DriveTypeUnknown		= false;
				}
			}
		}

		public long PaddingBytes
		{
			get
			{
				// CD and DVD drives get 4,194,304 bytes of headroom; fixed, removable and unknown
				// drives get 1,048,576.
				if (this.DriveTypeCDDVD == true)
				{
					return _PaddingCdDvdBytes;
				}
				else
				{
					return _PaddingFixedDiskBytes;
				}
			}
		}
		public float PaddingMegaBytes
		{
			get
			{
				return this.PaddingBytes / ActualMegaByte;
			}
		}

		public long RequiredBytes
		{
			get
			{
				// Reading this also refreshes the cached total through GetCurrentTotalFileSize.
				// Example: a 10 MiB backup to a CD needs 10,485,760 + 4,194,304 = 14,680,064
				// bytes.
				return GetCurrentTotalFileSize() + this.PaddingBytes;
			}
		}

		public float RequiredMegaBytes
		{
			get
			{
				return (float)this.RequiredBytes / ActualMegaByte;
			}
		}

		public long BackupFileSizeLimitInMbytes
		{
			get
			{
				return _BackupFileSizeLimitInMbytes;
			}
			set
			{
				// Setting 5 MB also stores 5,242,880 bytes.
				_BackupFileSizeLimitInMbytes		= value;
				_BackupFileSizeLimitInBytes			= value * ActualMegaByte;
			}
		}

		public long BackupFileSizeLimitInBytes
		{
			get
			{
				return _BackupFileSizeLimitInBytes;
			}
			set
			{
				// Converting bytes to megabytes truncates: setting 1,500,000 bytes stores 1 MB, so
				// the remainder is lost when the megabyte value is read back.
				_BackupFileSizeLimitInBytes			= value;
				_BackupFileSizeLimitInMbytes		= value / ActualMegaByte;
			}
		}

		public int DiscWriteSpeed
		{
			get
			{
				return _DiscWriteSpeed;
			}
			set
			{
				_DiscWriteSpeed		= value;
			}
		}

		public bool DriveIsValid
		{
			get
			{
				return _DriveIsValid;
			}
			set
			{
				_DriveIsValid		= value;
			}
		}

		public bool IncrementalBackup
		{
			get
			{
				return _IncrementalBackup;
			}
			set
			{
				// Assigning either backup-type property sets the other to its opposite, so they
				// are never both true.
				_IncrementalBackup		= value;
				_FullBackup				= !_IncrementalBackup;
			}
		}

		public bool FullBackup
		{
			get
			{
				return _FullBackup;
			}
			set
			{
				_FullBackup				= value;
				_IncrementalBackup		= !_FullBackup;
			}
		}

		public long Capacity
		{
			get
			{
				// Expected in bytes, the same unit as the totals and PaddingBytes. While it is
				// still the default 0, the disc-count methods return -1.
				return _Capacity;
			}
			set
			{
				_Capacity				= value;
			}
		}

		/// <summary>
		/// CountAssetsToBackup fills the count and size properties below, but their public setters
		/// also let callers overwrite a tally.
		/// </summary>
		public int FullStillImageFileCount
		{
			get
			{
				return _FullStillImageFileCount;
			}
			set
			{
				_FullStillImageFileCount		= value;
			}
		}

		public long FullStillImageFileSize
		{
			get
			{
				return _FullStillImageFileSize;
			}
			set
			{
				_FullStillImageFileSize			= value;
			}
		}

		public int IncrementalStillImageFileCount
		{
			get
			{
				return _IncrementalStillImageFileCount;
			}
			set
			{
				_IncrementalStillImageFileCount		= value;
			}
		}

		public long IncrementalStillImageFileSize
		{
			get
			{
				return _IncrementalStillImageFileSize;
			}
			set
			{
				_IncrementalStillImageFileSize		= value;
			}
		}

		public int ImageVaultFileCount
		{
			get
			{
				return _ImageVaultFileCount;
			}
			set
			{
				_ImageVaultFileCount		= value;
			}
		}

		public long ImageVaultFileSize
		{
			get
			{
				return _ImageVaultFileSize;
			}
			set
			{
				_ImageVaultFileSize			= value;
			}
		}

		public int FullAudioVideoFileCount
		{
			get
			{
				return _FullAudioVideoFileCount;
			}
			set
			{
				_FullAudioVideoFileCount		= value;
			}
		}

		public long FullAudioVideoFileSize
		{
			get
			{
				return _FullAudioVideoFileSize;
			}
			set
			{
				_FullAudioVideoFileSize			= value;
			}
		}

		public int IncrementalAudioVideoFileCount
		{
			get
			{
				return _IncrementalAudioVideoFileCount;
			}
			set
			{
				_IncrementalAudioVideoFileCount		= value;
			}
		}

		public long IncrementalAudioVideoFileSize
		{
			get
			{
				return _IncrementalAudioVideoFileSize;
			}
			set
			{
				_IncrementalAudioVideoFileSize		= value;
			}
		}

		public bool IncludeAudioVideoFiles
		{
			// False by default. It decides whether audio/video bytes and counts enter the disc
			// counts and the GetCurrent* totals.
			get
			{
				return _IncludeAVfiles;
			}
			set
			{
				_IncludeAVfiles				= value;
			}
		}

		public bool IncludeImageVaultFiles
		{
			// False by default. It decides whether the vault total enters the disc counts and the
			// GetCurrent* totals, for full and incremental backups alike.
			get
			{
				return _IncludeImageVault;
			}
			set
			{
				_IncludeImageVault			= value;
			}
		}

		#endregion
	}
}
