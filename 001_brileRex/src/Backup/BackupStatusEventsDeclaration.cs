namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for BackupStatusEventsDeclaration.
	/// </summary>
	public delegate void BackupCompleteEventDelegate(bool complete);

	/// <summary>
	/// Takes only a flag; handlers get no sender, unlike the other backup delegates.
	/// </summary>
	public delegate void BackupCancelledEventDelegate(bool cancelled);
}
