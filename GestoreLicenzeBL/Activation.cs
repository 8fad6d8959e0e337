using System;
using System.Xml;
using MSUtilities;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace GestoreLicenzeBL
{
	public class Activation
	{
		private string _configFilename;
		private int _uniqueSoftwareId = 0;

		public Activation(string configFilename, int uniqueSoftwareId)
		{
			_configFilename = configFilename;
			_uniqueSoftwareId = uniqueSoftwareId;
		}
		/// <summary>
		/// Controlla se l'utente ha attivato il programma. Per farlo verifica
		/// la chiave di attivazione presente nel file di configurazione
		/// </summary>
		/// <returns>Restituisce true se il programma e' gia' stato attivato</returns>
		public bool CheckAttivazione()
		{
			try
			{
				string key = "";
				XmlDocument doc = new XmlDocument();
				doc.Load(_configFilename);
				XmlNode ndRoot = doc.SelectSingleNode("//appSettings");
				XmlElement elKey = (XmlElement)ndRoot.SelectSingleNode("//add[@key='Activation']");
				if (elKey != null) key = elKey.Attributes["value"].Value;
				if (key.Length == 0)
				{
					return false;
				}
				string keyDecrypted = new Crypt().MS_Decrypt(key, "ACTIVATION_PASSWORD");
				string cpuNum = new Crypt().GetCPUSerial();
				if (keyDecrypted.Equals("SM67" + _uniqueSoftwareId.ToString() + cpuNum))
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Applica la controchiave di attivazione che l'utente deve aver ottenuto
		/// dal fornitore, inviandogli la chiave mostrata
		/// </summary>
		/// <returns>Restituisce true se la controchiave e' stata applicata correttamente</returns>
		public bool DoActivation()
		{
			FormActivate f=new FormActivate(_configFilename, _uniqueSoftwareId);
			if (f.ShowDialog() == DialogResult.OK)
			{
				MessageBox.Show("L'applicazione verrà riavviata", "Attenzione", MessageBoxButtons.OK);
				Application.Restart();
				return true;
			}
			return false;
		}

		public string GetActivationKey(string hwId)
		{
			string res = "";
			res =new Crypt().MS_Encrypt("SM67" + _uniqueSoftwareId.ToString() + hwId, "ACTIVATION_PASSWORD");
			return res;
		}
	}
}
