namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// This delegate is used during add file event raising and handling.
	/// </summary>
	public delegate void AddFileEventHandler(object from, FileProcessEventArgs args);
}
