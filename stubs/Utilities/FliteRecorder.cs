// Stand-in for the Flite Recorder usage counter: counts each tracked item in memory and prints the count.
using System;
using System.Collections.Generic;

namespace IXVEVO.CUE.Utilities.InteropServices.FliteRecorder
{
	/// <summary>
	/// The sets of tracked items.
	/// </summary>
	public enum HPCUE_TrackedSetEnum
	{
		HPCUE_TrackedSetEnum_SWC_MI_HELPLAUNCHES
	}

	/// <summary>
	/// Names of tracked items and where they happen.
	/// </summary>
	public class FliteRecorder
	{
		public const string HPAiO_SWCStrMIHelpLaunches = "MIHelpLaunches";
		public const string SwimContentArea = "ContentArea";
		public const string SwimApplication = "Application";
	}

	/// <summary>
	/// The usage counter.
	/// </summary>
	public class HPDArCFliteRecClass
	{
		private static Dictionary<string, int> _Counts = new Dictionary<string, int>();

		/// <summary>
		/// Counts one more use of the item in the context.
		/// </summary>
		public void AdjustTrackedItem(string contextID, HPCUE_TrackedSetEnum set, string item, string area, string application)
		{
			string key = contextID + " " + item;
			int count;
			_Counts.TryGetValue(key, out count);
			_Counts[key] = ++count;
			Console.WriteLine("Usage counter: {0} ({1}, {2}) = {3}", key, area, application, count);
		}
	}
}
