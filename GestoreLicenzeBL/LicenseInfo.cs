/*
 * Serializable holder for a license's software name and the user's name and surname; the
 * constructor sets all three to empty strings so none starts null.
 */
using System;

namespace GestoreLicenzeBL
{
	[Serializable()]
	public class LicenseInfo
	{
		private string _software;
		private string _userName;
		private string _userSurname;

		public string Software
		{
			get { return _software; }
			set { _software = value; }
		}

		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		public string UserSurname
		{
			get { return _userSurname; }
			set { _userSurname = value; }
		}

		public LicenseInfo()
		{
			_software = "";
			_userSurname = "";
			_userName = "";
		}
	}
}
