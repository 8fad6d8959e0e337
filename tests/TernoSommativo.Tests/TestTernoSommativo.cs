/*
 * Tests the sum-terno search window on a small archive that the constructor writes to a temporary
 * folder and loads into the shared Statiche.archivio, so every test starts from the same twenty
 * draws. Tests open FormRicercaSommativa with Bari and Cagliari for calculation, Firenze for play
 * and 3 colpi, then either press its search button or call the search steps one by one, and read
 * the results from the form's private lists and labels through reflection. Modal boxes and the
 * save dialog are answered from timers ticking inside their loops. All tests sit in one class, so
 * xUnit runs them one at a time, as the shared static archive needs.
 */
namespace TernoSommativo.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using LottoLibrary2;
    using Xunit;

    public class TestTernoSommativo : IDisposable
    {
        // Archivio di prova: quattro mesi di cinque estrazioni (1-5, 6-10, 11-15, 16-20). Nel mese m
        // Bari ha m+1..m+5 e Cagliari 10..50, così le 25 somme di un caso sono tutte diverse;
        // Firenze ha 71..75, numeri che nessuna somma raggiunge, salvo nelle estrazioni qui sotto.
        // Casi con indice mensile 1 (1, 6, 11, 16): le formule (1,1)(2,2)(3,3) in ogni ordine
        // vincono i casi 1, 6, 11 (sei formule a 3), le (5,1)(4,4)(5,5) il caso 16 (sei formule a 1).
        // L'estrazione 20 ha 14-15-25, che il caso 17 dà con le prime due somme uguali.
        private static readonly Dictionary<int, int[]> Piazzati = new Dictionary<int, int[]>
        {
            { 3, new[] { 11, 22, 33, 80, 85 } },
            { 8, new[] { 12, 23, 34, 80, 85 } },
            { 12, new[] { 13, 24, 35, 80, 85 } },
            { 18, new[] { 18, 47, 58, 80, 85 } },
            { 20, new[] { 14, 15, 25, 80, 85 } },
        };

        /// <summary>
        /// xUnit builds one instance per test, so each test writes its archive and PDF in a folder
        /// of its own.
        /// </summary>
        private string _cartella = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Each call to Finestra replaces it, so Dispose reaches only the last window opened.
        /// </summary>
        private FormRicercaSommativa _form;

        public TestTernoSommativo()
        {
            Directory.CreateDirectory(this._cartella);
            StringBuilder sb = new StringBuilder();
            int indice = 0;
            // Three lines per draw (BA, CA, FI), five draws a month on days 3, 10, 17, 24 and 27
            // over four months: draws 1-5 fall in the first month, 6-10 in the second, and so on.
            for (int mese = 0; mese < 4; mese++)
            {
                foreach (int giorno in new[] { 3, 10, 17, 24, 27 })
                {
                    indice++;
                    // The yyyy/MM/dd invariant format that Archivio.Carica parses.
                    string data = new DateTime(2025, mese + 1, giorno).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
                    int[] firenze;
                    // Draws listed in Piazzati get their own Firenze numbers; every other draw
                    // gets 71-75.
                    if (!Piazzati.TryGetValue(indice, out firenze))
                    {
                        firenze = new[] { 71, 72, 73, 74, 75 };
                    }

                    // Five numbers from mese + 1: 1-5 in the first month, 4-8 in the fourth.
                    sb.AppendLine(data + "\tBA\t" + string.Join("\t", Enumerable.Range(mese + 1, 5)));
                    sb.AppendLine(data + "\tCA\t10\t20\t30\t40\t50");
                    sb.AppendLine(data + "\tFI\t" + string.Join("\t", firenze));
                }
            }

            string file = Path.Combine(this._cartella, "archivio.txt");
            File.WriteAllText(file, sb.ToString());
            // Replaces whatever an earlier test left in the static that the form reads.
            Statiche.archivio = Archivio.Carica(file);
        }

        public void Dispose()
        {
            // Null when the test opened no window.
            if (this._form != null)
            {
                this._form.Dispose();
            }

            Directory.Delete(this._cartella, true);
        }

        private static T Campo<T>(object oggetto, string nome)
        {
            // A renamed field makes GetField return null and fails here at run time, not at
            // compile time.
            return (T)oggetto.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oggetto);
        }

        private static object Chiama(object oggetto, string metodo, params object[] parametri)
        {
            // Finds private, public and static methods alike; Invoke ignores oggetto for a static
            // one, and two overloads of one name make GetMethod throw AmbiguousMatchException.
            return oggetto.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public).Invoke(oggetto, parametri);
        }

        private static void Clicca(object oggetto, string gestore)
        {
            // Calls an event handler with a null sender and empty arguments.
            Chiama(oggetto, gestore, null, EventArgs.Empty);
        }

        private static List<string> Colonna(ListView lista, int colonna)
        {
            // One column's text for each row, top to bottom; column 0 is the item's own text.
            return lista.Items.Cast<ListViewItem>().Select(i => i.SubItems[colonna].Text).ToList();
        }

        private static string Data(int indice)
        {
            // A draw's date in the short date format that the list columns are compared against.
            return Statiche.archivio.OttieniEstrazione(indice).Data.ToShortDateString();
        }

        // Esegue l'azione dal ciclo dei messaggi della finestra modale che si apre subito dopo
        private static Timer AlPrimoTick(Action azione)
        {
            // A Windows Forms timer ticks on the message loop, which a modal window keeps running
            // while the test is blocked in it; stopped first so the action runs once even when it
            // opens another modal.
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                azione();
            };
            timer.Start();
            // Returned so a test can dispose it when no modal opens and the tick must not come
            // later.
            return timer;
        }

        private static Form Modale(Form principale)
        {
            // The last form opened other than the main window, which is the modal on top when one
            // is open.
            return Application.OpenForms.Cast<Form>().Last(f => f != principale);
        }

        // Il titolo e i testi di un avviso: il MessageBox di Mono tiene il messaggio in un campo
        private static string Testo(Form avviso)
        {
            // Joins the box's title with every private string field of it, so Contains finds the
            // message whichever field holds it.
            return avviso.Text + ": " + string.Join(" ", avviso.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(c => c.FieldType == typeof(string)).Select(c => c.GetValue(avviso)));
        }

        /// <summary>
        /// La finestra sull'archivio di prova, ruote di calcolo Bari e Cagliari, di gioco Firenze,
        /// 3 colpi, indice mensile 1.
        /// </summary>
        private FormRicercaSommativa Finestra()
        {
            this._form = new FormRicercaSommativa();
            CheckedListBox calcolo = Campo<CheckedListBox>(this._form, "checkedListBoxRuoteCalcolo");
            CheckedListBox gioco = Campo<CheckedListBox>(this._form, "checkedListBoxRuoteGioco");
            for (int ii = 0; ii < calcolo.Items.Count; ii++)
            {
                // Items are the wheels in enum order, so this checks Bari and Cagliari for
                // calculation and only Firenze for play, replacing the defaults of the first three
                // in both lists.
                calcolo.SetItemChecked(ii, ii <= 1);
                gioco.SetItemChecked(ii, ii == 2);
            }

            Campo<NumericUpDown>(this._form, "numericUpDownColpi").Value = 3;
            // Show does not block, unlike ShowDialog, so the test goes on to drive the window.
            this._form.Show();
            return this._form;
        }

        private FormRicercaSommativa Elaborata()
        {
            FormRicercaSommativa form = this.Finestra();
            // The search button; with the defaults it examines the draws with monthly index 1: 1,
            // 6, 11 and 16.
            Clicca(form, "toolStripButton3_Click");
            return form;
        }

        /// <summary>
        /// I casi che FaiICalcoli esamina con l'indice mensile e gli ultimi casi dati.
        /// </summary>
        private List<int> CasiEsaminati(int indiceMensile, int ultimi)
        {
            FormRicercaSommativa form = this.Finestra();
            // Index 0 stands for monthly index 1 and index 18 for Ultima; numericUpDownCasi 0
            // keeps every case, as the four cases of the missing-wheels test show.
            Campo<ComboBox>(form, "comboBoxIndiceMensile").SelectedIndex = indiceMensile;
            Campo<NumericUpDown>(form, "numericUpDownCasi").Value = ultimi;
            Chiama(form, "ImpostaParametri");
            // _coppieRuote is set by hand from CalcolaCoppieRuote between ImpostaParametri and
            // FaiICalcoli, the order in which the test runs the steps.
            form.GetType().GetField("_coppieRuote", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Chiama(form, "CalcolaCoppieRuote"));
            Chiama(form, "FaiICalcoli");
            // _casiGioco holds the draw indices of the cases examined.
            return Campo<List<int>>(form, "_casiGioco");
        }

        [Fact]
        public void LaFinestraSiApreSullArchivioCaricato()
        {
            // Uses the larger archivio.txt beside the test binaries instead of the small archive,
            // so the counts below are that file's.
            Statiche.archivio = Archivio.Carica(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "archivio.txt"));
            this._form = new FormRicercaSommativa();
            int numero = Statiche.archivio.NumeroEstrazioni;

            // The start draw is the 100th before the last and the end draw is the last.
            Assert.Equal(numero - 100, Campo<LottoLibrary2.UserControls.UCEstrazione>(this._form, "ucEstrazioneIniziale").IndiceEstrazione);
            Assert.Equal(numero, Campo<LottoLibrary2.UserControls.UCEstrazione>(this._form, "ucEstrazioneFinale").IndiceEstrazione);
            foreach (string nome in new[] { "checkedListBoxRuoteCalcolo", "checkedListBoxRuoteGioco" })
            {
                CheckedListBox ruote = Campo<CheckedListBox>(this._form, nome);
                Assert.Equal(Enum.GetValues(typeof(TipoRuota)).Cast<object>(), ruote.Items.Cast<object>());
                // Both lists hold every wheel in enum order with Bari, Cagliari and Firenze
                // checked by default.
                Assert.Equal(new object[] { TipoRuota.Bari, TipoRuota.Cagliari, TipoRuota.Firenze }, ruote.CheckedItems.Cast<object>());
            }

            Assert.Equal("--Tutti--", Campo<ComboBox>(this._form, "comboBoxMesi").Text);
            // --Tutti-- and twelve more entries.
            Assert.Equal(13, Campo<ComboBox>(this._form, "comboBoxMesi").Items.Count);
            ComboBox indiceMensile = Campo<ComboBox>(this._form, "comboBoxIndiceMensile");
            // Monthly indices 1 to 18, then Ultima.
            Assert.Equal(Enumerable.Range(1, 18).Cast<object>().Concat(new object[] { "Ultima" }), indiceMensile.Items.Cast<object>());
            Assert.Equal(9, Campo<NumericUpDown>(this._form, "numericUpDownColpi").Value);
            Assert.Equal(80, Campo<NumericUpDown>(this._form, "numericUpDownPercCopertura").Value);
        }

        [Fact]
        public void ElaboraElencaLeFormuleConPiuCasiVinti()
        {
            FormRicercaSommativa form = this.Elaborata();
            ListView esiti = Campo<ListView>(form, "listViewEsiti");

            // Four cases: draws 1, 6, 11 and 16, the ones with monthly index 1.
            Assert.Equal("4", Campo<Label>(form, "labelCasiEsaminati").Text);
            // Column 3 counts cases won: the six orderings of 1st+1st, 2nd+2nd and 3rd+3rd win
            // three each, then four rows win one, ten rows in all.
            Assert.Equal(new[] { "3", "3", "3", "3", "3", "3", "1", "1", "1", "1" }, Colonna(esiti, 3));
            string[] formuleF = { "1° di BA + 1° di CA", "2° di BA + 2° di CA", "3° di BA + 3° di CA" };
            foreach (ListViewItem riga in esiti.Items.Cast<ListViewItem>().Take(6))
            {
                // The first six rows hold the same three formulas in varying order, so both sides
                // are sorted. For case 1, Bari 1-5 and Cagliari 10-50 give 1+10=11, 2+20=22,
                // 3+30=33, which Firenze shows in draw 3.
                Assert.Equal(formuleF, new[] { riga.Text, riga.SubItems[1].Text, riga.SubItems[2].Text }.OrderBy(s => s));
            }
        }

        [Fact]
        public void ElaboraSenzaCasiLoDice()
        {
            // Dopo una ricerca riuscita, la copertura di quella non resta a vista
            FormRicercaSommativa form = this.Elaborata();
            // Selects an entry for which this four-month archive yields no case.
            Campo<ComboBox>(form, "comboBoxMesi").SelectedIndex = 12;
            string messaggio = null;
            // Armed before the click, because the click blocks in the warning box until the timer
            // closes it.
            AlPrimoTick(() =>
            {
                Form avviso = Modale(form);
                messaggio = Testo(avviso);
                avviso.Close();
            });
            Clicca(form, "toolStripButton3_Click");

            Assert.Contains("Attenzione: Non ci sono casi da visualizzare", messaggio);
            // The earlier search's results and coverage are cleared, and the labels read 0.
            Assert.Empty(Campo<ListView>(form, "listViewEsiti").Items);
            Assert.Equal("0", Campo<Label>(form, "labelCasiEsaminati").Text);
            Assert.Empty(Campo<ListView>(form, "listViewDettaglioCopertura").Items);
            Assert.Empty(Campo<ListView>(form, "listViewPrevisioniCaso").Items);
            Assert.Equal("0", Campo<Label>(form, "labelPercCopertura").Text);
        }

        [Fact]
        public void LeRuoteMancantiNonFermanoRicercaEDettaglio()
        {
            // Manca Firenze, di gioco, nell'estrazione 2, dentro i colpi del caso 1; manca Bari, di
            // calcolo, nel caso 16, che così non vince e non ha terno
            string file = Path.Combine(this._cartella, "archivio.txt");
            // Each line starts with the date and the wheel code, so these prefixes pick one line
            // each: Firenze of draw 2 and Bari of draw 16.
            string senzaFirenze = Statiche.archivio.OttieniEstrazione(2).Data.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "\tFI";
            string senzaBari = Statiche.archivio.OttieniEstrazione(16).Data.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "\tBA";
            File.WriteAllLines(file, File.ReadAllLines(file).Where(r => !r.StartsWith(senzaFirenze) && !r.StartsWith(senzaBari)));
            Statiche.archivio = Archivio.Carica(file);

            // Case 16 is still examined although its Bari is missing.
            Assert.Equal(new List<int> { 1, 6, 11, 16 }, this.CasiEsaminati(0, 0));
            Chiama(this._form, "MostraRisultati");
            // Only the six three-win formulas remain: case 16 has no Bari sums, so the formulas
            // that won only it win nothing.
            Assert.Equal(new[] { "3", "3", "3", "3", "3", "3" }, Colonna(Campo<ListView>(this._form, "listViewEsiti"), 3));
            ListView dettaglio = Campo<ListView>(this._form, "listViewDettaglio");
            // Case 1 still wins at draw 3 although its first colpo, draw 2, has no Firenze.
            Assert.Equal(new[] { Data(3), Data(8), Data(12), "Negativa" }, Colonna(dettaglio, 4));
            // Case 16 shows no terno numbers.
            Assert.Equal(string.Empty, dettaglio.Items[3].SubItems[1].Text);

            Chiama(this._form, "CalcolaCopertura");
            Assert.Equal("3 su 4", Campo<Label>(this._form, "labelPercCopertura").Text);
            Chiama(this._form, "CaricaPrevisioniCaso", 3);
            // Row 3, case 16, gives one empty prediction row rather than an error.
            Assert.Equal(new[] { string.Empty }, Colonna(Campo<ListView>(this._form, "listViewPrevisioniCaso"), 0));
        }

        [Fact]
        public void LaFormulaSceltaMostraIlDettaglioDeiCasi()
        {
            FormRicercaSommativa form = this.Elaborata();
            ListView esiti = Campo<ListView>(form, "listViewEsiti");
            ListView dettaglio = Campo<ListView>(form, "listViewDettaglio");

            // La prima formula è scelta da sé: vince i casi 1, 6, 11 a Firenze, il 16 no
            Assert.Equal(new[] { Data(1), Data(6), Data(11), Data(16) }, Colonna(dettaglio, 0));
            // Columns 1-3 hold the terno, compared in ascending order through Numeri.Key; case 16
            // gives 4+10=14, 5+20=25, 6+30=36, which Firenze does not show in draws 17-19.
            Assert.Equal(new[] { "11-22-33", "12-23-34", "13-24-35", "14-25-36" }, dettaglio.Items.Cast<ListViewItem>().Select(i => new Numeri(Enumerable.Range(1, 3).Select(c => int.Parse(i.SubItems[c].Text)).ToList()).Key));
            Assert.Equal(new[] { Data(3), Data(8), Data(12), "Negativa" }, Colonna(dettaglio, 4));
            Assert.Equal(new[] { "Firenze", "Firenze", "Firenze", string.Empty }, Colonna(dettaglio, 5));
            // Column 6 is the colpo of the hit: draw 3 is the second after case 1, draw 8 the
            // second after 6, draw 12 the first after 11.
            Assert.Equal(new[] { "2", "2", "1", string.Empty }, Colonna(dettaglio, 6));

            esiti.Items[0].Selected = false;
            // Row 6 is one of the formulas that win only case 16.
            esiti.Items[6].Selected = true;
            Clicca(form, "listViewEsiti_SelectedIndexChanged");
            Assert.Equal(new[] { "Negativa", "Negativa", "Negativa", Data(18) }, Colonna(dettaglio, 4));
            // It hits at draw 18, the second colpo after 16, with 5th+1st, 4th+4th and 5th+5th:
            // 8+10=18, 7+40=47, 8+50=58.
            Assert.Equal("2", dettaglio.Items[3].SubItems[6].Text);
        }

        [Fact]
        public void LaCoperturaSceglieLeFormuleFinoAllaPercentuale()
        {
            FormRicercaSommativa form = this.Elaborata();
            ListView copertura = Campo<ListView>(form, "listViewCopertura");
            ListView dettaglioCopertura = Campo<ListView>(form, "listViewDettaglioCopertura");
            Label percentuale = Campo<Label>(form, "labelPercCopertura");

            // 80% di 4 casi sono 3: basta la prima formula; anche 0% ne sceglie una
            Assert.Equal("3 su 4", percentuale.Text);
            Assert.Single(copertura.Items);
            // At 0% one formula is still chosen.
            Campo<NumericUpDown>(form, "numericUpDownPercCopertura").Value = 0;
            Clicca(form, "buttonCercaCopertura_Click");
            Assert.Single(copertura.Items);

            Campo<NumericUpDown>(form, "numericUpDownPercCopertura").Value = 100;
            Clicca(form, "buttonCercaCopertura_Click");
            Assert.Equal("4 su 4", percentuale.Text);
            // At 100% a second set is added to cover case 16.
            Assert.Equal(new[] { "1", "2" }, Colonna(copertura, 0));
            Assert.Equal(new[] { "4° di BA + 4° di CA", "5° di BA + 1° di CA", "5° di BA + 5° di CA" }, copertura.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text).OrderBy(s => s));
            // Column 1 names the set covering each case: set 1 for cases 1, 6 and 11, set 2 for
            // case 16.
            Assert.Equal(new[] { "1", "1", "1", "2" }, Colonna(dettaglioCopertura, 1));
            Assert.Equal(new[] { "11-22-33", "12-23-34", "13-24-35", "18-47-58" }, Colonna(dettaglioCopertura, 2));
            Assert.Equal(new[] { Data(3), Data(8), Data(12), Data(18) }, Colonna(dettaglioCopertura, 3));
        }

        [Fact]
        public void IlCasoSceltoMostraITerniDelleFormuleACopertura()
        {
            FormRicercaSommativa form = this.Finestra();
            // Set before searching, so the search itself builds both coverage sets.
            Campo<NumericUpDown>(form, "numericUpDownPercCopertura").Value = 100;
            Clicca(form, "toolStripButton3_Click");
            ListView dettaglioCopertura = Campo<ListView>(form, "listViewDettaglioCopertura");

            dettaglioCopertura.Items[0].Selected = false;
            dettaglioCopertura.Items[3].Selected = true;
            Clicca(form, "listViewDettaglioCopertura_SelectedIndexChanged");
            // For case 16 each coverage set gives its terno: set 1 gives 14-25-36, set 2 gives
            // 18-47-58.
            Assert.Equal(new[] { "14-25-36", "18-47-58" }, Colonna(Campo<ListView>(form, "listViewPrevisioniCaso"), 0));
        }

        [Fact]
        public void StampaSalvaIlRapportoInPdf()
        {
            // Prima di una ricerca non c'è nulla da stampare: il dialogo non si apre
            FormRicercaSommativa form = this.Finestra();
            bool aperto = false;
            // Would close a dialog if one opened; disposed right after so it cannot tick later in
            // the test.
            Timer attesa = AlPrimoTick(() =>
            {
                aperto = true;
                Modale(form).Close();
            });
            Clicca(form, "toolStripButton2_Click");
            attesa.Dispose();
            // The timer never ran, so no modal opened.
            Assert.False(aperto);
            form.Dispose();

            form = this.Elaborata();
            Campo<NumericUpDown>(form, "numericUpDownPercCopertura").Value = 100;
            Clicca(form, "buttonCercaCopertura_Click");
            string file = Path.Combine(this._cartella, "rapporto.pdf");
            SaveFileDialog salva = Campo<SaveFileDialog>(form, "saveFileDialog1");
            // Folder and name are preset so that accepting the dialog saves into the test folder.
            salva.InitialDirectory = this._cartella;
            salva.FileName = "rapporto.pdf";
            string messaggio = null;
            AlPrimoTick(() =>
            {
                // Armed from inside the save dialog's loop, it ticks in the completion box that
                // the save shows next.
                AlPrimoTick(() =>
                {
                    Form avviso = Modale(form);
                    messaggio = Testo(avviso);
                    avviso.Close();
                });
                Form dialogo = Modale(form);
                dialogo.AcceptButton.PerformClick();
            });
            Clicca(form, "toolStripButton2_Click");

            Assert.Contains("Salvataggio completato in " + file, messaggio);
            string testo;
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(file))
            {
                // The author comes from PdfDocumentInfo.AuthorName, which the converter stub
                // writes into the PDF info.
                Assert.Equal("IxdaTro", pdf.Information.Author);
                // PdfPig reads the text of every page, joined with newlines.
                testo = string.Join("\n", pdf.GetPages().Select(p => p.Text));
            }

            Assert.Contains("Terno sommativo", testo);
            Assert.Contains("Colpi: 3", testo);
            Assert.Contains("Ruote di analisi: Bari; Cagliari;", testo);
            Assert.Contains("Copertura: 100%", testo);
            int copertura = testo.IndexOf("Copertura: 100%");
            // After the coverage heading the report carries column 3 of the second coverage row.
            Assert.Contains("III ambata = " + Campo<ListView>(form, "listViewCopertura").Items[1].SubItems[3].Text, testo.Substring(copertura));
            // The footer that the converter stub puts on each page.
            Assert.Contains("Copia di valutazione", testo);
        }

        [Fact]
        public void EsciEdEscChiudonoLaFinestra()
        {
            FormRicercaSommativa form = this.Finestra();
            Clicca(form, "toolStripButton1_Click");
            // Closing a form shown with Show disposes it, so IsDisposed tells that the window
            // closed.
            Assert.True(form.IsDisposed);

            form = this.Finestra();
            // The key handler, called by hand with Escape.
            Chiama(form, "FormRicercaSommativa_KeyDown", form, new KeyEventArgs(Keys.Escape));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Somma90TornaDaCapoOltreNovanta()
        {
            // Sums wrap past 90: 45+45 stays 90, 60+45=105 becomes 15, 90+1=91 becomes 1.
            Assert.Equal(90, Utility.Somma90(45, 45));
            Assert.Equal(15, Utility.Somma90(60, 45));
            Assert.Equal(1, Utility.Somma90(90, 1));
        }

        [Fact]
        public void IlCaricamentoNumeraLeEstrazioniNelMese()
        {
            Archivio archivio = Statiche.archivio;
            Assert.Equal(20, archivio.NumeroEstrazioni);
            // The monthly index counts 1-5 and restarts at draw 6, the first of the next month.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 1 }, Enumerable.Range(1, 6).Select(i => archivio.OttieniEstrazione(i).IndiceMensile));
            // Draw 20 is not marked, since Carica marks a draw only when a later one falls in
            // another month.
            Assert.Equal(new[] { 5, 10, 15 }, Enumerable.Range(1, 20).Where(i => archivio.OttieniEstrazione(i).UltimaDelMese));
            Assert.Equal(6, archivio.OttieniEstrazione(6).IndiceAssoluto);
            // Roma has no lines in this archive, so its slot is null.
            Assert.Null(archivio.OttieniEstrazione(6).OttieniEstrazioneRuota(TipoRuota.Roma));
            Assert.Equal("CA", archivio.OttieniEstrazione(6).OttieniEstrazioneRuota(TipoRuota.Cagliari).DescrizioneCorta);
        }

        [Fact]
        public void IFiltriUltimaEUltimiCasi()
        {
            // Ultima gives draws 5, 10 and 15; monthly index 1 with 2 keeps the last two of cases
            // 1, 6, 11, 16.
            Assert.Equal(new List<int> { 5, 10, 15 }, this.CasiEsaminati(18, 0));
            Assert.Equal(new List<int> { 11, 16 }, this.CasiEsaminati(0, 2));
        }

        [Fact]
        public void OttieniTernoDaIlTernoContatoAncheConSommeUguali()
        {
            // Index 1 is monthly index 2: cases 2, 7, 12 and 17.
            this.CasiEsaminati(1, 0);
            Dictionary<string, FormRicercaSommativa.DatoStatistica> statistica = Campo<Dictionary<string, FormRicercaSommativa.DatoStatistica>>(this._form, "_statistica");

            // Pairs BA 1 with CA 1 twice, then BA 2 with CA 2; for case 17, with Bari 4-8, the
            // sums are 14, 14 and 25.
            Assert.Contains("BA;1;CA;1;BA;1;CA;1;BA;2;CA;2", statistica.Keys);
            foreach (KeyValuePair<string, FormRicercaSommativa.DatoStatistica> formula in statistica)
            {
                foreach (FormRicercaSommativa.InfoLoop caso in formula.Value.vincitePerLoop.Values)
                {
                    Numeri terno = (Numeri)Chiama(this._form, "OttieniTerno", Statiche.archivio.OttieniEstrazione(caso.indiceLoop), formula.Key);
                    // For every formula and each case it won, OttieniTerno on the case's draw
                    // gives the numbers of the first hit in the same order.
                    Assert.Equal(caso.estrazioniSortite[0].sortiti.Valori, terno.Valori);
                }
            }
        }
    }
}
