using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace GestoreLicenzeBL
{
	public class MgrLicenze
	{
		/// <summary>
		/// DES needs an 8-byte key and IV. Each 8-character ASCII string gives exactly 8 bytes.
		/// Changing either makes existing files unreadable.
		/// </summary>
		private byte[] key = Encoding.ASCII.GetBytes("KEY_PLCH");
		private byte[] iv = Encoding.ASCII.GetBytes("IV__PLCH");

		/// <summary>
		/// Crea un file criptato
		/// </summary>
		/// <param name="licenseInfo">Info's sulla licenza da inserire nel file</param>
		/// <param name="folder">Cartella in cui creare il file</param>
		public void Write(LicenseInfo licenseInfo, string folder)
		{
			// Read builds the same file name, so both must change together.
			string filename = folder + "\\mathlib.lld";
			DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();

			using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
			{
				CryptoStream encryptStream = new CryptoStream(fs, crypto.CreateEncryptor(key, iv), CryptoStreamMode.Write);
				BinaryFormatter encoder = new BinaryFormatter();
				encoder.Serialize(encryptStream, licenseInfo);
				// Writes the final padded block before fs closes. Without it, Read cannot decrypt
				// the file.
				encryptStream.FlushFinalBlock();
			}
		}
		/// <summary>
		/// Crea uno stream criptato
		/// </summary>
		/// <param name="licenseInfo">Info's sulla licenza da inserire nello stream</param>
		public MemoryStream Write(LicenseInfo licenseInfo)
		{
			MemoryStream ms = new MemoryStream();
			DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
			CryptoStream encryptStream = new CryptoStream(ms, crypto.CreateEncryptor(key, iv), CryptoStreamMode.Write);
			BinaryFormatter encoder = new BinaryFormatter();
			encoder.Serialize(encryptStream, licenseInfo);
			encryptStream.FlushFinalBlock();

			// ms is returned positioned at its end, so callers must seek to 0 before reading it.
			return ms;
		}
		/// <summary>
		/// Legge le info su un file cifrato
		/// </summary>
		/// <param name="folder">Cartella in cui si trova il file</param>
		/// <returns></returns>
		public LicenseInfo Read(string folder)
		{
			DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
			string filename = folder + "\\mathlib.lld";
			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				CryptoStream decryptStream = new CryptoStream(fs, crypto.CreateDecryptor(key, iv), CryptoStreamMode.Read);
				BinaryFormatter encoder = new BinaryFormatter();
				// Only LicenseInfo may be deserialized. Any other type name throws
				// SerializationException.
				encoder.Binder = new LicenseInfoBinder();
				LicenseInfo licenseInfo = (LicenseInfo)encoder.Deserialize(decryptStream);
				return licenseInfo;
			}
		}

		private sealed class LicenseInfoBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only the full type name is matched. assemblyName is ignored.
				if (typeName == typeof(LicenseInfo).FullName)
					return typeof(LicenseInfo);
				throw new SerializationException("Tipo non consentito: " + typeName);
			}
		}
	}
}
