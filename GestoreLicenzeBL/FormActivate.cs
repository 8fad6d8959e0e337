/*
 * Dialog that shows this machine's processor ID as the key to send and accepts the counter-key
 * sent back. On Sblocca the counter-key is decrypted and compared with "SM67", then the software
 * id, then the processor ID. On a match it is stored in the Activation entry of the config file's
 * appSettings, the file is saved and the dialog closes with OK. Annulla closes it with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using MSUtilities;

namespace GestoreLicenzeBL
{
	public class FormActivate : Form
	{
		private Panel panel1;
		private TextBox textBoxChiave;
		private Label label1;
		private Panel panel2;
		private Button buttonSblocca;
		private TextBox textBoxControchiave;
		private Label label2;
		private Button buttonAnnulla;
		private string _configFileName = "";
		private int _uniqueSoftwareId = 0;

		private System.ComponentModel.IContainer components = null;

		public FormActivate(string configFileName, int uniqueSoftwareId)
		{
			_configFileName = configFileName;
			_uniqueSoftwareId = uniqueSoftwareId;
			InitializeComponent();
			// The displayed key is the raw processor ID, the same value the counter-key must
			// embed.
			string cpuId = new Crypt().GetCPUSerial();
			textBoxChiave.Text = cpuId;
		}

		private void buttonSblocca_Click(object sender, EventArgs e)
		{
			if (textBoxControchiave.Text.Length > 0)
			{
				string cpuId = new Crypt().GetCPUSerial();
				string key="";
				try
				{
					key = new Crypt().MS_Decrypt(textBoxControchiave.Text, "ACTIVATION_PASSWORD");
					// MS_Decrypt returns an empty string on failure, which never equals the
					// non-empty expected text, so bad input reaches the error message.
					if (key.Equals("SM67"+_uniqueSoftwareId.ToString()+cpuId))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(_configFileName);
						foreach (XmlNode el in doc.DocumentElement)
						{
							if (el.Name.Equals("appSettings"))
							{
								foreach (XmlNode nd in el.ChildNodes)
								{
									// The first attribute is read as the key and the second as the
									// value, as in add key/value entries, so attribute order
									// matters.
									if (nd.Attributes == null || nd.Attributes.Count < 2)
										continue;
									if (nd.Attributes[0].Value.Equals("Activation"))
									{
										// If no Activation entry exists, nothing changes, but the
										// file is still saved and OK returned.
										nd.Attributes[1].Value = textBoxControchiave.Text;
									}
								}
							}
						}
						doc.Save(_configFileName);
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
					else
						MessageBox.Show("La controchiave inserita non è corretta", "Errore",MessageBoxButtons.OK,MessageBoxIcon.Error);	
				}
				catch (Exception ex)
				{
					MessageBox.Show("La controchiave inserita non è corretta", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
					MessageBox.Show(ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				
			}
			else
				MessageBox.Show("Occorre inserire la controchiave", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);	
		}

		private void buttonAnnulla_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxChiave = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.textBoxControchiave = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonSblocca = new System.Windows.Forms.Button();
			this.buttonAnnulla = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.textBoxChiave);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(12, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(372, 89);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(342, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Chiave da inviare per ottenre la controchiave di sblocco del programma";
			// 
			// textBoxChiave
			// 
			this.textBoxChiave.Location = new System.Drawing.Point(18, 49);
			this.textBoxChiave.Name = "textBoxChiave";
			this.textBoxChiave.Size = new System.Drawing.Size(339, 20);
			this.textBoxChiave.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.textBoxControchiave);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Location = new System.Drawing.Point(12, 136);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(372, 89);
			this.panel2.TabIndex = 1;
			// 
			// textBoxControchiave
			// 
			this.textBoxControchiave.Location = new System.Drawing.Point(18, 49);
			this.textBoxControchiave.Name = "textBoxControchiave";
			this.textBoxControchiave.Size = new System.Drawing.Size(339, 20);
			this.textBoxControchiave.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(290, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Inserire qui la controchiave ricevuta e cliccare su \"Sblocca\"";
			// 
			// buttonSblocca
			// 
			this.buttonSblocca.Location = new System.Drawing.Point(12, 257);
			this.buttonSblocca.Name = "buttonSblocca";
			this.buttonSblocca.Size = new System.Drawing.Size(75, 23);
			this.buttonSblocca.TabIndex = 2;
			this.buttonSblocca.Text = "Sblocca";
			this.buttonSblocca.UseVisualStyleBackColor = true;
			this.buttonSblocca.Click += new System.EventHandler(this.buttonSblocca_Click);
			// 
			// buttonAnnulla
			// 
			this.buttonAnnulla.Location = new System.Drawing.Point(309, 257);
			this.buttonAnnulla.Name = "buttonAnnulla";
			this.buttonAnnulla.Size = new System.Drawing.Size(75, 23);
			this.buttonAnnulla.TabIndex = 2;
			this.buttonAnnulla.Text = "Annulla";
			this.buttonAnnulla.UseVisualStyleBackColor = true;
			this.buttonAnnulla.Click += new System.EventHandler(this.buttonAnnulla_Click);
			// 
			// FormActivate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(396, 290);
			this.Controls.Add(this.buttonSblocca);
			this.Controls.Add(this.buttonAnnulla);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FormActivate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Attivazione";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
