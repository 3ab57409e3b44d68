/*
 * Backs up the gallery's assets in stages, handing each file to the backup session's disc writer.
 * CollectAssetsToBackup runs first: it resets counters, derives timestamped target folders, clears
 * the temp staging area and fills the pending list from the image manager's assets and,
 * optionally, the vault negatives. AddCurrentAssets is then called once per disc. It moves each
 * pending asset that still fits into the backing-up list, then stages and adds a text list, asset
 * data, browser pages, a serialized list and a manifest. MarkCurrentCollectionAsBackedUp then
 * marks the written assets as archived and raises the finished event, which tells the caller
 * whether anything is left for another disc.
 */
using System;
using System.Collections;
using System.IO;
using IXVEVO.CUE.Gallery.BackupUtilities;
using IXVEVO.CUE.Gallery.AssetManagement;
using IXVEVO.CUE.Gallery.ImageVault;
using IXVEVO.CUE.Gallery.ImageManager;
using IXVEVO.CUE.Gallery.PBEngine.BurnUtilities;

namespace IXVEVO.CUE.Gallery.Backup
{
	public class BackupBuilder
	{
		/// <summary>
		/// Root folder name used both under the temp staging area and on the destination; each
		/// backup gets a timestamped subfolder inside it.
		/// </summary>
		private const string _TargetDir = "IXVEVO Photosmart Premier Backups";
		private const string _AssetListIniName = "images.ini";

		/// <summary>
		/// Relative destination paths built by SetupTargetDirectoriesAndFiles; the same relative
		/// paths are reused under TempDir for staging.
		/// </summary>
		private string _AssetTargetDir;
		private string _MetaDataDir;
		/// <summary>
		/// Absolute staging folder, emptied at setup; null until SetupTargetDirectoriesAndFiles
		/// runs, so EmptyTemp does nothing before then.
		/// </summary>
		private string _TempDir;
		private string _BackupName;
		private string _ThumbsTargetDir;
		private string _PagesTargetDir;
		/// <summary>
		/// Staged binary asset data file; written only when at least one asset reached the disc,
		/// but AddAncillaryFiles always tries to add it.
		/// </summary>
		private System.IO.FileInfo _AssetDataFile;

		/// <summary>
		/// Byte counters: BytesFree is set from outside and AddFile subtracts each added file's
		/// length; _BytesAdded restarts at zero for every disc.
		/// </summary>
		private long _BytesFree;
		private long _BytesUsed;
		/// <summary>
		/// Total size reported by the session when collection starts; it caps the denominator of
		/// the progress fraction.
		/// </summary>
		private long _BytesRequired;
		private long _BytesAdded;
		private long _Capacity;
		/// <summary>
		/// Assets whose FileSize is at or above this limit are rejected; left at zero, no asset
		/// with a non-negative size is collected.
		/// </summary>
		private long _AssetBackupSizeLimitInBytes;

		/// <summary>
		/// Sequence behind GetHexFilename; it advances on every call and is not reset by
		/// Initialize.
		/// </summary>
		private int _FileNumber;
		private int _LastDiscRecount = System.Environment.TickCount;
		private int _DiscCount = 0;
		private int _CurrentDiscIndex = 0;
		private int _FilesCollectedCount = 0;
		private int _NonArchivedFiles = 0;
		private int _FilesRejectedForSize = 0;
		private int _CollectedCount = 0;
		private int _NotCollectedCount = 0;
		/// <summary>
		/// Timing fields in milliseconds from Environment.TickCount, except _TimeRemaining, which
		/// is in seconds; they feed the progress event.
		/// </summary>
		private int _TimeStart = 0;
		private int _TimeCurrent = 0;
		private int _TimeElapsed = 0;
		private int _TimeTotalEstimated = 0;
		private int _TimeRemaining = 0;

		/// <summary>
		/// Pending assets; entries are removed as they are written, and the field is set to null on
		/// cancellation or when Incremental changes.
		/// </summary>
		private ArrayList	 _AssetsToBackup;
		/// <summary>
		/// Assets written during the current disc pass; serialized into AssetList.bin and cleared
		/// by MarkCurrentCollectionAsBackedUp.
		/// </summary>
		private ArrayList	 _AssetsBackingUp;

		/// <summary>
		/// Proxies from the last collection; index i lines up with the size and path arrays read in
		/// the same pass.
		/// </summary>
		private AssetInfoProxy[] _AssetInfos;

		/// <summary>
		/// Timestamp that names the backup folder; Initialize refreshes it for each collection.
		/// </summary>
		protected System.DateTime _BackupTime = System.DateTime.Now;

		private bool _Incremental = true;
		private bool _Cancelled = false;
		private bool _FreeSpaceDepleted = false;
		private BackupSession _BackupSession;
		private System.Collections.ArrayList _OverSizedAssets = new System.Collections.ArrayList();

