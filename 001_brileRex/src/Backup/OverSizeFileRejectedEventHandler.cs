using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;


namespace IXVEVO.CUE.Gallery.Backup
{
	///<summary>
	///Delegate for the overSized file events.
	///</summary>
	public delegate void OverSizeFileRejectedEventHandler(long sizeLimit, 
		int currentFileSize, 
		string currentFileName);
}
