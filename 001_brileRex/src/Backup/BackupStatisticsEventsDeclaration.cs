namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// This delegate is used during backup finished event raising and
	/// handling.     
	/// </summary>
	public delegate void BackupFinishedEventHandler(object from, 
		BackupFinishedEventArgs args);

}
