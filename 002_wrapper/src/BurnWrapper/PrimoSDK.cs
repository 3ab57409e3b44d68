using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
namespace	IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// Holds the PrimoSDK.dll constants and P/Invoke declarations. Every member is const or static
	/// extern, so the struct carries no instance state. Return codes are compared with these values
	/// after a widening cast.
	/// </summary>
	internal struct PrimoSDK
	{
		/// <summary>
		/// Same value as SDK_FUNCTION_NOT_FOUND in the wrapper. A write start that returns it is
		/// reported there as LICENCE_EXPIRED.
		/// </summary>
		public const int  PRIMOSDK_LIMITEXPIRED = 40;

		public const int  PRIMOSDK_LIMIT3DDVDBURNSTAG			= 1;

		/// <summary>
		/// Status codes returned by every call. The wrapper keeps its own long copies of several of
		/// them, for example SDK_CONTINUE = 10 and SDK_ABORTED = 24, so a change here must be
		/// matched there. SetErrorCode switches on these constants.
		/// </summary>
		public const short PRIMOSDK_OK = 0;                // Successfully
		public const short PRIMOSDK_CMDSEQUENCE = 1;      // CDBurnerXS SDK command sequence wrong
		public const short PRIMOSDK_NOASPI = 2;           // no ASPI layer installed
		public const short PRIMOSDK_INTERR = 3;           // internal error
		public const short PRIMOSDK_BADPARAM = 4;         // bad function parameter
		public const short PRIMOSDK_ALREADYEXIST = 6;     // GI already exist
		public const short PRIMOSDK_NOTREADABLE = 7;      // medium is not readable
		public const short PRIMOSDK_NOSPACE = 8;          // insufficent space
		public const short PRIMOSDK_INVALIDMEDIUM = 9;	 // invalid medium to write
		/// <summary>
		/// PrimoSDK_RunningStatus returns this while a job runs. The wrapper treats 10 as still
		/// busy in its timer handlers and in its erase loop.
		/// </summary>
		public const short PRIMOSDK_RUNNING = 10;         // BurnerXS SDK is busy
		public const short PRIMOSDK_BUR = 11;             // bad unit reference
		public const short PRIMOSDK_SCSIERROR = 12;       // scsi error for unit
		public const short PRIMOSDK_UNITERROR = 13;       // CD burner unit error
		public const short PRIMOSDK_NOTREADY = 14;        // CD burner unit is not ready
		public const short PRIMOSDK_INVALIDSOURCE = 16;   // invalid source
		public const short PRIMOSDK_INCOMPATIBLE = 17;    // incompatible
		public const short PRIMOSDK_FILEERROR = 18;       // file error
		public const short PRIMOSDK_ITSADEMO = 23;        // the function is not avail in demo version
		/// <summary>
		/// Abort keeps polling with the abort flag until RunningStatus returns this value.
		/// </summary>
		public const short PRIMOSDK_USERABORT = 24;        // user abort the burning
		public const short PRIMOSDK_BADHANDLE = 25;        // bad session handle
		public const short PRIMOSDK_BADUNIT = 26;          // invalid unit nr
		public const short PRIMOSDK_ERRORLOADING = 27;     // not loading dynamic library
		public const short PRIMOSDK_DVDRNOTALLOWED = 28;   // DVDR Image not allowed
		public const short PRIMOSDK_NOAINCONTROL = 29;     // aspi command block is busy
		public const short PRIMOSDK_READERROR = 30;	       // read error
		public const short PRIMOSDK_WRITEERROR = 31;      // write error   
		public const short PRIMOSDK_TMPOVERFLOW = 32;     // temp file overlow 
		public const short PRIMOSDK_DVDSTRUCTERROR = 33;  // DVD structure error
		public const short PRIMOSDK_FILETOOLARGE = 33;     // file to large 
		

		/* Features */
		public const short PRIMOSDK_CDROM = 0x0201;
		/// <summary>
		/// Unit and medium kind codes returned by UnitInfo, UnitInfo2 and DiscInfo2. Unit_Type is
		/// built from them, and so are the wrapper's MEDIA_DVDPR (0x0210 = 528) and MEDIA_OTHER
		/// (0x0220 = 544). The values are not in kind order: DVDR is 0x0204 and DVDROM is 0x0205.
		/// Compare exact codes, never ranges.
		/// </summary>
		public const short PRIMOSDK_CDR = 0x0202;
		public const short PRIMOSDK_CDRW = 0x0203;
		public const short PRIMOSDK_DVDROM = 0x0205;
		public const short PRIMOSDK_DVDR = 0x0204;
		public const short PRIMOSDK_DVDRW = 0x0207;
		public const short PRIMOSDK_DVDPR = 0x0210;
		public const short PRIMOSDK_DVDPRW = 0x0209;
		public const short PRIMOSDK_DVDRAM = 0x0206;
		public const short PRIMOSDK_DDCDROM = 0x0211;
		public const short PRIMOSDK_DDCDR = 0x0212;
		public const short PRIMOSDK_DVDPR9 = 0x0214;
		public const short PRIMOSDK_DDCDRW = 0x0213;
		public const short PRIMOSDK_ROBOTICS = 0x0208;
		public const short PRIMOSDK_OTHER = 0x0220;

		/* Medium types */
		public const short PRIMOSDK_SILVER = 0x0301;
		/// <summary>
		/// These are the MediumType values from DiscInfo. StatusOfMedium maps COMPLIANTGOLD to
		/// writable and BLANK to unformatted.
		/// </summary>
		public const short PRIMOSDK_COMPLIANTGOLD = 0x0302;
		public const short PRIMOSDK_OTHERGOLD = 0x0303;
		public const short PRIMOSDK_BLANK = 0x0304;
		public const short PRIMOSDK_GENERICCD = 0xC1;

		/* MediumFormats */
		public const short PRIMOSDK_B1 = 0xB1;
		public const short PRIMOSDK_D1 = 0xD1;
		public const short PRIMOSDK_D2 = 0xD2;
		public const short PRIMOSDK_D3 = 0xD3;
		public const short PRIMOSDK_D4 = 0xD4;
		public const short PRIMOSDK_D5 = 0xD5;
		public const short PRIMOSDK_D6 = 0xD6;
		public const short PRIMOSDK_D7 = 0xD7;
		public const short PRIMOSDK_D8 = 0xD8;
		public const short PRIMOSDK_D9 = 0xD9;
		public const short PRIMOSDK_A1 = 0xA1;
		public const short PRIMOSDK_A2 = 0xA2;
		public const short PRIMOSDK_A3 = 0xA3;
		public const short PRIMOSDK_A4 = 0xA4;
		public const short PRIMOSDK_A5 = 0xA5;
		public const short PRIMOSDK_M1 = 0xE1;
		public const short PRIMOSDK_M2 = 0xE2;
		public const short PRIMOSDK_M3 = 0xE3;
		public const short PRIMOSDK_M4 = 0xE4;
		public const short PRIMOSDK_M5 = 0xE5;
		public const short PRIMOSDK_M6 = 0xE6;
		public const short PRIMOSDK_F1 = 0xF1;
		public const short PRIMOSDK_F2 = 0xF2;
		public const short PRIMOSDK_F3 = 0xF3;
		public const short PRIMOSDK_F4 = 0xF4;
		public const short PRIMOSDK_F8 = 0xF8;
		public const short PRIMOSDK_FA = 0xFA;
		/* loadflags*/  
		public const short PRIMOSDK_OPENTRAYEJECT = 0x01;  
		/// <summary>
		/// Load flags for MoveMedium, UnitLock, UnitVxBlock and UnitAIN. LOCK and UNLOCK are passed
		/// to more than one of these calls, and the call that receives them decides what they mean.
		/// </summary>
		public const short PRIMOSDK_CLOSETRAY = 0x02;      
		public const short PRIMOSDK_LOCK = 0x04;           
		public const short PRIMOSDK_UNLOCK = 0x08;        
		/* writeflags*/                                    
		public const short PRIMOSDK_TEST = 0x10;           
		/// <summary>
		/// Write flags are single bits, OR'd into the Flags argument of the Write* calls.
		/// </summary>
		public const short PRIMOSDK_WRITE = 0x20;         
		public const short PRIMOSDK_IMMEDIATE = 0x40;      
		public const short PRIMOSDK_BURNPROOF = 0x80;     
		/* image flags*/                                   
		public const short PRIMOSDK_ISOLEVEL1 = 0x0100;   
		public const short PRIMOSDK_JOLIET = 0x0200;      
		public const int PRIMOSDK_DVDIMAGE = 0x08000000; 
		public const short PRIMOSDK_UDF = 0x400;          
		public const short PRIMOSDK_DVDPRQUICK = 0x800;    
		public const short PRIMOSDK_ORIGDATE = 0x1000;    
		public const short PRIMOSDK_SETNOW = 0x2000;       
		public const short PRIMOSDK_MODE1 = 0x4000;        
		/// <summary>
		/// 0x8000 does not fit in a short, so this bit is written as -0x8000. It has the same 16
		/// bits, but widening to int sign-extends it to 0xFFFF8000, which also sets every higher
		/// bit of an int flag word.
		/// </summary>
		public const short PRIMOSDK_MODE2 = -0x8000;     
		/// <summary>
		/// From here on the flags need int, because they do not fit in 16 bits.
		/// </summary>
		public const int PRIMOSDK_CLOSEDISC = 0x10000;    
		public const int PRIMOSDK_SAO = 0x800000; 
		public const int PRIMOSDK_TAO = 0x1000000;         
		public const int PRIMOSDK_COPYPREGAP = 0x20000;    
		public const int PRIMOSDK_NOPREGAP = 0x40000;      
		public const int PRIMOSDK_RESETDRIVES = 0x80000;   
		public const int PRIMOSDK_UDF201 = 0x100000;       
		public const int PRIMOSDK_VIDEOCD = 0x02000000; 
		public const int PRIMOSDK_CHECKDUPLI = 0x04000000;
		/// <summary>
		/// IMAGE_M1_2048 has the same value as UDF201 (0x100000), so a single flag word cannot tell
		/// the two apart.
		/// </summary>
		public const int PRIMOSDK_IMAGE_M1_2048 = 0x100000;
		public const int PRIMOSDK_IMAGE_M2_2336 = 0x200000;
		public const int PRIMOSDK_IMAGE_M2_2352 = 0x400000;
		/// <summary>
		/// Flags of RunningStatus: GETSTATUS only polls, and ABORT asks the running job to stop.
		/// GETSTATUS has the same bits as TAO and NOEMULATION, and ABORT the same bits as VIDEOCD.
		/// Each call reads only its own flag set.
		/// </summary>
		public const int PRIMOSDK_GETSTATUS = 0x01000000;  
		public const int PRIMOSDK_ABORT = 0x02000000;    
		/* PrimoSDK_GetLimitProperty() property definitions */
		public const short PRIMOSDK_SSCLASS = 0x1F40;
		public const short PRIMOSDK_MAX = 0;
		/// <summary>
		/// 0xFFFFF000 and the two values below are above int.MaxValue, hence long. Turning them
		/// into an int constant needs unchecked and gives a negative number, for example
		/// unchecked((int)0xFFFFFF00) is -256.
		/// </summary>
		public const long PRIMOSDK_MEDIUM = 0xFFFFF000;
		public const long PRIMOSDK_MIN = 0xFFFFFF00;
		public const long PRIMOSDK_BEST = 0xFFFFFFF0;
		public const short PRIMOSDK_DEMOVERSION = 0x0401;
		public const short PRIMOSDK_CDDVDVERSION = 0x0404;
		/* erase flags */
		public const short PRIMOSDK_ERASEQUICK = 0x01;
		/// <summary>
		/// EraseOptions exposes QUICK and FULL. The wrapper passes exactly one of them per
		/// EraseMedium call.
		/// </summary>
		public const short PRIMOSDK_ERASEFULL = 0x02;
		public const short PRIMOSDK_ERASELAST = 0x04;
		/* CopyDisc flags */
		public const int PRIMOSDK_NOEMULATION = 0x01000000;
		/* Data Direction */
		public const short PRIMOSDK_NODATA = 0x0000;
		public const short PRIMOSDK_DATAIN = 0x0001;
		public const short PRIMOSDK_DATAOUT = 0x0002;
		/* DVD types */
		public const short PRIMOSDK_DVDUNKNOWN = 0x0000;        
		public const short PRIMOSDK_DVDDATA = 0x0001;           
		public const short PRIMOSDK_DVDAUDIO = 0x0002;           
		public const short PRIMOSDK_DVDVIDEO = 0x0004;           
		public const short PRIMOSDK_DVDVR = 0x0008;			       
		public const short PRIMOSDK_DVDSTREAM = 0x0010;          
		public const short PRIMOSDK_PACKETWRITTEN = 0x0001;    
#pragma warning disable 1591

		/// <summary>
		/// pBuffer is marshaled as an ANSI char buffer, the DllImport default. dwSizeRequested
		/// should not exceed the StringBuilder capacity, and the wrapper keeps both at 1000.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_GetLimitProperty( int dwAction, 
			int dwProperty,
			int dwSizeRequested,
			StringBuilder pBuffer,
			ref int pdwSizeWeHave) ;

		/// <summary>
		/// Unicode marshaling is used here, unlike the other init, so serialNum reaches the SDK as
		/// a wide string.
		/// </summary>
		[DllImport("PrimoSDK.dll",CharSet=CharSet.Unicode)]
		public static extern int PrimoSDK_InitLimited (ref int release, int initFlag, String serialNum) ;
		
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_Trace (int Trace);			// sets bitfield in local trace flag

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_Init (ref int Release ); //[out] int *Release);	// must be called first, returns the version 

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_End();					// must be called last to release resources

		/// <summary>
		/// The handle written here is the first argument of every later call. ReleaseHandle must
		/// get this same value before End.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_GetHandle (ref int Handle); //[out] int *Handle); 

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_ReleaseHandle (int Handle); //[in] int *Handle); 

		/// <summary>
		/// Unit is in and out: the caller passes a drive letter code and the SDK overwrites it with
		/// the full unit id. The wrapper splits that id into slot, channel and target. Descr is
		/// written as ANSI, up to the StringBuilder capacity.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_UnitInfo (	Int32 Handle, ref int Unit, //[in] int *Unit,
			ref int UnitType,	//[out] int *UnitType,
			StringBuilder Descr,//[out,size_is(Siz_Descr)] char *Descr, 
			ref int Ready);		//[out] int *Ready);

		/// <summary>
		/// UnitTypes receives a list of kind codes. The wrapper passes a zeroed 16-element array
		/// and ignores any entry that matches no Unit_Type.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_UnitInfo2 (	Int32 Handle, 
			ref int Unit,	//[in] int *Unit,
			[In] [MarshalAs(UnmanagedType.LPArray,SizeConst=6)]  int[] UnitTypes, //[out] int UnitTypes[UnitSizeArray], 
			ref int UnitClass,	//[out] int *UnitClass,
			ref int RFU1,		//[out] int *RFU1, 
			ref int RFU2);	 	//[out] int *RFU2); 

		/// <summary>
		/// Each array receives speed groups, each ended by -1. The wrapper reads three groups from
		/// each of its 32-element buffers.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_UnitSpeeds (	Int32 Handle, 
			ref int Unit,			//[in] int *Unit,
			[Out] [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]  int[] CDSpeeds,		//[out] int CDSpeeds[CDSpeedArraySize],
			[Out] [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]  int[] DVDSpeeds,		//[out] int DVDSpeeds[DVDSpeedArraySize], 
			ref int Capabilities);	//[out] int *Capabilities); 

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_UnitReady (Int32 Handle,	ref int Unit); //[in] int *Unit); 

		/// <summary>
		/// Used and Free are sector counts. The wrapper multiplies them by 2048 bytes to get sizes
		/// in MB.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_DiscInfo (	Int32 Handle, 
			ref int Unit,		//[in] int *Unit,
			ref int MediumType,	//[out] int *MediumType,
			ref int MediumFormat,	//[out] int *MediumFormat,
			ref int Erasable,		//[out] int *Erasable, 
			ref int Tracks,		//[out] int *Tracks,
			ref int Used,		//[out] int *Used,
			ref int Free);		//[out] int *Free);

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_DiscInfo2 (	Int32 Handle, 
			ref int Unit,			//[in] int *Unit,
			ref int Medium,			//[out] int *Medium,
			ref int ProtectedDVD,  	//[out] int *ProtectedDVD,
			ref int Flags,          //[out] int *Flags);
			ref int pdwMediumEx,   //[out] int *pdwMediumEx,
			ref int RFU3);		 	//[out] int *RFU3);

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_GetDiscSpeed (	Int32 Handle, 
			ref int Unit,		   	//[in] int *Unit,
			int RequestedSpeed100thX,	//[in] int RequestedSpeed100thX,
			ref int GottenSpeed100thX);	//[out] int *GottenSpeed100thX); 

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_GetDVDType (	Int32 Handle, 
			ref int Unit,	    //[in] int *Unit,
			ref int DvdType,		//[out] int *DvdType,
			ref int RFU);           //[out] int *RFU); 

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_GIInfo (	Int32 Handle, 
			StringBuilder GIFilename,//[in,size_is(+1)] char *GIFilename,
			ref int MediumFormat,         //[out] int *MediumFormat,
			ref int Tracks,          //[out] int *Tracks, 
			ref int Used);          //[out] int *Used);

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_TrackInfo (	Int32 Handle, 
			int TrackNumber,	   //[in] int TrackNumber, 
			ref int pdwSessionNumber,	//[out] int *pdwSessionNumber, 
			ref int pdwTrackType,    //[out] int *pdwTrackType,
			ref int pdwPreGap,		 //[out] int *pdwPreGap, 
			ref int pdwStart,		 //[out] int *pdwStart, 
			ref int pdwLength);	 //[out] int *pdwLength);

		/// <summary>
		/// All three outputs are written into 81-character ANSI buffers, so each StringBuilder
		/// needs a capacity of at least 81.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_CDTextInfo(	Int32 Handle, 
			ref int Unit,	   // [in] int *Unit,
			StringBuilder Title,	   // [out,size_is(81)] char *Title,
			StringBuilder Performer,	   // [out,size_is(81)] char *Performer,
			StringBuilder Composer);	   // [out,size_is(81)] char *Composer);

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_CDTextInfoEJ (Int32 Handle, 
			ref int Unit,		// [in] int *Unit,
			StringBuilder TitleE,	// [out,size_is(81)] char *TitleE,
			StringBuilder PerformerE,	// [out,size_is(81)] char *PerformerE,
			StringBuilder ComposerE,	// [out,size_is(81)] char *ComposerE,
			StringBuilder TitleJ,	// [out,size_is(81)] char *TitleJ,
			StringBuilder PerformerJ,	// [out,size_is(81)] char *PerformerJ,
			StringBuilder ComposerJ);	// [out,size_is(81)] char *ComposerJ);

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_MoveMedium (Int32 Handle,	ref int Unit, int Flags); 

		/// <summary>
		/// UnitAIN and UnitVxBlock together control access to the unit by other programs. The
		/// wrapper restores both after every eject.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_UnitAIN (	Int32 Handle,	ref int Unit, int Flags); 

		/// <summary>
		/// AppName is passed as an ANSI string. The wrapper passes the same class name on both deny
		/// and restore.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_UnitVxBlock (	Int32 Handle, 
			ref int Unit,			// [in] int *Unit,				  
			int Flags,				// [in] int Flags,
			StringBuilder AppName);	// [in,size_is(+1)] char *AppName); 
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_UnitLock (Int32 Handle,	ref int Unit,	int Flags); 

		/// <summary>
		/// This only starts the erase. The wrapper then follows progress and the end of the job
		/// through RunningStatus, either in a loop or on a timer.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_EraseMedium (	Int32 Handle,	ref int Unit,	int Flags); 

		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_CopyDisc (	Int32 Handle, ref int Units, ref int UnitSource, int Flags, int Speed);

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_ReadGI (	System.Int32 Handle, ref int UnitSource,   StringBuilder GIFilename, int Flags); 

		[DllImport("PrimoSDK.dll")]
		public static extern int PrimoSDK_WriteGI (	Int32 Handle,  ref int Units, StringBuilder GIFilename, int Flags, int Speed); 

		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_WriteOtherCDImage (	Int32 Handle,  ref int Units, StringBuilder Filename, int Flags, int Speed); 

		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_VerifyDisc(	Int32 Handle, 
			ref int Units,	//[in] int *Units,
			ref int UnitSource,	//[in] int *UnitSource,
			int Speed);	//[in] int Speed);

		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_VerifyGI(			Int32 Handle,  
			ref int Units,	//[in] int *Units,
			StringBuilder GIFilename,	//[in,size_is(+1)] char *GIFilename,
			int Speed);	//[in] int Speed);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_VerifyOtherCDImage(	Int32 Handle,  
			ref int Units,	//[in] int *Units,
			StringBuilder Filename,	//[in,size_is(+1)] char *Filename,
			int Flags,	//[in] int Flags,
			int Speed);	//[in] int Speed);
		
		/// <summary>
		/// Units is a list ended by 0xFFFFFFFF, which the wrapper supplies as NO_DISC after the one
		/// selected unit. VolumeName is marshaled as ANSI.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_NewImage(	Int32 Handle,  
			uint[] Units,	//[in,size_is(UnitSizeArray)] int Units[],
			String VolumeName,	//[in] char* VolumeName,
			int TrackToLoad,	//[in] int TrackToLoad,
			int Flags,	//[in] int Flags,
			int SwapThreshold,	//[in] int SwapThreshold,
			StringBuilder Temp);	//[in,size_is(+1)] char *Temp);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_CloseImage(	Int32 Handle);
		
		/// <summary>
		/// The WCS entry points take wide strings, so Unicode marshaling keeps non-ANSI characters
		/// in image paths. The wrapper always passes image paths with a leading separator.
		/// </summary>
		[DllImport("PrimoSDK.dll", EntryPoint="PrimoSDK_AddFolderWCS", CharSet=CharSet.Unicode)]
		public static extern int	PrimoSDK_AddFolderWCS(	Int32 Handle, string FolderName);
		
		[DllImport("PrimoSDK.dll", EntryPoint="PrimoSDK_AddFileWCS", CharSet=CharSet.Unicode)]
		public static extern int	PrimoSDK_AddFileWCS(	Int32 Handle,  string FileOnCD,  string SourceFile);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_AddBootable(	Int32 Handle,  StringBuilder BootImageFile, int Flags);
		
		/// <summary>
		/// This starts the burn of the image built since NewImage. The wrapper then follows the job
		/// by polling RunningStatus.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_WriteImage(	Int32 Handle,  int Flags, int Speed, ref int Size);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_SaveGI(	Int32 Handle,  StringBuilder GIFilename, ref int Size);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_SaveImage(	Int32 Handle,  StringBuilder Filename, ref int Size);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_NewAudio(	Int32 Handle, ref int Units);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_CloseAudio(	Int32 Handle);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_AddAudioTrack(	Int32 Handle, 
			StringBuilder Track,	//[in,size_is(+1)] char *Track,
			int PreGap, //[in] int PreGap,
		    ref int Size);  //[out] int *Size);
		
		[DllImport("PrimoSDK.dll")]
		public static extern	int	PrimoSDK_AddCDText(	Int32 Handle, 
			int Flags,	// [in] int Flags,
			StringBuilder Title,	//[in,size_is(+1)] char *Title,
			StringBuilder Performer,	//[in,size_is(+1)] char *Performer,
			StringBuilder Composer);	//[in,size_is(+1)] char *Composer);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_AddCDTextEJ(	Int32 Handle, 
			int Flags,	//[in] int Flags, 
			StringBuilder TitleE,	//[in,size_is(+1)] char *TitleE, 
			StringBuilder PerformerE,	//[in,size_is(+1)] char *PerformerE, 
			StringBuilder ComposerE,	//[in,size_is(+1)] char *ComposerE, 
			StringBuilder TitleJ,	//[in,size_is(+1)] char *TitleJ, 
			StringBuilder PerformerJ,	//[in,size_is(+1)] char *PerformerJ, 
			StringBuilder ComposerJ);	//[in,size_is(+1)] char *ComposerJ);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_WriteAudio(	Int32 Handle, int Flags, int Speed);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_WriteAudioTrack(	Int32 Handle, 
			ref int Units,	//[in] int *Units,
			StringBuilder Track,	//[in,size_is(+1)] char *Track,
			int Flags,	//[in] int Flags,
			int Speed);	//[in] int Speed);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_NewVideoCD(	Int32 Handle, 
			ref int Units,	//[in] int *Units,
			StringBuilder Temp,	//[in,size_is(+1)] char *Temp,
			StringBuilder VideoCDTemplate);	//[in,size_is(+1)] char *VideoCDTemplate);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_CloseVideoCD(	Int32 Handle);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_AddVideoCDStream(	Int32 Handle, 
			StringBuilder Stream,	//[in,size_is(+1)] char *Stream,
			ref int Size);	//[out] int *Size);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_WriteVideoCD(	Int32 Handle, int Flags, int Speed);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_ExtractAudioTrack(	Int32 Handle, 
			ref int Unit,	// [in] int *Unit,
			int Num,	// [in] int Num,
			StringBuilder WaveFile,	//[in,size_is(+1)] char *WaveFile,
			ref int Size);	//[out] int *Size);
		
		/// <summary>
		/// While a job runs this returns 10 (PRIMOSDK_RUNNING). Passing PRIMOSDK_ABORT instead of
		/// GETSTATUS asks the job to stop. CurSector against TotSector gives progress: 1500 of 6000
		/// is 25 percent.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_RunningStatus(	Int32 Handle, 
			int Flags,	//[in] int Flags,		  
			ref int CurSector,	//[out] int *CurSector,		  
			ref int TotSector);	//[out] int *TotSector);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_UnitStatus(	Int32 Handle,
			ref int Unit,	//[in] int *Unit,				   
			ref int Command,	//[out] int *Command,              
			ref int Sense,	//[out] int *Sense,					
			ref int ASC,		//[out] int *ASC,					 
			ref int ASCQ);	//[out] int *ASCQ);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_ListSupportedUnits(  
			ref byte[] List);
		
		/// <summary>
		/// Cmd and Data are passed as a pointer to their first byte. Callers pass the first element
		/// of arrays at least CmdLen and DataLen bytes long.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_Command(	Int32 Handle, 
			ref int Unit,//[in] int *Unit,		   	   
			int CmdLen,//[in] int CmdLen,		   	   
			ref byte Cmd, //[in,size_is(CmdLen)] BYTE *Cmd,
			int DataLen, //[in] int DataLen,
			//[in,out,size_is(DataLen)] BYTE *Data,
			ref byte Data,
			int Flag,//[in] int Flag,
			int TimeOut, //[in] int TimeOut,		   	   
			ref int Sense, //[out] int *Sense,				
			ref int ASC,   //[out] int *ASC,				  
			ref int ASCQ);  //[out] int *ASCQ);
		
		/// <summary>
		/// Bf points to the first byte of a buffer that must hold SectorCount*2352 bytes; 16
		/// sectors need 37632 bytes.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_ReadDisc(	Int32 Handle, 
			ref int Unit,		 //[in] int *Unit,						  
			int Track, //[in] int Track,						
			int Sector,//[in] int Sector,						
			int SectorCount,//[in] int SectorCount,			
			ref byte Bf);	//[out,size_is(SectorCount*2352)] BYTE *Bf);		
		
		[DllImport("PrimoSDK.dll")]											
		public static extern int	PrimoSDK_OpenReadDisc(	Int32 Handle, 
			ref int Unit,  //[in] int *Unit,						  
			int Track); //[in] int Track);					
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_CloseReadDisc(	Int32 Handle, 
			ref int Unit,	 //[in] int *Unit,
			int Track); //[in] int Track);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_StreamDisc(	Int32 Handle, 
			ref int Units,	//[in] int *Units,
			int Flags,	//[in] int Flags,
			int Speed,	//[in] int Speed,
			int MediaType,	//[in] int MediaType,
			int TotalSectors,	//[in] int TotalSectors,
			ref byte MCN);	//[in,size_is(+1)] char *MCN);
		
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_AddTrackToStream(	Int32 Handle, 
			int Session,	//[in] int Session,
			int PreGapSectors,	//[in] int PreGapSectors, 
			int StartSector,	//[in] int StartSector,
			int LengthSectors,	//[in] int LengthSectors,
			int TrackType,	//[in] int TrackType,
			int AudioFlags,	//[in] int AudioFlags,
			ref byte pAudioTC);	//[in,size_is(+1)] char *pAudioTC);

		/// <summary>
		/// Same pointer rule as ReadDisc: Data must hold Sectors*2352 bytes, so 8 sectors need
		/// 18816.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_StreamData (	Int32 Handle, 
			int Immediate,	//[in] int Immediate,
			int Last,	//[in] int Last,
			int Sectors,	//[in] int Sectors,
			ref byte Data);	//[in,size_is(Sectors*2352)] char *Data);

		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_StreamGetBlocks( Int32 Handle, 
			int Immediate,	//[in] int Immediate,
			int BytesReq,	//[in] int BytesReq,
			ref byte Data,	//[*]char *Data,
			ref int Bytes,	//[out]int *Bytes,
			ref int Cache);	//[out]int *Cache);

		/// <summary>
		/// The native comments say long. On Windows a C long is 32 bits, so int matches.
		/// </summary>
		[DllImport("PrimoSDK.dll")]
		public static extern int	PrimoSDK_StreamPutBlocks( Int32 Handle, 
			int Last,	//[in] long Last,
			ref int Cache);	//[out] long *Cache);
		
	}

#pragma warning restore

}
