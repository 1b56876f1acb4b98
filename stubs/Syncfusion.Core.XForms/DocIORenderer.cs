// Stands in for the Word-to-PDF path of Syncfusion DocIO (Syncfusion.DocIO.DLS.WordDocument,
// Syncfusion.DocIO.FormatType), DocIORenderer (Syncfusion.DocIORenderer.DocIORenderer with its
// chart settings, Syncfusion.OfficeChart.ExportImageFormat) and Syncfusion.Pdf.PdfDocument: the
// renderer does not lay out the Word document; it makes a valid PDF of one empty page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Syncfusion.DocIO
{
    public enum FormatType
    {
        Automatic
    }
}

namespace Syncfusion.DocIO.DLS
{
    public class WordDocument : IDisposable
    {
        readonly Stream stream;

        /// <summary>
        /// The format argument is ignored and nothing is read from the stream here, unlike DocIO,
        /// which loads the Word document when it is constructed.
        /// </summary>
        public WordDocument(Stream stream, FormatType formatType)
        {
            this.stream = stream;
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}

namespace Syncfusion.OfficeChart
{
    public enum ExportImageFormat
    {
        Jpeg
    }
}

namespace Syncfusion.DocIORenderer
{
    public class DocIORenderer : IDisposable
    {
        public DocIORendererSettings Settings { get; } = new DocIORendererSettings();

        public Syncfusion.Pdf.PdfDocument ConvertToPDF(Syncfusion.DocIO.DLS.WordDocument document)
        {
            return new Syncfusion.Pdf.PdfDocument();
        }

        public void Dispose()
        {
        }
    }

    public class DocIORendererSettings
    {
        public ChartRenderingOptions ChartRenderingOptions { get; } = new ChartRenderingOptions();
    }

    public class ChartRenderingOptions
    {
        public Syncfusion.OfficeChart.ExportImageFormat ImageFormat { get; set; }
    }
}

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        // Writes a PDF 1.4 file of one empty A4 page, with the cross-reference table the format
        // asks for.
        public void Save(Stream stream)
        {
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << >> >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Close does nothing in this stub; in Syncfusion PDF it releases the document's resources.
        /// </summary>
        public void Close()
        {
        }
    }
}
