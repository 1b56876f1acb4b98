/*
 * Hands a downloaded file to the device's own viewer through the Launcher of Xamarin.Essentials.
 * The page opens the file by itself only on its first appearance, and the Open button opens it
 * again at any time. A file whose extension is "doc", in any letter case, is first turned into a
 * PDF stored beside it. Any other extension is handed over unchanged. Failures are written to the
 * log with the file path and stack trace, and nothing is shown to the user.
 */
using System;
using System.IO;
using Melleno.Logic.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    /// <summary>
    /// Shows a downloaded PDF (or Word document, turned into a PDF first) by handing it to the
    /// device's viewer when the page opens and again on each tap of Open.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfViewerPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        private readonly string _file;
        private readonly string _extension;
        /// <summary>
        /// OnAppearing runs each time the page comes back to the front, for example after the
        /// external viewer closes, so this flag keeps the file from opening again by itself.
        /// </summary>
        private bool pageLoaded;

        public PdfViewerPage(DependencyContainer dependencyContainer, string file, string title, string extension)
        {
            _dependencyContainer = dependencyContainer;
            _file = file;
            _extension = extension;
            InitializeComponent();
            TitleLabel.Text = title;
        }

        protected override void OnAppearing()
        {
            if (pageLoaded)
            {
                return;
            }

            pageLoaded = true;
            OpenFile();
        }

        private void OpenClicked(object sender, EventArgs e)
        {
            OpenFile();
        }

        private async void OpenFile()
        {
            try
            {
                var pdfFile = _file;
                if (_extension.ToLower().Equals("doc"))
                {
                    // The PDF takes the same path with a new extension, so "report.doc" becomes
                    // "report.pdf"; File.Create overwrites any earlier conversion.
                    pdfFile = Path.ChangeExtension(_file, "pdf");
                    using (var pdf = DocFileConverter.ConvertWordToPdf(_file))
                    using (var output = File.Create(pdfFile))
                    {
                        // The converted stream is rewound so that the copy starts from its first
                        // byte.
                        pdf.Position = 0;
                        pdf.CopyTo(output);
                    }
                }
                await Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(pdfFile) });
            }
            catch (Exception ex)
            {
                // Errors from the conversion, the file write or the launcher all end up here.
                _dependencyContainer.LoggerClass.LogError("file: " + _file + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
