/*
 * Callback type that receives a drive string and whether media was inserted or removed.
 */
using System;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	public delegate void NotifyMediaChange(String drive, MediaEventKinds eventKind);
}
