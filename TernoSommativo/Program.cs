namespace TernoSommativo
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using LottoLibrary2;

    internal static class Program
    {
        /// <summary>
        /// Loads the archive named by the first argument, else the sample archive beside the exe,
        /// and opens the search window.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            string nomeArchivio = args.Length > 0 ? args[0] : Path.Combine(Application.StartupPath, "archivio.txt");
            Statiche.archivio = Archivio.Carica(nomeArchivio);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormRicercaSommativa());
        }
    }
}
