using System;
using System.Windows.Forms;
using GestoreLicenzeBL;

namespace Esempio
{
	static class Program
	{
		/// <summary>
		/// Fa quello che fa un programma che usa la libreria: controlla l'attivazione sul proprio
		/// file di configurazione, la chiede se manca e, ad attivazione avvenuta, scrive e rilegge
		/// il file di licenza
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Activation activation = new Activation(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, (int)Software.LottoMath);
			if (!activation.CheckAttivazione())
			{
				activation.DoActivation();
				return;
			}

			LicenseInfo licenseInfo = new LicenseInfo();
			licenseInfo.Software = Software.LottoMath.ToString();
			licenseInfo.UserName = "Mario";
			licenseInfo.UserSurname = "Rossi";
			MgrLicenze mgrLicenze = new MgrLicenze();
			mgrLicenze.Write(licenseInfo, Application.StartupPath);
			LicenseInfo letta = mgrLicenze.Read(Application.StartupPath);
			MessageBox.Show("Software: " + letta.Software + Environment.NewLine + "Utente: " + letta.UserName + " " + letta.UserSurname, "Licenza", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
