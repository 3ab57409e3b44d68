using System;
using System.Runtime.Serialization;
using System.IO;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for BackupPreferencesData.
	/// </summary>
	[Serializable]
	public class BackupPreferencesData
	{
		/// <summary>
		/// These are the value names passed to Utils.GetHkcuValue. They are read only when
		/// BackupPrefs.dat does not exist.
		/// </summary>
		private const string _BackupIntervalRegKey = "Days To Wait Before Backup Reminder";
		private const string _BackupReminderEnabledRegKey = "Reminder Enabled";

		public BackupPreferences.Unit _Unit;
		public int _Amount;
		public string _NextBackupFile;
		public int		_Version				=0;
		public System.Drawing.Size _AppSize;
		/// <summary>
		/// Check the registry to see if there is an existing preference setting and 
		/// load what it may find there into the prefs data.
		/// </summary>
		public void CheckRegSettings()
		{
			// Whole months are preferred, then whole weeks, then days. For example, 90 gives Month
			// 3, 14 gives Week 2, 390 gives Month 12 (13 capped), 70 gives Week 9 (10 capped), and
			// 400 gives Day 9 (capped).
			int  numDays = (int)IXVEVO.CUE.Gallery.BackupUtilities.Utils.GetHkcuValue(_BackupIntervalRegKey, 90);  // default is every 90 days
			if (numDays >= 30 && ((numDays % 30) == 0))
			{
				_Unit = BackupPreferences.Unit.Month;
				_Amount = ((numDays/30) > 12 ? 12 : (numDays/30));
			}
			else if (numDays >= 7 && ((numDays % 7) == 0))
			{
				_Unit = BackupPreferences.Unit.Week;
				_Amount = ((numDays/7) > 9 ? 9 : (numDays/7));
			}
			else
			{
				_Unit = BackupPreferences.Unit.Day;
				_Amount = (numDays > 9 ? 9 : numDays);
			}

			// Only 0 disables the reminder. It forces Never but leaves _Amount as computed; the
			// range check below later resets it to 0.
			int nReminderEnabled = (int)IXVEVO.CUE.Gallery.BackupUtilities.Utils.GetHkcuValue(_BackupReminderEnabledRegKey, 1);
			if(nReminderEnabled == 0)
				_Unit = BackupPreferences.Unit.Never;			
		}
		
		/// <summary>
		/// Loads the preferences data from the file.
		/// </summary>
		public void ReadFromFileorCreate()
		{
			long startTimeTicks = DateTime.Now.Ticks;
			Stream sRead=null;
			BackupPreferencesData storedPrefs = null;
			bool exceptionHappened=false;
			bool savePrefs=false;

			try
			{
				IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager cnt = new IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager();
				cnt.ContextID = null;
				string userPath = cnt.GetPath(IXVEVO.CUE.Utilities.InteropServices.ContextManager.MacroStrings.UserLocalAppDataDir);
				string dataFile = Path.Combine(userPath, "BackupPrefs.dat");

				if(File.Exists(dataFile))
				{
					IFormatter deserializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					deserializer.Binder = new PreferencesSerializationBinder();
					sRead  = new FileStream(dataFile,FileMode.Open,FileAccess.Read,FileShare.Read);
					storedPrefs=(BackupPreferencesData)deserializer.Deserialize(sRead);
				}
				else
				{
					CheckRegSettings();
					savePrefs = true;
				}
				if(storedPrefs!=null)
				{
					// A NextBackup.xml time that means "never" overrides the unit and amount
					// stored in the file.
					if(this.NextBackupIsNever())
					{
						this.CopyData(storedPrefs);
						this._Unit=BackupPreferences.Unit.Never;
						this._Amount=0;
					}
					else
					{
						this.CopyData(storedPrefs);
					}
				}
				// A stored integer outside the four members becomes Month.
				if(this._Unit!=BackupPreferences.Unit.Day && 
					this._Unit!=BackupPreferences.Unit.Week &&
					this._Unit!=BackupPreferences.Unit.Month &&
					this._Unit!=BackupPreferences.Unit.Never)
				{
					this._Unit=BackupPreferences.Unit.Month;
				}
				// _Amount must lie in 1 to 12. Out-of-range values get a default for the unit:
				// Month 1, Week 2, Day 7, Never 0. Never always lands here with 0.
				if(this._Amount<1 || this._Amount>12)
				{
					if(this._Unit==BackupPreferences.Unit.Month)
					{
						this._Amount=1;
					}
					else if(this._Unit==BackupPreferences.Unit.Week)
					{
						this._Amount=2;
					}
					else if(this._Unit==BackupPreferences.Unit.Day)
					{
						this._Amount=7;
					}
					else if(this._Unit==BackupPreferences.Unit.Never)
					{
						this._Amount=0;
					}

				}
			}
			catch (Exception)
			{
				exceptionHappened=true;
			}

			// Any exception in the block above, even after a partial copy, leaves Month with an
			// amount of 1.
			if(exceptionHappened==true)
			{
				this._Unit=BackupPreferences.Unit.Month;
				this._Amount=1;
			}
			// The stream is closed after the catch, so it is released on both the success and
			// failure paths.
			if(sRead!=null)
			{
				sRead.Close();
				sRead=null;
			}
			// write the prefs back to file for compatibility with old IBOSO that did not have a file but only reg settings
			if(savePrefs)
			{
				WriteToFile();
			}
			if(Backup.Tracing.BackupTraceSwitch.Performance)
			{
				// One tick is 100 ns, so dividing by 10000 gives milliseconds; for example, 250000
				// ticks is 25 ms.
				System.Diagnostics.Trace.WriteLine("MyImages" + ": read prefs: "+(((DateTime.Now.Ticks - startTimeTicks) / 10000)).ToString()+"ms");     
			}
		}

		/// <summary>
		/// This method is called if the prefs are read from an older version which did not 
		/// write all settings. Call this to make sure the settings are not overwritten.
		/// </summary>
		public void CopyData(BackupPreferencesData dataSource)
		{
			// _NextBackupFile is not copied, because it is rebuilt by GetNextBackupFilePath.
			this._Version = dataSource._Version;
			this._AppSize = dataSource._AppSize;
			this._Unit=dataSource._Unit;
			this._Amount=dataSource._Amount;
		}

		/// <summary>
		/// This method is called when a instance of preferences object is
		/// created for serializing.  The data saved will be the version number
		/// </summary>
		public void CopyDataFrom(BackupPreferences bp)
		{
			// Only the version and app size pass between the two classes; the unit and amount stay
			// in this data object.
			this._Version = bp._Version;
			this._AppSize = bp._AppSize;
		}

		public void CopyDataTo(BackupPreferences bp)
		{
			bp._Version = this._Version;
			bp._AppSize = this._AppSize;
		}

		/// <summary>
		/// Saves the preferences data to file.
		/// </summary>
		public void WriteToFile()
		{
			long startTimeTicks = DateTime.Now.Ticks;
			Stream sWrite=null;

			IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager cnt = new IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager();
			cnt.ContextID = null;
			string userPath = cnt.GetPath(IXVEVO.CUE.Utilities.InteropServices.ContextManager.MacroStrings.UserLocalAppDataDir);
			string dataFile = Path.Combine(userPath, "BackupPrefs.dat");

			// The delete is outside the try, so its errors reach the caller. Errors while creating
			// or serializing the new file are swallowed.
			if (File.Exists(dataFile))
			{
				File.Delete(dataFile);
			}
			try
			{
				IFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				sWrite  = new FileStream(dataFile,FileMode.Create,FileAccess.Write, FileShare.None);
				serializer.Serialize(sWrite, this);
			} 
			catch 
			{
			}
			if(sWrite!=null)
			{
				sWrite.Close();
			}
			sWrite=null;
			if(Backup.Tracing.BackupTraceSwitch.Performance)
			{
				System.Diagnostics.Trace.WriteLine("Backup" + ": write prefs: "+((	(DateTime.Now.Ticks - startTimeTicks) / 10000)).ToString() +"ms");
			}
		}

		/// <summary>
		/// Constructs the path of the Backup Reminder date file.
		/// </summary>
		/// <returns>A fully qualified path that points to the "NextBackUp.xml"</returns>
		private string GetNextBackupFilePath()
		{
			// Get the path to local applicaion data
			IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager cnt = new IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager();
			cnt.ContextID = null;
			string userPath = cnt.GetPath(IXVEVO.CUE.Utilities.InteropServices.ContextManager.MacroStrings.UserLocalAppDataDir);

			// Build the fullt qualified path
			_NextBackupFile = Path.Combine(userPath, "NextBackup.xml");
			// The path is also stored in _NextBackupFile, which NextBackupIsNever and
			// SetReminderDate read after calling this method.
			return _NextBackupFile;
		}

		/// <summary>
		/// "Next Backup is Never" is stored by setting attribute of
		/// "NextBackup.xml"'s lastWriteTime to a date of between Dec 31 2049
		/// and Jan 2 2050. This function 
		/// determines if the attribute is set to the next backup is never state
		/// </summary>
		/// <returns> bool (true if Next Backup is Never else return false)</returns>
		public bool NextBackupIsNever()
		{
			bool isNextBackupIsNever = false;		

			if(File.Exists(GetNextBackupFilePath()))
			{
				DateTime lastWriteTime = System.IO.File.GetLastWriteTime(_NextBackupFile);																								   																								   
				DateTime LowDate = new DateTime(2049,12,31);
				DateTime HighDate = new DateTime(2050,1,2);
				// Both bounds are exclusive. SetReminderDate writes 2050-01-01 at local midnight,
				// which leaves a day either side for time-zone shifts.
				if((lastWriteTime > LowDate) && (lastWriteTime < HighDate))
				{
					isNextBackupIsNever = true;
				}
			}

			return isNextBackupIsNever;
		}

		/// <summary>
		/// Retrieves the current BackupLog.
		/// </summary>
		/// <returns> a <link>BackupHistory</link> object or null if no backuphistory was present.</returns>
		private BackupHistory GetBackupLog()
		{
			BackupHistory backuphistory = new BackupHistory();

			// Construct the fully qualified path to the BackupHistory.dat file
			IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager cnt = new IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager();
			cnt.ContextID = null;
			string userPath = cnt.GetPath(IXVEVO.CUE.Utilities.InteropServices.ContextManager.MacroStrings.UserLocalAppDataDir);
			string backupLogFile = Path.Combine(userPath, "BackupHistory.dat");

			if(File.Exists(backupLogFile))
			{
				// Deserialize the Backup Log file -
					try
					{
						backuphistory = BackupHistory.DeserializeFromFile(backupLogFile);
					}
					catch
					{
						// the history file is is not existing or invalid, delete it
						File.Delete(backupLogFile);
					}
				
				// A history with no entries is treated the same as a missing file.
				if(backuphistory.Count >= 1)
				{
					return backuphistory;
				}
				else
				{
					return null;
				}
			}
			else
			{
				// No log file was present.
				return null;
			}
		}

		/// <summary>
		/// Adds the date for backup reminder to "NextBackup.xml"'s lastWriteTime
		/// attribute.
		/// </summary>
		public void SetReminderDate()
		{
			bool isNextBackupNever = false;

			isNextBackupNever = (_Unit == BackupPreferences.Unit.Never);

			// The acutal date for reminder is written in this
			// "NextBackup.xml" file and this date is the last modified date of
			// "NextBackup.xml".
			TextWriter tw = new StreamWriter(GetNextBackupFilePath());

			System.Xml.XmlTextWriter w = new System.Xml.XmlTextWriter(tw);
			w.Formatting = System.Xml.Formatting.Indented;

			w.WriteStartElement(@"BackupReminderData");

			BackupHistory bh = GetBackupLog();
			if (bh != null)
			{
				// Only Last incremental backup
				BackupItem bi;
				bi = bh.GetLastIncrementalBackup();
				if (bi != null)
				{
					w.WriteElementString("LastIncrementalBackup", System.Xml.XmlConvert.ToString(bi.DateCreated));
				}

				// Only Last full backup
				bi = bh.GetLastFullBackup();
				if (bi != null)
				{
					w.WriteElementString("LastFullBackup", System.Xml.XmlConvert.ToString(bi.DateCreated));
				}
			}
			w.WriteElementString("NextBackupAmount", System.Xml.XmlConvert.ToString(_Amount));
			w.WriteElementString("NextBackupUnit", _Unit.ToString());
			w.WriteEndElement();
			// Both writers are closed before the timestamp is set. A later write to the file would
			// replace the reminder time.
			tw.Close();
			w.Close();

			// Determine the next reminder date and set it to next reminder file's
			// last modified date.
			DateTime reminderDate = DateTime.Now;

			// For example, Week with 2 gives now plus 14 days, and Month with 1 on Jan 31 gives
			// the end of February. Never leaves reminderDate unused.
			switch(_Unit.ToString())
			{
				case "Day":
					reminderDate = reminderDate.AddDays(_Amount);
					break;
				case "Week":
					reminderDate = reminderDate.AddDays(_Amount * 7);
					break;
				case "Month":
					reminderDate = reminderDate.AddMonths(_Amount);
					break;
			}

			try
			{
				// The Reminder date is mentioned as "Never" when no reminder notification
				// needs to shown for backup. Never is mentioned by setting the last modified
				// date of the NextBackup.xml file as any date/day between Dec 31st 2049 to
				// Jan 2 2050 (because of Daylight saving issues for differnt timezones
				// we wrte the last modified date as 01/01/2050.
				if(isNextBackupNever == true)
				{
					File.SetLastWriteTime(_NextBackupFile,new DateTime(2050,1,1)); 
				}
				else
				{
					File.SetLastWriteTime(_NextBackupFile, reminderDate); 
				}					
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Failed to change NextBackup.xml attribute: " + e);
				throw new Exception();
			}
		}
	}	// end BackupPreferencesData class

	/// <summary>
	/// Restricts the types that may be read from stored preferences data.
	/// </summary>
	internal sealed class PreferencesSerializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Types are matched by full name only and the assembly name is ignored, so data
			// written by any assembly version binds to the current types. Any other type throws
			// SerializationException.
			if (typeName == typeof(BackupPreferencesData).FullName)
				return typeof(BackupPreferencesData);
			if (typeName == typeof(BackupPreferences.Unit).FullName)
				return typeof(BackupPreferences.Unit);
			if (typeName == typeof(System.Drawing.Size).FullName)
				return typeof(System.Drawing.Size);
			throw new SerializationException("Unexpected type in preferences data: " + typeName);
		}
	}
}
