/*
 * Tests the licensing library end to end: Crypt's encryption and hardware id, the activation key
 * and its check against an appSettings config file, the FormActivate window, MgrLicenze's
 * encrypted licence file and the attributes on Software. Each test instance writes its files in a
 * temporary folder made by the constructor and removed by Dispose. Windows are driven through
 * reflection, reading private fields and calling click handlers by name, and modal ones are
 * answered from a timer that ticks inside their loop. Parallel runs are off for the assembly
 * because the modal tests look their windows up in Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using GestoreLicenzeBL;
using MSUtilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GestoreLicenzeBL.Tests
{
	public class TestLicenze : IDisposable
	{
		/// <summary>
		/// IdSoftware + 1 stands for another software in the rejection tests.
		/// </summary>
		private const int IdSoftware = (int)Software.LottoMath;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets a folder of its own.
		/// </summary>
		private string _cartella = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		// L'id che lo stand-in di WMI legge da questa macchina
		private string _idMacchina = File.ReadAllText("/etc/machine-id").Trim().Substring(0, 16).ToUpperInvariant();

		public TestLicenze()
		{
			Directory.CreateDirectory(_cartella);
		}

		public void Dispose()
		{
			Directory.Delete(_cartella, true);
		}

		private string ScriviConfig(string attivazione)
		{
			// Always the same file name, so each call overwrites what the last one wrote.
			string file = Path.Combine(_cartella, "host.exe.config");
			File.WriteAllText(file, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"Activation\" value=\"" + attivazione + "\" /></appSettings></configuration>");
			return file;
		}

		private static string LeggiAttivazione(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			// The value attribute of the appSettings entry keyed Activation, where an accepted key
			// is stored.
			return doc.SelectSingleNode("//add[@key='Activation']/@value").Value;
		}

		private static object Campo(object oggetto, string nome)
		{
			// Reaches controls and keys that the classes keep private.
			return oggetto.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oggetto);
		}

		private static void Clicca(Form form, string bottone)
		{
			// Runs the handler named after the button with a null sender, as if the button had
			// been pressed.
			form.GetType().GetMethod(bottone + "_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		// Esegue l'azione dal ciclo dei messaggi della finestra modale che il test apre, per chiuderla
		private static void AlPrimoTick(Action azione)
		{
			// A Windows Forms timer ticks on the message loop, which a modal window keeps running
			// while the test is blocked in it; stopping first makes the action run once even when
			// it opens another modal.
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += (s, e) => { timer.Stop(); azione(); };
			timer.Start();
		}

		[Fact]
		public void CryptRestituisceIlTestoSoloConLaStessaPassword()
		{
			Crypt crypt = new Crypt();
			string cifrato = crypt.MS_Encrypt("SM674ABC", "pwd");
			Assert.NotEqual("SM674ABC", cifrato);
			Assert.Equal("SM674ABC", crypt.MS_Decrypt(cifrato, "pwd"));
			// A wrong password and text that is not base64 both give an empty string rather than
			// an exception.
			Assert.Equal("", crypt.MS_Decrypt(cifrato, "altra"));
			Assert.Equal("", crypt.MS_Decrypt("non base64!", "pwd"));
		}

		[Fact]
		public void IdHardwareDiQuestaMacchina()
		{
			Assert.Equal(_idMacchina, new Crypt().GetCPUSerial());
			Assert.Equal(_idMacchina, new Crypt().GetDriveSerialNumber());
		}

		[Fact]
		public void LaControchiaveDelFornitoreContieneSoftwareEMacchina()
		{
			string controchiave = new Activation("", IdSoftware).GetActivationKey("ABC");
			// The activation key decrypts with ACTIVATION_PASSWORD to the fixed prefix SM674
			// followed by the key given.
			Assert.Equal("SM674ABC", new Crypt().MS_Decrypt(controchiave, "ACTIVATION_PASSWORD"));
		}

		[Fact]
		public void CheckAttivazioneAccettaSoloLaControchiaveDiQuestoSoftwareESuQuestaMacchina()
		{
			string valida = new Activation("", IdSoftware).GetActivationKey(_idMacchina);
			// Each line rewrites the same config, so each Activation meets only the value written
			// just before it.
			Assert.True(new Activation(ScriviConfig(valida), IdSoftware).CheckAttivazione());
			// The same key fails for the next software id, so the software takes part in the
			// check.
			Assert.False(new Activation(ScriviConfig(valida), IdSoftware + 1).CheckAttivazione());
			Assert.False(new Activation(ScriviConfig(""), IdSoftware).CheckAttivazione());
			// A key made for another machine id fails.
			Assert.False(new Activation(ScriviConfig(new Activation("", IdSoftware).GetActivationKey("0000000000000000")), IdSoftware).CheckAttivazione());
			// A config file that does not exist gives false, not an exception.
			Assert.False(new Activation(Path.Combine(_cartella, "manca.config"), IdSoftware).CheckAttivazione());
		}

		[Fact]
		public void FormActivateMostraLIdESbloccaConLaControchiaveGiusta()
		{
			string config = ScriviConfig("");
			string valida = new Activation("", IdSoftware).GetActivationKey(_idMacchina);
			using (FormActivate form = new FormActivate(config, IdSoftware))
			{
				// The form shows this machine's id as the key to send.
				Assert.Equal(_idMacchina, ((TextBox)Campo(form, "textBoxChiave")).Text);
				((TextBox)Campo(form, "textBoxControchiave")).Text = valida;
				Clicca(form, "buttonSblocca");
				// The right key ends the dialog with OK and saves itself in the config, after
				// which the check passes.
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal(valida, LeggiAttivazione(config));
			Assert.True(new Activation(config, IdSoftware).CheckAttivazione());
		}

		[Fact]
		public void DoActivationConControchiaveErrataRestaApertaEConAnnullaRestituisceFalse()
		{
			string config = ScriviConfig("");
			bool apertaDopoErrore = false;
			// DoActivation below shows FormActivate modally and blocks; this action runs from the
			// form's loop.
			AlPrimoTick(() =>
			{
				FormActivate form = Application.OpenForms.OfType<FormActivate>().Single();
				((TextBox)Campo(form, "textBoxControchiave")).Text = new Activation("", IdSoftware + 1).GetActivationKey(_idMacchina);
				// A key for the next software id is wrong here; the inner timer, started before
				// the click, closes the box the wrong key brings up, the only other open form,
				// from that box's own loop.
				AlPrimoTick(() => Application.OpenForms.Cast<Form>().Single(f => f != form).Close());
				Clicca(form, "buttonSblocca");
				// After the error the form must still be open and without a result.
				apertaDopoErrore = form.Visible && form.DialogResult == DialogResult.None;
				Clicca(form, "buttonAnnulla");
			});
			// Cancelling makes DoActivation return false and leaves the config's value empty.
			Assert.False(new Activation(config, IdSoftware).DoActivation());
			Assert.True(apertaDopoErrore);
			Assert.Equal("", LeggiAttivazione(config));
		}

		/// <summary>
		/// A serializable type other than LicenseInfo, for the rejection check.
		/// </summary>
		[Serializable]
		public class Estranea
		{
			public string Testo = "x";
		}

		[Fact]
		public void MgrLicenzeScriveERileggeIlFileCifratoERifiutaAltriTipi()
		{
			LicenseInfo info = new LicenseInfo();
			info.Software = Software.LottoMath.ToString();
			info.UserName = "Mario";
			info.UserSurname = "Rossi";
			MgrLicenze mgr = new MgrLicenze();
			mgr.Write(info, _cartella);
			// Write names the licence file mathlib.lld inside the folder.
			string file = Path.Combine(_cartella, "mathlib.lld");

			LicenseInfo letta = mgr.Read(_cartella);
			Assert.Equal(new[] { "LottoMath", "Mario", "Rossi" }, new[] { letta.Software, letta.UserName, letta.UserSurname });
			// Written without a folder the result matches the file byte for byte, so the output
			// depends only on the data, the key and the iv.
			Assert.Equal(File.ReadAllBytes(file), mgr.Write(info).ToArray());

			byte[] key = (byte[])Campo(mgr, "key");
			byte[] iv = (byte[])Campo(mgr, "iv");
			// Overwrites the licence with a foreign object encrypted under the manager's own key
			// and iv, so decryption succeeds and only the type is wrong.
			using (FileStream fs = new FileStream(file, FileMode.Create))
			{
				CryptoStream cs = new CryptoStream(fs, new DESCryptoServiceProvider().CreateEncryptor(key, iv), CryptoStreamMode.Write);
				new BinaryFormatter().Serialize(cs, new Estranea());
				// Writes the last padded block before the stream closes; without it decryption
				// would fail first and no SerializationException would be reached.
				cs.FlushFinalBlock();
			}
			Assert.Throws<SerializationException>(() => mgr.Read(_cartella));
		}

		private static T Attributo<T>(Software software) where T : Attribute
		{
			// SingleOrDefault gives null when the enum field lacks the attribute, which the last
			// assertion relies on.
			return (T)typeof(Software).GetField(software.ToString()).GetCustomAttributes(typeof(T), false).SingleOrDefault();
		}

		[Fact]
		public void SoftwarePortaIPropriDatiNegliAttributi()
		{
			Assert.Equal("LottoRevolution 2.0", Attributo<DescriptionAttribute>(Software.LottoRevolution2_0).Description);
			Assert.Equal("Suoer Ciclica 1.0", Attributo<ShortDescriptionAttribute>(Software.SuperCiclica1_0).ShortDescription);
			Assert.Equal("2", Attributo<DBValueAttribute>(Software.Lotto3000).DBValue);
			// Indefinito is marked not visible.
			Assert.False(Attributo<VisibleAttribute>(Software.Indefinito).Visible);
			Assert.Equal(LicenseModes.DemoMode, Attributo<LicenseModeAttribute>(Software.LottoMath).LicenseMode);
			// Spione90_1_0 carries no licence mode attribute.
			Assert.Null(Attributo<LicenseModeAttribute>(Software.Spione90_1_0));
		}
	}
}