		// events
		public event BackupFinishedEventHandler BackupFinishedEvent;
		/// <summary>
		/// Raised with the limit, the rejected size and the path of each asset collection skips for
		/// size.
		/// </summary>
		public event OverSizeFileRejectedEventHandler FileRejectedEvent;
		/// <summary>
		/// Progress event raised from AddFile no more than about once per 100 ms.
		/// </summary>
		public event AddFileEventHandler FileAddedEvent;

		public BackupBuilder(BackupSession backupSession)
		{
			_BackupSession = backupSession;
		}

		/// <summary>
		/// Resets the per-backup state before collection. _BytesRequired is captured once here and
		/// bounds the progress calculation for every disc.
		/// </summary>
		private void Initialize()
		{
			_BackupTime = System.DateTime.Now;
			_BytesRequired  = _BackupSession.GetCurrentTotalFileSize();
			FreeSpaceDepleted = false;
			Canceled = false;
			_DiscCount = 0;
			_CurrentDiscIndex = 0;
			_NonArchivedFiles = 0;
			_FilesRejectedForSize = 0;
		}

		/// <summary>
		/// Hands one file to the disc writer and returns the writer's result. It returns false when
		/// the source is missing, the destination is null or anything throws. The byte counters and
		/// progress are updated whenever the writer call returns, even if it reported false.
		/// </summary>
		private bool AddFile(string sourceFilename, string destFilename)
		{
			bool retVal = false;
			double percent = 0;
			long bytesForDisc = 0;
			try
			{
				if(System.IO.File.Exists(sourceFilename) &&
					destFilename != null)
				{
					retVal = _BackupSession.Dwriter.AddFile(sourceFilename, destFilename);
					long sourceFileLength = new System.IO.FileInfo(sourceFilename).Length;
					BytesUsed += sourceFileLength;
					BytesFree -= sourceFileLength;
					_BytesAdded += sourceFileLength;
					// Free space plus the bytes added so far is the space this disc had at its
					// start; progress is measured against that or the total, whichever is smaller.
					// Example: 10 GB required, 3 GB free after adding 1 GB gives 4 GB, so percent
					// is 0.25.
					bytesForDisc = (_BytesRequired > BytesFree + _BytesAdded) ? BytesFree + _BytesAdded : _BytesRequired;

					percent = (double)_BytesAdded/bytesForDisc;
					_TimeCurrent = System.Environment.TickCount;
					// _TimeStart + _TimeElapsed is the time of the last report, so reports happen
					// only after more than 100 ms; a zero fraction is skipped to avoid dividing by
					// it.
					if((_TimeCurrent - (_TimeElapsed + _TimeStart)) > 100 && percent > 0)
					{
						_TimeElapsed = _TimeCurrent - _TimeStart;
						// Total time is extrapolated from elapsed over fraction done; 2000 ms at
						// 0.25 gives 8000 ms, leaving (8000 - 2000) / 1000 = 6 seconds.
						_TimeTotalEstimated = System.Convert.ToInt32(((double)_TimeElapsed/percent));
						_TimeRemaining = (_TimeTotalEstimated - _TimeElapsed)/1000;

						FileProcessEventArgs args = new FileProcessEventArgs(_TimeRemaining, _AssetsToBackup.Count, _FilesCollectedCount, sourceFilename);
						FileAddedEvent(this, args);
					}
				}
			}
			catch(Exception)
			{
			}

			return retVal;
		}

		/// <summary>
		/// Names a file from the counter as eight lowercase hex digits plus the source extension:
		/// counter 26 with "a.jpg" gives "0000001a.jpg".
		/// </summary>
		private string GetHexFilename(string filename)
		{
			System.IO.FileInfo fileInfo = new FileInfo(filename);

			string hexFN = _FileNumber.ToString("x8") + fileInfo.Extension;
			_FileNumber++;
			return hexFN;
		}

		/// <summary>
		/// Recreates the staging folder empty. A failed delete is only traced, and CreateDirectory
		/// then leaves the existing folder and its contents in place.
		/// </summary>
		public void EmptyTemp()
		{
			if(_TempDir != null)
			{
				if(Directory.Exists(_TempDir))
				{
					try
					{
						Directory.Delete(_TempDir, true);
					}
					catch
					{
						System.Diagnostics.Trace.WriteLine(String.Format("Error deleting {0}.", _TempDir));
					}
				}

				System.IO.Directory.CreateDirectory(_TempDir);
			}
		}

