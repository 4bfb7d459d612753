/*
 * Drives a one-file-at-a-time renaming window over the files held by a FileRenamingManager. Each
 * file is loaded with its old name, position, suggested date, a preview where possible and a
 * guessed type. On save, the form is checked field by field and the parts are joined into a
 * hyphen-separated name passed to manager.rename. Saving or skipping moves on to the next file
 * until none remain, then a summary appears. The last valid owner is kept in a small text file so
 * it is prefilled next time.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace FileRenamingWizard
{
    /// <summary>
    /// Interaction logic for ProcessingWindow.xaml
    /// </summary>
    public partial class ProcessingWindow : Window
    {
        /// <summary>
        /// Shared with the manager for the whole session; curIndex, numFiles and files are read
        /// from it to decide which file the window shows.
        /// </summary>
        public FileRenamingManager manager;
        /// <summary>
        /// Per-user file under the roaming application data folder holding the last owner that was
        /// used in a successful rename.
        /// </summary>
        private string ownerFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\FileRenamerOwner.txt";

        public ProcessingWindow(FileRenamingManager man)
        {
            InitializeComponent();
            manager = man;
            // The value returned by getTypeIndex is used directly as a position in this array, so
            // reordering entries changes which type gets guessed. Index 0, Custom, is the one that
            // reveals txtType.
            cbxType.ItemsSource = new[] { "Custom", "Accommodation", "Admin", "Agenda", "Agreement", "Assessment", "Backgrounder", "BestPractice", "Briefing", "BriefingMinSYVEREL", "BriefingMinLabour", "BriefingDMESDC", "BriefingDMLabour", "BriefingDHSC", "BriefingADM", "BriefingSOS", "Brochure", "Budget", "BusinessCase", "BCP", "BusinessNeed", "BusinessRequirement", "Channel", "Communication", "Contract", "Correspondence", "DataAndStats", "Directive", "Enquiry", "Event", "Financial", "ForeignBenefit", "Form", "Framework", "GraphicalMaterial", "GuidelineProcedure", "HR", "Info", "InfoKit", "Inquiry", "Invoice", "Itinerary", "Legal", "List", "Log", "Manual", "MTP", "MediaAdvisory", "MediaLine", "Meeting", "Memo", "MoU", "Minutes", "Newsletter", "NewsRelease", "Outline", "Plan", "Policy", "PolicyRefMaterial", "Presentation", "Procedure", "Proposal", "Publication", "QPCard or QPNote", "QuestionandAnswers", "ROD", "Reference", "ReleaseNote", "Report", "ScenarioNote", "Schedule", "Scope", "Security", "Speech", "SpeakingNotes", "Signature", "SOMC", "Standard", "Submission", "Survey", "Systems", "Template", "TOR", "TestScript", "Training", "Transcode", "User Need", "UserRequirement", "WebUpdate", "WorkDescription", "WorkPlan", "WWW" };
            // Each option is appended straight after the date, so the first option adds no
            // language suffix.
            cbxLanguage.ItemsSource = new[] { "", "-E", "-F", "-Bil" };
            
            cbxLanguage.SelectedIndex = 0;

            // Runs before loadFile; the owner is set once here and then kept across files rather
            // than reset per file.
            txtOwner.Text = getOwner();

            loadFile();
        }
        /// <summary>
        /// Resets the per-file parts of the form; owner, version and language keep their values
        /// from the previous file.
        /// </summary>
        private void loadFile()
        {
            //load current file being renamed into window

            lblOldName.Content = manager.getOldFileName();
            // curIndex is zero-based, so the first of 5 files shows as 1/5.
            lblIndex.Content = (manager.curIndex + 1) + "/" + manager.numFiles;

            txtDate.Text = manager.getDate();

            txtDescription.Clear();

            //load preview (documents only)            
            uctrPreview.Visibility = Visibility.Hidden;
            pnlOpen.Visibility = Visibility.Hidden;
            // Unanchored pattern whose dots match any character, so it matches anywhere in the
            // name; for example, report.docx and notes.html both get the embedded preview attempt.
            if (new Regex(".doc|.txt|.htm").IsMatch(manager.getOldFileName()))
            {                
                try
                {
                    //try to load doc into client window area
                    uctrPreview.LoadDocument(manager.files[manager.curIndex]);
                    uctrPreview.Visibility = Visibility.Visible;
                }
                catch
                {
                    //if doc is not compatible it will open outside of window in Word/Wordpad
                    pnlOpen.Visibility = Visibility.Visible;
                }
            }
            else
            {
                pnlOpen.Visibility = Visibility.Visible;
            }
            //determine and update guessed task type to use for file renaming
            cbxType.SelectedIndex = -1;
            txtType.Visibility = Visibility.Hidden;            
            // Set to -1 and txtType hidden first, because the SelectionChanged handler ignores
            // index -1 and would otherwise leave the previous file's type or custom box showing
            // when no guess is found.
            try
            {                
                cbxType.SelectedIndex = manager.getTypeIndex();
            }
            catch
            {
                //nothing to guess so nothing to do!   
            }
            
            
        }
        /// <summary>
        /// Each check shows a message and returns, so nothing is renamed until every field passes,
        /// in the order shown.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string tempVersion, fileType;

            //validate form and show message box with error if form is incomplete

            if (txtOwner.Text.Length == 0)
            {
                MessageBox.Show("You must enter an owner");
                return;
            }

            if (!new Regex("^[A-Z]{1,10}$").IsMatch(txtOwner.Text))
            {
                MessageBox.Show("The owner must exclusively consist of 1-10 uppercase letters");
                return;
            }

            if (cbxType.SelectedIndex == -1)
            {
                MessageBox.Show("You must select a type from the dropdown menu");
                return;
            }

            if (cbxType.SelectedValue.Equals("Custom") && !new Regex("^[a-zA-Z0-9]+$").IsMatch(txtType.Text))
            {
                MessageBox.Show("If Custom is selected as the type then a type must be entered containing only letters and numbers (no hyphens, spaces, or accented letters)");
                return;
            }

            if (!new Regex("^[a-zA-Z0-9]+$").IsMatch(txtDescription.Text))
            {
                MessageBox.Show("A file description must be entered containing only letters and numbers (no hyphens, spaces, or accented letters)");
                return;
            }

            if (!new Regex("^[0-9]{4,}[A-Za-z]{3,}[0-9]{2,}$").IsMatch(txtDate.Text))
            {
                MessageBox.Show("Date must contain four numeric digits for the year, an abreviated month, and two more digits for the day");
                return;
            }

            // Accepts one or two digits or Final in any case; a single digit is padded below, so 7
            // becomes 07 and then V07.
            if (!new Regex(@"^(([0-9])|([0-9][0-9])|(Final))$",RegexOptions.IgnoreCase).IsMatch(txtVersion.Text))
            {
                MessageBox.Show("Version must either be a two-digit number or the word 'Final'");
                return;
            }

            if (txtVersion.Text.Length == 1)
                    txtVersion.Text = "0" + txtVersion.Text;

            //determine 'Final' or a two-digit number is used for version
            
            tempVersion = txtVersion.Text;
            // Only the Final form can be longer than two characters here, so final or FINAL is
            // written as Final.
            if (tempVersion.Length > 2)
                tempVersion = "Final";
            else
                tempVersion = "V" + tempVersion;
            //determine name of selected task type
            fileType = cbxType.SelectedValue.ToString();
            if (cbxType.SelectedValue.Equals("Custom"))
                fileType = txtType.Text;

            // For example, owner ABC, type Memo, description Budget2 and language -E give
            // ABC-Memo-Budget2-<date>-E-V07. saveOwner and moveToNext run only if rename does not
            // throw; otherwise the same file stays loaded for another try.
            try
            {
                //rename and move to next file
                manager.rename(txtOwner.Text + "-" + fileType + "-" + txtDescription.Text + "-" + txtDate.Text + cbxLanguage.SelectedValue.ToString() + "-" + tempVersion);
                saveOwner(txtOwner.Text);
                moveToNext();
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred renaming the file. The file may be open or in use by another program.");
            }
        }
        /// <summary>
        /// Falls back to the built-in default when the file is missing, unreadable or holds text
        /// that fails the same 1 to 10 uppercase letter rule used on save.
        /// </summary>
        private string getOwner()
        {
            //get owner initials from file, else just assign default LANDALOR. We don't care about errors here
            string owner;
            try
            {
                owner = File.ReadAllText(ownerFile).Trim();
            }
            catch
            {
                owner = null;
            }

            if (owner == null || !new Regex("^[A-Z]{1,10}$").IsMatch(owner))
                return "LANDALOR";
            else
                return owner;
        }
        private void saveOwner(string owner)
        {
            //write owner initials to file. We don't care about errors here
            try
            {
                File.WriteAllText(ownerFile, owner);
            }
            catch
            {
                
            }
        }
        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            //move to next file without renaming anything
            manager.skip();
            moveToNext();
        }
        /// <summary>
        /// Called after both rename and skip; the manager's hasNext decides whether another file is
        /// loaded or the window shows the renamed and skipped counts and closes.
        /// </summary>
        private void moveToNext()
        {
            //load next file if there is one, otherwise just close the window
            if (manager.hasNext)
                loadFile();
            else
            {
                MessageBox.Show(manager.numRenamed + " files have been renamed\n" + manager.numSkipped + " files have been skipped");
                this.Close();
            }
        }
        /// <summary>
        /// Starts the file at the current index with its associated program, the route offered when
        /// no embedded preview is shown.
        /// </summary>
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {            
            //open file outside of window using windows-assigned default program
            System.Diagnostics.Process.Start(manager.files[manager.curIndex]);
        }

        /// <summary>
        /// Only toggles the custom type box for a real selection; loadFile hides it itself when the
        /// selection is reset to -1.
        /// </summary>
        private void cbxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxType.SelectedIndex > -1)
            {
                if (cbxType.SelectedValue.Equals("Custom"))
                    txtType.Visibility = Visibility.Visible;
                else
                    txtType.Visibility = Visibility.Hidden;
            }
        }
    }
}
