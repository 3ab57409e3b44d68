using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.IO;


namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Class for the backup component's preferences.
	/// </summary>
	public class BackupPreferences : IXVEVO.CUE.Gallery.Interfaces.IPreference2
	{
		#region private data

		/// <summary>
		/// Current preferences version
		/// </summary>
		private const				 int				CurrentVersion  =1;

		/// <summary>
		/// For creating a serializable object of this class.
		/// </summary>
		private BackupPreferencesData _BackupPrefData;

		/// <summary>
		/// For accessing the strings resource file.
		/// </summary>
		private Resources			backupRes;

		/// <summary>
		/// The actual control which contains the preferences.
		/// </summary>
		private PreferencesBackupControl _PreferencesBackup;

		/// <summary>
		/// Type indentifiers for preferences
		/// </summary>
		private enum Pages
		{
			/// <summary>
			/// PageID values reported to the host. Only Options is produced by GetPreferences and
			/// answered by GetPageData.
			/// </summary>
			Options = 1, Backup = 2
		}

		/// <summary>
		/// Units of the backup reminder interval.
		/// </summary>
		public enum Unit
		{
			/// <summary>
			/// These numeric values are what BackupPrefs.dat stores. SetReminderDate switches on
			/// the member names, so renaming Day, Week or Month changes how reminder dates are
			/// computed.
			/// </summary>
			Day = 0, Week = 1, Month = 2, Never = 3
		}

		/// <summary>
		/// An array of prup preference pages - currently only one page.
		/// </summary>
		private IXVEVO.CUE.Gallery.Interfaces.PreferencePage[] _PreferencesPages;
		
		/// <summary>
		/// Preferences version number for serialization
		/// </summary>
		public int			_Version			= 0;

		/// <summary>
		/// Application size stored with the preferences
		/// </summary>
		public System.Drawing.Size _AppSize;
		#endregion

		/// <summary>
		/// Loads the preference data from file and returns a PreferencePage object
		/// that has the array of preference pages and the execution option specified
		/// for the backup software.
		/// </summary>
		/// <returns>A PreferencePage object that has the backup settings.</returns>
		public IXVEVO.CUE.Gallery.Interfaces.PreferencePage[] GetPreferences()
		{
			// Each call reloads from file and replaces the data that GetPageData and UpdateData
			// use, so this must run before either of them.
			_BackupPrefData = new BackupPreferencesData();

			_BackupPrefData.ReadFromFileorCreate();
			
			backupRes = ResourcesFactory.Resources;

			// Selecting the "Gallery(General)" tab in Preferences Dialog box
			// will display the prefs data with these settings
			_PreferencesPages = new IXVEVO.CUE.Gallery.Interfaces.PreferencePage [1];
			_PreferencesPages[0]						= new IXVEVO.CUE.Gallery.Interfaces.PreferencePage();
			_PreferencesPages[0].PageName				= backupRes.StringResourceManager.GetString(Resources.PreferencesOptions);
			_PreferencesPages[0].PageID					= (int)Pages.Options;
			// Help functionality is offered by basic Gallery UI's help menu and resources
			// This functionality is no more in use.
			_PreferencesPages[0].HelpLink				= 0;
			return _PreferencesPages;
		}
		
		/// <summary>
		/// Create and returns a control that is specific to the pageId requested.
		/// </summary>
		/// <param name="pageID">The pageId for which the user control is to be returned</param>
		/// <returns>A control that has the UI for the pageID that was passed in.</returns>
		public Control GetPageData(int pageID)
		{
			if (pageID == (int)Pages.Options )
			{
				// A new control is created on every call, and UpdateData reads from the latest
				// one.
				_PreferencesBackup	= new PreferencesBackupControl(_BackupPrefData);
				return _PreferencesBackup;
			}
			return null;
		}
		
		/// <summary>
		/// Update the backup preferences object with the current prefs state. It also writes the data to file.
		/// </summary>
		public void UpdateData()
		{			
			if(this._PreferencesBackup != null) 
			{
				_BackupPrefData._Amount = _PreferencesBackup.Amount;
				_BackupPrefData._Unit	= _PreferencesBackup.Unit;
				// The file is saved before SetReminderDate runs, so an exception from
				// SetReminderDate comes after the new values are already stored.
				_BackupPrefData.WriteToFile();
				_BackupPrefData.SetReminderDate();
			}
		}

		/// <summary>
		/// Function to retreive object from the stream sRead.
		/// Called when Preferences object is read from file.
		/// </summary>
		/// <param name="sRead">Stream to retreive object.</param>
		/// <returns>This preferences object.</returns>
		public BackupPreferences DeserializePreferences(Stream  sRead  )
			{
			try
			{
				IFormatter deserializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// The binder limits the stream to the types listed in
				// PreferencesSerializationBinder. Any other type throws and ends up in the catch
				// below.
				deserializer.Binder = new PreferencesSerializationBinder();
				BackupPreferencesData  storedPrefs=(BackupPreferencesData)deserializer.Deserialize(sRead);
				// On a version mismatch, or on any exception, the current values are kept and this
				// same object is still returned.
				if(storedPrefs._Version	== CurrentVersion)
				{
					// reading preferences was a success!
					storedPrefs.CopyDataTo(this);
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Backup failed to deserialize preferences: "+e.Message);
			}
			return this;
		}
		
		/// <summary>
		/// Serialize the Backup Preferences onto the "sWrite" stream.
		/// Called when Preferences object is written to disk.
		/// </summary>
		/// <param name="sWrite">Stream to serialize object to.</param>
		public void SerializePreferences(Stream sWrite)
		{
			// The version must be set before copying, because DeserializePreferences accepts only
			// data whose _Version equals CurrentVersion.
			_Version = CurrentVersion;

			IFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			BackupPreferencesData bpd= new BackupPreferencesData();
			bpd.CopyDataFrom(this);
			// Only _Version and _AppSize are carried; bpd keeps default values for _Unit and
			// _Amount.
			serializer.Serialize(sWrite, bpd);
		}


		/// <summary>
		/// 	Determines if the dimension part of two preference objects are
		/// the same.
		/// </summary>
		/// <param name="bp"> The preference object to be compared
		/// with this one</param> 
		/// <returns>
		///		Return true if they're equal, else false.
		/// </returns>
		public bool Equals(BackupPreferences bp)
		{
			// Only _AppSize is compared, and a null bp throws NullReferenceException.
			bool isEqual = true;

			if(this._AppSize.Height != bp._AppSize.Height) 
				isEqual = false;
			if(this._AppSize.Width != bp._AppSize.Width) 
				isEqual = false;
			
			return isEqual;
		}
	}	// end BackupPreferences class

	#region Utility classes - event args and file comparer
	/// <summary>
	/// Event arguments wrapping how many items were selected.
	/// </summary>
	public class ItemsSelectedEventArgs
	{
		private int _NumberItemsSelected = 0;
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public ItemsSelectedEventArgs(int numberItemsSelected)
		{
			this._NumberItemsSelected = numberItemsSelected;
		}
		
		/// <summary>
		/// Determine whether any items are selected.
		/// </summary>
		public bool AreItemsSelected
		{
			get
			{
				// Zero or a negative count counts as nothing selected.
				return (_NumberItemsSelected > 0);
			}
		}

		/// <summary>
		/// Wrap the public property for getting/setting the private property.
		/// </summary>
		public int NumberItemsSelected
		{
			get
			{
				return _NumberItemsSelected;
			}
			set
			{
				_NumberItemsSelected = value;
			}
		}
	}

	/// <summary>
	/// Custom Comparer to sort listview items by size.
	/// </summary>
	public class FileInfoComparer : IComparer
	{
		/// <summary>
		/// Flag for determining if comparisons are based on descending or
		/// ascending sorting.
		/// </summary>
		public bool	descendingSort = false;

		/// <summary>
		/// IComparer interface method for comparing the fileinfo objects subitem "size"
		/// </summary>
		/// <param name="x">the first object to be compared (containing a fileinfo object Item)</param>
		/// <param name="y">the second object to be compared (containing a fileinfo objectItem)</param>
		public int Compare(Object x, Object y)
		{
			FileInfo xInfo = x as FileInfo;
			FileInfo yInfo = y as FileInfo;
			
			if(xInfo == null || yInfo == null)
			{
				// Null or non-FileInfo arguments throw, so every item being sorted must be a
				// FileInfo.
				throw new System.NullReferenceException("Both objects must be FileInfo objects!");
			}

			if (descendingSort)
			{
				// Descending order swaps the operands instead of negating the result.
				return yInfo.Length.CompareTo(xInfo.Length);
			}
			else
			{
				return xInfo.Length.CompareTo(yInfo.Length);
			}
		}
	}
	#endregion
}