		private void SetupTargetDirectoriesAndFiles()
		{
			System.DateTime currentTime = BackupTime;
			// Year, then month, day, 24-hour hour, minute and second zero-padded to two digits,
			// giving a "YYYY-MM-DD_hh.mm.ss" folder name that DestinationRootDir rebuilds the same
			// way.
			string localDate = String.Format ("{0}-{1}-{2}_{3}.{4}.{5}",
				currentTime.Year, 
				currentTime.Month.ToString("00"),
				currentTime.Day.ToString("00"),
   				currentTime.Hour.ToString("00"), 
				currentTime.Minute.ToString("00"), 
				currentTime.Second.ToString("00"));

			_MetaDataDir = System.IO.Path.Combine(_TargetDir, localDate);
			// Emptying this folder keeps files staged by an earlier run from being picked up by
			// the top-level staging copies in AddCurrentAssets.
			_TempDir = System.IO.Path.Combine(TempDir, _TargetDir);
			_AssetDataFile = new System.IO.FileInfo(System.IO.Path.Combine(System.IO.Path.Combine(TempDir, _MetaDataDir), "AssetData.bin"));
			_AssetTargetDir = System.IO.Path.Combine(_MetaDataDir, "images");
			_ThumbsTargetDir = System.IO.Path.Combine(_MetaDataDir, "thumbs");
			_PagesTargetDir = System.IO.Path.Combine(_MetaDataDir, "pages");
			EmptyTemp();
		}

		/// <summary>
		/// Clears the list search and wraps each asset pointer from the image manager in a proxy;
		/// returns an empty array, never null, when there are none.
		/// </summary>
		private AssetInfoProxy[] GetAllAssets()
		{
			ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);
			int[] assetPointers = (ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.Asset, ImageManager.ImageManager.ImageTagExtended.Integer) as int[]);

			if(assetPointers != null && assetPointers.Length > 0)
			{
				AssetInfoProxy[] assetInfoProxys = new AssetInfoProxy[assetPointers.Length];
				for(int i = 0; i < assetPointers.Length; i++)
					assetInfoProxys[i] = new AssetInfoProxy(assetPointers[i]);
				return assetInfoProxys;
			}

