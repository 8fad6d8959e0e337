/*
 * Searches a range of draws for terno formulas built from three sums, each adding the numbers at
 * two chosen positions on a pair of calcolo wheels. It ranks the formulas by how many filtered
 * cases they hit within the next colpi draws on the gioco wheels. The Elabora handler runs
 * ImpostaParametri, CalcolaCoppieRuote and FaiICalcoli in that order, because each reads fields
 * the previous one set, and shows results only when some formula hit. FaiICalcoli stores hits in
 * _statistica under a semicolon key naming each wheel and position, which OttieniFormulaDaChiave
 * and OttieniTerno parse back for display. The sorted copy _statisticaOrdinata feeds the
 * top-formula list, its per-case detail, and a greedy cover that picks formulas until a chosen
 * share of cases is hit, while list view Tags carry a DatoStatistica, a key and value pair or a
 * case position between views.
 */
namespace TernoSommativo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using LottoLibrary2;
    using System.Globalization;

    public class FormRicercaSommativa : Form
    {
        /// <summary>
        /// One analysed case: its archive index and every hit the formula scored in the colpi after
        /// it.
        /// </summary>
        public class InfoLoop
        {
            /// <summary>
            /// Archive index of the case draw, equal to the key this entry is stored under in
            /// vincitePerLoop.
            /// </summary>
            public int indiceLoop;

            /// <summary>
            /// Filled by AddRange in FaiICalcoli; the detail views read only element 0 and ignore
            /// any later hits.
            /// </summary>
            public List<Sortita> estrazioniSortite;

            public InfoLoop()
            {
                // Created here so FaiICalcoli can append hits to a new entry without a null check.
                this.estrazioniSortite = new List<Sortita>();
            }
        }

        /// <summary>
        /// Results for one formula, with vincitePerLoop keyed by case index.
        /// </summary>
        public class DatoStatistica
        {
            public int nn;

            /// <summary>
            /// Its keys are compared with the uncovered cases in CalcolaCopertura, and its Count is
            /// the ranking score shown in the Esiti column.
            /// </summary>
            public Dictionary<int, InfoLoop> vincitePerLoop;

            /// <summary>
            /// This copies the dictionary key, so code holding only the value through a
            /// ListViewItem Tag can still rebuild the terno.
            /// </summary>
            public string key;

            public DatoStatistica()
            {
                this.vincitePerLoop = new Dictionary<int, InfoLoop>();
            }
        }

        /// <summary>
        /// An unordered pair of distinct wheels. Which wheel is A follows the order of
        /// _ruoteCalcolo.
        /// </summary>
        private class CoppiaRuote
        {
            public TipoRuota ruotaA;

            public TipoRuota ruotaB;
        }

        /// <summary>
        /// Absolute archive index of the first draw of the range, read from ucEstrazioneIniziale;
        /// the case scan in FaiICalcoli starts here and the printed report shows its date.
        /// </summary>
        private int _idxEstrIniziale;

        /// <summary>
        /// Inclusive end of the range: cases are taken up to it, ContaUsciteTerno checks no draw
        /// after it, and a case whose colpi window passes it is shown as In gioco.
        /// </summary>
        private int _idxEstrFinale;

        /// <summary>
        /// Number of draws after each case in which a hit counts, kept to 1..18 by PrepareForm;
        /// ContaUsciteTerno and the In gioco test in both case lists read it.
        /// </summary>
        private int _colpi;

        private int _indiceMensile;

        /// <summary>
        /// Wheels whose numbers are summed, in list order rather than click order;
        /// CalcolaCoppieRuote pairs them, and that order decides which wheel of a pair is ruotaA.
        /// </summary>
        private List<TipoRuota> _ruoteCalcolo = new List<TipoRuota>();

        /// <summary>
        /// Wheels searched for the terno in each colpo after a case; the printed report also lists
        /// them.
        /// </summary>
        private List<TipoRuota> _ruoteGioco = new List<TipoRuota>();

        private int _casiVincenti;

        private List<Numeri> _ambiDaGiocare = new List<Numeri>();

        private int _casiInGioco;

        private int _casiPerdenti;

        /// <summary>
        /// Null until the first search; FaiICalcoli walks this list at each of its three nesting
        /// levels, so an empty list yields no formula at all.
        /// </summary>
        private List<CoppiaRuote> _coppieRuote = null;

        /// <summary>
        /// Caps both the formulas shown and the candidates considered for the cover.
        /// </summary>
        private int _maxEsiti = 10;

        /// <summary>
        /// Formula key to its results. FaiICalcoli replaces it with a new dictionary on each run,
        /// so counts from an earlier search never mix in, and it only holds formulas with at least
        /// one hit.
        /// </summary>
        private Dictionary<string, DatoStatistica> _statistica = new Dictionary<string, DatoStatistica>();

        /// <summary>
        /// Sorted copy of _statistica; MostraRisultati and CalcolaCopertura address formulas by
        /// 1-based position in it, so its first _maxEsiti entries are both the rows shown and the
        /// cover candidates.
        /// </summary>
        private List<KeyValuePair<string, DatoStatistica>> _statisticaOrdinata;

        /// <summary>
        /// Archive indices of the cases that passed the filter and the last-N trim, in ascending
        /// order; both case lists have one row per entry in this order, and its count is the total
        /// shown in labelCasiEsaminati.
        /// </summary>
        private List<int> _casiGioco = new List<int>();

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private LottoLibrary2.UserControls.UCEstrazione ucEstrazioneFinale;
        private System.Windows.Forms.Label label2;
        private LottoLibrary2.UserControls.UCEstrazione ucEstrazioneIniziale;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStripElabora;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.NumericUpDown numericUpDownColpi;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckedListBox checkedListBoxRuoteGioco;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckedListBox checkedListBoxRuoteCalcolo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxIndiceMensile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListView listViewEsiti;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelCasiEsaminati;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ListView listViewDettaglio;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelPercCopertura;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ListView listViewCopertura;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numericUpDownPercCopertura;
        private System.Windows.Forms.Button buttonCercaCopertura;
        private System.Windows.Forms.ComboBox comboBoxMesi;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// No Minimum or Maximum is set for this control, so it keeps the NumericUpDown default
        /// range of 0 to 100, and 0 keeps every matching case.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownCasi;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ListView listViewDettaglioCopertura;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        /// <summary>
        /// Holds one row per cover formula, with the terno that formula gives on the case selected
        /// in listViewDettaglioCopertura.
        /// </summary>
        private System.Windows.Forms.ListView listViewPrevisioniCaso;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.Label label17;

        /// <summary>
        /// InitializeComponent creates the controls that PrepareForm fills, so it has to run first.
        /// </summary>
        public FormRicercaSommativa()
        {
            this.InitializeComponent();
            this.PrepareForm();
        }

        /// <summary>
        /// Fills the selectors, combos and wheel lists and sets their defaults; it reads
        /// Statiche.archivio, so the archive has to be set before the form is built.
        /// </summary>
        private void PrepareForm()
        {
            this.ucEstrazioneFinale.Inizializza(Statiche.archivio, Statiche.archivio.NumeroEstrazioni, "Seleziona estrazione");
            // The start selector opens 100 draws before the end selector's value.
            this.ucEstrazioneIniziale.Inizializza(Statiche.archivio, Statiche.archivio.NumeroEstrazioni - 100, "Seleziona estrazione");
            // Raising Minimum to 1 first lifts the default Value of 0, so the Value of 9 set below
            // lies inside the 1..18 range.
            this.numericUpDownColpi.Minimum = 1;
            // Colpi range from 1 to 18, with a default of 9.
            this.numericUpDownColpi.Maximum = 18;
            this.numericUpDownColpi.Value = 9;

            this.comboBoxMesi.Items.Add("--Tutti--");
            for (int mm = 1; mm <= 12; mm++)
            {
                // Month names come from the current culture, so their text follows the user's
                // locale; FaiICalcoli matches months by index only.
                this.comboBoxMesi.Items.Add(DateTimeFormatInfo.CurrentInfo.GetMonthName(mm));
            }

            this.comboBoxMesi.SelectedIndex = 0;

            this.numericUpDownPercCopertura.Minimum = 0;
            this.numericUpDownPercCopertura.Maximum = 100;
            // The cover target starts at 80% of the cases.
            this.numericUpDownPercCopertura.Value = 80;

            // Both lists receive the same wheels in the same order, and the items are TipoRuota
            // values, so ImpostaParametri can cast CheckedItems straight back to TipoRuota.
            foreach (TipoRuota tr in Utility.PrendiRuoteVisibili())
            {
                this.checkedListBoxRuoteCalcolo.Items.Add(tr, false);
                this.checkedListBoxRuoteGioco.Items.Add(tr, false);
            }

            // Spunta le prime 3
            for (int k = 0; k <= 2; k++)
            {
                // This needs at least three visible wheels, because SetItemChecked throws for an
                // index that does not exist.
                this.checkedListBoxRuoteCalcolo.SetItemChecked(k, true);
                this.checkedListBoxRuoteGioco.SetItemChecked(k, true);
            }

            for (int ii = 1; ii <= 18; ii++)
            {
                this.comboBoxIndiceMensile.Items.Add(ii);
            }

            // FaiICalcoli treats the last item as "Ultima", so nothing may be added after it.
            this.comboBoxIndiceMensile.Items.Add("Ultima");
            this.comboBoxIndiceMensile.SelectedIndex = 0;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // The form stays disabled for the whole search. The finally block re-enables it
                // even after an error.
                this.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // Clearing the views first means that after an error or an empty search no rows
                // from the previous search stay on screen.
                this.ResetForm();
                // ImpostaParametri must run before CalcolaCoppieRuote, which reads _ruoteCalcolo.
                // Both must run before FaiICalcoli, which walks the pairs.
                this.ImpostaParametri();

                // Calcola le coppie di ruote
                this._coppieRuote = this.CalcolaCoppieRuote();

                // FaiICalcoli rebuilds _casiGioco and _statisticaOrdinata, which both result views
                // below read.
                this.FaiICalcoli();
                // The cover is computed only when some formula hit; otherwise only the message is
                // shown.
                if (this._statisticaOrdinata.Count > 0)
                {
                    this.MostraRisultati();
                    this.CalcolaCopertura();
                }
                else
                {
                    MessageBox.Show("Non ci sono casi da visualizzare", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // An exception from any step above lands here with its message shown; views filled
                // before it keep their rows.
                MessageBox.Show("Si è verificato un errore" + Environment.NewLine + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears only the views and labels; the result fields keep their old values until
        /// ImpostaParametri and FaiICalcoli replace them.
        /// </summary>
        private void ResetForm()
        {
            this.labelCasiEsaminati.Text = "0";
            this.listViewEsiti.Items.Clear();
            this.listViewDettaglio.Items.Clear();
            this.listViewCopertura.Items.Clear();
            this.listViewDettaglioCopertura.Items.Clear();
            this.listViewPrevisioniCaso.Items.Clear();
            this.labelPercCopertura.Text = "0";
        }

        /// <summary>
        /// Copies the control values into fields so the views of this run share one set of values.
        /// _indiceMensile holds the 0-based combo index, not the monthly index itself.
        /// </summary>
        private void ImpostaParametri()
        {
            // Value is a decimal, and the 1..18 range makes the cast exact.
            this._colpi = (int)this.numericUpDownColpi.Value;

            this._idxEstrIniziale = this.ucEstrazioneIniziale.IndiceEstrazione;
            this._idxEstrFinale = this.ucEstrazioneFinale.IndiceEstrazione;

            this._ruoteCalcolo = new List<TipoRuota>();
            this._ruoteGioco = new List<TipoRuota>();
            this._ambiDaGiocare = new List<Numeri>();
            // CheckedItems returns checked items in list order, so the field order matches the
            // wheel list, not the order of clicks.
            foreach (TipoRuota tr in this.checkedListBoxRuoteCalcolo.CheckedItems)
            {
                this._ruoteCalcolo.Add(tr);
            }

            foreach (TipoRuota tr in this.checkedListBoxRuoteGioco.CheckedItems)
            {
                this._ruoteGioco.Add(tr);
            }

            this._indiceMensile = this.comboBoxIndiceMensile.SelectedIndex;
            this._casiGioco = new List<int>();
            this._casiInGioco = 0;
            this._casiPerdenti = 0;
            this._casiVincenti = 0;
        }

        private void FaiICalcoli()
        {
            // Archive indices of the cases that pass the filter, collected in ascending order.
            List<int> loops = new List<int>();

            //1 Isolo le estrazioni valide in base al filtro impostato
            for (int il = this._idxEstrIniziale; il <= this._idxEstrFinale; il++)
            {
                Estrazione estrazioneLoop = Statiche.archivio.OttieniEstrazione(il);
                // comboBoxIndiceMensile holds 1..18 at indices 0..17, so SelectedIndex + 1 is the
                // monthly index. Its last item, "Ultima", selects draws flagged UltimaDelMese
                // instead. comboBoxMesi index 0 is "--Tutti--", and indices 1..12 match Data.Month
                // because the month names were added in that order.
                if ((estrazioneLoop.IndiceMensile == this._indiceMensile + 1 || (this._indiceMensile == this.comboBoxIndiceMensile.Items.Count - 1 && estrazioneLoop.UltimaDelMese)) &&
                     (this.comboBoxMesi.SelectedIndex == 0 || this.comboBoxMesi.SelectedIndex == estrazioneLoop.Data.Month))
                {
                    loops.Add(il);
                }
            }

            // A value of 0 keeps every matching case. Otherwise only the last N in range order
            // remain, because removal is from the front. Example: 40 matches with N = 25 drop the
            // first 15.
            if (this.numericUpDownCasi.Value > 0)
            {
                while (this.numericUpDownCasi.Value < loops.Count)
                {
                    loops.RemoveAt(0);
                }
            }

            // A new dictionary and a new case list per run keep this search's counts apart from
            // the previous one.
            this._statistica = new Dictionary<string, DatoStatistica>();
            this._casiGioco = new List<int>();
            // Every formula is tried for every case. With n calcolo wheels there are n(n-1)/2
            // pairs and 25 position choices per pair, so three wheels give (3·25)^3 = 421,875
            // ternos per case, each checked over up to _colpi draws.
            foreach (int i1 in loops)
            {
                Estrazione estrazioneLoop = Statiche.archivio.OttieniEstrazione(i1);

                // This repeats the filter from step 1, so every index in loops passes it. If the
                // filter changes, both copies must change together.
                if ((estrazioneLoop.IndiceMensile == this._indiceMensile + 1 || (this._indiceMensile == this.comboBoxIndiceMensile.Items.Count - 1 && estrazioneLoop.UltimaDelMese)) &&
                        (this.comboBoxMesi.SelectedIndex == 0 || this.comboBoxMesi.SelectedIndex == estrazioneLoop.Data.Month))
                {
                    this._casiGioco.Add(i1); // Registro i casi di gioco, per visualizzare il totale

                    // Parto dalle coppie di ruote
                    foreach (CoppiaRuote coppia1 in this._coppieRuote)
                    {
                        // ruotaA and ruotaB give the two wheels whose numbers form the first sum.
                        EstrazioneRuota er1 = estrazioneLoop.OttieniEstrazioneRuota(coppia1.ruotaA);
                        EstrazioneRuota er2 = estrazioneLoop.OttieniEstrazioneRuota(coppia1.ruotaB);
                        // A wheel missing from this draw leaves nothing to sum, so every pair
                        // using it is skipped for this case.
                        if (er1 == null || er2 == null)
                        {
                            continue;
                        }

                        // Positions run 1 to 5; the key and the formula text keep them 1-based,
                        // and the -1 below turns them into list indices.
                        for (int i1A = 1; i1A <= 5; i1A++)
                        {
                            for (int i1B = 1; i1B <= 5; i1B++)
                            {
                                int somma1 = Utility.Somma90(er1.Numeri.Valori[i1A - 1], er2.Numeri.Valori[i1B - 1]);

                                // The same pair list feeds all three sums, so a formula may reuse
                                // a pair or even the same two positions; the checks below then
                                // keep the three numbers distinct.
                                foreach (CoppiaRuote coppia2 in this._coppieRuote)
                                {
                                    EstrazioneRuota er3 = estrazioneLoop.OttieniEstrazioneRuota(coppia2.ruotaA);
                                    EstrazioneRuota er4 = estrazioneLoop.OttieniEstrazioneRuota(coppia2.ruotaB);
                                    if (er3 == null || er4 == null)
                                    {
                                        continue;
                                    }

                                    for (int i2A = 1; i2A <= 5; i2A++)
                                    {
                                        for (int i2B = 1; i2B <= 5; i2B++)
                                        {
                                            int somma2 = Utility.Somma90(er3.Numeri.Valori[i2A - 1], er4.Numeri.Valori[i2B - 1]);
                                            // If the second sum equals the first, it is moved on
                                            // by one through Utility.Somma90 so the terno does not
                                            // repeat a number. OttieniTerno applies the same step,
                                            // so both places must change together or the detail
                                            // lists show a different terno from the one that was
                                            // counted.
                                            if (somma2 == somma1)
                                            {
                                                // Evito ambate uguali
                                                somma2 = Utility.Somma90(somma2, 1);
                                            }

                                            // If the bump still gives the first sum, this
                                            // combination is dropped and never reaches the
                                            // statistics.
                                            if (somma2 == somma1)
                                            {
                                                continue;
                                            }

                                            foreach (CoppiaRuote coppia3 in this._coppieRuote)
                                            {
                                                EstrazioneRuota er5 = estrazioneLoop.OttieniEstrazioneRuota(coppia3.ruotaA);
                                                EstrazioneRuota er6 = estrazioneLoop.OttieniEstrazioneRuota(coppia3.ruotaB);
                                                if (er5 == null || er6 == null)
                                                {
                                                    continue;
                                                }

                                                for (int i3A = 1; i3A <= 5; i3A++)
                                                {
                                                    for (int i3B = 1; i3B <= 5; i3B++)
                                                    {
                                                        int somma3 = Utility.Somma90(er5.Numeri.Valori[i3A - 1], er6.Numeri.Valori[i3B - 1]);

                                                        Numeri daGiocare = new Numeri(new List<int>() { somma1, somma2 });
                                                        // The third sum is moved on one at a time until it
                                                        // differs from both earlier sums, so the terno
                                                        // always holds three distinct numbers.
                                                        while (daGiocare.Valori.Contains(somma3))
                                                        {
                                                            somma3 = Utility.Somma90(somma3, 1);
                                                        }

                                                        // After this step daGiocare holds three distinct
                                                        // numbers, which ContaUsciteTerno searches on every
                                                        // gioco wheel.
                                                        daGiocare.AggiungiNumero(somma3);

                                                        // Verifico quante volte i numeri escono nella ruota di gioco prevista
                                                        List<Sortita> res = this.ContaUsciteTerno(daGiocare, i1, this._colpi);
                                                        // A formula with no hit in this case is not stored.
                                                        // Every stored InfoLoop therefore holds at least one
                                                        // Sortita, and estrazioniSortite[0] always exists in
                                                        // the detail views.
                                                        if (res.Count <= 0)
                                                        {
                                                            continue;
                                                        }

                                                        // The key holds six wheel;position pairs, twelve
                                                        // fields, in the order er1, er2, er3, er4, er5, er6.
                                                        // OttieniFormulaDaChiave and OttieniTerno split on
                                                        // ';' and read the fields by position, so this order
                                                        // must not change and DescrizioneCorta must contain
                                                        // no ';'. The same wheels and positions always give
                                                        // the same key, which is how hits from different
                                                        // cases add up under one formula.
                                                        string key = er1.DescrizioneCorta + ";" + i1A.ToString() + ";"
                                                                        + er2.DescrizioneCorta + ";" + i1B.ToString() + ";"
                                                                        + er3.DescrizioneCorta + ";" + i2A.ToString() + ";"
                                                                        + er4.DescrizioneCorta + ";" + i2B.ToString() + ";"
                                                                        + er5.DescrizioneCorta + ";" + i3A.ToString() + ";"
                                                                        + er6.DescrizioneCorta + ";" + i3B.ToString();

                                                        try
                                                        {
                                                            DatoStatistica infoStatistica = null;
                                                            this._statistica.TryGetValue(key, out infoStatistica);
                                                            // A formula's first hit in any case creates its
                                                            // entry; later hits, in this case or in others,
                                                            // reuse it.
                                                            if (infoStatistica == null)
                                                            {
                                                                infoStatistica = new DatoStatistica();
                                                                infoStatistica.key = key;
                                                                this._statistica.Add(key, infoStatistica);
                                                            }

                                                            InfoLoop infoEstrazione = null;
                                                            // vincitePerLoop is keyed by case index, so its
                                                            // Count is the number of cases the formula hit at
                                                            // least once, however many hits each case had.
                                                            infoStatistica.vincitePerLoop.TryGetValue(i1, out infoEstrazione);
                                                            if (infoEstrazione == null)
                                                            {
                                                                infoEstrazione = new InfoLoop();
                                                                infoEstrazione.indiceLoop = i1;
                                                                infoStatistica.vincitePerLoop.Add(i1, infoEstrazione);
                                                            }

                                                            // Hits are appended in the order ContaUsciteTerno
                                                            // returns them: by draw, then in the order of
                                                            // _ruoteGioco. Element 0 is the earliest hit.
                                                            infoEstrazione.estrazioniSortite.AddRange(res);
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // ToList copies the entries into a list that can be sorted, because the dictionary
            // itself has no order.
            this._statisticaOrdinata = this._statistica.ToList();

            // Ordina la statistica
            this._statisticaOrdinata.Sort((pair1, pair2) =>
            {
                // This sorts descending by cases hit. List.Sort is not stable, so formulas with
                // equal counts can come out in any order. When ties fall at the tenth place, which
                // formulas are shown can vary.
                return -pair1.Value.vincitePerLoop.Count.CompareTo(pair2.Value.vincitePerLoop.Count);
            });
        }

        private bool CasoSpeculare(string key)
        {
            List<string> speculari = new List<string>();
            string[] sp = key.Split(';');
            speculari.Add(sp[0] + ";" + sp[1] + ";" + sp[2] + ";" + sp[3] + ";" + sp[6] + ";" + sp[7] + ";" + sp[4] + ";" + sp[5]);
            speculari.Add(sp[2] + ";" + sp[3] + ";" + sp[0] + ";" + sp[1] + ";" + sp[4] + ";" + sp[5] + ";" + sp[6] + ";" + sp[7]);
            speculari.Add(sp[2] + ";" + sp[3] + ";" + sp[0] + ";" + sp[1] + ";" + sp[6] + ";" + sp[7] + ";" + sp[4] + ";" + sp[5]);
            speculari.Add(sp[6] + ";" + sp[6] + ";" + sp[4] + ";" + sp[5] + ";" + sp[0] + ";" + sp[1] + ";" + sp[2] + ";" + sp[3]);
            speculari.Add(sp[4] + ";" + sp[5] + ";" + sp[6] + ";" + sp[7] + ";" + sp[2] + ";" + sp[3] + ";" + sp[0] + ";" + sp[1]);
            speculari.Add(sp[6] + ";" + sp[7] + ";" + sp[4] + ";" + sp[5] + ";" + sp[2] + ";" + sp[3] + ";" + sp[0] + ";" + sp[1]);
            speculari.Add(sp[4] + ";" + sp[5] + ";" + sp[6] + ";" + sp[7] + ";" + sp[0] + ";" + sp[1] + ";" + sp[2] + ";" + sp[3]);

            foreach (string k in speculari)
            {
                if (this._statistica.ContainsKey(k))
                {
                    return true;
                }
            }

            return false;
        }

        private void MostraRisultati()
        {
            // Counts the cases left after the filter and the last-N trim, whether or not any
            // formula hit them.
            this.labelCasiEsaminati.Text = this._casiGioco.Count.ToString();

            this.listViewEsiti.Items.Clear();
            this.listViewEsiti.BeginUpdate();
            // ii is 1-based, so ii - 1 indexes the sorted list; at most _maxEsiti rows are shown,
            // and fewer when fewer formulas hit.
            for (int ii = 1; ii <= this._maxEsiti && ii <= this._statisticaOrdinata.Count; ii++)
            {
                DatoStatistica item = this._statisticaOrdinata[ii - 1].Value;

                // Key and Value come from the same sorted entry, and the Key is the formula key
                // that OttieniFormulaDaChiave splits.
                string key = this._statisticaOrdinata[ii - 1].Key;

                ListViewItem lvi = new ListViewItem();

                // The three formula lines fill the first three columns, and the count of cases hit
                // fills the fourth.
                List<string> terno = this.OttieniFormulaDaChiave(key);

                lvi.Text = terno[0];
                lvi.SubItems.Add(terno[1]);
                lvi.SubItems.Add(terno[2]);
                lvi.SubItems.Add(item.vincitePerLoop.Count.ToString());
                lvi.Tag = item;
                this.listViewEsiti.Items.Add(lvi);
            }

            this.listViewEsiti.EndUpdate();

            if (this.listViewEsiti.Items.Count > 0)
            {
                // LoadDettaglioSommativo below fills the detail directly, so the result does not
                // depend on the selection event.
                this.listViewEsiti.Items[0].Selected = true;
            }

            this.LoadDettaglioSommativo();
        }

        /// <summary>
        /// Turns a key into three readable lines, one per sum, such as "2° di X + 5° di Y", built
        /// from the positions and short wheel names.
        /// </summary>
        private List<string> OttieniFormulaDaChiave(string key)
        {
            List<string> res = new List<string>();

            string[] sp = key.Split(';');

            // Even fields hold wheel names and odd fields hold positions; fields 0-3 make the
            // first sum, 4-7 the second and 8-11 the third.
            res.Add(sp[1] + "° di " + sp[0] + " + " + sp[3] + "° di " + sp[2]);
            res.Add(sp[5] + "° di " + sp[4] + " + " + sp[7] + "° di " + sp[6]);
            res.Add(sp[9] + "° di " + sp[8] + " + " + sp[11] + "° di " + sp[10]);

            return res;
        }

        private List<Sortita> ContaUsciteTerno(Numeri terno, int idxEstrazioneStart, int numColpi)
        {
            List<Sortita> estrazioni = new List<Sortita>();

            int idxEstraz = idxEstrazioneStart + 1;
            // Only the draws after the case are checked, from idxEstrazioneStart + 1 to
            // idxEstrazioneStart + numColpi, stopping at the last draw of the range. Example: case
            // 500 with 9 colpi checks 501..509, but only 501..505 if the range ends at 505. A
            // terno found on two wheels in the same draw gives two Sortite.
            while (idxEstraz <= idxEstrazioneStart + numColpi)
            {
                // A case close to the range end is judged only on the draws inside the range, even
                // when the archive holds later draws.
                if (idxEstraz > this._idxEstrFinale)
                {
                    break;
                }

                Estrazione estrazione = Statiche.archivio.OttieniEstrazione(idxEstraz);
                // Every gioco wheel is checked in each draw, in the order of _ruoteGioco.
                foreach (TipoRuota tr in this._ruoteGioco)
                {
                    EstrazioneRuota estrazioneRuota = estrazione.OttieniEstrazioneRuota(tr);
                    // A wheel missing from this draw holds no numbers, so it cannot hold the terno.
                    if (estrazioneRuota != null && estrazioneRuota.ContieneNumeri(terno))
                    {
                        // Each hit records the draw index and the wheel where the terno came out,
                        // which the detail lists later read for the date, wheel and delay columns.
                        Sortita sortita = new Sortita();
                        sortita.IndiceEstrazione = idxEstraz;
                        sortita.sortiti = new Numeri();
                        // The values are copied into a new Numeri, so each Sortita holds its own
                        // list.
                        sortita.sortiti.Valori.AddRange(terno.Valori);
                        sortita.EstrazioneRuota = estrazioneRuota;
                        estrazioni.Add(sortita);
                    }
                }

                idxEstraz = idxEstraz + 1;
            }

            return estrazioni;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        /// <summary>
        /// Shared by the Esci button and the Escape key.
        /// </summary>
        private void CloseForm()
        {
            this.Close();
        }

        /// <summary>
        /// SelectedIndexChanged also fires when a row is deselected; with no single row selected,
        /// LoadDettaglioSommativo only clears the detail.
        /// </summary>
        private void listViewEsiti_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadDettaglioSommativo();
        }

        /// <summary>
        /// Lists every case with the selected formula's terno for that draw, then fills in the
        /// first hit for each case the formula won.
        /// </summary>
        private void LoadDettaglioSommativo()
        {
            this.listViewDettaglio.Items.Clear();
            if (this.listViewEsiti.SelectedItems.Count != 1)
            {
                return;
            }

            // listViewEsiti rows carry the DatoStatistica itself in Tag.
            DatoStatistica dettaglioFormula = (DatoStatistica)this.listViewEsiti.SelectedItems[0].Tag;

            // One row per case in _casiGioco order; each row starts as a loss or as In gioco and
            // is overwritten below when the formula hit that case.
            for (int ii = 0; ii < this._casiGioco.Count; ii++)
            {
                Estrazione estrazioneLoop = Statiche.archivio.OttieniEstrazione(this._casiGioco[ii]);
                ListViewItem lvi = new ListViewItem();

                lvi.Text = estrazioneLoop.Data.ToShortDateString();
                // The terno is recomputed from the case draw itself, so losing cases also show the
                // numbers the formula gave.
                Numeri ter = this.OttieniTerno(estrazioneLoop, dettaglioFormula.key);
                // The terno is empty when the case draw lacks a wheel of the formula.
                lvi.SubItems.Add(ter.Valori.Count > 0 ? ter.Valori[0].ToString() : string.Empty);
                lvi.SubItems.Add(ter.Valori.Count > 0 ? ter.Valori[1].ToString() : string.Empty);
                lvi.SubItems.Add(ter.Valori.Count > 0 ? ter.Valori[2].ToString() : string.Empty);
                // A case stays "In gioco" while its window of colpi runs past the range end, for
                // example 500 + 9 = 509 > 505. Otherwise it starts as "Negativa" and is
                // overwritten below if the formula hit.
                if (estrazioneLoop.IndiceAssoluto + this._colpi > this._idxEstrFinale)
                {
                    lvi.SubItems.Add("In gioco");
                }
                else
                {
                    lvi.SubItems.Add("Negativa");
                }

                // These two blanks create SubItems 5 and 6 for the wheel and colpi columns, which
                // the hit loop below writes.
                lvi.SubItems.Add(string.Empty);
                lvi.SubItems.Add(string.Empty);
                this.listViewDettaglio.Items.Add(lvi);
            }

            // Only cases the formula hit are visited here, and only their earliest hit is shown.
            foreach (int idxLoop in dettaglioFormula.vincitePerLoop.Keys)
            {
                InfoLoop infoVisita = null;
                dettaglioFormula.vincitePerLoop.TryGetValue(idxLoop, out infoVisita);

                // The case draw is loaded only for its date, which locates the row to overwrite.
                Estrazione estrazioneLoop = Statiche.archivio.OttieniEstrazione(idxLoop); // estrazione di riferimento
                Estrazione estrazioneVisita = Statiche.archivio.OttieniEstrazione(infoVisita.estrazioniSortite[0].IndiceEstrazione);

                // Rows are found again by their date text, so each case date must be unique in the
                // list. A hit overwrites SubItems 1 to 6: the three numbers, the status (replaced
                // by the hit date), the wheel, and the delay in draws. A case at 500 hit at 503
                // shows 3.
                ListViewItem liv = this.listViewDettaglio.FindItemWithText(estrazioneLoop.Data.ToShortDateString());

                // The numbers come from the stored hit rather than from OttieniTerno.
                liv.SubItems[1].Text = infoVisita.estrazioniSortite[0].sortiti.Valori[0].ToString();
                liv.SubItems[2].Text = infoVisita.estrazioniSortite[0].sortiti.Valori[1].ToString();
                liv.SubItems[3].Text = infoVisita.estrazioniSortite[0].sortiti.Valori[2].ToString();
                liv.SubItems[4].Text = estrazioneVisita.Data.ToShortDateString();
                liv.SubItems[5].Text = infoVisita.estrazioniSortite[0].EstrazioneRuota.Descrizione;
                liv.SubItems[6].Text = (infoVisita.estrazioniSortite[0].IndiceEstrazione - idxLoop).ToString();
            }
        }

        private void numericUpDownPercCopertura_ValueChanged(object sender, EventArgs e)
        {

        }

        private void CalcolaCopertura()
        {
            // This also covers the Calcola button pressed before any search, when
            // _statisticaOrdinata has not been built.
            if (this._casiGioco.Count == 0)
            {
                return;
            }

            // Only the formula list is cleared here; listViewDettaglioCopertura is rebuilt further
            // down.
            this.listViewCopertura.Items.Clear();

            // Integer division rounds down: 37 cases at 80% give 2960 / 100 = 29.
            int casiDaCoprire = this._casiGioco.Count * (int)this.numericUpDownPercCopertura.Value / 100;
            // Starts as every case and shrinks as each chosen formula removes the cases it hits.
            List<int> casiDaVerificare = new List<int>();
            List<int> indiciFormulaDaGiocare = new List<int>();
            casiDaVerificare.AddRange(this._casiGioco);

            // 1-based positions of the chosen formulas, in the order they were picked.
            List<int> terniDaGiocare = new List<int>();
            List<int> casiCoperti = new List<int>();
            for (int ii = 1; ii <= this._maxEsiti && ii <= this._statisticaOrdinata.Count; ii++)
            {
                indiciFormulaDaGiocare.Add(ii);
            }

            // This is a greedy cover over the top-ranked formulas, held as 1-based positions in
            // _statisticaOrdinata. Each pass takes the formula that hits the most still-uncovered
            // cases. Because the test is a strict >, a tie keeps the higher-ranked formula. A
            // formula already chosen adds nothing on later passes, so it is never picked twice.
            while (true)
            {
                // Verifico quante volte le formule visualizzate escono nei casi da verificare
                int maxCasi = 0;
                int formulaDaGiocare = -1;

                // Per ogni formula, trovo quella che fa registrare il maggior numero di vincite
                foreach (int numFormula in indiciFormulaDaGiocare)
                {
                    // numFormula is 1-based, so the sorted list is read at numFormula - 1.
                    DatoStatistica datoFormula = this._statisticaOrdinata[numFormula - 1].Value;

                    // Counts only this formula's cases that are still uncovered; a case hit
                    // several times counts once, since vincitePerLoop has one key per case.
                    int casiPos = 0;
                    foreach (int idx in datoFormula.vincitePerLoop.Keys)
                    {
                        if (casiDaVerificare.Contains(idx))
                        {
                            casiPos++;
                        }
                    }

                    if (casiPos > maxCasi)
                    {
                        maxCasi = casiPos;
                        formulaDaGiocare = numFormula;
                    }
                }

                // Se ho trovato almeno una vincita, tolgo da quelli da verificare i casi coperti
                if (formulaDaGiocare >= 0)
                {
                    terniDaGiocare.Add(formulaDaGiocare); // Segno il terno da giocare

                    DatoStatistica datoFormula = this._statisticaOrdinata[formulaDaGiocare - 1].Value;

                    // Copro i casi trovati
                    foreach (int idx in datoFormula.vincitePerLoop.Keys)
                    {
                        if (casiDaVerificare.Contains(idx))
                        {
                            casiCoperti.Add(idx);
                            casiDaVerificare.Remove(idx);
                        }
                    }
                }

                // Verifico se ho raggiunto il numero di casi da coprire
                if (casiCoperti.Count >= casiDaCoprire || formulaDaGiocare == -1)
                {
                    // The target is checked after a pick, so a target of 0 still chooses one
                    // formula. formulaDaGiocare stays -1 when no formula adds a case, which ends
                    // the search short of the target.
                    break;
                }
            }

            // Rows follow pick order, so the first row is the formula chosen first.
            foreach (int ternoDaGiocare in terniDaGiocare)
            {
                string key = this._statisticaOrdinata[ternoDaGiocare - 1].Key;

                ListViewItem lvi = new ListViewItem();

                List<string> terno = this.OttieniFormulaDaChiave(key);

                // This row number is the Nr. terno written into listViewDettaglioCopertura and
                // matches the order of the predictions list.
                lvi.Text = (this.listViewCopertura.Items.Count + 1).ToString();
                // Tag here holds the whole KeyValuePair, while listViewEsiti rows hold only the
                // DatoStatistica. The casts below and in CaricaPrevisioniCaso expect this type.
                lvi.Tag = this._statisticaOrdinata[ternoDaGiocare - 1];
                lvi.SubItems.Add(terno[0]);
                lvi.SubItems.Add(terno[1]);
                lvi.SubItems.Add(terno[2]);
                this.listViewCopertura.Items.Add(lvi);
            }

            // Shows covered cases over all cases, for example 31 su 37; the covered count can pass
            // the target, because the last pick adds all of its uncovered cases.
            this.labelPercCopertura.Text = casiCoperti.Count.ToString() + " su " + this._casiGioco.Count.ToString();

            // CaricaPrevisioni
            this.listViewDettaglioCopertura.Items.Clear();
            // Builds one row per case as LoadDettaglioSommativo does, but with the number of the
            // covering formula and its hit numbers in place of the three ambata columns.
            for (int ii = 0; ii < this._casiGioco.Count; ii++)
            {
                Estrazione estrazioneLoop = Statiche.archivio.OttieniEstrazione(this._casiGioco[ii]);
                ListViewItem lvi = new ListViewItem();

                lvi.Text = estrazioneLoop.Data.ToShortDateString();
                // Placeholders for Nr. terno and Terno, SubItems 1 and 2, written below for the
                // cases a chosen formula hit.
                lvi.SubItems.Add(string.Empty);
                lvi.SubItems.Add(string.Empty);
                // Same In gioco rule as in LoadDettaglioSommativo, measured from the case's
                // absolute index.
                if (estrazioneLoop.IndiceAssoluto + this._colpi > this._idxEstrFinale)
                {
                    lvi.SubItems.Add("In gioco");
                }
                else
                {
                    lvi.SubItems.Add("Negativa");
                }

                // Placeholders for wheel and colpi, creating SubItems 4 and 5 for the writes
                // below.
                lvi.SubItems.Add(string.Empty);
                lvi.SubItems.Add(string.Empty);
                // Tag is the position in _casiGioco, read back by CaricaPrevisioniCaso.
                lvi.Tag = ii;
                this.listViewDettaglioCopertura.Items.Add(lvi);
            }

            if (this.listViewDettaglioCopertura.Items.Count > 0)
            {
                // Selecting the first row lets listViewDettaglioCopertura_SelectedIndexChanged
                // fill the predictions for that case.
                this.listViewDettaglioCopertura.Items[0].Selected = true;
            }
            // Fine CaricaPrevisioni
            // Visualizzo il dettaglio delle sortite

            foreach (ListViewItem lviStat in this.listViewCopertura.Items)
            {
                KeyValuePair<string, DatoStatistica> datoFormula = (KeyValuePair<string, DatoStatistica>)lviStat.Tag;
                DatoStatistica dettaglioFormula = datoFormula.Value;

                // All cases the formula hit are written, including those an earlier pick already
                // covered.
                foreach (int idxLoop in dettaglioFormula.vincitePerLoop.Keys)
                {
                    InfoLoop infoVisita = null;
                    dettaglioFormula.vincitePerLoop.TryGetValue(idxLoop, out infoVisita);

                    Estrazione estrazioneLoop = Statiche.archivio.OttieniEstrazione(idxLoop); // estrazione di riferimento
                    // The earliest hit supplies the Data sortita, wheel and delay shown for the
                    // case.
                    Estrazione estrazioneVisita = Statiche.archivio.OttieniEstrazione(infoVisita.estrazioniSortite[0].IndiceEstrazione);

                    // This uses the same lookup by date. When several chosen formulas hit the same
                    // case, the one later in listViewCopertura overwrites the earlier one.
                    ListViewItem liv = this.listViewDettaglioCopertura.FindItemWithText(estrazioneLoop.Data.ToShortDateString());

                    // The Nr. terno column takes the cover row's number text.
                    liv.SubItems[1].Text = lviStat.Text;
                    // The hit numbers are shown as the Key text of the stored Numeri.
                    liv.SubItems[2].Text = infoVisita.estrazioniSortite[0].sortiti.Key;
                    liv.SubItems[3].Text = estrazioneVisita.Data.ToShortDateString();
                    liv.SubItems[4].Text = infoVisita.estrazioniSortite[0].EstrazioneRuota.Descrizione;
                    liv.SubItems[5].Text = (infoVisita.estrazioniSortite[0].IndiceEstrazione - idxLoop).ToString();
                }
            }
        }

        /// <summary>
        /// Recomputes only the cover with the current percentage, reusing the last search.
        /// </summary>
        private void buttonCercaCopertura_Click(object sender, EventArgs e)
        {
            CalcolaCopertura();
        }

        /// <summary>
        /// Rebuilds from a key the terno that a formula gives on a given draw. It must apply the
        /// same sums and de-duplication as FaiICalcoli. A draw that lacks one of the key's wheels
        /// gives an empty terno.
        /// </summary>
        private Numeri OttieniTerno(Estrazione estrazione, string key)
        {
            Numeri terno = new Numeri();
            string[] ls = key.Split(';');
            // Every wheel named in the key is checked first, so each lookup below finds its wheel.
            for (int ii = 0; ii < ls.Length; ii += 2)
            {
                if (estrazione.OttieniEstrazioneRuota(Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[ii])) == null)
                {
                    return terno;
                }
            }

            TipoRuota tr;
            // OttieniTipoRuotaDaDescrizioneBreve turns a wheel field of the key back into a
            // TipoRuota.
            tr = Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[0]);
            EstrazioneRuota er = estrazione.OttieniEstrazioneRuota(tr);

            // The position field is 1-based, so subtracting 1 gives the list index, as in
            // FaiICalcoli.
            int n11 = er.Numeri.Valori[Convert.ToInt16(ls[1]) - 1];
            tr = Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[2]);
            EstrazioneRuota er1 = estrazione.OttieniEstrazioneRuota(tr);

            int n12 = er1.Numeri.Valori[Convert.ToInt16(ls[3]) - 1];

            tr = Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[4]);
            EstrazioneRuota er2 = estrazione.OttieniEstrazioneRuota(tr);

            int n21 = er2.Numeri.Valori[Convert.ToInt16(ls[5]) - 1];
            tr = Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[6]);
            EstrazioneRuota er3 = estrazione.OttieniEstrazioneRuota(tr);

            int n22 = er3.Numeri.Valori[Convert.ToInt16(ls[7]) - 1];
            tr = Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[8]);
            EstrazioneRuota er4 = estrazione.OttieniEstrazioneRuota(tr);

            int n31 = er4.Numeri.Valori[Convert.ToInt16(ls[9]) - 1];
            tr = Utility.OttieniTipoRuotaDaDescrizioneBreve(ls[10]);
            EstrazioneRuota er5 = estrazione.OttieniEstrazioneRuota(tr);

            int n32 = er5.Numeri.Valori[Convert.ToInt16(ls[11]) - 1];

            // The sums pair the numbers as FaiICalcoli does, from fields 0-3, 4-7 and 8-11.
            int somma1 = Utility.Somma90(n11, n12);
            int somma2 = Utility.Somma90(n21, n22);
            int somma3 = Utility.Somma90(n31, n32);
            if (somma1 == somma2)
            {
                somma2 = Utility.Somma90(somma2, 1);
            }

            terno.AggiungiNumero(somma1);
            terno.AggiungiNumero(somma2);
            while (terno.Valori.Contains(somma3))
            {
                somma3 = Utility.Somma90(somma3, 1);
            }

            terno.AggiungiNumero(somma3);

            return terno;
        }

        /// <summary>
        /// Escape reaches this handler even when a child control has focus, because KeyPreview is
        /// set.
        /// </summary>
        private void FormRicercaSommativa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.CloseForm();
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // _idxEstrIniziale stays 0 until the first search, and before it there is nothing to print.
            if (this._idxEstrIniziale > 0 && this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Each wheel name is followed by a semicolon and a space, including the last one.
                string ruoteC = string.Empty;
                string ruoteG = string.Empty;

                foreach (TipoRuota tr in this._ruoteCalcolo)
                {
                    ruoteC += tr.ToString() + "; ";
                }

                foreach (TipoRuota tr in this._ruoteGioco)
                {
                    ruoteG += tr.ToString() + "; ";
                }

                // Dates, colpi and wheels come from the fields of the last search, while the
                // monthly index, month, last-N and cover percentage are read from the controls at
                // printing time.
                string s = "<html><body>";
                s += "<h1>Terno sommativo</h1>";
                s += "<p>Data inizio analisi: " + Statiche.archivio.OttieniEstrazione(this._idxEstrIniziale).Data.ToShortDateString() + "</p>";
                s += "<p>Data fine analisi: " + Statiche.archivio.OttieniEstrazione(this._idxEstrFinale).Data.ToShortDateString() + "</p>";
                s += "<p>Colpi: " + this._colpi.ToString() + "</p>";
                s += "<p>Ruote di analisi: " + ruoteC + "</p>";
                s += "<p>Ruote di gioco: " + ruoteG + "</p>";
                s += "<p>Indice mensile: " + this.comboBoxIndiceMensile.Text + "</p>";
                s += "<p>Mese: " + this.comboBoxMesi.Text + "</p>";
                s += "<p>Considera ultimi casi: " + this.numericUpDownCasi.Value.ToString() + "</p>";
                s += "</tr>";
                s += "</tr>";

                s += "<h2>Sommativi</h2>";
                // Prints the top-formula rows exactly as shown, reading their three formula
                // columns.
                foreach (ListViewItem si in this.listViewEsiti.Items)
                {
                    s += "<p>I ambata = " + si.Text + "              II ambata = " + si.SubItems[1].Text + "              III ambata = " + si.SubItems[2].Text + "</p>";
                }

                s += "</tr>";
                s += "</tr>";

                s += "<h2>Copertura: " + this.numericUpDownPercCopertura.Value.ToString() + "%</h2>";
                // Cover rows hold their number in Text, so the formula lines sit one column later
                // than in listViewEsiti.
                foreach (ListViewItem si in this.listViewCopertura.Items)
                {
                    s += "<p>I ambata = " + si.SubItems[1].Text + "              II ambata = " + si.SubItems[2].Text + "              III ambata = " + si.SubItems[3].Text + "</p>";
                }

                s = s + "</body></html>";

                Byte[] bytes = GetPdf(s, Utility.HtmlConv.PDFPageOrientation.Portrait);
                // The PDF is built fully in memory first; WriteAllBytes then replaces any existing
                // file.
                System.IO.File.WriteAllBytes(this.saveFileDialog1.FileName, bytes);
                MessageBox.Show("Salvataggio completato in " + this.saveFileDialog1.FileName, "Informazione", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Renders the HTML string to an A4 PDF in the given orientation and returns its bytes.
        /// </summary>
        static public Byte[] GetPdf(String html, Utility.HtmlConv.PDFPageOrientation pageOrientation)
        {
            Utility.HtmlConv.PdfConverter pdfConverter = new Utility.HtmlConv.PdfConverter();
            pdfConverter.LicenseKey = "YOUR-LICENSE-KEY";
            pdfConverter.PdfDocumentOptions.PdfPageSize = Utility.HtmlConv.PdfPageSize.A4;
            pdfConverter.PdfDocumentOptions.PdfCompressionLevel = Utility.HtmlConv.PdfCompressionLevel.Normal;
            pdfConverter.PdfDocumentOptions.PdfPageOrientation = pageOrientation;
            pdfConverter.PdfDocumentOptions.GenerateSelectablePdf = true;
            pdfConverter.PdfDocumentOptions.FitWidth = true;
            pdfConverter.PdfDocumentOptions.EmbedFonts = true;
            pdfConverter.PdfDocumentOptions.LiveUrlsEnabled = true;
            pdfConverter.ScriptsEnabled = true;
            pdfConverter.ActiveXEnabled = true;
            pdfConverter.PdfSecurityOptions.CanPrint = true;
            pdfConverter.PdfSecurityOptions.CanEditContent = false;
            pdfConverter.PdfDocumentInfo.AuthorName = "IxdaTro";
            pdfConverter.AvoidTextBreak = true;

            // The whole PDF comes back as a byte array, and writing it to disk is left to the
            // caller.
            return pdfConverter.GetPdfBytesFromHtmlString(html);
        }

        /// <summary>
        /// Builds each unordered pair of distinct calcolo wheels once: n wheels give n(n-1)/2
        /// pairs, so 4 wheels give 6. With fewer than two wheels the list is empty and FaiICalcoli
        /// finds no case.
        /// </summary>
        private List<CoppiaRuote> CalcolaCoppieRuote()
        {
            // Preparo la lista delle coppie di ruote
            List<CoppiaRuote> lcr = new List<CoppiaRuote>();

            // Preparo la lista delle coppie di ruote eliminando i doppi
            List<string> ruoteMonitorate = new List<string>();
            // Every ordered pair of different wheels is visited, and the reverse check keeps only
            // the first order met. Example: wheels with enum values 1, 2, 3 in that order give
            // 1-2, 1-3 and 2-3.
            foreach (TipoRuota tr1 in this._ruoteCalcolo)
            {
                foreach (TipoRuota tr2 in this._ruoteCalcolo)
                {
                    if (tr1 == tr2)
                    {
                        continue;
                    }

                    // A pair is stored as an "a-b" string of enum values so the reversed pair can
                    // be recognised. It is parsed back with Convert.ToInt16 below.
                    string combinazione1 = ((int)tr1) + "-" + ((int)tr2);
                    string combinazione2 = ((int)tr2) + "-" + ((int)tr1);
                    if (!ruoteMonitorate.Contains(combinazione1) &&
                        !ruoteMonitorate.Contains(combinazione2))
                    {
                        ruoteMonitorate.Add(combinazione1);
                    }
                }
            }

            // Each stored string becomes one CoppiaRuote, in the order the strings were added.
            foreach (string combinazione in ruoteMonitorate)
            {
                string[] sp = combinazione.Split('-');
                CoppiaRuote cr = new CoppiaRuote();
                cr.ruotaA = (TipoRuota)Convert.ToInt16(sp[0]);
                cr.ruotaB = (TipoRuota)Convert.ToInt16(sp[1]);
                lcr.Add(cr);
            }

            return lcr;
        }

        private void listViewDettaglioCopertura_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.listViewPrevisioniCaso.Items.Clear();

            // With no single row selected, the predictions list stays empty.
            if (this.listViewDettaglioCopertura.SelectedItems.Count == 1)
            {
                int idx = (int)this.listViewDettaglioCopertura.SelectedItems[0].Tag;
                this.CaricaPrevisioniCaso(idx);
            }
        }

        /// <summary>
        /// Shows, for one case, the terno each cover formula gives on that draw.
        /// </summary>
        private void CaricaPrevisioniCaso(int caso)
        {
            // caso is a position in _casiGioco, not an archive index.
            Estrazione estrazione = Statiche.archivio.OttieniEstrazione(this._casiGioco[caso]);

            this.listViewPrevisioniCaso.Items.Clear();
            // One row per cover formula in the order of listViewCopertura, so the first row
            // belongs to Nr. terno 1.
            foreach (ListViewItem lvi in this.listViewCopertura.Items)
            {
                KeyValuePair<string, DatoStatistica> datoFormula = (KeyValuePair<string, DatoStatistica>)lvi.Tag;

                Numeri terno = this.OttieniTerno(estrazione, datoFormula.Key);

                ListViewItem lv = new ListViewItem();
                lv.Text = terno.Key;

                this.listViewPrevisioniCaso.Items.Add(lv);
            }
        }

        /// <summary>
        /// Disposes the components container when disposing; base.Dispose then disposes the form
        /// and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, wires the Click, SelectedIndexChanged and KeyDown
        /// handlers, and sets KeyPreview so the form sees keys pressed in child controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRicercaSommativa));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelCasiEsaminati = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDownCasi = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxMesi = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxIndiceMensile = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkedListBoxRuoteGioco = new System.Windows.Forms.CheckedListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkedListBoxRuoteCalcolo = new System.Windows.Forms.CheckedListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownColpi = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.ucEstrazioneFinale = new LottoLibrary2.UserControls.UCEstrazione();
            this.label2 = new System.Windows.Forms.Label();
            this.ucEstrazioneIniziale = new LottoLibrary2.UserControls.UCEstrazione();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripElabora = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.listViewEsiti = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label8 = new System.Windows.Forms.Label();
            this.listViewDettaglio = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listViewPrevisioniCaso = new System.Windows.Forms.ListView();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.listViewDettaglioCopertura = new System.Windows.Forms.ListView();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.buttonCercaCopertura = new System.Windows.Forms.Button();
            this.labelPercCopertura = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.listViewCopertura = new System.Windows.Forms.ListView();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownPercCopertura = new System.Windows.Forms.NumericUpDown();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCasi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColpi)).BeginInit();
            this.toolStripElabora.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercCopertura)).BeginInit();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.labelCasiEsaminati);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.numericUpDownCasi);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.comboBoxMesi);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.comboBoxIndiceMensile);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.checkedListBoxRuoteGioco);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.checkedListBoxRuoteCalcolo);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.numericUpDownColpi);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ucEstrazioneFinale);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ucEstrazioneIniziale);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(985, 179);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Parametri ";
            //
            // labelCasiEsaminati
            //
            this.labelCasiEsaminati.AutoSize = true;
            this.labelCasiEsaminati.ForeColor = System.Drawing.Color.Blue;
            this.labelCasiEsaminati.Location = new System.Drawing.Point(854, 141);
            this.labelCasiEsaminati.Name = "labelCasiEsaminati";
            this.labelCasiEsaminati.Size = new System.Drawing.Size(14, 15);
            this.labelCasiEsaminati.TabIndex = 10;
            this.labelCasiEsaminati.Text = "0";
            //
            // label15
            //
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(929, 65);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 15);
            this.label15.TabIndex = 26;
            this.label15.Text = "casi";
            //
            // numericUpDownCasi
            //
            this.numericUpDownCasi.Location = new System.Drawing.Point(854, 62);
            this.numericUpDownCasi.Name = "numericUpDownCasi";
            this.numericUpDownCasi.Size = new System.Drawing.Size(66, 21);
            this.numericUpDownCasi.TabIndex = 7;
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(755, 141);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 15);
            this.label9.TabIndex = 9;
            this.label9.Text = "Casi di gioco";
            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(755, 65);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 15);
            this.label14.TabIndex = 24;
            this.label14.Text = "Considera ultimi";
            //
            // comboBoxMesi
            //
            this.comboBoxMesi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMesi.FormattingEnabled = true;
            this.comboBoxMesi.Location = new System.Drawing.Point(799, 21);
            this.comboBoxMesi.Name = "comboBoxMesi";
            this.comboBoxMesi.Size = new System.Drawing.Size(140, 23);
            this.comboBoxMesi.TabIndex = 4;
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(755, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(38, 15);
            this.label6.TabIndex = 22;
            this.label6.Text = "Mese";
            //
            // comboBoxIndiceMensile
            //
            this.comboBoxIndiceMensile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIndiceMensile.FormattingEnabled = true;
            this.comboBoxIndiceMensile.Location = new System.Drawing.Point(610, 23);
            this.comboBoxIndiceMensile.Name = "comboBoxIndiceMensile";
            this.comboBoxIndiceMensile.Size = new System.Drawing.Size(140, 23);
            this.comboBoxIndiceMensile.TabIndex = 21;
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(509, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 15);
            this.label7.TabIndex = 20;
            this.label7.Text = "Indice mensile";
            //
            // checkedListBoxRuoteGioco
            //
            this.checkedListBoxRuoteGioco.CheckOnClick = true;
            this.checkedListBoxRuoteGioco.FormattingEnabled = true;
            this.checkedListBoxRuoteGioco.Location = new System.Drawing.Point(476, 53);
            this.checkedListBoxRuoteGioco.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.checkedListBoxRuoteGioco.MultiColumn = true;
            this.checkedListBoxRuoteGioco.Name = "checkedListBoxRuoteGioco";
            this.checkedListBoxRuoteGioco.Size = new System.Drawing.Size(257, 116);
            this.checkedListBoxRuoteGioco.TabIndex = 6;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(379, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 15);
            this.label5.TabIndex = 16;
            this.label5.Text = "Ruote di gioco";
            //
            // checkedListBoxRuoteCalcolo
            //
            this.checkedListBoxRuoteCalcolo.CheckOnClick = true;
            this.checkedListBoxRuoteCalcolo.FormattingEnabled = true;
            this.checkedListBoxRuoteCalcolo.Location = new System.Drawing.Point(115, 53);
            this.checkedListBoxRuoteCalcolo.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.checkedListBoxRuoteCalcolo.MultiColumn = true;
            this.checkedListBoxRuoteCalcolo.Name = "checkedListBoxRuoteCalcolo";
            this.checkedListBoxRuoteCalcolo.Size = new System.Drawing.Size(257, 116);
            this.checkedListBoxRuoteCalcolo.TabIndex = 5;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 15);
            this.label4.TabIndex = 8;
            this.label4.Text = "Ruote di calcolo";
            //
            // numericUpDownColpi
            //
            this.numericUpDownColpi.Location = new System.Drawing.Point(854, 100);
            this.numericUpDownColpi.Name = "numericUpDownColpi";
            this.numericUpDownColpi.Size = new System.Drawing.Size(66, 21);
            this.numericUpDownColpi.TabIndex = 8;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(755, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "Colpi";
            //
            // ucEstrazioneFinale
            //
            this.ucEstrazioneFinale.Location = new System.Drawing.Point(355, 18);
            this.ucEstrazioneFinale.Name = "ucEstrazioneFinale";
            this.ucEstrazioneFinale.Size = new System.Drawing.Size(114, 31);
            this.ucEstrazioneFinale.TabIndex = 2;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(261, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Estrazione finale";
            //
            // ucEstrazioneIniziale
            //
            this.ucEstrazioneIniziale.Location = new System.Drawing.Point(122, 18);
            this.ucEstrazioneIniziale.Name = "ucEstrazioneIniziale";
            this.ucEstrazioneIniziale.Size = new System.Drawing.Size(114, 31);
            this.ucEstrazioneIniziale.TabIndex = 1;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Estrazione iniziale";
            //
            // toolStripElabora
            //
            this.toolStripElabora.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton1});
            this.toolStripElabora.Location = new System.Drawing.Point(0, 0);
            this.toolStripElabora.Name = "toolStripElabora";
            this.toolStripElabora.Size = new System.Drawing.Size(1019, 25);
            this.toolStripElabora.TabIndex = 9;
            this.toolStripElabora.Text = "Elabora";
            //
            // toolStripButton3
            //
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(50, 22);
            this.toolStripButton3.Text = "Elabora";
            this.toolStripButton3.ToolTipText = "Elabora";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            //
            // toolStripButton2
            //
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 22);
            this.toolStripButton2.Text = "Stampa";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripButton1
            //
            this.toolStripButton1.Image = global::TernoSommativo.Properties.Resources.abort;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(47, 22);
            this.toolStripButton1.Text = "Esci";
            this.toolStripButton1.ToolTipText = "Esci";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            //
            // listViewEsiti
            //
            this.listViewEsiti.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader12,
            this.columnHeader2});
            this.listViewEsiti.FullRowSelect = true;
            this.listViewEsiti.HideSelection = false;
            this.listViewEsiti.Location = new System.Drawing.Point(11, 231);
            this.listViewEsiti.Name = "listViewEsiti";
            this.listViewEsiti.Size = new System.Drawing.Size(469, 169);
            this.listViewEsiti.TabIndex = 10;
            this.listViewEsiti.UseCompatibleStateImageBehavior = false;
            this.listViewEsiti.View = System.Windows.Forms.View.Details;
            this.listViewEsiti.SelectedIndexChanged += new System.EventHandler(this.listViewEsiti_SelectedIndexChanged);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "1° ambata";
            this.columnHeader1.Width = 130;
            //
            // columnHeader3
            //
            this.columnHeader3.Text = "2° ambata";
            this.columnHeader3.Width = 130;
            //
            // columnHeader12
            //
            this.columnHeader12.Text = "3° ambata";
            this.columnHeader12.Width = 130;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Esiti";
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 213);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(107, 15);
            this.label8.TabIndex = 11;
            this.label8.Text = "Migliori sommativi";
            //
            // listViewDettaglio
            //
            this.listViewDettaglio.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader14,
            this.columnHeader6,
            this.columnHeader8,
            this.columnHeader9});
            this.listViewDettaglio.FullRowSelect = true;
            this.listViewDettaglio.HideSelection = false;
            this.listViewDettaglio.Location = new System.Drawing.Point(488, 231);
            this.listViewDettaglio.Name = "listViewDettaglio";
            this.listViewDettaglio.Size = new System.Drawing.Size(509, 169);
            this.listViewDettaglio.TabIndex = 12;
            this.listViewDettaglio.UseCompatibleStateImageBehavior = false;
            this.listViewDettaglio.View = System.Windows.Forms.View.Details;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "Caso del";
            this.columnHeader4.Width = 90;
            //
            // columnHeader5
            //
            this.columnHeader5.Text = "1° amb.";
            //
            // columnHeader7
            //
            this.columnHeader7.Text = "2° amb.";
            //
            // columnHeader14
            //
            this.columnHeader14.Text = "3° amb.";
            //
            // columnHeader6
            //
            this.columnHeader6.Text = "Data sortita";
            this.columnHeader6.Width = 90;
            //
            // columnHeader8
            //
            this.columnHeader8.Text = "Ruota";
            //
            // columnHeader9
            //
            this.columnHeader9.Text = "Colpi";
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(492, 213);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(119, 15);
            this.label10.TabIndex = 13;
            this.label10.Text = "Dettaglio sommativo";
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.listViewPrevisioniCaso);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.listViewDettaglioCopertura);
            this.groupBox2.Controls.Add(this.buttonCercaCopertura);
            this.groupBox2.Controls.Add(this.labelPercCopertura);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.listViewCopertura);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.numericUpDownPercCopertura);
            this.groupBox2.Location = new System.Drawing.Point(12, 406);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(995, 324);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Formule a copertura ";
            //
            // listViewPrevisioniCaso
            //
            this.listViewPrevisioniCaso.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader24});
            this.listViewPrevisioniCaso.FullRowSelect = true;
            this.listViewPrevisioniCaso.HideSelection = false;
            this.listViewPrevisioniCaso.Location = new System.Drawing.Point(619, 210);
            this.listViewPrevisioniCaso.Name = "listViewPrevisioniCaso";
            this.listViewPrevisioniCaso.Size = new System.Drawing.Size(163, 102);
            this.listViewPrevisioniCaso.TabIndex = 18;
            this.listViewPrevisioniCaso.UseCompatibleStateImageBehavior = false;
            this.listViewPrevisioniCaso.View = System.Windows.Forms.View.Details;
            //
            // columnHeader24
            //
            this.columnHeader24.Text = "Terno";
            this.columnHeader24.Width = 120;
            //
            // label17
            //
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(503, 210);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(110, 15);
            this.label17.TabIndex = 17;
            this.label17.Text = "Previsioni per caso";
            //
            // label16
            //
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(500, 8);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(135, 15);
            this.label16.TabIndex = 16;
            this.label16.Text = "Analisi terni a copertura";
            //
            // listViewDettaglioCopertura
            //
            this.listViewDettaglioCopertura.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader20,
            this.columnHeader21});
            this.listViewDettaglioCopertura.FullRowSelect = true;
            this.listViewDettaglioCopertura.HideSelection = false;
            this.listViewDettaglioCopertura.Location = new System.Drawing.Point(499, 27);
            this.listViewDettaglioCopertura.Name = "listViewDettaglioCopertura";
            this.listViewDettaglioCopertura.Size = new System.Drawing.Size(486, 176);
            this.listViewDettaglioCopertura.TabIndex = 15;
            this.listViewDettaglioCopertura.UseCompatibleStateImageBehavior = false;
            this.listViewDettaglioCopertura.View = System.Windows.Forms.View.Details;
            this.listViewDettaglioCopertura.SelectedIndexChanged += new System.EventHandler(this.listViewDettaglioCopertura_SelectedIndexChanged);
            //
            // columnHeader15
            //
            this.columnHeader15.Text = "Caso del";
            this.columnHeader15.Width = 90;
            //
            // columnHeader16
            //
            this.columnHeader16.Text = "Nr. terno";
            this.columnHeader16.Width = 70;
            //
            // columnHeader17
            //
            this.columnHeader17.Text = "Terno";
            this.columnHeader17.Width = 100;
            //
            // columnHeader18
            //
            this.columnHeader18.Text = "Data sortita";
            this.columnHeader18.Width = 90;
            //
            // columnHeader20
            //
            this.columnHeader20.Text = "Ruota";
            //
            // columnHeader21
            //
            this.columnHeader21.Text = "Colpi";
            //
            // buttonCercaCopertura
            //
            this.buttonCercaCopertura.Location = new System.Drawing.Point(235, 23);
            this.buttonCercaCopertura.Name = "buttonCercaCopertura";
            this.buttonCercaCopertura.Size = new System.Drawing.Size(75, 23);
            this.buttonCercaCopertura.TabIndex = 1;
            this.buttonCercaCopertura.Text = "Calcola";
            this.buttonCercaCopertura.UseVisualStyleBackColor = true;
            this.buttonCercaCopertura.Click += new System.EventHandler(this.buttonCercaCopertura_Click);
            //
            // labelPercCopertura
            //
            this.labelPercCopertura.AutoSize = true;
            this.labelPercCopertura.ForeColor = System.Drawing.Color.Blue;
            this.labelPercCopertura.Location = new System.Drawing.Point(424, 27);
            this.labelPercCopertura.Name = "labelPercCopertura";
            this.labelPercCopertura.Size = new System.Drawing.Size(14, 15);
            this.labelPercCopertura.TabIndex = 13;
            this.labelPercCopertura.Text = "0";
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(330, 27);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 15);
            this.label13.TabIndex = 12;
            this.label13.Text = "Copertura";
            //
            // listViewCopertura
            //
            this.listViewCopertura.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader22,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader13});
            this.listViewCopertura.FullRowSelect = true;
            this.listViewCopertura.HideSelection = false;
            this.listViewCopertura.Location = new System.Drawing.Point(13, 75);
            this.listViewCopertura.Name = "listViewCopertura";
            this.listViewCopertura.Size = new System.Drawing.Size(480, 217);
            this.listViewCopertura.TabIndex = 11;
            this.listViewCopertura.UseCompatibleStateImageBehavior = false;
            this.listViewCopertura.View = System.Windows.Forms.View.Details;
            //
            // columnHeader22
            //
            this.columnHeader22.Text = "Nr. terno";
            //
            // columnHeader10
            //
            this.columnHeader10.Text = "1° ambata";
            this.columnHeader10.Width = 130;
            //
            // columnHeader11
            //
            this.columnHeader11.Text = "2° ambata";
            this.columnHeader11.Width = 130;
            //
            // columnHeader13
            //
            this.columnHeader13.Text = "3° ambata";
            this.columnHeader13.Width = 130;
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 57);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(118, 15);
            this.label12.TabIndex = 3;
            this.label12.Text = "Formule a copertura";
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(13, 27);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(128, 15);
            this.label11.TabIndex = 1;
            this.label11.Text = "Percentuale copertura";
            //
            // numericUpDownPercCopertura
            //
            this.numericUpDownPercCopertura.Location = new System.Drawing.Point(147, 24);
            this.numericUpDownPercCopertura.Name = "numericUpDownPercCopertura";
            this.numericUpDownPercCopertura.Size = new System.Drawing.Size(70, 21);
            this.numericUpDownPercCopertura.TabIndex = 0;
            this.numericUpDownPercCopertura.ValueChanged += new System.EventHandler(this.numericUpDownPercCopertura_ValueChanged);
            //
            // saveFileDialog1
            //
            this.saveFileDialog1.DefaultExt = "pdf";
            this.saveFileDialog1.Filter = "File pdf|*.pdf";
            //
            // FormRicercaSommativa
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1019, 737);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.listViewDettaglio);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.listViewEsiti);
            this.Controls.Add(this.toolStripElabora);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormRicercaSommativa";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Terno sommativo";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormRicercaSommativa_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCasi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColpi)).EndInit();
            this.toolStripElabora.ResumeLayout(false);
            this.toolStripElabora.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercCopertura)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
