/*
 * A backup run's progress payload, its ordered stage list and the callback signatures for burn,
 * prepare, add-file and oversized-file reports.
 */
using System;
using System.Text;

using System.Windows.Forms;
namespace IXVEVO.CUE.Gallery.Backup {
	/// <summary>
	/// Public, unchecked fields; currentTaskPercentage is set apart from currentStep/totalSteps, so
	/// the two can disagree.
	/// </summary>
	public class BackupProgressEventArgs : EventArgs {
		public int currentTaskPercentage;
		public long currentStep;
		public long totalSteps;
		public string currentTaskDescription;
		};

	/// <summary>
	/// Explicit values 0 to 12 keep each stage's number fixed when cast to or from int.
	/// </summary>
	public enum BackupTask {
		JustStarted = 0,
		ScanningAssets = 1,
		RequestCD = 2,
		Erasing = 3,
		BuildingImage = 4,
		Validating = 5,
		EncodingSlideShow = 6,
		Encoding = 7,
		Preparing = 8,
		Premastering = 9,
		Burning = 10,
		SettingArchiveFlags = 11,
		Finished = 12
		}

	public delegate	void BurnEventDelegate(bool inProgress);
	public delegate	void PrepareEventDelegate(bool inProgress);
	public delegate void AddFileEventDelegate(int percentageCompleted,int currentFile);
	public delegate void OverSizedFileEventDelegate(long sizeLimit,int currentFileSize,string currentFileName);
}
