/*
 * Encrypts and decrypts activation strings with AES and reads hardware identifiers through WMI.
 * MS_Encrypt and MS_Decrypt derive the same 32-byte key from the passphrase, so text encrypted by
 * one is recovered by the other with the same passphrase. Both return an empty string if any step
 * throws. GetCPUSerial returns the first processor's ID, and GetDriveSerialNumber falls back to it
 * for the first physical disk.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Management;

namespace GestoreLicenzeBL
{
    public class Crypt
    {
        public string MS_Decrypt(string input, string pass)
        {
            RijndaelManaged aes = new RijndaelManaged();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            string res = "";
            try
            {
                byte[] key = new byte[32];
                byte[] array = md5.ComputeHash(Encoding.ASCII.GetBytes(pass));
                // The 16-byte MD5 digest fills bytes 0-15 and is then copied again starting at
                // index 15. Byte 15 therefore ends up equal to digest byte 0, and byte 31 stays
                // zero. MS_Encrypt builds its key the same way, so a change here must be made in
                // both methods or keys stop matching.
                Array.Copy(array, 0, key, 0, 16);
                Array.Copy(array, 0, key, 15, 16);
                aes.Key = key;
                aes.Mode = System.Security.Cryptography.CipherMode.ECB;
                ICryptoTransform desencrypt = aes.CreateDecryptor();

                byte[] Bytearrayinput = Convert.FromBase64String(input);
                // Invalid Base64 or a padding mismatch throws, and the catch turns that into an
                // empty string.
                res = Encoding.ASCII.GetString(desencrypt.TransformFinalBlock(Bytearrayinput, 0, Bytearrayinput.Length));
                return res;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        public string MS_Encrypt(string input, string pass)
        {
            RijndaelManaged aes = new RijndaelManaged();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            string res = "";
            try
            {
                byte[] key = new byte[32];
                byte[] array = md5.ComputeHash(Encoding.ASCII.GetBytes(pass));
                Array.Copy(array, 0, key, 0, 16);
                Array.Copy(array, 0, key, 15, 16);
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                ICryptoTransform desencrypt = aes.CreateEncryptor();

                // ASCII encoding replaces non-ASCII characters with '?', so only ASCII input
                // round-trips unchanged.
                byte[] Bytearrayinput = Encoding.ASCII.GetBytes(input);
                res = Convert.ToBase64String(desencrypt.TransformFinalBlock(Bytearrayinput, 0, Bytearrayinput.Length));
                return res;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        public string GetDriveSerialNumber()
        {
            string res = "";
            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            foreach (ManagementObject wmi_HD in moSearcher.Get())
            {
                // Only a disk whose WMI path contains PHYSICALDRIVE0 sets the result; if none
                // matches, the empty string is returned.
                if (wmi_HD.Path.Path.Contains("PHYSICALDRIVE0"))
                {
                    try
                    {
                        // A null or unreadable serial falls back to the processor ID.
                        if (wmi_HD["SerialNumber"] == null)
                        {
                            res = GetCPUSerial();
                        }
                        else
                        {
                            res = (string)wmi_HD["SerialNumber"];
                        }
                    }
                    catch (Exception e)
                    {
                        res = GetCPUSerial();
                    }
                }
            }
            return res;
        }

        public string GetCPUSerial()
        {
            //Get the CPU serial number
            String serial = string.Empty;
            ManagementClass mangnmt = new ManagementClass("win32_processor");
            ManagementObjectCollection mcol = mangnmt.GetInstances();
            // Only the first processor instance is read; with no instances, the empty string is
            // returned.
            foreach (ManagementObject strt in mcol)
            {
                serial = strt.Properties["processorID"].Value.ToString();
                break;
            }
            return serial;
        }
	}
}
