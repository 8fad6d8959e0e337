namespace LottoLibrary2.UserControls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Picks one draw of an archive from a drop-down list of their dates.
    /// </summary>
    public class UCEstrazione : UserControl
    {
        private ComboBox comboBoxEstrazioni;

        private ToolTip toolTip;

        public UCEstrazione()
        {
            this.comboBoxEstrazioni = new ComboBox();
            this.comboBoxEstrazioni.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEstrazioni.Dock = DockStyle.Fill;
            this.toolTip = new ToolTip();
            this.Controls.Add(this.comboBoxEstrazioni);
        }

        /// <summary>
        /// The chosen draw's index in the archive, from 1.
        /// </summary>
        public int IndiceEstrazione
        {
            get { return this.comboBoxEstrazioni.SelectedIndex + 1; }
        }

        /// <summary>
        /// Lists the archive's draws and selects draw indice (the first one when indice is
        /// below 1), with caption as the tooltip.
        /// </summary>
        public void Inizializza(Archivio archivio, int indice, string caption)
        {
            string[] date = new string[archivio.NumeroEstrazioni];
            for (int ii = 1; ii <= archivio.NumeroEstrazioni; ii++)
            {
                date[ii - 1] = archivio.OttieniEstrazione(ii).Data.ToShortDateString();
            }

            this.comboBoxEstrazioni.Items.Clear();
            this.comboBoxEstrazioni.Items.AddRange(date);
            this.comboBoxEstrazioni.SelectedIndex = Math.Max(indice, 1) - 1;
            this.toolTip.SetToolTip(this.comboBoxEstrazioni, caption);
        }
    }
}
