/*
 * Shows a Word document in the viewer by having a hidden Word instance save it as an XPS file in
 * the temp folder, then displaying that package. LoadDocument picks a unique temp path and calls
 * ConvertWordToXps, which opens the source in Word, exports it, quits Word and returns the package
 * opened read-only. CloseXps disposes a package and deletes its file. The package on screen and
 * its file stay in two fields until the next successful load, or until dispatcher shutdown cleans
 * them up.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using MsWord = Microsoft.Office.Interop.Word;

namespace Controls
{
    /// <summary>
    /// Interaction logic for DocBrowser.xaml
    /// </summary>
    public partial class DocBrowser : UserControl
    {
        // The package that the viewer shows and its temp file, kept open until the next preview
        // replaces it or the program shuts down.
        private XpsDocument shownXpsPackage;
        private string shownXpsFileName;

        public DocBrowser()
        {
            InitializeComponent();
            // The lambda reads the fields when shutdown starts, so it cleans up whatever package
            // is shown at that moment, or nothing if none was ever loaded.
            Dispatcher.ShutdownStarted += (sender, e) => CloseXps(shownXpsPackage, shownXpsFileName);
        }

        public void LoadDocument(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) == false && File.Exists(fileName) == true)
            {
                XpsDocument xpsPackage = null;
                string tempXpsFileName = null;

                try
                {
                    // A fresh GUID per call keeps a new export from touching the file of the
                    // package still on screen.
                    tempXpsFileName = Path.GetTempPath() + "\\" + System.Guid.NewGuid().ToString() + ".xps";
                    xpsPackage = ConvertWordToXps(fileName, tempXpsFileName);

                    if (xpsPackage == null)
                    {
                        throw new Exception();
                    }

                    // The new document is shown before the previous package is closed, and the
                    // fields change only after that, so on any failure the earlier preview stays
                    // up and only the new temp file is removed.
                    documentviewWord.Document = xpsPackage.GetFixedDocumentSequence();
                    CloseXps(shownXpsPackage, shownXpsFileName);
                    shownXpsPackage = xpsPackage;
                    shownXpsFileName = tempXpsFileName;
                }
                catch
                {
                    CloseXps(xpsPackage, tempXpsFileName);
                    throw new Exception();
                }
            }
            else
            {
                throw new Exception();
            }

            documentviewWord.FitToWidth();

            documentviewWord.IsTabStop = false;
        }

        private XpsDocument ConvertWordToXps(string wordFilename, string xpsFilename)
        {
            MsWord.Application wordApplication = new MsWord.ApplicationClass();

            try
            {
                wordApplication.Documents.Open(wordFilename);
                wordApplication.Visible = false;
                wordApplication.WindowState = MsWord.WdWindowState.wdWindowStateMinimize;

                MsWord.Document document = wordApplication.ActiveDocument;
                document.SaveAs(xpsFilename, MsWord.WdSaveFormat.wdFormatXPS);

                return new XpsDocument(xpsFilename, FileAccess.Read);
            }
            catch (Exception excp)
            {
                throw excp;
            }
            finally
            {
                // Runs on success and on failure alike, closing the document and quitting Word
                // without saving; the returned package reads the exported file rather than Word.
                wordApplication.Documents.Close();
                ((MsWord._Application)wordApplication).Quit(MsWord.WdSaveOptions.wdDoNotSaveChanges);
            }
        }

        private static void CloseXps(XpsDocument xpsPackage, string xpsFileName)
        {
            if (xpsPackage != null)
                xpsPackage.Close();
            if (xpsFileName != null)
                File.Delete(xpsFileName);
        }
    }
}
