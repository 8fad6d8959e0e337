// Stand-in for the HTML-to-PDF converter (Utility.HtmlConv) that GetPdf drives: a renderer is not
// rebuilt here. It hands the PDF work on to PDFsharp: the HTML's text goes on A4 pages in the
// orientation set, headings larger, one paragraph a line, tags dropped, and the author comes from
// PdfDocumentInfo.AuthorName. The other options are only kept. No licence key is ever accepted,
// so, like an unlicensed copy, every page carries a line saying it is an evaluation copy.
namespace LottoLibrary2
{
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using PdfSharp;
    using PdfSharp.Drawing;
    using PdfSharp.Fonts;
    using PdfSharp.Pdf;
    using PdfSharp.Snippets.Font;

    public static partial class Utility
    {
        public static class HtmlConv
        {
            public enum PdfPageSize
            {
                A4
            }

            public enum PdfCompressionLevel
            {
                Normal
            }

            public enum PDFPageOrientation
            {
                Portrait,
                Landscape
            }

            public class PdfDocumentOptions
            {
                public PdfPageSize PdfPageSize { get; set; }

                public PdfCompressionLevel PdfCompressionLevel { get; set; }

                public PDFPageOrientation PdfPageOrientation { get; set; }

                public bool GenerateSelectablePdf { get; set; }

                public bool FitWidth { get; set; }

                public bool EmbedFonts { get; set; }

                public bool LiveUrlsEnabled { get; set; }
            }

            public class PdfSecurityOptions
            {
                public bool CanPrint { get; set; }

                public bool CanEditContent { get; set; }
            }

            public class PdfDocumentInfo
            {
                public string AuthorName { get; set; }
            }

            public class PdfConverter
            {
                private const double Margine = 40;

                static PdfConverter()
                {
                    if (GlobalFontSettings.FontResolver == null)
                    {
                        GlobalFontSettings.FontResolver = new FailsafeFontResolver();
                    }
                }

                public PdfConverter()
                {
                    this.PdfDocumentOptions = new PdfDocumentOptions();
                    this.PdfSecurityOptions = new PdfSecurityOptions();
                    this.PdfDocumentInfo = new PdfDocumentInfo();
                }

                public string LicenseKey { get; set; }

                public PdfDocumentOptions PdfDocumentOptions { get; private set; }

                public PdfSecurityOptions PdfSecurityOptions { get; private set; }

                public PdfDocumentInfo PdfDocumentInfo { get; private set; }

                public bool ScriptsEnabled { get; set; }

                public bool ActiveXEnabled { get; set; }

                public bool AvoidTextBreak { get; set; }

                public byte[] GetPdfBytesFromHtmlString(string html)
                {
                    PdfDocument documento = new PdfDocument();
                    documento.Info.Author = this.PdfDocumentInfo.AuthorName ?? string.Empty;
                    XGraphics gfx = this.NuovaPagina(documento);
                    double y = Margine;
                    // Only h1, h2 and p elements without attributes are drawn, in order. Tables,
                    // images and other markup are dropped, whereas a real HTML-to-PDF converter
                    // renders them.
                    foreach (Match blocco in Regex.Matches(html, @"<(h1|h2|p)>(.*?)</\1>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        string tag = blocco.Groups[1].Value.ToLowerInvariant();
                        XFont font = new XFont("Arial", tag == "h1" ? 18 : tag == "h2" ? 14 : 9, tag == "p" ? XFontStyleEx.Regular : XFontStyleEx.Bold);
                        double altezza = font.GetHeight() * (tag == "p" ? 1.3 : 2);
                        if (y + altezza > gfx.PageSize.Height - (2 * Margine))
                        {
                            gfx.Dispose();
                            gfx = this.NuovaPagina(documento);
                            y = Margine;
                        }

                        string testo = WebUtility.HtmlDecode(Regex.Replace(blocco.Groups[2].Value, "<[^>]*>", string.Empty));
                        // Long text is not wrapped and runs past the right edge, unlike a
                        // converter that lays text out to the page width.
                        gfx.DrawString(testo, font, XBrushes.Black, new XPoint(Margine, y + altezza - font.GetHeight()), XStringFormats.TopLeft);
                        y += altezza;
                    }

                    gfx.Dispose();
                    using (MemoryStream ms = new MemoryStream())
                    {
                        documento.Save(ms, false);
                        return ms.ToArray();
                    }
                }

                private XGraphics NuovaPagina(PdfDocument documento)
                {
                    PdfPage pagina = documento.AddPage();
                    pagina.Size = PageSize.A4;
                    if (this.PdfDocumentOptions.PdfPageOrientation == PDFPageOrientation.Landscape)
                    {
                        pagina.Orientation = PageOrientation.Landscape;
                    }

                    XGraphics gfx = XGraphics.FromPdfPage(pagina);
                    gfx.DrawString("Copia di valutazione: convertitore HTML-PDF senza licenza", new XFont("Arial", 8), XBrushes.Gray, new XPoint(Margine, gfx.PageSize.Height - Margine), XStringFormats.BottomLeft);
                    return gfx;
                }
            }
        }
    }
}
