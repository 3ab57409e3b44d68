/*
 * Disc and drive kinds numbered by position, from CDROM at 0 to DVD at 16, so reordering the
 * members renumbers them.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public enum MediaKind {CDROM,
							  CDR,
							  CDRW,
							  DVDROM,
							  DVDR, 
							  DVDRW,
							  DVDPR,
							  DVDPRW, 
							  DVDRAM,
                              DVDPR9,   
							  OTHER, 
							  FIXED,
							  REMOVABLE, 
							  NONE,
							  Platform,
							  MountedDVD,
							  DVD
						  };
}
