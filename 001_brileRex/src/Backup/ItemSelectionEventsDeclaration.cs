namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// This delegate is used during items selected event raising and
	/// handling.     
	/// </summary>
	public delegate void ItemsSelectedEventDelegate(object from, 
		ItemsSelectedEventArgs args);

	/// <summary>
	/// This delegate is used during drives selected event raising and
	/// handling.     
	/// </summary>
	public delegate void DriveSelectedEventDelegate(object from, 
		ItemsSelectedEventArgs args);

	/// <summary>
	/// This delegate is used during settings event raising and
	/// handling.     
	/// </summary>
	public delegate void SettingsChangedEventHandler(object from, 
		ItemsSelectedEventArgs args);

	/// <summary>
	/// This delegate is used during images selected event raising and
	/// handling.     
	/// </summary>
	public delegate void ImagesSelectedEventDelegate(object from, 
		ItemsSelectedEventArgs args);
}
