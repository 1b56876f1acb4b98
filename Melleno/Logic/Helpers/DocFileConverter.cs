using System.IO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIORenderer;
using Syncfusion.OfficeChart;
using Syncfusion.Pdf;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class DocFileConverter
    {
        public static Stream ConvertWordToPdf(string path)
        {
            //Loads file stream into Word document
            WordDocument wordDocument = new WordDocument(new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite), Syncfusion.DocIO.FormatType.Automatic);

            //Instantiation of DocIORenderer for Word to PDF conversion
            DocIORenderer render = new DocIORenderer();

            //Converts Word document into PDF document
            render.Settings.ChartRenderingOptions.ImageFormat = ExportImageFormat.Jpeg;
            PdfDocument pdfDocument = render.ConvertToPDF(wordDocument);

            //Releases allocated resources for Word to PDF conversion
            render.Dispose();
            wordDocument.Dispose();
            MemoryStream stream = new MemoryStream();
            pdfDocument.Save(stream);
            pdfDocument.Close();
            return stream;
        }

    }
}
