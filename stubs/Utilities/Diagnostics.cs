// Stand-in for the Gallery's tracing library: switches set like any .NET TraceSwitch (application .config).
using System;
using System.Diagnostics;

namespace IXVEVO.CUE.Utilities.Diagnostics
{
	/// <summary>
	/// A named trace switch (the option file is not read: the .config's switches are).
	/// </summary>
	public class TraceOptionSwitch : TraceSwitch
	{
		public TraceOptionSwitch(string optionFile, string name, string description) : base(name, description)
		{
		}

		#region Properties
		public bool Performance { get { return TraceVerbose; } }
		public bool Info { get { return TraceInfo; } }
		public bool Warning { get { return TraceWarning; } }
		#endregion
	}

	/// <summary>
	/// Traces the entry to a block and, when disposed, the exit from it.
	/// </summary>
	public class TraceEnterExit : IDisposable
	{
		private TraceOptionSwitch _Switch;
		private string _Name;

		public TraceEnterExit(TraceOptionSwitch traceSwitch, string name)
		{
			_Switch = traceSwitch;
			_Name = name;
			Trace.WriteLineIf(_Switch.TraceVerbose, "Enter " + _Name);
		}

		public void Dispose()
		{
			Trace.WriteLineIf(_Switch.TraceVerbose, "Exit " + _Name);
		}
	}
}
