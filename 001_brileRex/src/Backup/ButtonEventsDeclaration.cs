namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// This delegate is used during button pressed event raising and
	/// handling.     
	/// </summary>
	public delegate void ButtonPressedEventHandler(object sender, 
		ButtonPressedEventArgs args);

}
