/*
 * BackupItem holds one backup's details: source folder, label, full or incremental type, creation
 * time, image count and disc position. It is filled in one of two ways: from binary-serialization
 * data, or from the Manifest.ini in the backup folder. The serialization constructor looks up each
 * value under its current key, then under an underscore-prefixed key, then uses a default, so data
 * saved with either key style loads. The FormatStrings properties turn an item into rows of
 * localized strings, each paired with a static header array. Items sort by creation date. Three
 * SerializationBinder classes redirect type lookups by rewriting one fixed assembly and type name
 * so that it uses the running assembly's version.
 */
using System;
using System.Runtime.Serialization;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Describes a single backup entry.
	/// </summary>
	[Serializable]
	public class BackupItem: IComparable, ISerializable
	{
		/// <summary>
		/// Folder of the backup; ManifestExists combines it with Manifest.ini, so it must be
		/// non-null before that call or Path.Combine throws.
		/// </summary>
		private string _SourcePath;
		private string _Label;
		/// <summary>
		/// Neither GetObjectData nor the serialization constructor touches this flag, so a
		/// deserialized item always starts unchosen through the field initializer.
		/// </summary>
		[NonSerialized]
		private bool _Chosen = false;
		private bool _Full;
		private DateTime _DateCreated;
		private int _NumOfImages;
		private int _CurrentDiscCount;
		private int _DiscCount;

		/// <summary>
		/// Leaves strings null, counts zero and DateCreated at DateTime.MinValue until
		/// ManifestExists or the setters fill them.
		/// </summary>
		public BackupItem()
		{
		}
		/// <summary>
		/// SerializationInfo getters throw when a key is absent, and each catch moves on to the
		/// next choice. If neither key exists, SourcePath and Label stay null, Full is false,
		/// DateCreated is the load time and NumberOfImages is 0.
		/// </summary>
		public BackupItem(SerializationInfo info, StreamingContext context)
		{
			try
			{
				SourcePath = info.GetString("SourcePath");
			}
			catch
			{
				try
				{
					// Second choice for each value is the key named after the private field;
					// NumberOfImages uses "_NumOfImages".
					SourcePath = info.GetString("_SourcePath");
				}
				catch{}
			}
			try
			{
				Label = info.GetString("Label");
			}
			catch
			{
				try
				{
					Label = info.GetString("_Label");
				}
				catch{}
			}
			try
			{
				Full = info.GetBoolean("Full");
			}
			catch
			{
				try
				{
					Full = info.GetBoolean("_Full");
				}
				catch
				{
					Full = false;
				}
			}
			try
			{
				DateCreated = info.GetDateTime("DateCreated");
			}
			catch
			{
				try
				{
					DateCreated = info.GetDateTime("_DateCreated");
				}
				catch
				{
					// A missing date becomes the moment of loading, so such an item sorts after
					// every earlier backup in CompareTo.
					DateCreated = DateTime.Now;
				}
			}
			try
			{
				NumberOfImages = info.GetInt32("NumberOfImages");
			}
			catch
			{
				try
				{
					NumberOfImages = info.GetInt32("_NumOfImages");
				}
				catch
				{
					NumberOfImages = 0;
				}
			}
			try
			{
				// The two disc counters have only one key each and fall back straight to 0.
				CurrentDiscCount = info.GetInt32("CurrentDiscCount");
			}
			catch
			{
				CurrentDiscCount = 0;
			}
			try
			{
				DiscCount = info.GetInt32("DiscCount");
			}
			catch
			{
				DiscCount = 0;
			}
		}

		/// <summary>
		/// Reads the backup's Manifest.ini (written by BackupBuilder) into this item.
		/// </summary>
		/// <returns>True when the manifest is there.</returns>
		public bool ManifestExists()
		{
			// Reading the manifest overwrites every field except SourcePath and Chosen; a missing
			// file returns false and changes nothing.
			string path = System.IO.Path.Combine(SourcePath, "Manifest.ini");
			if (!System.IO.File.Exists(path))
			{
				return false;
			}
			using (BackupUtilities.IniFile manifest = new BackupUtilities.IniFile(path))
			{
				Label = manifest.GetString("Backup", "Label", "");
				// An empty Label key falls back to the Name key, and an empty string is kept if
				// both are absent.
				if (Label.Length == 0)
				{
					Label = manifest.GetString("Backup", "Name", "");
				}
				// A missing key defaults to "Full", so the item counts as full. Any other text,
				// compared case-sensitively, makes it incremental.
				Full = manifest.GetString("Backup", "Backup Type", "Full") == "Full";
				// Ticks are read as Int64; a missing key gives 0 ticks, which is
				// DateTime.MinValue. Non-numeric text makes Convert throw after Label and Full are
				// already set.
				DateCreated = new DateTime(Convert.ToInt64(manifest.GetString("Backup", "Time Ticks", "0")));
				NumberOfImages = Convert.ToInt32(manifest.GetString("Backup", "Number Of Images", "0"));
				// "Disc Index" feeds CurrentDiscCount and "Discs Burned" feeds DiscCount; both are
				// used by DiscSequence.
				CurrentDiscCount = Convert.ToInt32(manifest.GetString("Backup", "Disc Index", "0"));
				DiscCount = Convert.ToInt32(manifest.GetString("Backup", "Discs Burned", "0"));
			}
			return true;
		}

		#region ISerialized
		/// <summary>
		/// Writes only the first-choice keys the serialization constructor tries. Null strings are
		/// left out, so on reading they fall through to the fallback key and then stay null.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//if source dir was supplied
			if(SourcePath != null)
			{
				info.AddValue("SourcePath", SourcePath);
			}
			//if label was supplied
			if(Label != null)
			{
				info.AddValue("Label", Label);
			}
			info.AddValue("Full", Full);
			info.AddValue("DateCreated", DateCreated);
			info.AddValue("NumberOfImages", NumberOfImages);
			info.AddValue("CurrentDiscCount", CurrentDiscCount);
			info.AddValue("DiscCount", DiscCount);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Placeholder {0} of the localized format receives _CurrentDiscCount and {1} receives
		/// _DiscCount. With index 2 and count 3 the format gets 2 and 3.
		/// </summary>
		public string DiscSequence
		{
			get
			{
				return string.Format
					(
						ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DiscXofYRef),
						_CurrentDiscCount,
						_DiscCount
					);
			}
		}
		public int NumberOfImages
        {
            get { return _NumOfImages; }
            set { _NumOfImages = value; }
        }

        // Override ToString to return label.  This will assist with display.
        public override string ToString()
        {
            // Returns the label unchanged, which is null when no label was ever set.
            return _Label;
        }

        public string SourcePath
        {
            get { return _SourcePath; }
            set { _SourcePath = value; }
        }
		//used for backup list items
        public bool Chosen
        {
            get { return _Chosen; }
            set { _Chosen = value; }
        }
        public string Label
        {
            get { return _Label; }
            set { _Label = value; }
        }
        public bool Full
        {
            get { return _Full; }
            set { _Full = value; }
        }
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set { _DateCreated = value; }
        }

        public int DiscCount
        {
            get { return _DiscCount; }
            set { _DiscCount = value; }
        }

		public int CurrentDiscCount
		{
			get { return _CurrentDiscCount; }
			set { _CurrentDiscCount = value; }
		}		
		
		#endregion

		#region FormatStrings
		/// <summary>
		/// Seven headers in the same order as RecoverItemStrings; the image-count header comes
		/// fifth and drive sixth, unlike the order the locals are declared.
		/// </summary>
		public static string[] RecoverItemsColumnTitles
		{
			get
			{
				string include = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Include);
				string backupName = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupName);
				string backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupType);
				string dateCreated = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DateCreated);
				string drive = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Drive);
				string numberOfImages = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.NumberOfImages);
				string discs = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Discs);
				return(new string[7]{include, backupName, backupType, dateCreated, numberOfImages, drive, discs});
			}
		}
		/// <summary>
		/// Four headers, while ItemStrings returns five entries; the fifth, the source path, has no
		/// header here.
		/// </summary>
		public static string[] ItemTitles
		{
			get
			{
				string include = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Include);
				string backupName = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupName);
				string backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupType);
				string dateCreated = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DateCreated);
				return(new string[4]{include, backupName, backupType, dateCreated});
			}
		}
		/// <summary>
		/// The first entry is left empty under the Include header. A zero image count shows as
		/// blank, while 12 shows as "12".
		/// </summary>
		public string[] RecoverItemStrings
		{
			get
			{
				string backupType;
				if(_Full)
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Full);
				}
				else
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Incremental);
				}
				string numberOfImages, discSequence;
				if(NumberOfImages == 0)
				{
					numberOfImages = "";
				}
				else
				{
					numberOfImages = NumberOfImages.ToString();
				}
				// Same formatting as DiscSequence, repeated inline.
				discSequence = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DiscXofYRef);
				discSequence = string.Format(discSequence,_CurrentDiscCount,_DiscCount);
				return(new string[7]{"", _Label, backupType, _DateCreated.ToShortDateString(), numberOfImages, _SourcePath, discSequence});
			}
		}
		/// <summary>
		/// Same row as ItemTitles plus the source path as a fifth entry.
		/// </summary>
		public string[] ItemStrings
		{
			get
			{
				string backupType;
				if(_Full)
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Full);
				}
				else
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Incremental);
				}
				return(new string[5]{"", _Label, backupType, _DateCreated.ToShortDateString(), _SourcePath});
			}
		}
		public static string[] RecoverSummaryHeaders
		{
			get
			{
				string backupName = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupName);
				string backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupType);
				string dateCreated = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DateCreated);
				string drive = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Drive);
				return (new string[4]{backupName, backupType, dateCreated, drive});
			}
		}
		/// <summary>
		/// Four entries matching RecoverSummaryHeaders, with the source path under the drive
		/// header.
		/// </summary>
		public string[] RecoverSummaryStrings
		{
			get
			{
				string backupType;
				if(_Full)
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Full);
				}
				else
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Incremental);
				}
				return(new string[4]{_Label, backupType, _DateCreated.ToShortDateString(), _SourcePath});
			}
		}
		public static string[] ItemHistoryHeaders
		{
			get
			{
				string backupName = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupName);
				string backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.BackupType);
				string dateCreated = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DateCreated);
				string numberOfImages = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.NumberOfImages);
				string drive = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Drive);
				return(new string[5]{backupName, backupType, dateCreated, numberOfImages, drive});
			}
		}
		public string[] ItemHistoryInfo
		{
			get
			{
				string backupType;
				if(_Full)
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Full);
				}
				else
				{
					backupType = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Incremental);
				}
				// Unlike RecoverItemStrings, the image count is shown even when it is 0.
				return(new string[5]{_Label, backupType, _DateCreated.ToShortDateString(), _NumOfImages.ToString(), _SourcePath});
			}
		}
		#endregion

		#region IComparable

		/// <summary>
		/// Orders items by DateCreated ascending, so a January backup returns a negative value
		/// against a March one. A null or non-BackupItem argument returns -1, placing this item
		/// first.
		/// </summary>
		public int CompareTo(object obj)
		{

			BackupItem other = obj as BackupItem;
			if(other != null)
			{
				return (DateCreated.CompareTo(other.DateCreated));
			}
			return -1;
		}
		#endregion
	}

	/// <summary>
	/// Holds only a parameterless constructor and no other members.
	/// </summary>
	public class DeserializationBinders
	{
		public DeserializationBinders()
		{}
	}
	// Enabled to convert showcase content for Gallery P-Release.
	sealed class AssetDataDeserializationBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// The rewrite happens only when both strings match the fixed values exactly; any other
		/// pair passes through unchanged. Type.GetType returns null when the combined "type,
		/// assembly" name cannot be resolved.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type typeToDeserialize = null;
			string oldAssemblyName = "ProtectTab, Version=1.0.0.0, Culture=neutral, PublicKeyToken=a53cf5803f4c3827";
			string oldTypeName = "IXVEVO.CUE.CPC.AssetManagement.AssetData";
			
			// For this assemblyName to typeName combination
			// map the old type to the current one.
			if (assemblyName == oldAssemblyName && typeName == oldTypeName)
			{
				// The version text is swapped first, then the assembly's simple name, yielding a
				// name that carries the running assembly's version.
				assemblyName = assemblyName.Replace ("1.0.0.0", this.CurrentVersion()); 
				assemblyName = assemblyName.Replace ("ProtectTab", "hpqasmgt"); 
				typeName = "IXVEVO.CUE.Gallery.AssetManagement.AssetData";
			}
			
			typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			
			return typeToDeserialize;
		}
		/// <summary>
		/// Version.ToString(4) gives all four parts of the version of the assembly containing this
		/// binder.
		/// </summary>
		public string CurrentVersion ()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
		}
	}
	// Enabled to convert showcase content for Gallery P-Release.
	sealed class BackupHistoryDeserializationBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// At most one branch applies per call, because the two type names differ. Each branch
		/// changes only the version, and sets the type name to the same text it already had.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type typeToDeserialize = null;
			string oldAssemblyName = "hpqbakup, Version=1.0.0.0, Culture=neutral, PublicKeyToken=a53cf5803f4c3827";
			string oldTypeName1 = "IXVEVO.CUE.Gallery.Backup.BackupHistory";
			string oldTypeName2 = "IXVEVO.CUE.Gallery.Backup.BackupItem";
			
			// For this assemblyName to typeName combination
			// map the old type to the current one.
			if (assemblyName == oldAssemblyName && typeName == oldTypeName1)
			{
				assemblyName = assemblyName.Replace ("1.0.0.0", this.CurrentVersion()); 
				typeName = "IXVEVO.CUE.Gallery.Backup.BackupHistory";
			}
			if (assemblyName == oldAssemblyName && typeName == oldTypeName2)
			{
				assemblyName = assemblyName.Replace ("1.0.0.0", this.CurrentVersion()); 
				typeName = "IXVEVO.CUE.Gallery.Backup.BackupItem";
			}
			
			typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			
			return typeToDeserialize;
		}
		public string CurrentVersion ()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
		}
	}
	// Enabled to convert showcase content for Gallery P-Release.
	sealed class AssetPlusSizeDeserializationBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Same pattern as the asset-data binder. The simple name is replaced with "hpqbakup" and
		/// the type moves to the Backup namespace.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type typeToDeserialize = null;
			string oldAssemblyName = "ProtectTab, Version=1.0.0.0, Culture=neutral, PublicKeyToken=a53cf5803f4c3827";
			string oldTypeName = "IXVEVO.CUE.CPC.ProtectTab.AssetPlusSize";

			
			// For this assemblyName to typeName combination
			// map the old type to the current one.
			if (assemblyName == oldAssemblyName && typeName == oldTypeName)
			{
				assemblyName = assemblyName.Replace ("1.0.0.0", this.CurrentVersion()); 
				assemblyName = assemblyName.Replace ("ProtectTab", "hpqbakup"); 
				typeName = "IXVEVO.CUE.Gallery.Backup.AssetPlusSize";
			}
			
			typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			
			return typeToDeserialize;
		}
		public string CurrentVersion()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
		}
	}
}
