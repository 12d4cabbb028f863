/*
 * Provides a dialog that finds installed versions of an accounts program in the registry and lets
 * the user view, edit and delete four per-version path values in both the current-user and
 * local-machine hives. The constructor scans the registry, lists the versions newest first and
 * selects the first one; the selection handler then loads each hive's values into its tab and
 * writes them straight back to test access. Edits, Browse picks and Delete ticks mark the form
 * dirty. Apply writes or deletes the values, and changing version or closing while dirty prompts
 * to save first. One shared RegistryHelper is switched between hives with Set before each group of
 * Load, Save or Delete calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace allatro
{
    /// <summary>
    /// Main window; the HKCU and HKLM tabs mirror each other control for control, so any change to
    /// one tab's layout or wiring should be repeated on the other.
    /// </summary>
    public class MainGUI : Form
    {
        // version 30 onwards can be 64-bit
        public const short PREFER64BITFROMVERSION = 30;
        // don't support version 16 and below
        public const short MINIMUM_SUPPORTED_VERSION = 17;
        // this is used to help convert year to version number
        public const short PROGRAM_VERSION_GENESIS = 1994;

        /// <summary>
        /// Set by text edits, checkbox changes and Browse picks; cleared after Apply and after a
        /// version's values are loaded. OnClosing and a version change consult it before prompting.
        /// </summary>
        bool bFormDirty = false;
        /// <summary>
        /// Version whose values the tabs currently show; a cancelled version switch restores it. It
        /// is null until the first selection, which makes sBaseRegKey empty and SelectedVersion
        /// zero.
        /// </summary>
        VersionData LastVersion;
        /// <summary>
        /// Pixels added to the form height and to each tab control's Y position when an error
        /// message must be shown above the fields.
        /// </summary>
        const int nExpandSize = 50;
        /// <summary>
        /// True while the form is grown by nExpandSize, so the height is added or removed only
        /// once.
        /// </summary>
        bool bExpanded = false;
        /// <summary>
        /// Command ID given to the About system-menu item and matched in WndProc.
        /// </summary>
        const int nAboutID = 256;
        /// <summary>
        /// Appended to every error text shown to the user, both in message boxes and in the tab
        /// message labels.
        /// </summary>
        const string sNeedAssist = "\nPlease contact your system administrator if you need assistance.";
        private IContainer components;
        private TabControl LocationsTab;
        private TabPage HKCUTab;
        private TabPage HKLMTab;
        private TextBox HKCUCompanyFile;
        private TextBox HKCUSageIni;
        private TextBox HKCUReports;
        private TextBox HKCUData;
        private Label label4;
        private Label label3;
        private Label DataLabel;
        private Label CompanyFileLabel;
        private Button HKCUSageIniBrowse;
        private Button HKCUReportsBrowse;
        private Button HKCUDataBrowse;
        private Button HKCUCompanyFileBrowse;
        private Button CloseBtn;
        private Button Save;
        private Button HKLMSageIniBrowse;
        private Button HKLMReportsBrowse;
        private Button HKLMDataBrowse;
        private Button HKLMCompanyFileBrowse;
        private TextBox HKLMSageIni;
        private TextBox HKLMReports;
        private TextBox HKLMData;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBox HKLMCompanyFile;
        private Label label9;
        private Label label10;
        private ComboBox VersionCombo;
        private Label label11;
        private CheckBox HKCUCompanyFileDelete;
        private CheckBox HKCUSageIniDelete;
        private CheckBox HKCUReportsDelete;
        private CheckBox HKCUDataDelete;
        private CheckBox HKLMSageIniDelete;
        private CheckBox HKLMReportsDelete;
        private CheckBox HKLMDataDelete;
        private CheckBox HKLMCompanyFileDelete;
        private Label HKCUMessage;
        private Label HKLMMessage;
        private Button HelpBtn;

        [DllImport("USER32", EntryPoint = "GetSystemMenu", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern    IntPtr apiGetSystemMenu (IntPtr WindowHandle, int bReset);
        [DllImport("USER32", EntryPoint = "AppendMenuW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern    int apiAppendMenu (IntPtr MenuHandle, int Flags, int NewID, string Item);

        /// <summary>
        /// True when the registry scan found at least one supported version.
        /// </summary>
        public bool IsAccountsInstalled { get { return VersionCombo.Items.Count>0; } }

        private string sBaseRegKey { get { return LastVersion?.RegistryKey ?? string.Empty; } }
        private int SelectedVersion { get { return LastVersion?.Version ?? 0; } }

        enum RelocatePosition { ToOriginalLocation, ToExpandedLocation };

        /// <summary>
        /// Adds one VersionData for each subkey under the vendor key of the given root whose name
        /// holds a year or a V number. For example, "Accounts 2012" gives 2012 - 1994 = 18, and
        /// "V24" gives 24; "Accounts 2010" gives 16 and is skipped as below
        /// MINIMUM_SUPPORTED_VERSION. A missing vendor key or any registry error ends the scan of
        /// that root with nothing further added, since the catch swallows it.
        /// </summary>
        void EnumerateInstallations(ISet<VersionData> Installs, Microsoft.Win32.RegistryKey Key)
        {
            try
            {
                Key = Key.OpenSubKey("Software\\Sage");
                foreach (var k in Key.GetSubKeyNames())
                {
                    // match registry key
                    Regex regex = new Regex(@"Accounts (\d\d\d\d)|V(\d\d)", RegexOptions.IgnoreCase);
                    Match match = regex.Match(k);
                    if (match.Success)
                    {
                        int ver = 0;
                        if (match.Groups[1].Success)
                        {
                            ver = int.Parse(match.Groups[1].Value) - PROGRAM_VERSION_GENESIS;
                        }
                        else if (match.Groups[2].Success)
                        {
                            ver = int.Parse(match.Groups[2].Value);
                        }
                        if (ver >= MINIMUM_SUPPORTED_VERSION)
                        {
                            // Only Version is set here; duplicates found under other roots are
                            // collapsed by the set's comparer.
                            Installs.Add(new VersionData{Version=ver});
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shared by every load, save and delete; its hive is switched with Set and its view with
        /// SetIs64Bit, so each call uses whatever was set last.
        /// </summary>
        RegistryHelper Reg = new RegistryHelper(RegistryHelper.RegistryHiveEnum.HKCU, false);

        /// <summary>
        /// The order here matters: every link Tag must be assigned before the first version is
        /// selected, because selecting it loads the text boxes, and both TextHasChanged and
        /// EnableTabPage read those Tags.
        /// </summary>
        public MainGUI()
        {
            InitializeComponent();
            // Reading Handle inside this call creates the window handle early, so the system menu
            // can be changed before the form is shown.
            AddAboutToSystemMenu();

            // Enumerate all accounts installation
            var Installs = new HashSet<VersionData>(new VersionDataComparer());
            // The local-machine hive is scanned through both the 32-bit and the 64-bit registry
            // views, then the current-user hive, so a version registered in any of them is listed.
            EnumerateInstallations(Installs, Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32));
            EnumerateInstallations(Installs, Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64));
            EnumerateInstallations(Installs, Microsoft.Win32.Registry.CurrentUser);

            // Each text box, its Delete checkbox and its Browse button share one ConfigControlLink
            // in Tag, so a handler can reach the whole row from whichever control raised the
            // event.
            HKCUCompanyFile.Tag = new ConfigControlLink(HKCUCompanyFile, HKCUCompanyFileDelete, HKCUCompanyFileBrowse);
            HKCUData.Tag = new ConfigControlLink(HKCUData, HKCUDataDelete, HKCUDataBrowse);
            HKCUReports.Tag = new ConfigControlLink(HKCUReports, HKCUReportsDelete, HKCUReportsBrowse);
            HKCUSageIni.Tag = new ConfigControlLink(HKCUSageIni, HKCUSageIniDelete, HKCUSageIniBrowse);
            HKCUCompanyFileDelete.Tag = HKCUCompanyFile.Tag;
            HKCUDataDelete.Tag = HKCUData.Tag;
            HKCUReportsDelete.Tag = HKCUReports.Tag;
            HKCUSageIniDelete.Tag = HKCUSageIni.Tag;
            HKCUCompanyFileBrowse.Tag = HKCUCompanyFile.Tag;
            HKCUDataBrowse.Tag = HKCUData.Tag;
            HKCUReportsBrowse.Tag = HKCUReports.Tag;
            HKCUSageIniBrowse.Tag = HKCUSageIni.Tag;

            HKLMCompanyFile.Tag = new ConfigControlLink(HKLMCompanyFile, HKLMCompanyFileDelete, HKLMCompanyFileBrowse);
            HKLMData.Tag = new ConfigControlLink(HKLMData, HKLMDataDelete, HKLMDataBrowse);
            HKLMReports.Tag = new ConfigControlLink(HKLMReports, HKLMReportsDelete, HKLMReportsBrowse);
            HKLMSageIni.Tag = new ConfigControlLink(HKLMSageIni, HKLMSageIniDelete, HKLMSageIniBrowse);
            HKLMCompanyFileDelete.Tag = HKLMCompanyFile.Tag;
            HKLMDataDelete.Tag = HKLMData.Tag;
            HKLMReportsDelete.Tag = HKLMReports.Tag;
            HKLMSageIniDelete.Tag = HKLMSageIni.Tag;
            HKLMCompanyFileBrowse.Tag = HKLMCompanyFile.Tag;
            HKLMDataBrowse.Tag = HKLMData.Tag;
            HKLMReportsBrowse.Tag = HKLMReports.Tag;
            HKLMSageIniBrowse.Tag = HKLMSageIni.Tag;

            // Newest version first, so index 0 is the highest version found.
            foreach (VersionData ver in Installs.OrderByDescending(v => v.Version))
            {
                VersionCombo.Items.Add(ver);
            }
            if (VersionCombo.Items.Count > 0)
            {
                // Setting the selection raises SelectedIndexChanged, which loads the first
                // version's values into both tabs.
                VersionCombo.SelectedItem = VersionCombo.Items[0];
            }
            if (VersionCombo.Items.Count == 1)
            {
                // With only one version there is nothing to choose, so the list is locked.
                VersionCombo.Enabled = false;
            }
        }

        public void ShowNoInstallationsMessage()
        {
            MessageBox.Show("No installations of Sage 50 Accounts have been found.\n" + sNeedAssist, "No Installations Found"
                , MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens a folder picker that starts at the path already in the row's text box and marks
        /// the form dirty only when a different folder is chosen.
        /// </summary>
        void Browse_Click(object sender, EventArgs e)
        {
            ConfigControlLink link = (ConfigControlLink)((Control)sender).Tag;
            TextBox field = link;
            FolderBrowserDialog browser = new FolderBrowserDialog();

            browser.ShowNewFolderButton = false;
            browser.RootFolder = Environment.SpecialFolder.MyComputer;
            browser.SelectedPath = field.Text;
            // Show the browser dialog
            if (browser.ShowDialog(this) == DialogResult.OK)
            {
                if (field.Text != browser.SelectedPath)
                {
                    field.Text = browser.SelectedPath;
                    bFormDirty = true;
                }
            }
        }

        /// <summary>
        /// Writes the four HKCU text boxes under the current version's key. Set is called first
        /// because the shared helper may still point at the other hive.
        /// </summary>
        void SaveHKCU()
        {
            Reg.Set(RegistryHelper.RegistryHiveEnum.HKCU);
            Reg.Save(sBaseRegKey, "CompanyFilePath", HKCUCompanyFile);
            Reg.Save(sBaseRegKey, "DataPath", HKCUData);
            Reg.Save(sBaseRegKey, "ReportsPath", HKCUReports);
            Reg.Save(sBaseRegKey, "SageIniPath", HKCUSageIni);
        }

        void SaveHKLM()
        {
            Reg.Set(RegistryHelper.RegistryHiveEnum.HKLM);
            Reg.Save(sBaseRegKey, "CompanyFilePath", HKLMCompanyFile);
            Reg.Save(sBaseRegKey, "DataPath", HKLMData);
            Reg.Save(sBaseRegKey, "ReportsPath", HKLMReports);
            Reg.Save(sBaseRegKey, "SageIniPath", HKLMSageIni);
        }

        /// <summary>
        /// Applies each tab only while its fields are enabled, since a tab whose read or write test
        /// failed has them disabled. The deletes in each tab run after that tab's save and rely on
        /// the hive SaveHKCU or SaveHKLM just set. A Delete box counts only while enabled, which
        /// means its text box is empty. The form is marked clean even after a failure, and the
        /// confirmation appears only when every step succeeded.
        /// </summary>
        void Save_Click(object sender, EventArgs e)
        {
            bool SaveSuccessful = true;
            // Save to HKCU
            if (HKCUCompanyFile.Enabled)
            {
                try
                {
                    SaveHKCU();
                }
                catch
                {
                    SaveSuccessful = false;
                    MessageBox.Show("Unable to save registry values to HKCU hive."
                        , "Registry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {
                    if (HKCUCompanyFileDelete.Enabled && HKCUCompanyFileDelete.Checked)
                        Reg.Delete(sBaseRegKey, "CompanyFilePath");
                    if (HKCUDataDelete.Enabled && HKCUDataDelete.Checked)
                        Reg.Delete(sBaseRegKey, "DataPath");
                    if (HKCUReportsDelete.Enabled && HKCUReportsDelete.Checked)
                        Reg.Delete(sBaseRegKey, "ReportsPath");
                    if (HKCUSageIniDelete.Enabled && HKCUSageIniDelete.Checked)
                        Reg.Delete(sBaseRegKey, "SageIniPath");
                }
                catch
                {
                    SaveSuccessful = false;
                    MessageBox.Show("Unable to delete registry values from HKCU hive."
                        , "Registry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Save to HKLM
            if (HKLMCompanyFile.Enabled)
            {
                try
                {
                    SaveHKLM();
                }
                catch
                {
                    SaveSuccessful = false;
                    MessageBox.Show("Unable to save registry values to HKLM hive."
                        , "Registry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {
                    if (HKLMCompanyFileDelete.Enabled && HKLMCompanyFileDelete.Checked)
                        Reg.Delete(sBaseRegKey, "CompanyFilePath");
                    if (HKLMDataDelete.Enabled && HKLMDataDelete.Checked)
                        Reg.Delete(sBaseRegKey, "DataPath");
                    if (HKLMReportsDelete.Enabled && HKLMReportsDelete.Checked)
                        Reg.Delete(sBaseRegKey, "ReportsPath");
                    if (HKLMSageIniDelete.Enabled && HKLMSageIniDelete.Checked)
                        Reg.Delete(sBaseRegKey, "SageIniPath");
                }
                catch
                {
                    SaveSuccessful = false;
                    MessageBox.Show("Unable to delete registry values from HKLM hive."
                        , "Registry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            bFormDirty = false;
            if (SaveSuccessful)
            {
                MessageBox.Show("The changes have been applied.", "Changes Applied", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns true only when the user picks Cancel. Yes saves under the version still held in
        /// LastVersion, and No discards the edits.
        /// </summary>
        bool PromptSave()
        {
            bool bCancel = false;

            switch (MessageBox.Show("Fields have been changed but not saved.\nDo you want to save the changes?", 
                "Save Changes", MessageBoxButtons.YesNoCancel))
            {
                case DialogResult.Yes :
                    Save_Click(this, new EventArgs());
                    break;
                case DialogResult.Cancel :
                    bCancel = true;
                    break;
                default :
                    break;
            }
            return bCancel;
        }

        /// <summary>
        /// A dirty form asks before closing; choosing Cancel in the prompt keeps the window open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (bFormDirty)
            {
                e.Cancel = PromptSave();
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Records the version shown before the user opens the list, so a cancelled switch can
        /// return to it.
        /// </summary>
        void VersionCombo_Enter(object sender, EventArgs e)
        {
            LastVersion = VersionCombo.SelectedItem as VersionData;
        }

        /// <summary>
        /// If the form is dirty, a Yes answer saves the edits under the previous version, because
        /// LastVersion is not yet updated. Cancel restores the old selection with this handler
        /// unhooked, so restoring it does not prompt a second time. Each hive is then loaded and
        /// written straight back; a failure in either step disables that tab and adds a line to its
        /// message.
        /// </summary>
        void VersionCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bFormDirty)
            {
                if (PromptSave())
                {
                    VersionCombo.SelectedIndexChanged -= 
                        new EventHandler(VersionCombo_SelectedIndexChanged);
                    VersionCombo.SelectedItem = LastVersion;
                    VersionCombo.SelectedIndexChanged += 
                        new EventHandler(VersionCombo_SelectedIndexChanged);
                    return;
                }
            }
            LastVersion = VersionCombo.SelectedItem as VersionData;
            bool HKCUEnabled = true;
            bool HKLMEnabled = true;
            string HKLMMsg = null;
            string HKCUMsg = null;

            // Read from HKCU
            try
            {
                // Versions from PREFER64BITFROMVERSION up use the 64-bit registry view for both
                // hives. For example, 30 selects it and 29 does not.
                Reg.SetIs64Bit(SelectedVersion >= PREFER64BITFROMVERSION);
                Reg.Set(RegistryHelper.RegistryHiveEnum.HKCU);
                Reg.Load(sBaseRegKey, "CompanyFilePath", HKCUCompanyFile);
                Reg.Load(sBaseRegKey, "DataPath", HKCUData);
                Reg.Load(sBaseRegKey, "ReportsPath", HKCUReports);
                Reg.Load(sBaseRegKey, "SageIniPath", HKCUSageIni);
            }
            catch
            {
                // Appending to a null string starts a new message, so reads and writes can each
                // add a line.
                HKCUMsg += "Unable to read registry values from HKCU hive.  ";
                HKCUEnabled = false;
            }
            try
            {
                // Writing the just-loaded values back checks that this hive is writable before the
                // user edits anything.
                SaveHKCU();
            }
            catch
            {
                HKCUMsg += "Unable to write registry values to HKCU hive.  ";
                HKCUEnabled = false;
            }
            // Read from HKLM
            try
            {
                Reg.Set(RegistryHelper.RegistryHiveEnum.HKLM);
                Reg.Load(sBaseRegKey, "CompanyFilePath", HKLMCompanyFile);
                Reg.Load(sBaseRegKey, "DataPath", HKLMData);
                Reg.Load(sBaseRegKey, "ReportsPath", HKLMReports);
                Reg.Load(sBaseRegKey, "SageIniPath", HKLMSageIni);
            }
            catch
            {
                HKLMMsg += "Unable to read registry values from HKLM hive.  ";
                HKLMEnabled = false;
            }
            try
            {
                SaveHKLM();
            }
            catch
            {
                HKLMMsg += "Unable to write registry values to HKLM hive.  ";
                HKLMEnabled = false;
            }
            EnableTabPage(HKCUTab, HKCUEnabled);
            EnableTabPage(HKLMTab, HKLMEnabled);
            // When either tab has a message, the form grows by nExpandSize, and a tab with a
            // message shows it and shifts its fields down. A tab without one hides its label and
            // moves its fields back, and the form shrinks once neither tab has a message.
            if ((HKCUMsg != HKCUMessage.Text) || (HKLMMsg != HKLMMessage.Text))
            {
                if ((HKCUMsg != null) || (HKLMMsg != null))
                {
                    if (!bExpanded)
                    {
                        Size = new Size(Size.Width, Size.Height + nExpandSize);
                        bExpanded = true;
                    }
                }
                else if ((HKCUMsg == null) && (HKLMMsg == null) && bExpanded)
                {
                    Size = new Size(Size.Width, Size.Height - nExpandSize);
                    bExpanded = false;
                }
                if (HKCUMsg != null)
                {
                    HKCUMessage.Text = HKCUMsg + sNeedAssist;
                    HKCUMessage.Visible = true;
                    RelocateTabControls(HKCUTab, RelocatePosition.ToExpandedLocation);
                }
                else
                {
                    HKCUMessage.Text = "";
                    HKCUMessage.Visible = false;
                    RelocateTabControls(HKCUTab, RelocatePosition.ToOriginalLocation);
                }
                if (HKLMMsg != null)
                {
                    HKLMMessage.Text = HKLMMsg + sNeedAssist;
                    HKLMMessage.Visible = true;
                    RelocateTabControls(HKLMTab, RelocatePosition.ToExpandedLocation);
                }
                else
                {
                    HKLMMessage.Text = "";
                    HKLMMessage.Visible = false;
                    RelocateTabControls(HKLMTab, RelocatePosition.ToOriginalLocation);
                }
            }
            // The loads above raise TextHasChanged and mark the form dirty, so the flag is cleared
            // here so that freshly loaded values are not treated as edits.
            bFormDirty = false;
        }

        /// <summary>
        /// Uses the tab's Tag as a marker: null means the fields sit in their original place, and
        /// non-null means they have been shifted. The guard makes repeated calls in the same
        /// direction do nothing. For example, a field at Y=11 moves to 61 and back to 11. The
        /// message labels stay fixed and are uncovered by the shift.
        /// </summary>
        void RelocateTabControls(TabPage tab, RelocatePosition relocate)
        {
            if ((relocate == RelocatePosition.ToOriginalLocation) && (tab.Tag == null) 
                || (relocate == RelocatePosition.ToExpandedLocation) && (tab.Tag != null))
            {
                return;
            }
            int RelocateSize = relocate == RelocatePosition.ToOriginalLocation ? -nExpandSize : nExpandSize;
            tab.Tag = relocate == RelocatePosition.ToOriginalLocation ? null : this;
            foreach (Control ctrl in tab.Controls)
            {
                if ((ctrl.Name != "HKCUMessage") && (ctrl.Name != "HKLMMessage"))
                {
                    ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y + RelocateSize);
                }
            }
        }

        /// <summary>
        /// Controls already in the requested state are left alone, and the message labels are
        /// skipped. A Delete checkbox is enabled only when its row's text box is empty, which
        /// matches the rule TextHasChanged applies.
        /// </summary>
        void EnableTabPage(TabPage tab, bool enabled)
        {
            foreach (Control ctrl in tab.Controls)
            {
                if ((ctrl.Name != "HKCUMessage")
                    && (ctrl.Name != "HKLMMessage")
                    && (ctrl.Enabled != enabled))
                {
                    ctrl.Enabled = enabled && !(ctrl is CheckBox && ((TextBox)(ConfigControlLink)ctrl.Tag).Text != "");
                }
            }
        }

        /// <summary>
        /// Allows Delete only for an empty field and clears a tick once text is entered, so a value
        /// cannot be both set and marked for deletion.
        /// </summary>
        void TextHasChanged(object sender, EventArgs e)
        {
            ConfigControlLink link = (ConfigControlLink)((Control)sender).Tag;
            TextBox field = link;
            CheckBox del = link;

            del.Enabled = (field.Text == "" ? true : false);
            if ((field.Text != "") && del.Checked)
            {
                del.Checked = false;
            }
            bFormDirty = true;
        }

        void CheckedChanged(object sender, EventArgs e)
        {
            bFormDirty = true;
        }

        /// <summary>
        /// Adds a separator and an About item carrying nAboutID to the window's system menu;
        /// nothing is added if the menu handle cannot be obtained.
        /// </summary>
        private void AddAboutToSystemMenu ()
        {
            IntPtr MenuHandle = apiGetSystemMenu(Handle, 0);
            if (MenuHandle != IntPtr.Zero)
            {
                apiAppendMenu(MenuHandle, 2048, 0, "");
                apiAppendMenu(MenuHandle, 0, nAboutID, "About...");
            }
        }

        /// <summary>
        /// Opens the About box, without blocking the form, when message 274 carries nAboutID. Every
        /// message, this one included, still goes on to the base handler.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == 274)
            {
                if (msg.WParam.ToInt32() == nAboutID)
                {
                    AboutBox box = new AboutBox();
                    box.Show(this);
                }
            }
            base.WndProc (ref msg);
        }

        /// <summary>
        /// Opens the help file at its table of contents.
        /// </summary>
        void HelpBtn_Click(object sender, EventArgs e)
        {
            Help.ShowHelp (this, "Citrix_Configuration_Utility.chm", HelpNavigator.TableOfContents);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Builds the two tabs with identical layouts and wires all eight text boxes to
        /// TextHasChanged, all eight Delete boxes to CheckedChanged and all eight Browse buttons to
        /// Browse_Click. The version list displays each VersionData through its Name member.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainGUI));
            this.LocationsTab = new System.Windows.Forms.TabControl();
            this.HKCUTab = new System.Windows.Forms.TabPage();
            this.HKCUMessage = new System.Windows.Forms.Label();
            this.HKCUSageIniDelete = new System.Windows.Forms.CheckBox();
            this.HKCUReportsDelete = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.HKCUDataDelete = new System.Windows.Forms.CheckBox();
            this.HKCUCompanyFileDelete = new System.Windows.Forms.CheckBox();
            this.HKCUSageIniBrowse = new System.Windows.Forms.Button();
            this.HKCUReportsBrowse = new System.Windows.Forms.Button();
            this.HKCUDataBrowse = new System.Windows.Forms.Button();
            this.HKCUCompanyFileBrowse = new System.Windows.Forms.Button();
            this.HKCUSageIni = new System.Windows.Forms.TextBox();
            this.HKCUReports = new System.Windows.Forms.TextBox();
            this.HKCUData = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.DataLabel = new System.Windows.Forms.Label();
            this.CompanyFileLabel = new System.Windows.Forms.Label();
            this.HKCUCompanyFile = new System.Windows.Forms.TextBox();
            this.HKLMTab = new System.Windows.Forms.TabPage();
            this.HKLMMessage = new System.Windows.Forms.Label();
            this.HKLMSageIniDelete = new System.Windows.Forms.CheckBox();
            this.HKLMReportsDelete = new System.Windows.Forms.CheckBox();
            this.HKLMDataDelete = new System.Windows.Forms.CheckBox();
            this.HKLMCompanyFileDelete = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.HKLMSageIniBrowse = new System.Windows.Forms.Button();
            this.HKLMReportsBrowse = new System.Windows.Forms.Button();
            this.HKLMDataBrowse = new System.Windows.Forms.Button();
            this.HKLMCompanyFileBrowse = new System.Windows.Forms.Button();
            this.HKLMSageIni = new System.Windows.Forms.TextBox();
            this.HKLMReports = new System.Windows.Forms.TextBox();
            this.HKLMData = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.HKLMCompanyFile = new System.Windows.Forms.TextBox();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.Save = new System.Windows.Forms.Button();
            this.VersionCombo = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.HelpBtn = new System.Windows.Forms.Button();
            this.LocationsTab.SuspendLayout();
            this.HKCUTab.SuspendLayout();
            this.HKLMTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // LocationsTab
            // 
            this.LocationsTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LocationsTab.Controls.Add(this.HKCUTab);
            this.LocationsTab.Controls.Add(this.HKLMTab);
            this.LocationsTab.Location = new System.Drawing.Point(18, 43);
            this.LocationsTab.Name = "LocationsTab";
            this.LocationsTab.SelectedIndex = 0;
            this.LocationsTab.Size = new System.Drawing.Size(530, 197);
            this.LocationsTab.TabIndex = 1;
            // 
            // HKCUTab
            // 
            this.HKCUTab.Controls.Add(this.HKCUMessage);
            this.HKCUTab.Controls.Add(this.HKCUSageIniDelete);
            this.HKCUTab.Controls.Add(this.HKCUReportsDelete);
            this.HKCUTab.Controls.Add(this.label9);
            this.HKCUTab.Controls.Add(this.HKCUDataDelete);
            this.HKCUTab.Controls.Add(this.HKCUCompanyFileDelete);
            this.HKCUTab.Controls.Add(this.HKCUSageIniBrowse);
            this.HKCUTab.Controls.Add(this.HKCUReportsBrowse);
            this.HKCUTab.Controls.Add(this.HKCUDataBrowse);
            this.HKCUTab.Controls.Add(this.HKCUCompanyFileBrowse);
            this.HKCUTab.Controls.Add(this.HKCUSageIni);
            this.HKCUTab.Controls.Add(this.HKCUReports);
            this.HKCUTab.Controls.Add(this.HKCUData);
            this.HKCUTab.Controls.Add(this.label4);
            this.HKCUTab.Controls.Add(this.label3);
            this.HKCUTab.Controls.Add(this.DataLabel);
            this.HKCUTab.Controls.Add(this.CompanyFileLabel);
            this.HKCUTab.Controls.Add(this.HKCUCompanyFile);
            this.HKCUTab.Location = new System.Drawing.Point(4, 22);
            this.HKCUTab.Name = "HKCUTab";
            this.HKCUTab.Padding = new System.Windows.Forms.Padding(3);
            this.HKCUTab.Size = new System.Drawing.Size(522, 171);
            this.HKCUTab.TabIndex = 0;
            this.HKCUTab.Text = "HKCU Locations";
            this.HKCUTab.UseVisualStyleBackColor = true;
            // 
            // HKCUMessage
            // 
            this.HKCUMessage.BackColor = System.Drawing.Color.Transparent;
            this.HKCUMessage.ForeColor = System.Drawing.SystemColors.Highlight;
            this.HKCUMessage.Location = new System.Drawing.Point(-3, 20);
            this.HKCUMessage.Name = "HKCUMessage";
            this.HKCUMessage.Size = new System.Drawing.Size(522, 32);
            this.HKCUMessage.TabIndex = 0;
            this.HKCUMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HKCUMessage.Visible = false;
            // 
            // HKCUSageIniDelete
            // 
            this.HKCUSageIniDelete.AutoSize = true;
            this.HKCUSageIniDelete.Location = new System.Drawing.Point(348, 115);
            this.HKCUSageIniDelete.Name = "HKCUSageIniDelete";
            this.HKCUSageIniDelete.Size = new System.Drawing.Size(57, 17);
            this.HKCUSageIniDelete.TabIndex = 15;
            this.HKCUSageIniDelete.Text = "Delete";
            this.HKCUSageIniDelete.UseVisualStyleBackColor = true;
            this.HKCUSageIniDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // HKCUReportsDelete
            // 
            this.HKCUReportsDelete.AutoSize = true;
            this.HKCUReportsDelete.Location = new System.Drawing.Point(348, 81);
            this.HKCUReportsDelete.Name = "HKCUReportsDelete";
            this.HKCUReportsDelete.Size = new System.Drawing.Size(57, 17);
            this.HKCUReportsDelete.TabIndex = 11;
            this.HKCUReportsDelete.Text = "Delete";
            this.HKCUReportsDelete.UseVisualStyleBackColor = true;
            this.HKCUReportsDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(0, 141);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(522, 23);
            this.label9.TabIndex = 17;
            this.label9.Text = "NOTE: HKCU settings override HKLM settings";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // HKCUDataDelete
            // 
            this.HKCUDataDelete.AutoSize = true;
            this.HKCUDataDelete.Location = new System.Drawing.Point(348, 47);
            this.HKCUDataDelete.Name = "HKCUDataDelete";
            this.HKCUDataDelete.Size = new System.Drawing.Size(57, 17);
            this.HKCUDataDelete.TabIndex = 7;
            this.HKCUDataDelete.Text = "Delete";
            this.HKCUDataDelete.UseVisualStyleBackColor = true;
            this.HKCUDataDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // HKCUCompanyFileDelete
            // 
            this.HKCUCompanyFileDelete.AutoSize = true;
            this.HKCUCompanyFileDelete.Location = new System.Drawing.Point(348, 13);
            this.HKCUCompanyFileDelete.Name = "HKCUCompanyFileDelete";
            this.HKCUCompanyFileDelete.Size = new System.Drawing.Size(57, 17);
            this.HKCUCompanyFileDelete.TabIndex = 3;
            this.HKCUCompanyFileDelete.Text = "Delete";
            this.HKCUCompanyFileDelete.UseVisualStyleBackColor = true;
            this.HKCUCompanyFileDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // HKCUSageIniBrowse
            // 
            this.HKCUSageIniBrowse.Location = new System.Drawing.Point(411, 110);
            this.HKCUSageIniBrowse.Name = "HKCUSageIniBrowse";
            this.HKCUSageIniBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKCUSageIniBrowse.TabIndex = 16;
            this.HKCUSageIniBrowse.Text = "Browse...";
            this.HKCUSageIniBrowse.UseVisualStyleBackColor = true;
            this.HKCUSageIniBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKCUReportsBrowse
            // 
            this.HKCUReportsBrowse.Location = new System.Drawing.Point(411, 74);
            this.HKCUReportsBrowse.Name = "HKCUReportsBrowse";
            this.HKCUReportsBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKCUReportsBrowse.TabIndex = 12;
            this.HKCUReportsBrowse.Text = "Browse...";
            this.HKCUReportsBrowse.UseVisualStyleBackColor = true;
            this.HKCUReportsBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKCUDataBrowse
            // 
            this.HKCUDataBrowse.Location = new System.Drawing.Point(411, 42);
            this.HKCUDataBrowse.Name = "HKCUDataBrowse";
            this.HKCUDataBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKCUDataBrowse.TabIndex = 8;
            this.HKCUDataBrowse.Text = "Browse...";
            this.HKCUDataBrowse.UseVisualStyleBackColor = true;
            this.HKCUDataBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKCUCompanyFileBrowse
            // 
            this.HKCUCompanyFileBrowse.Location = new System.Drawing.Point(411, 8);
            this.HKCUCompanyFileBrowse.Name = "HKCUCompanyFileBrowse";
            this.HKCUCompanyFileBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKCUCompanyFileBrowse.TabIndex = 4;
            this.HKCUCompanyFileBrowse.Text = "Browse...";
            this.HKCUCompanyFileBrowse.UseVisualStyleBackColor = true;
            this.HKCUCompanyFileBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKCUSageIni
            // 
            this.HKCUSageIni.Location = new System.Drawing.Point(98, 113);
            this.HKCUSageIni.Name = "HKCUSageIni";
            this.HKCUSageIni.Size = new System.Drawing.Size(235, 20);
            this.HKCUSageIni.TabIndex = 14;
            this.HKCUSageIni.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // HKCUReports
            // 
            this.HKCUReports.Location = new System.Drawing.Point(98, 79);
            this.HKCUReports.Name = "HKCUReports";
            this.HKCUReports.Size = new System.Drawing.Size(235, 20);
            this.HKCUReports.TabIndex = 10;
            this.HKCUReports.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // HKCUData
            // 
            this.HKCUData.Location = new System.Drawing.Point(98, 45);
            this.HKCUData.Name = "HKCUData";
            this.HKCUData.Size = new System.Drawing.Size(235, 20);
            this.HKCUData.TabIndex = 6;
            this.HKCUData.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Sage Ini:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Reports:";
            // 
            // DataLabel
            // 
            this.DataLabel.AutoSize = true;
            this.DataLabel.Location = new System.Drawing.Point(19, 52);
            this.DataLabel.Name = "DataLabel";
            this.DataLabel.Size = new System.Drawing.Size(33, 13);
            this.DataLabel.TabIndex = 5;
            this.DataLabel.Text = "Data:";
            // 
            // CompanyFileLabel
            // 
            this.CompanyFileLabel.AutoSize = true;
            this.CompanyFileLabel.Location = new System.Drawing.Point(19, 18);
            this.CompanyFileLabel.Name = "CompanyFileLabel";
            this.CompanyFileLabel.Size = new System.Drawing.Size(73, 13);
            this.CompanyFileLabel.TabIndex = 1;
            this.CompanyFileLabel.Text = "Company File:";
            // 
            // HKCUCompanyFile
            // 
            this.HKCUCompanyFile.Location = new System.Drawing.Point(98, 11);
            this.HKCUCompanyFile.Name = "HKCUCompanyFile";
            this.HKCUCompanyFile.Size = new System.Drawing.Size(235, 20);
            this.HKCUCompanyFile.TabIndex = 2;
            this.HKCUCompanyFile.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // HKLMTab
            // 
            this.HKLMTab.Controls.Add(this.HKLMMessage);
            this.HKLMTab.Controls.Add(this.HKLMSageIniDelete);
            this.HKLMTab.Controls.Add(this.HKLMReportsDelete);
            this.HKLMTab.Controls.Add(this.HKLMDataDelete);
            this.HKLMTab.Controls.Add(this.HKLMCompanyFileDelete);
            this.HKLMTab.Controls.Add(this.label10);
            this.HKLMTab.Controls.Add(this.HKLMSageIniBrowse);
            this.HKLMTab.Controls.Add(this.HKLMReportsBrowse);
            this.HKLMTab.Controls.Add(this.HKLMDataBrowse);
            this.HKLMTab.Controls.Add(this.HKLMCompanyFileBrowse);
            this.HKLMTab.Controls.Add(this.HKLMSageIni);
            this.HKLMTab.Controls.Add(this.HKLMReports);
            this.HKLMTab.Controls.Add(this.HKLMData);
            this.HKLMTab.Controls.Add(this.label5);
            this.HKLMTab.Controls.Add(this.label6);
            this.HKLMTab.Controls.Add(this.label7);
            this.HKLMTab.Controls.Add(this.label8);
            this.HKLMTab.Controls.Add(this.HKLMCompanyFile);
            this.HKLMTab.Location = new System.Drawing.Point(4, 22);
            this.HKLMTab.Name = "HKLMTab";
            this.HKLMTab.Padding = new System.Windows.Forms.Padding(3);
            this.HKLMTab.Size = new System.Drawing.Size(522, 171);
            this.HKLMTab.TabIndex = 1;
            this.HKLMTab.Text = "HKLM Locations";
            this.HKLMTab.UseVisualStyleBackColor = true;
            // 
            // HKLMMessage
            // 
            this.HKLMMessage.BackColor = System.Drawing.Color.Transparent;
            this.HKLMMessage.ForeColor = System.Drawing.SystemColors.Highlight;
            this.HKLMMessage.Location = new System.Drawing.Point(-3, 20);
            this.HKLMMessage.Name = "HKLMMessage";
            this.HKLMMessage.Size = new System.Drawing.Size(522, 32);
            this.HKLMMessage.TabIndex = 0;
            this.HKLMMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HKLMMessage.Visible = false;
            // 
            // HKLMSageIniDelete
            // 
            this.HKLMSageIniDelete.AutoSize = true;
            this.HKLMSageIniDelete.Location = new System.Drawing.Point(348, 115);
            this.HKLMSageIniDelete.Name = "HKLMSageIniDelete";
            this.HKLMSageIniDelete.Size = new System.Drawing.Size(57, 17);
            this.HKLMSageIniDelete.TabIndex = 15;
            this.HKLMSageIniDelete.Text = "Delete";
            this.HKLMSageIniDelete.UseVisualStyleBackColor = true;
            this.HKLMSageIniDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // HKLMReportsDelete
            // 
            this.HKLMReportsDelete.AutoSize = true;
            this.HKLMReportsDelete.Location = new System.Drawing.Point(348, 81);
            this.HKLMReportsDelete.Name = "HKLMReportsDelete";
            this.HKLMReportsDelete.Size = new System.Drawing.Size(57, 17);
            this.HKLMReportsDelete.TabIndex = 11;
            this.HKLMReportsDelete.Text = "Delete";
            this.HKLMReportsDelete.UseVisualStyleBackColor = true;
            this.HKLMReportsDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // HKLMDataDelete
            // 
            this.HKLMDataDelete.AutoSize = true;
            this.HKLMDataDelete.Location = new System.Drawing.Point(348, 47);
            this.HKLMDataDelete.Name = "HKLMDataDelete";
            this.HKLMDataDelete.Size = new System.Drawing.Size(57, 17);
            this.HKLMDataDelete.TabIndex = 7;
            this.HKLMDataDelete.Text = "Delete";
            this.HKLMDataDelete.UseVisualStyleBackColor = true;
            this.HKLMDataDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // HKLMCompanyFileDelete
            // 
            this.HKLMCompanyFileDelete.AutoSize = true;
            this.HKLMCompanyFileDelete.Location = new System.Drawing.Point(348, 13);
            this.HKLMCompanyFileDelete.Name = "HKLMCompanyFileDelete";
            this.HKLMCompanyFileDelete.Size = new System.Drawing.Size(57, 17);
            this.HKLMCompanyFileDelete.TabIndex = 3;
            this.HKLMCompanyFileDelete.Text = "Delete";
            this.HKLMCompanyFileDelete.UseVisualStyleBackColor = true;
            this.HKLMCompanyFileDelete.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(0, 141);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(522, 23);
            this.label10.TabIndex = 17;
            this.label10.Text = "NOTE: HKCU settings override HKLM settings";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // HKLMSageIniBrowse
            // 
            this.HKLMSageIniBrowse.Location = new System.Drawing.Point(411, 110);
            this.HKLMSageIniBrowse.Name = "HKLMSageIniBrowse";
            this.HKLMSageIniBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKLMSageIniBrowse.TabIndex = 16;
            this.HKLMSageIniBrowse.Text = "Browse...";
            this.HKLMSageIniBrowse.UseVisualStyleBackColor = true;
            this.HKLMSageIniBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKLMReportsBrowse
            // 
            this.HKLMReportsBrowse.Location = new System.Drawing.Point(411, 74);
            this.HKLMReportsBrowse.Name = "HKLMReportsBrowse";
            this.HKLMReportsBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKLMReportsBrowse.TabIndex = 12;
            this.HKLMReportsBrowse.Text = "Browse...";
            this.HKLMReportsBrowse.UseVisualStyleBackColor = true;
            this.HKLMReportsBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKLMDataBrowse
            // 
            this.HKLMDataBrowse.Location = new System.Drawing.Point(411, 42);
            this.HKLMDataBrowse.Name = "HKLMDataBrowse";
            this.HKLMDataBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKLMDataBrowse.TabIndex = 8;
            this.HKLMDataBrowse.Text = "Browse...";
            this.HKLMDataBrowse.UseVisualStyleBackColor = true;
            this.HKLMDataBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKLMCompanyFileBrowse
            // 
            this.HKLMCompanyFileBrowse.Location = new System.Drawing.Point(411, 8);
            this.HKLMCompanyFileBrowse.Name = "HKLMCompanyFileBrowse";
            this.HKLMCompanyFileBrowse.Size = new System.Drawing.Size(75, 23);
            this.HKLMCompanyFileBrowse.TabIndex = 4;
            this.HKLMCompanyFileBrowse.Text = "Browse...";
            this.HKLMCompanyFileBrowse.UseVisualStyleBackColor = true;
            this.HKLMCompanyFileBrowse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // HKLMSageIni
            // 
            this.HKLMSageIni.Location = new System.Drawing.Point(98, 113);
            this.HKLMSageIni.Name = "HKLMSageIni";
            this.HKLMSageIni.Size = new System.Drawing.Size(235, 20);
            this.HKLMSageIni.TabIndex = 14;
            this.HKLMSageIni.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // HKLMReports
            // 
            this.HKLMReports.Location = new System.Drawing.Point(98, 79);
            this.HKLMReports.Name = "HKLMReports";
            this.HKLMReports.Size = new System.Drawing.Size(235, 20);
            this.HKLMReports.TabIndex = 10;
            this.HKLMReports.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // HKLMData
            // 
            this.HKLMData.Location = new System.Drawing.Point(98, 45);
            this.HKLMData.Name = "HKLMData";
            this.HKLMData.Size = new System.Drawing.Size(235, 20);
            this.HKLMData.TabIndex = 6;
            this.HKLMData.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Sage Ini:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 86);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Reports:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Data:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Company File:";
            // 
            // HKLMCompanyFile
            // 
            this.HKLMCompanyFile.Location = new System.Drawing.Point(98, 11);
            this.HKLMCompanyFile.Name = "HKLMCompanyFile";
            this.HKLMCompanyFile.Size = new System.Drawing.Size(235, 20);
            this.HKLMCompanyFile.TabIndex = 2;
            this.HKLMCompanyFile.TextChanged += new System.EventHandler(this.TextHasChanged);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseBtn.Location = new System.Drawing.Point(18, 246);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 3;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // Save
            // 
            this.Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Save.Location = new System.Drawing.Point(469, 246);
            this.Save.Name = "Save";
            this.Save.Size = new System.Drawing.Size(75, 23);
            this.Save.TabIndex = 5;
            this.Save.Text = "Apply";
            this.Save.UseVisualStyleBackColor = true;
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // VersionCombo
            // 
            this.VersionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VersionCombo.FormattingEnabled = true;
            this.VersionCombo.Location = new System.Drawing.Point(80, 12);
            this.VersionCombo.Name = "VersionCombo";
            this.VersionCombo.Size = new System.Drawing.Size(180, 21);
            this.VersionCombo.TabIndex = 1;
            this.VersionCombo.SelectedIndexChanged += new System.EventHandler(this.VersionCombo_SelectedIndexChanged);
            this.VersionCombo.Enter += new System.EventHandler(this.VersionCombo_Enter);
            this.VersionCombo.DisplayMember = "Name";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(45, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Version:";
            // 
            // HelpBtn
            // 
            this.HelpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.HelpBtn.Location = new System.Drawing.Point(99, 246);
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.Size = new System.Drawing.Size(75, 23);
            this.HelpBtn.TabIndex = 4;
            this.HelpBtn.Text = "Help";
            this.HelpBtn.UseVisualStyleBackColor = true;
            this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // MainGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 282);
            this.Controls.Add(this.HelpBtn);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.VersionCombo);
            this.Controls.Add(this.Save);
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.LocationsTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("Sage.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainGUI";
            this.Text = "Sage 50 Accounts Virtualisation Configuration Tool";
            this.LocationsTab.ResumeLayout(false);
            this.HKCUTab.ResumeLayout(false);
            this.HKCUTab.PerformLayout();
            this.HKLMTab.ResumeLayout(false);
            this.HKLMTab.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
