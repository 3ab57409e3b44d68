/*
 * Names the two media change events; MEDIA_INSERTION is 0, MEDIA_REMOVAL is 1.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public enum MediaEventKinds{MEDIA_INSERTION,MEDIA_REMOVAL}
	;
}
