/*
 * Attributes that carry one fixed value each (a description, a short description, a database
 * value, a visibility flag or a licence mode), set once in the constructor and only read back.
 * Code reads them by reflection from enum members, as the licence tests do on Software;
 * LicenseModes lists the two modes that LicenseModeAttribute can hold.
 */
using System;

namespace MSUtilities
{
	public enum LicenseModes
	{
		TrialMode,
		DemoMode
	}

	/// <summary>
	/// Allowed only on fields, which covers enum members; AllowMultiple keeps its default of false,
	/// so a field carries at most one of each.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class DescriptionAttribute : Attribute
	{
		private string _description;

		public DescriptionAttribute(string description)
		{
			_description = description;
		}

		public string Description
		{
			get { return _description; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ShortDescriptionAttribute : Attribute
	{
		private string _shortDescription;

		public ShortDescriptionAttribute(string shortDescription)
		{
			_shortDescription = shortDescription;
		}

		public string ShortDescription
		{
			get { return _shortDescription; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class DBValueAttribute : Attribute
	{
		private string _dbValue;

		public DBValueAttribute(string dbValue)
		{
			_dbValue = dbValue;
		}

		public string DBValue
		{
			get { return _dbValue; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class VisibleAttribute : Attribute
	{
		private bool _visible;

		public VisibleAttribute(bool visible)
		{
			_visible = visible;
		}

		public bool Visible
		{
			get { return _visible; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class LicenseModeAttribute : Attribute
	{
		private LicenseModes _licenseMode;

		public LicenseModeAttribute(LicenseModes licenseMode)
		{
			_licenseMode = licenseMode;
		}

		public LicenseModes LicenseMode
		{
			get { return _licenseMode; }
		}
	}
}
