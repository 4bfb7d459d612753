/*
 * Collects files dropped onto the window, walking into any dropped folders, then hands them to a
 * ProcessingWindow through a new FileRenamingManager and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;

namespace FileRenamingWizard
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		public List<string> files = new List<string>();

		public MainWindow()
		{
			InitializeComponent();
			AllowDrop = true;
			DragEnter += new DragEventHandler(MainWindow_DragEnter);
			Drop += new DragEventHandler(MainWindow_DragDrop);
		}

		void MainWindow_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effects = DragDropEffects.Copy;
		}

		void MainWindow_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Open selected documents
				string[] fileNames = e.Data.GetData(DataFormats.FileDrop) as string[];

				foreach (string fileName in fileNames)
				{
					// Paths containing Thumbs.db anywhere are left out, both here and in folder
					// walks.
					if (Directory.Exists(fileName))
					{
						this.GetFilesFromDirectory(fileName);
					}
					else if (!fileName.Contains("Thumbs.db"))
					{
						files.Add(fileName);
					}
				}
                
                // Only a drop that yields at least one file moves on; otherwise the window stays
                // open for another drop.
                if (files.Count > 0)
                {
                    new ProcessingWindow(new FileRenamingManager(files.ToArray())).Show();
                    this.Close();
                }
			}
		}

		/// <summary>
		/// Adds a folder's files, then recurses into each subfolder. An exception is written to
		/// debug output and ends the walk of that folder only, keeping any files already added.
		/// </summary>
		void GetFilesFromDirectory(string directory)
		{
			try {
				// Get files in the directory
				foreach (String currentFile in Directory.GetFiles(directory)) {
					if (!currentFile.Contains("Thumbs.db"))
						files.Add(currentFile);
				}

				// Get inside each folder
				foreach (String subdirectory in Directory.GetDirectories(directory)) {
					GetFilesFromDirectory(subdirectory);
				}
			} catch (Exception e) {
				System.Diagnostics.Debug.WriteLine(e.Message);
			}
		}
	}
}
