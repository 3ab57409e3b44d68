namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// First and last drive letters searched for Primo units
	/// </summary>
	internal enum DriveLetters { drvD = 'D', drvZ = 'Z' }

	/// <summary>
	/// Unit kinds returned by PrimoSDK_UnitInfo
	/// </summary>
	internal enum Unit_Type
	{
		/// <summary>
		/// Each member is cast to int and compared with kind codes from UnitInfo, UnitInfo2 and
		/// DiscInfo2. The values are taken straight from the SDK constants, so both stay in step.
		/// </summary>
		UNIT_CDROM = PrimoSDK.PRIMOSDK_CDROM,
		UNIT_CDR = PrimoSDK.PRIMOSDK_CDR,
		UNIT_CDRW = PrimoSDK.PRIMOSDK_CDRW,
		UNIT_DVD = PrimoSDK.PRIMOSDK_DVDROM,
		UNIT_DVDR = PrimoSDK.PRIMOSDK_DVDR,
		UNIT_DVDRW = PrimoSDK.PRIMOSDK_DVDRW,
		UNIT_DVDPRW = PrimoSDK.PRIMOSDK_DVDPRW,
		UNIT_DVDRAM = PrimoSDK.PRIMOSDK_DVDRAM,
		UNIT_DVDPR9 = PrimoSDK.PRIMOSDK_DVDPR9
	}

	/// <summary>
	/// Medium states returned by PrimoSDK_DiscInfo
	/// </summary>
	internal enum StatusOfMedium
	{
		/// <summary>
		/// Compared with the MediumType output of PrimoSDK_DiscInfo. CreateNewImage refuses any
		/// medium type other than these two.
		/// </summary>
		STATUS_MEDIUM_WRITABLE = PrimoSDK.PRIMOSDK_COMPLIANTGOLD,
		STATUS_MEDIUM_UNFORMATTED = PrimoSDK.PRIMOSDK_BLANK
	}

	/// <summary>
	/// Flags of PrimoSDK_RunningStatus: RS_ERASE is passed to abort the running job
	/// </summary>
	internal enum BurnerRunStatisticsKind
	{
		RS_BURN = PrimoSDK.PRIMOSDK_GETSTATUS,
		/// <summary>
		/// While Abort has set _Abort, every status poll passes this flag, which asks the running
		/// job to stop.
		/// </summary>
		RS_ERASE = PrimoSDK.PRIMOSDK_ABORT
	}

	/// <summary>
	/// Flags of PrimoSDK_EraseMedium
	/// </summary>
	internal enum EraseOptions
	{
		ERASE_QUICKY = PrimoSDK.PRIMOSDK_ERASEQUICK,
		ERASE_COMPLETELY = PrimoSDK.PRIMOSDK_ERASEFULL
	}

	/// <summary>
	/// Flags of PrimoSDK_MoveMedium
	/// </summary>
	internal enum EjectKind { PRIMO_EJECT_MEDIUM = PrimoSDK.PRIMOSDK_OPENTRAYEJECT }

	/// <summary>
	/// Flags of PrimoSDK_UnitLock
	/// </summary>
	internal enum UnitLock { PRIMO_LOCK_RELEASE = PrimoSDK.PRIMOSDK_UNLOCK }

	/// <summary>
	/// Flags of PrimoSDK_UnitVxBlock: deny or restore other programs' access to the unit
	/// </summary>
	internal enum UnitVxBlock
	{
		/// <summary>
		/// DENY is passed when a write starts, through LockAndBlock. RESTORE is passed after every
		/// eject, through RestoreAIN.
		/// </summary>
		DEVICE_AIN_DENY = PrimoSDK.PRIMOSDK_LOCK,
		DEVICE_AIN_RESTORE = PrimoSDK.PRIMOSDK_UNLOCK
	}

	/// <summary>
	/// Flags of PrimoSDK_UnitAIN (auto insert notification)
	/// </summary>
	internal enum UnitAIN { DEVICE_AIN_RESTORE = PrimoSDK.PRIMOSDK_UNLOCK }
}
