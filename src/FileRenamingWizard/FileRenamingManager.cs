/*
 * Steps through a fixed list of file paths one at a time, renaming or skipping the current file
 * and counting each outcome. curIndex marks the current file, rename and skip both advance it, and
 * hasNext tells when the list is used up. getOldFileName, getDate and getTypeIndex read the
 * current file to offer parts for a new name: its name, its creation time as text, and the
 * position of the first document-type pattern its name matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace FileRenamingWizard
{
	public class FileRenamingManager
	{
		private string[] _files;
		private int _curIndex;
		private int _numRenamed;
		private int _numSkipped;

		public string[] files {
			get { return _files; }
			set { _files = value; }
		}

		public int curIndex {
			get { return _curIndex; }
			set { _curIndex = value; }
		}

		public int numRenamed {
			get { return _numRenamed; }
			set { _numRenamed = value; }
		}

		public int numSkipped {
			get { return _numSkipped; }
			set { _numSkipped = value; }
		}

		/// <summary>
		/// Becomes false once every file has been renamed or skipped; getOldFileName, getDate,
		/// getTypeIndex and rename all index files[curIndex], so they need this to be true first.
		/// </summary>
		public bool hasNext {
			get {
				return curIndex < files.Length;
			}
		}

		public int numFiles {
			get {
				return files.Length;
			}
		}

		public FileRenamingManager(string[] files)
		{
			// Set the files in the folder
			this.files = files;
			curIndex = 0;
			numRenamed = 0;
			numSkipped = 0;
		}

		/// <summary>
		/// Keeps the folder part up to and including the last backslash, plus the original
		/// extension, so C:\Docs\a.doc with newName Minutes becomes C:\Docs\Minutes.doc. If
		/// File.Move throws, the counter and index are left unchanged and the same file stays
		/// current.
		/// </summary>
		public void rename(string newName)
		{
			// Rename file as requested
			File.Move(files[curIndex], files[curIndex].Substring(0, files[curIndex].LastIndexOf("\\") + 1) + newName + Path.GetExtension(files[curIndex]));
			// Increment data
			numRenamed++;
			// Move forward to next index
			curIndex++;
		}

		public void skip()
		{
			// Increment data
			numSkipped++;
			// Move forward to next index
			curIndex++;
		}

		public string getOldFileName()
		{
			return files[curIndex].Substring(files[curIndex].LastIndexOf("\\") + 1);
		}

		/// <summary>
		/// Formats the time as a four-digit year, an abbreviated month name and a two-digit day
		/// with no separators; if reading the time throws, the literal text Date is returned
		/// instead.
		/// </summary>
		public string getDate()
		{
			try {
				return File.GetCreationTime(files[curIndex]).ToString("yyyyMMMdd");
			} catch (Exception) {
				return "Date";
			}
		}

		/// <summary>
		/// Patterns are tried in list order as case-insensitive regular expressions against the
		/// current file name, and the first match wins; the second array repeats the first, so
		/// Array.IndexOf returns the matched pattern's position. For Weekly Agenda.docx nothing
		/// before Agenda matches, giving 3. Because entries are regexes, Presentation|(pptx?$) also
		/// matches any name ending in ppt or pptx. The result is -1 when no pattern matches.
		/// </summary>
		public int getTypeIndex()
		{
			foreach (string typePattern in new string[] {"ThisIsJustAPlaceholderForCustom", "Accommodation", "Administration", "Agenda", "Agreement", "Assessment", "Backgrounder", "Best Practice", "Briefing", "Briefing Minister SYVEREL", "Briefing Minister Labour", "Briefing Deputy Minister SYVEREL", "Briefing Deputy Minister Labour", "Briefing Deputy Head Service Canada", "Briefing Assistant Deputy Minister", "Briefing – SOS", "Brochure", "Budget", "Business Case", "Business Continuity Plan", "Business Need", "Business Requirement", "Channel", "Communication", "Contract", "Correspondence", "Data and Statistics", "Directive", "Enquiry", "Event", "Financial", "Foreign Benefit", "Form", "Framework", "Graphical Material", "Guideline and Procedure", "Human Resources", "Information", "Information Kit", "Inquiry", "Invoice", "Itinerary", "Legal", "List", "Log", "Manual", "Medium Term Planning", "Media Advisory", "Media Line", "Meeting", "Memorandum", "Memorandum Of Understanding", "Minutes", "Newsletter", "News Release", "Outline", "Plan", "Policy", "Policy Reference Material", "Presentation|(pptx?$)", "Procedure", "Proposal", "Publication", "Question Period Card or Note", "Questions and Answers", "Record Of Decision", "Reference", "Release Note", "Report", "Scenario Note", "Schedule", "Scope", "Security", "Speech", "Speaking Notes", "Signature", "Statement Of Merit", "Standard", "Submission", "Survey", "Systems", "Template", "Terms Of Reference", "Test Script", "Training", "Transcode", "User Need", "User Requirement", "Web Update", "Work Description", "Work Plan", "World Wide Web"}) {
				if (Regex.IsMatch(getOldFileName(), typePattern, RegexOptions.IgnoreCase))
					return Array.IndexOf(new string[] {"ThisIsJustAPlaceholderForCustom", "Accommodation", "Administration", "Agenda", "Agreement", "Assessment", "Backgrounder", "Best Practice", "Briefing", "Briefing Minister SYVEREL", "Briefing Minister Labour", "Briefing Deputy Minister SYVEREL", "Briefing Deputy Minister Labour", "Briefing Deputy Head Service Canada", "Briefing Assistant Deputy Minister", "Briefing – SOS", "Brochure", "Budget", "Business Case", "Business Continuity Plan", "Business Need", "Business Requirement", "Channel", "Communication", "Contract", "Correspondence", "Data and Statistics", "Directive", "Enquiry", "Event", "Financial", "Foreign Benefit", "Form", "Framework", "Graphical Material", "Guideline and Procedure", "Human Resources", "Information", "Information Kit", "Inquiry", "Invoice", "Itinerary", "Legal", "List", "Log", "Manual", "Medium Term Planning", "Media Advisory", "Media Line", "Meeting", "Memorandum", "Memorandum Of Understanding", "Minutes", "Newsletter", "News Release", "Outline", "Plan", "Policy", "Policy Reference Material", "Presentation|(pptx?$)", "Procedure", "Proposal", "Publication", "Question Period Card or Note", "Questions and Answers", "Record Of Decision", "Reference", "Release Note", "Report", "Scenario Note", "Schedule", "Scope", "Security", "Speech", "Speaking Notes", "Signature", "Statement Of Merit", "Standard", "Submission", "Survey", "Systems", "Template", "Terms Of Reference", "Test Script", "Training", "Transcode", "User Need", "User Requirement", "Web Update", "Work Description", "Work Plan", "World Wide Web"}, typePattern);
			}
			return -1;
		}
	}
}
