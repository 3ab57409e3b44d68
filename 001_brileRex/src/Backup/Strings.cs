/*
 * Holds the key names used by the backup and recovery UI, together with two resource managers that
 * resolve them: one for localized strings and one for graphics. Callers get the shared instance
 * through ResourcesFactory and pass a key constant to StringResourceManager.GetString, as the work
 * area title does.
 */
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Backup
{
	public class Resources
	{
		//---------------------------------------------------------------
		public static readonly string AudioVideoFilesRef = "AudioVideoFilesRef";
		/// <summary>
		/// Each value repeats its field name and must match a key in the strings resource.
		/// GetString returns null for a key it cannot find, so a changed value silently yields no
		/// text. Because these are static readonly rather than const, other assemblies read the
		/// values at run time instead of copying them in.
		/// </summary>
		public static readonly string BackingUp = "BackingUp";
		public static readonly string Backup = "Backup";
		public static readonly string BackupAborted = "BackupAborted";
		public static readonly string BackupAlreadyRunningWarning = "BackupAlreadyRunningWarning";
		public static readonly string BackupDiscCompleteRef = "BackupDiscCompleteRef";
		public static readonly string BackupDiscValidation = "BackupDiscValidation";
		public static readonly string BackupImages = "BackupImages";
		public static readonly string BackupInProgress = "BackupInProgress";
		public static readonly string BackupName = "BackupName";
		public static readonly string BackupNameRef = "BackupNameRef";
		public static readonly string BackupPreferencesPrompt = "BackupPreferencesPrompt";
		public static readonly string BackupReminder = "BackupReminder";
		public static readonly string BackupSpaceRequiredRef = "BackupSpaceRequiredRef";
		public static readonly string BackupTabHelp = "BackupTabHelp";
		public static readonly string BackupType = "BackupType";
		public static readonly string BadDiscAndInsertBlankPrompt = "BadDiscAndInsertBlankPrompt";
		public static readonly string CancelBackupQuery = "CancelBackupQuery";
		public static readonly string CancelRecoverCaption = "CancelRecoverCaption";
		public static readonly string CancelRecoverQuery = "CancelRecoverQuery";
		/// <summary>
		/// This spelling is part of the key. Changing it needs the same change in the strings
		/// resource, whatever the field is called.
		/// </summary>
		public static readonly string CannotRocoverFromVault = "CannotRocoverFromVault";
		public static readonly string CapacityRef = "CapacityRef";
		public static readonly string CD = "CD";
		public static readonly string ChooseSaveFolder = "ChooseSaveFolder";
		public static readonly string ClearAll = "ClearAll";
		public static readonly string CloseAndRestart = "CloseAndRestart";
		public static readonly string ClosingDisc = "ClosingDisc";
		public static readonly string ContainsBackup = "ContainsBackup";
		public static readonly string ContainsBackups = "ContainsBackups";
		public static readonly string Copy = "Copy";
		public static readonly string CopyingFiles = "CopyingFiles";
		public static readonly string CreateLabelNowQuery = "CreateLabelNowQuery";
		public static readonly string DateCreated = "DateCreated";
		public static readonly string DestinationRef = "DestinationRef";
		public static readonly string Disc = "Disc";
		public static readonly string DiscImageErrorMessage = "DiscImageErrorMessage";
		public static readonly string Discs = "Discs";
		public static readonly string DiscWriteErrorMessage = "DiscWriteErrorMessage";
		public static readonly string DiscXofYRef = "DiscXofYRef";
		public static readonly string DiskSpaceRequiredRef = "DiskSpaceRequiredRef";
		public static readonly string Drive = "Drive";
		public static readonly string DriveNotAvailableWarning = "DriveNotAvailableWarning";
		public static readonly string DVD = "DVD";
		public static readonly string EnableVault = "EnableVault";
		public static readonly string EstimatedTimeCompleteRef = "EstimatedTimeCompleteRef";
		public static readonly string Filename = "Filename";
		public static readonly string FinishedFileCopy = "FinishedFileCopy";
		public static readonly string FinishedWritingFiles = "FinishedWritingFiles";
		public static readonly string FixedDriveBackupComplete = "FixedDriveBackupComplete";
		public static readonly string FreeSpaceRef = "FreeSpaceRef";
		public static readonly string Full = "Full";
		public static readonly string FullBackupDefinition = "FullBackupDefinition";
		public static readonly string FullRef = "FullRef";
		public static readonly string GB = "GB";
		public static readonly string HardDiskDrive = "HardDiskDrive";
		public static readonly string HardDrive = "HardDrive";
		public static readonly string HowToRecoverFromCD = "HowToRecoverFromCD";
		public static readonly string HowToRecoverFromFixedDrive = "HowToRecoverFromFixedDrive";
		public static readonly string ImagesNeedBackupRef = "ImagesNeedBackupRef";
		public static readonly string ImageVaultFilesRef = "ImageVaultFilesRef";
		public static readonly string Include = "Include";
		public static readonly string Incremental = "Incremental";
		public static readonly string IncrementalBackupDefinition = "IncrementalBackupDefinition";
		public static readonly string IncrementalRef = "IncrementalRef";
		public static readonly string InsertBackupAnyDrive = "InsertBackupAnyDrive";
		public static readonly string InsertBackupThisDriveRef = "InsertBackupThisDriveRef";
		public static readonly string InsertBlank = "InsertBlank";
		public static readonly string InsertBlankThisDriveRef = "InsertBlankThisDriveRef";
		public static readonly string InsertCard = "InsertCard";
		public static readonly string KB = "KB";
		public static readonly string LastBackupOnRef = "LastBackupOnRef";
		public static readonly string LastFullBackupRef = "LastFullBackupRef";
		public static readonly string LastIncrementalBackupRef = "LastIncrementalBackupRef";
		public static readonly string MaxFileSizeRef = "MaxFileSizeRef";
		public static readonly string MB = "MB";
		public static readonly string MediaTypeRef = "MediaTypeRef";
		public static readonly string MemoryCard = "MemoryCard";
		public static readonly string Minute = "Minute";
		public static readonly string Minutes = "Minutes";
		public static readonly string NameOfBackupRef = "NameOfBackupRef";
		public static readonly string Next = "Next";
		public static readonly string NoBackupLogged = "NoBackupLogged";
		public static readonly string NoChangesFound = "NoChangesFound";
		public static readonly string NoDisc = "NoDisc";
		public static readonly string NoImagesFound = "NoImagesFound";
		public static readonly string NotEnoughHardDriveSpace = "NotEnoughHardDriveSpace";
		public static readonly string NotEnoughSpaceOnDriveRef = "NotEnoughSpaceOnDriveRef";
		public static readonly string NotEnoughSpaceWarning = "NotEnoughSpaceWarning";
		public static readonly string NotEnoughSystemDriveSpace = "NotEnoughSystemDriveSpace";
		public static readonly string NotIncluded = "NotIncluded";
		public static readonly string NumberOfDiscsRef = "NumberOfDiscsRef";
		public static readonly string NumberOfImages = "NumberOfImages";
		public static readonly string NumberOfImagesRef = "NumberOfImagesRef";
		public static readonly string NumberOfVaultImagesRef = "NumberOfVaultImagesRef";
		public static readonly string Off = "Off";
		public static readonly string On = "On";
		public static readonly string Page = "Page";
		public static readonly string PleaseLabelPrompt = "PleaseLabelPrompt";
		public static readonly string PreferencesOptions = "PreferencesOptions";
		public static readonly string PreparingBackup = "PreparingBackup";
		public static readonly string Previous = "Previous";
		public static readonly string RanOutOfSpace = "RanOutOfSpace";
		public static readonly string ReadingBackupInfo = "ReadingBackupInfo";
		public static readonly string Recover = "Recover";
		public static readonly string RecoverBackupIntro = "RecoverBackupIntro";
		public static readonly string RecoverCountRef = "RecoverCountRef";
		public static readonly string RecoverFromBackup = "RecoverFromBackup";
		public static readonly string RecoverFromVault = "RecoverFromVault";
		public static readonly string RecoverImages = "RecoverImages";
		public static readonly string RecoveringFiles = "RecoveringFiles";
		public static readonly string RecoverSizeRef = "RecoverSizeRef";
		public static readonly string RecoverVaultIntro = "RecoverVaultIntro";
		public static readonly string RecoveryInterruptedWarning = "RecoveryInterruptedWarning";
		public static readonly string RecoverySources = "RecoverySources";
		public static readonly string Ref0 = "Ref0";
		public static readonly string Ref1 = "Ref1";
		public static readonly string Ref2 = "Ref2";
		public static readonly string RemainingTimeRef = "RemainingTimeRef";
		public static readonly string RemovableDrive = "RemovableDrive";
		public static readonly string Second = "Second";
		public static readonly string Seconds = "Seconds";
		public static readonly string SelectAll = "SelectAll";
		public static readonly string SelectBackupWarning = "SelectBackupWarning";
		public static readonly string SelectImagesFirst = "SelectImagesFirst";
		public static readonly string SizeOnDisk = "SizeOnDisk";
		public static readonly string SizeRef = "SizeRef";
		public static readonly string SpaceUsedRef = "SpaceUsedRef";
		public static readonly string TabText = "TabText";
		public static readonly string TabToolTipText = "TabToolTipText";
		public static readonly string TB = "TB";
		public static readonly string TimeEstimateRef = "TimeEstimateRef";
		public static readonly string TimeRemainingRef = "TimeRemainingRef";
		public static readonly string TitleHPIZ = "TitleHPIZ";
		public static readonly string TotalDiscSpaceRef = "TotalDiscSpaceRef";
		public static readonly string TrialBurnsExpireRef = "TrialBurnsExpireRef";
		public static readonly string TrialDaysExpireRef = "TrialDaysExpireRef";
		public static readonly string TrialSoftware = "TrialSoftware";
		public static readonly string TypeOfBackupRef = "TypeOfBackupRef";
		public static readonly string UsedSpaceRef = "UsedSpaceRef";
		public static readonly string UseInstantShare = "UseInstantShare";
		public static readonly string ValidationInProgress = "ValidationInProgress";
		public static readonly string VaultOnOffRef = "VaultOnOffRef";
		public static readonly string WriteProtectedWarning = "WriteProtectedWarning";
		public static readonly string XofYselectedRef = "XofYselectedRef";
		/// <summary>
		/// Entries from here on do not follow the alphabetical order of the list above, so search
		/// for a key rather than scanning.
		/// </summary>
		public static readonly string RecoveryComplete = "RecoveryComplete";
		public static readonly string ConfirmRecording = "ConfirmRecording";
		public static readonly string RecoveryAborted = "RecoveryAborted";
		public static readonly string TrialExpiresDaysOrNumber = "TrialExpiresDaysOrNumber";
        public static readonly string CheckDVDBurnTrialsLeft = "CheckDVDBurnTrialsLeft";
		//---------------------------------------------------------------

		private System.Resources.ResourceManager _stringsResourceManager = null;
		/// <summary>
		/// Uses a separate base name, so graphics live in their own embedded resource apart from
		/// the strings.
		/// </summary>
		private System.Resources.ResourceManager _graphicsResourceManager = null;

		/// <summary>
		/// Each call builds two new managers. ResourcesFactory keeps a single instance, so this
		/// cost is paid only once.
		/// </summary>
		public Resources()
		{
			// The base name must equal the manifest name of the embedded resource. Nothing is
			// loaded here, so a wrong name shows up only at the first lookup, as a
			// MissingManifestResourceException. GetType() returns the runtime type, so a subclass
			// defined in another assembly would search that assembly instead.
			this._stringsResourceManager = new System.Resources.ResourceManager("IXVEVO.CUE.Gallery.Backup.Resources.strings", this.GetType().Assembly);
			this._graphicsResourceManager = new System.Resources.ResourceManager("IXVEVO.CUE.Gallery.Backup.Resources.graphics", this.GetType().Assembly);
		}

		/// <summary>
		/// Lookups follow ResourceManager's culture fallback: the current UI culture first, then
		/// its parent cultures, then the neutral resources.
		/// </summary>
		public System.Resources.ResourceManager StringResourceManager
		{
			get
			{	
				return this._stringsResourceManager;
			}
		}

		public System.Resources.ResourceManager GraphicsResourceManager
		{
			get
			{	
				return this._graphicsResourceManager;
			}
		}
	}
}