			return new AssetInfoProxy[0];
		}

		/// <summary>
		/// Reads file sizes over the same cleared list search; CollectAssetsToBackup pairs them by
		/// index with GetAllAssets' result.
		/// </summary>
		private int[] GetAllAssetSizes()
		{
			ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);
			return ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.FileSize, ImageManager.ImageManager.ImageTagExtended.Integer) as int [];
		}

		private string[] GetAllAssetPaths()
		{
			ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);
			return ImageManager.ImageManager.GetList(ImageManager.ImageManager.ImageTagRead.Pathname, ImageManager.ImageManager.ImageTagExtended.Integer) as string [];
		}

		/// <summary>
		/// Builds the pending list and returns true only when at least one entry was collected; it
		/// returns false on an empty result or a cancellation.
		/// </summary>
		public bool CollectAssetsToBackup()
		{
			Initialize();

			SetupTargetDirectoriesAndFiles();

			// Synchronized wrappers, since the lists are read by properties and progress code
			// while passes run.
			_AssetsToBackup = ArrayList.Synchronized(new ArrayList());
			_AssetsBackingUp = ArrayList.Synchronized(new ArrayList());

			if(_AssetsToBackup != null)
			{
				_AssetInfos = GetAllAssets();
				int[] imageFileSizes = GetAllAssetSizes();
				string[] assetPaths = GetAllAssetPaths();

				if(_AssetInfos != null)
				{
					_CollectedCount = 0;
					_NotCollectedCount = 0;

					bool bIsAudioVideo ;
					bool bIsInBackup = false;
					for(int i = 0; i < _AssetInfos.Length && !_BackupSession.BackupCancelled; i++)
					{
						// files over the size limit are not backed up.
						//
						string filePath = _AssetInfos[i].Filename;
						string fileExtension = System.IO.Path.GetExtension(_AssetInfos[i].Filename); 
						bIsAudioVideo = (FileType.IsAudio(filePath) || FileType.IsVideo(filePath));
						// An asset is considered when it is not yet archived or the session asks
						// for a full backup; in an incremental backup an archived asset only
						// counts as not collected.
						bIsInBackup = (!_AssetInfos[i].Archive) || !_BackupSession.IncrementalBackup;
						if(bIsInBackup)
						{
							if( !_AssetInfos[i].Archive )
							{
								_NonArchivedFiles++;
							}

							// Strictly below the limit: an asset exactly at the limit is rejected.
							if(_AssetInfos[i].FileSize < _AssetBackupSizeLimitInBytes)
							{
								// An audio or video asset under the limit that the session
								// excludes is counted in neither CollectedCount nor
								// NotCollectedCount.
								if(!bIsAudioVideo)
								{
									_AssetsToBackup.Add(new AssetPlusSize(_AssetInfos[i], imageFileSizes[i], assetPaths[i]));
									_CollectedCount++;
								}
								else if(bIsAudioVideo && _BackupSession.IncludeAudioVideoFiles)
								{
									_AssetsToBackup.Add(new AssetPlusSize(_AssetInfos[i], imageFileSizes[i], assetPaths[i]));
									_CollectedCount++;
								}
							}
							else
							{
								_FilesRejectedForSize++;
								_NotCollectedCount++;
								FileRejectedEvent(_AssetBackupSizeLimitInBytes, _AssetInfos[i].FileSize, _AssetInfos[i].Pathname);
							}
						}
						else
						{
							_NotCollectedCount++;
						}
					
						// Canceled is set from outside; the null list makes the method skip the
						// vault step and return false.
						if (_Cancelled)
						{
							_AssetsToBackup = null;
							break;
						}
					}
				}

				if(_BackupSession.IncludeImageVaultFiles && _AssetsToBackup != null)
				{
					string[] ids, paths;
					ImageVault.ImageVault.AssetMapping(out ids, out paths);
				
					// Only vault negatives whose files exist are added; they get a proxy over
					// pointer 0 and their on-disk length as size.
					for(int i = 0; i < ids.Length; i++)
					{
						if(System.IO.File.Exists(IXVEVO.CUE.Gallery.ImageVault.DigitalNegative.PathInVault(ids[i])))
						{
							System.IO.FileInfo info = new System.IO.FileInfo(IXVEVO.CUE.Gallery.ImageVault.DigitalNegative.PathInVault(ids[i]));
							_AssetsToBackup.Add(new AssetPlusSize(new AssetInfoProxy(0), System.Convert.ToInt32(info.Length), info.FullName));
							_CollectedCount++;
						}
					}
				}
			}

			if(_AssetsToBackup != null && _AssetsToBackup.Count > 0)
			{
				// Total collected, used as the file count in progress events.
				_FilesCollectedCount = _AssetsToBackup.Count;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Converts each proxy to AssetData and serializes the array; unlike the other overload it
		/// creates no folder and lets exceptions propagate.
		/// </summary>
		private void CreateAssetDataFile(AssetInfoProxy[] assets, string filepath)
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			FileStream fStream = new FileStream(filepath, System.IO.FileMode.Create);
			AssetData [] assetData = new AssetData[assets.Length];
            for (int i=0; i < assets.Length; i ++)
            {
                assetData[i] = new AssetData(assets[i]);
            }
			
			formatter.Serialize(fStream, assetData);
			fStream.Close();
		}

        /// <summary>
        /// Creates the parent folder when needed, then serializes the array; any failure is
        /// swallowed, leaving no file behind.
        /// </summary>
        private void CreateAssetDataFile(AssetData[] assetData, string filepath)
        {
            try
            {
                System.IO.FileInfo assetDataFile = new FileInfo(filepath);
                if (!System.IO.Directory.Exists(assetDataFile.DirectoryName))
                {
                    System.IO.Directory.CreateDirectory(assetDataFile.DirectoryName);
                }
        
                if (System.IO.Directory.Exists(assetDataFile.DirectoryName))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    FileStream fStream = new FileStream(filepath, System.IO.FileMode.Create);
                    formatter.Serialize(fStream, assetData);
                    fStream.Close();
                }
            }
            catch(Exception)
            {
            }
        }

		/// <summary>
		/// Writes one disc's worth of pending assets plus the backup's metadata. The disc index
		/// rises on every call, so the first pass is disc 1. Assets that do not fit stay in the
		/// pending list for the next call.
		/// </summary>
		public void AddCurrentAssets()
		{
			string destAssetDirectoryPath = _AssetTargetDir;
			FreeSpaceDepleted = false;
			_CurrentDiscIndex++;

			// Progress restarts for each disc, so the time estimate in AddFile covers only this
			// pass.
			_TimeStart = System.Environment.TickCount;
			_TimeElapsed = 0;
			_BytesAdded = 0;

			if(_AssetsToBackup != null && _AssetsToBackup.Count > 0)
			{
				// the picture browser is not supported in some languages.
				// we need to see if we can generate one by calling LanguageSupported()
				PictureBrowserGenerator pageGenerator = new PictureBrowserGenerator();
				
				// don't insert to site files to non- dvd/cd (not hard diskset)
				if(!_BackupSession.DriveTypeFixedRemovable)
				{
					// The generator stages its output under the temp copy of the backup folder,
					// using the same subfolder names as on the disc.
					pageGenerator.BaseDirectory = System.IO.Path.Combine(TempDir, _MetaDataDir);
					pageGenerator.ThumbsDirectory = "thumbs";
					pageGenerator.FilesDirectory = "pages";
					pageGenerator.SourceDirectory = "images";
					pageGenerator.Title = "";
				}

				// this arraylist will have used to memorialize the files that have made it to the CD
				ArrayList assetInfoArrayList = new ArrayList();

				// create the asset list file
				int padding = System.Convert.ToInt32(_BackupSession.PaddingBytes);
				// Text list staged in the temp metadata folder; one "hashname|path" line is
				// written per asset that reaches the disc.
				string listFilePath = System.IO.Path.Combine(System.IO.Path.Combine(TempDir, _MetaDataDir), "AssetList.txt");
				FileInfo fileInfoLastAssetList = new FileInfo(listFilePath);
				if(!fileInfoLastAssetList.Directory.Exists)
					fileInfoLastAssetList.Directory.Create();
				StreamWriter writer = new StreamWriter (fileInfoLastAssetList.Open(FileMode.Create));
			
				int  i;
				AssetPlusSize assetPlusSize;

				try
				{
					Canceled = false;
					
					// we process the files in reverser order so we don't the pop the one we are processing.
					for(i = _AssetsToBackup.Count - 1; i >=0 && !_BackupSession.BackupCancelled; i--)
					{
						// if the cancel dialog is up then wait
						lock(this)
						{
							while (_BackupSession.Dwriter.IsCancelDialogueDisplayed);
						}

						assetPlusSize = (AssetPlusSize) _AssetsToBackup[i];
							
						// add 10% to the burn because the burn list has a habit of
						// exceeding the actual data size of the assets.
						if( BytesFree  - padding > System.Convert.ToInt64(assetPlusSize.size * 1.1f ) )
						{
							// add assets whose files still exist and that the writer takes
							if(System.IO.File.Exists(assetPlusSize.assetPath) &&
								AddFile(assetPlusSize.assetPath, System.IO.Path.Combine(destAssetDirectoryPath, assetPlusSize.HashName)))
							{
								// generate a thumbnail for the picture browser
								if(!_BackupSession.DriveTypeFixedRemovable && pageGenerator.LanguageSupported())
								{
									try
									{
										// The thumbnail keeps the name the generator chose; only
										// the part after the last separator is used on the disc.
										string thumbPath = pageGenerator.AddThumb(assetPlusSize.assetPath, assetPlusSize.HashName);
										int pos = thumbPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
										string thumbFilename = thumbPath.Substring(pos + 1);
										AddFile(thumbPath, System.IO.Path.Combine(_ThumbsTargetDir, thumbFilename));
									}
									catch
									{
									}
								}

								// add assetinfo object to memorialize that were written to disk
								if(assetPlusSize.asset != null && assetInfoArrayList != null && assetPlusSize.asset.Pathname != null)
								{
									try
									{
										assetInfoArrayList.Add(new AssetData(assetPlusSize.asset));
									}
									catch
									{
									}
								}

								// write the asset list entry

								writer.WriteLine("{0}|{1}", assetPlusSize.HashName, assetPlusSize.assetPath);

								if(_AssetsBackingUp != null && assetPlusSize != null)
								{
									_AssetsBackingUp.Add(assetPlusSize);
								}

								if(_AssetsToBackup[i] != null)
								{
									// Removing the entry leaves only unwritten assets pending,
									// which is what RemainingDiscCountEstimate and the completion
									// check read.
									_AssetsToBackup.RemoveAt(i);
								}
							}
						}
						else if(_BackupSession.DriveTypeFixedRemovable)
						{
							// stop writing files when using hardrive based set and we ran out of space
							FreeSpaceDepleted = true;
						}
					}
				}
				catch
				{
				}

				// The list file is closed before it is handed to the writer so all lines are
				// flushed.
				writer.Close();

				// On cancellation nothing is kept: the pending list and the writer's burn list are
				// both cleared.
				if(Canceled)
				{
					_AssetsToBackup.Clear();
					_BackupSession.Dwriter.ClearBurnFiles();
				}
				else
				{
					AddFile(fileInfoLastAssetList.FullName, System.IO.Path.Combine(_MetaDataDir, fileInfoLastAssetList.Name));
				
					
					// Only assets with a non-null path were recorded; with none, no asset data
					// file is written and AddFile later skips the missing source.
					AssetData [] assetData = (AssetData[]) assetInfoArrayList.ToArray(typeof(AssetData));
					if(assetData != null && assetData.Length > 0)
					{
						CreateAssetDataFile(assetData, _AssetDataFile.FullName);
					}

					// add html site files
					// for  non dvd/cd based sets don't encumber the backup with site files.
					if(!_BackupSession.DriveTypeFixedRemovable)
					{
						pageGenerator.WritePage();
					
						if (pageGenerator.LanguageSupported())
						{
							string [] pageFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(pageGenerator.BaseDirectory, pageGenerator.FilesDirectory));
							foreach(string filename in pageFiles)
							{
								AddFile(filename, System.IO.Path.Combine(_PagesTargetDir, System.IO.Path.GetFileName(filename)));
							}
						}

						// Only top-level files are taken, first from the staging root folder into
						// the same folder on the disc, then from TempDir itself into the disc
						// root.
						string [] stagedFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(TempDir, _TargetDir));
						foreach(string filename in stagedFiles)
						{
							AddFile(filename, System.IO.Path.Combine(_TargetDir, System.IO.Path.GetFileName(filename)));
						}
						
						stagedFiles = System.IO.Directory.GetFiles(TempDir);
						foreach(string filename in stagedFiles)
						{
							AddFile(filename, System.IO.Path.GetFileName(filename));
						}
					}

					// create and add the assetList.bin file
					string tempAssetList = System.IO.Path.Combine(TempDir, "AssetList.bin");
					// DestinationRootDir gives the same relative folder as _MetaDataDir, since
					// both are built from BackupTime.
					string destAssetList = System.IO.Path.Combine(DestinationRootDir,"AssetList.bin");
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					FileStream fStream = new FileStream(tempAssetList, System.IO.FileMode.Create);
					formatter.Serialize(fStream, _AssetsBackingUp);
					fStream.Close();

					AddFile(tempAssetList, destAssetList);
					AddAncillaryFiles();
				}
			}
		}

		/// <summary>
		/// For each album ID, reads the album's thumbnail file name and adds that file to the
		/// metadata folder if it exists; failures are traced per album and the loop continues.
		/// </summary>
		private void AddAlbums()
		{
			// add albums
			short[] albumIDs = ImageManager.Album.GetAlbumIDList(ImageManager.ImageManager.AlbumTypes.Album, true );
			if(albumIDs != null && albumIDs.Length > 0)
			{
				for(int i = 0; i < albumIDs.Length; i++)
				{
					ImageManager.ImageManager.ClearSearch(ImageManager.ImageManager.ImageTagSearch.List);

					string albumPath = (string)ImageManager.ImageManager.GetGroupInfo(
						ImageManager.ImageManager.GroupTag.GroupPointer, 
						albumIDs[i],
						(short)ImageManager.ImageManager.GroupProperty.ThumbnailFilename);

					try
					{
						System.IO.FileInfo albumFile = new System.IO.FileInfo(albumPath);
						if(albumFile.Exists)
							AddFile(albumFile.FullName, System.IO.Path.Combine(_MetaDataDir, albumFile.Name));
					}
					catch(Exception exc)
					{
						System.Diagnostics.Trace.WriteLine(exc.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the two vault settings files into the images folder when vault files are included,
		/// then the asset data file, then the manifest.
		/// </summary>
		private void AddAncillaryFiles()
		{
			if(_BackupSession.IncludeImageVaultFiles)
			{
				string vaultPath = ImageVault.ImageVault.VaultLocation;
				string destVaultPath = _AssetTargetDir;

    			AddFile(System.IO.Path.Combine(vaultPath, "assetFiles.settings"), System.IO.Path.Combine(destVaultPath, "assetFiles.settings"));
 				AddFile(System.IO.Path.Combine(vaultPath, "vaultFiles.settings"), System.IO.Path.Combine(destVaultPath, "vaultFiles.settings"));
			}

			AddFile(_AssetDataFile.FullName, System.IO.Path.Combine(_MetaDataDir, _AssetDataFile.Name));

			AddManifestIniFile();
		}

		/// <summary>
		/// One row of the version table: folder, file name, version field label and the key written
		/// to the manifest.
		/// </summary>
		private struct VerInfoStruct
		{
			public string dir, file, infoType, description;

			public VerInfoStruct(string directory, string filename, string versionInfoLabel, string description)
			{
				this.dir = directory;
				this.file = filename;
				this.infoType = versionInfoLabel;
				this.description = description;
			}
		}

		// added manifest file to retain possible user data e.i. "burner_1"
		public void AddManifestIniFile()
		{
			try
			{
				string manifest = "Manifest.ini";
				string tempManifestPath =BackupUtilities.Utils.PathJoin( System.Environment.GetEnvironmentVariable("temp"), manifest);
				string destManifestPath = System.IO.Path.Combine(_MetaDataDir, manifest);
			
				// Built item from which to collect data
				using( IniFile iniFile = new IniFile(tempManifestPath) )
				{
					try
					{
						string section = "Backup";
						iniFile.SetValue(section, "Name", BackupName);
						iniFile.SetValue(section, "Backup Type", (Incremental) ? "Incremental" : "Full");
						iniFile.SetValue(section, "Time", BackupTime);
						iniFile.SetValue(section, "Time Ticks", BackupTime.Ticks);
						iniFile.SetValue(section, "Disc Index", CurrentDiscIndex);
						// Disc total is the current index plus the estimate from the remaining
						// pending bytes.
						iniFile.SetValue(section, "Discs Burned", CurrentDiscIndex + RemainingDiscCountEstimate);
						iniFile.SetValue(section, "Label", DiscLabel);
						iniFile.SetValue(section, "Disc Space Used", BytesUsed);
						iniFile.SetValue(section, "Number Of Images", _AssetsBackingUp.Count);
						
						IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager cm = new IXVEVO.CUE.Utilities.InteropServices.ContextManager.ContextManager();
						cm.ContextID = null;
						
						string execAssemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
						FileInfo fileInfo = new FileInfo(execAssemblyPath);
						string directory = fileInfo.DirectoryName;
						// Version info is recorded only when the running assembly's location and
						// folder resolve to existing paths.
						if( directory != null && System.IO.Directory.Exists( directory ) && System.IO.File.Exists(execAssemblyPath) )
						{
							#region exta
							try
							{
								// Table of files whose version resource is recorded; each row's
								// description becomes the manifest key.
								VerInfoStruct[] list = new VerInfoStruct[] 
									{ 
										new VerInfoStruct( directory, "hpqbakup.dll", "FileVersion",							"Backup and Restore Version" ) 
									};

								foreach(VerInfoStruct versionFile in list)
								{
									string verInfo = BackupUtilities.Utils.GetFileVersionInfo(BackupUtilities.Utils.PathJoin(versionFile.dir, versionFile.file));
									iniFile.SetValue(section, versionFile.description, verInfo);
								}
							}
							catch(Exception exc)
							{
								System.Diagnostics.Trace.WriteLine(String.Format("Error saving version info: {0}", exc.Message));
							}
							#endregion
						}

						section = "Environment";
						iniFile.SetValue(section, "User", System.Environment.UserName);
						iniFile.SetValue(section, "OS Version", System.Environment.OSVersion);
						iniFile.SetValue(section, "CLR Version", System.Environment.Version);
						iniFile.SetValue(section, "Machine Name", System.Environment.MachineName);
						iniFile.SetValue(section, "System Directory", System.Environment.SystemDirectory);
						iniFile.SetValue(section, "Memory Used", System.Environment.WorkingSet);
					}
					catch(Exception exc)
					{
						System.Diagnostics.Trace.WriteLine(String.Format("Error setting a value in the manifest: {0}", exc.Message));
					}
					
					// move the item into its final destination
					AddFile(tempManifestPath, destManifestPath);
				}
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(String.Format("Failed to create or add the manifest.ini file.! {0}", exc.Message));
			}
		}

		/// <summary>
		/// Raises the finished event when a handler is attached and swallows anything the handler
		/// throws.
		/// </summary>
		private void SendFinishedNotification(BackupFinishedEventArgs args)
		{
			try
			{
				if(BackupFinishedEvent != null)
				{
					BackupFinishedEvent(this, args);
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Flags every asset written in this pass as archived by ID, then reports completion. After
		/// the clear, completion depends only on whether any assets are still pending.
		/// </summary>
		public void MarkCurrentCollectionAsBackedUp()
		{
			foreach(AssetPlusSize assetPlusSize in _AssetsBackingUp)
			{
				ImageManager.ImageManager.SetImageData(ImageManager.ImageManager.ImageTagModify.Archived, assetPlusSize.asset.ID, true);
			}

			_AssetsBackingUp.Clear();

			{
				bool isComplete = false;
				isComplete = ( _AssetsToBackup.Count == 0 && _AssetsBackingUp.Count == 0);
				BackupFinishedEventArgs args = new BackupFinishedEventArgs(isComplete, CurrentDiscIndex, FreeSpaceDepleted);
				SendFinishedNotification(args); 
			}
		}

		public int FilesRejectedForSize
		{
			get{ return _FilesRejectedForSize; }
		}

		public int NonArchivedFiles
		{
			get{ return _NonArchivedFiles; }
		}

		public int CollectedCount
		{
			get
			{
				return _CollectedCount;
			}
		}

		public int NotCollectedCount
		{
			get
			{
				return _NotCollectedCount;
			}
		}

		/// <summary>
		/// Empty for non-CD/DVD sessions; otherwise the backup name plus the localized "x of y"
		/// text, e.g. disc 2 with one disc still estimated gives x = 2 and y = 3.
		/// </summary>
		public string DiscLabel
		{
			get
			{
				if(!_BackupSession.DriveTypeCDDVD)
					return "";

				string discXofY = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.DiscXofYRef);
				string x = CurrentDiscIndex.ToString();
				string y =System.Convert.ToString(CurrentDiscIndex + RemainingDiscCountEstimate);

				return BackupName + " " + string.Format(discXofY, x, y);
			}
		}

		/// <summary>
		/// Rebuilt on every read from the user name, the localized word and BackupTime, so it stays
		/// fixed for a given backup.
		/// </summary>
		public string BackupName
		{
			get
			{
				string backupWord = ResourcesFactory.Resources.StringResourceManager.GetString(Resources.Backup);
				_BackupName = System.Environment.UserName + " " + backupWord + " " + BackupTime.ToString();
				return _BackupName;
			}
		}

		/// <summary>
		/// Ceiling of pending bytes over Capacity: 10,000 bytes with capacity 4,000 gives 2 and a
		/// remainder, so 3. It uses raw sizes, without the padding and 10% margin AddCurrentAssets
		/// applies, and returns 0 for fixed or removable drives.
		/// </summary>
		public int RemainingDiscCountEstimate
		{
			get
			{
				if(_BackupSession.DriveTypeFixedRemovable)
					return 0;

				long bytesRemaining = 0;
				foreach(AssetPlusSize asset in _AssetsToBackup)
					bytesRemaining += asset.size;

				int remainingDiscs = (int) (bytesRemaining / Capacity);

				if( bytesRemaining % Capacity != 0)
					remainingDiscs ++;

				return remainingDiscs;
			}
		}
		public int DiscCount
		{
			get{ return _DiscCount;	}
			set{_DiscCount = value; }

		}

		public int CurrentDiscIndex
		{
			get
			{
				return _CurrentDiscIndex;
			}
			set
			{
				if(_CurrentDiscIndex != value)
				{
					_CurrentDiscIndex = value;
				}
			}
		}

		/// <summary>
		/// Must be set before each disc pass; AddFile subtracts each added file's length and
		/// AddCurrentAssets compares against it.
		/// </summary>
		public long BytesFree
		{
			get
			{
				return _BytesFree;
			}
			set
			{
				_BytesFree = value;
			}
		}
		
		public long AssetBackupSizeLimitInBytes
		{
			get{ return _AssetBackupSizeLimitInBytes; }
			set{_AssetBackupSizeLimitInBytes = value; }
		}

		public long Capacity
		{
			get
			{
				return _Capacity;
			}
			set
			{
				_Capacity = value;
			}
		}

		public long BytesUsed
		{
			get
			{
				return _BytesUsed;
			}
			set
			{
				_BytesUsed = value;
			}
		}

		/// <summary>
		/// Changing the value drops both lists, so collection has to run again; collection itself
		/// filters on the session's IncrementalBackup, while the manifest reports this value.
		/// </summary>
		public bool Incremental
		{
			get
			{
				return _Incremental;
			}
			set
			{
				if(_Incremental != value)
				{
					_AssetsToBackup = null;
					_AssetsBackingUp = null;
					_Incremental = value;
				}
			}
		}

		/// <summary>
		/// Staging root under the folder named by the "temp" environment variable.
		/// </summary>
		public string TempDir
		{
			get{ return System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("temp"), "HPIZBackup"); }
		}

		/// <summary>
		/// Recomputes the timestamped backup folder from BackupTime, matching _MetaDataDir for the
		/// same backup.
		/// </summary>
		public string DestinationRootDir
		{
			get
			{
				System.DateTime currentTime = BackupTime;
				string localDate = String.Format ("{0}-{1}-{2}_{3}.{4}.{5}",
					currentTime.Year, 
					currentTime.Month.ToString("00"),
					currentTime.Day.ToString("00"),
   					currentTime.Hour.ToString("00"), 
					currentTime.Minute.ToString("00"), 
					currentTime.Second.ToString("00"));

				return System.IO.Path.Combine(_TargetDir, localDate);
			}
		}

		public AssetInfoProxy[] AssetInfos
		{
			get
			{
				return _AssetInfos;
			}
			set
			{
				_AssetInfos = value;
			}
		}

		public ArrayList AssetsBackingUp
		{
			get
			{
				return _AssetsBackingUp;
			}
			set
			{
				_AssetsBackingUp = value;
			}
		}

		public bool FreeSpaceDepleted
		{
			get
			{
				return _FreeSpaceDepleted;
			}
			set
			{
				_FreeSpaceDepleted = value;
			}
		}

		/// <summary>
		/// returns an ArrayList of the assets that need to be backed up
		/// </summary>
		public ArrayList AssetsToBackup
		{
			get
			{
				return _AssetsToBackup;
			}
		}


		public System.DateTime BackupTime
		{
			get
			{
				return _BackupTime;
			}
		}

		/// <summary>
		/// Checked by the collection loop and after each disc pass; setting it during a pass
		/// discards that pass's files.
		/// </summary>
		public bool Canceled
		{
			get
			{
				return _Cancelled;
			}
			set
			{
				_Cancelled = value;
			}
		}
	}
}
