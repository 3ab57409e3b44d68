/*
 * Drive unit kinds numbered by position, CDROM at 0 through NONE at 16, so reordering renumbers
 * them.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public enum UnitKind {CDROM,
							 CDR,
							 CDRW,
							 DVDROM,
							 DVDR, 
							 DVDW,
							 DVDRW,
							 DVDPR9, 
							 DVDRAM,
							 ROBOTICS,
							 OTHER, 
							 DVDPRW,
							 FIXED,
							 REMOVABLE, 
							 DVD,
							 CD,
							 NONE
						 }
	;
}
