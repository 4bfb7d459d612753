// Stand-in for Microsoft Word's COM interop assembly (Microsoft.Office.Interop.Word), which no
// package registry here serves and which needs Word itself. It holds only what Controls.DocBrowser
// calls. Instead of Word's conversion, SaveAs writes the opened file's text as a one-page XPS
// document. On Windows with Word installed, the real interop assembly takes its place.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace Microsoft.Office.Interop.Word
{
    public enum WdWindowState
    {
        wdWindowStateMinimize = 2
    }

    public enum WdSaveFormat
    {
        wdFormatXPS = 18
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0
    }

    public interface _Application
    {
        Documents Documents { get; }
        bool Visible { get; set; }
        WdWindowState WindowState { get; set; }
        Document ActiveDocument { get; }
        void Quit(WdSaveOptions SaveChanges);
    }

    public interface Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
        private readonly Documents documents = new Documents();

        public Documents Documents
        {
            get { return documents; }
        }

        public bool Visible { get; set; }

        public WdWindowState WindowState { get; set; }

        public Document ActiveDocument
        {
            get { return documents.Active; }
        }

        public void Quit(WdSaveOptions SaveChanges)
        {
            // No Word process was started, so there is nothing to end.
        }
    }

    public class Documents
    {
        internal Document Active;

        public Document Open(string FileName)
        {
            Active = new Document(FileName);
            return Active;
        }

        public void Close()
        {
            Active = null;
        }
    }

    public class Document
    {
        private readonly string fileName;

        internal Document(string fileName)
        {
            this.fileName = fileName;
        }

        public void SaveAs(string FileName, WdSaveFormat FileFormat)
        {
            // A Letter-size page at 96 dots per inch, with a one-inch margin.
            FixedPage page = new FixedPage { Width = 816, Height = 1056 };
            page.Children.Add(new TextBlock
            {
                Text = File.ReadAllText(fileName),
                TextWrapping = TextWrapping.Wrap,
                Width = 624,
                Margin = new Thickness(96)
            });
            Size size = new Size(page.Width, page.Height);
            page.Measure(size);
            page.Arrange(new Rect(size));

            using (XpsDocument xps = new XpsDocument(FileName, FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xps).Write(page);
            }
        }
    }
}
