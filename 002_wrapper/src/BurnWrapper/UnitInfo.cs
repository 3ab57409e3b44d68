using System;
using System.Collections;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// Describes a drive: a recorder found by an engine or a fixed or removable drive
	/// </summary>
	public class UnitInfo : IComparable
	{
		#region Private Members
		private string _DriveLetter = String.Empty;
		private string _DriveID = String.Empty;
		private string _Description = String.Empty;
		private UnitKind _Unit = UnitKind.NONE;
		/// <summary>
		/// The three lists are created here and exposed only through getters. They are therefore
		/// never null, and callers fill them in place. SupportingKinds holds boxed UnitKind values.
		/// </summary>
		private ArrayList _SupportingKinds = new ArrayList();
		private ArrayList _CDSpeeds = new ArrayList();
		private ArrayList _DVDSpeeds = new ArrayList();
		#endregion

		#region Public Members
		/// <summary>
		/// Drive letter (a mount point under Mono) of the unit
		/// </summary>
		public string DriveLetter
		{
			get { return _DriveLetter; }
			set { _DriveLetter = value; }
		}

		/// <summary>
		/// Identifier of the unit used by its engine
		/// </summary>
		public string DriveID
		{
			get { return _DriveID; }
			set { _DriveID = value; }
		}

		/// <summary>
		/// Name of the unit shown to the user
		/// </summary>
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		/// <summary>
		/// Kind of the unit
		/// </summary>
		public UnitKind Unit
		{
			get { return _Unit; }
			set { _Unit = value; }
		}

		/// <summary>
		/// UnitKind values of the media the unit writes
		/// </summary>
		public ArrayList SupportingKinds
		{
			get { return _SupportingKinds; }
		}

		/// <summary>
		/// CD speeds of the unit
		/// </summary>
		public ArrayList CDSpeeds
		{
			get { return _CDSpeeds; }
		}

		/// <summary>
		/// DVD speeds of the unit
		/// </summary>
		public ArrayList DVDSpeeds
		{
			get { return _DVDSpeeds; }
		}

		/// <summary>
		/// Orders units by drive letter
		/// </summary>
		public int CompareTo(object obj)
		{
			// The comparison ignores case, so "d:" and "D:" compare equal. obj must be a non-null
			// UnitInfo, or the cast or member access throws.
			return String.Compare(_DriveLetter, ((UnitInfo)obj).DriveLetter, true);
		}
		#endregion
	}
}
