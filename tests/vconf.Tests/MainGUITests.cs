/*
 * Tests the MainGUI window, opened in-process against the scratch registry that Scratch sets up
 * for Mono. Installations are simulated by creating empty version keys in a hive, and values are
 * set and read directly through the registry. Controls and private fields are reached by name with
 * Get. Modal boxes and dialogs are answered by Scratch.Answer, whose returned captions show which
 * ones appeared and in what order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace allatro.Tests
{
    public class MainGUITests
    {
        const string V33Settings = @"Software\Sage\Accounts V33\Settings";
        /// <summary>
        /// The 2016 key, which the window lists as V22.
        /// </summary>
        const string V22Settings = @"Software\Sage\Accounts 2016\Settings";

        public MainGUITests()
        {
            Scratch.Reset();
        }

        /// <summary>
        /// Creates empty version keys, since a key's presence alone is enough for the window to
        /// list that version; Close releases each handle at once.
        /// </summary>
        static void Install(RegistryKey hive, params string[] keys)
        {
            foreach (string key in keys)
            {
                hive.CreateSubKey(@"Software\Sage\" + key).Close();
            }
        }

        /// <summary>
        /// CreateSubKey makes the whole path, so a value can be set without calling Install first.
        /// </summary>
        static void SetValue(RegistryKey hive, string key, string name, string data)
        {
            using (RegistryKey settings = hive.CreateSubKey(key))
            {
                settings.SetValue(name, data);
            }
        }

        static object GetValue(RegistryKey hive, string key, string name)
        {
            using (RegistryKey settings = hive.OpenSubKey(key))
            {
                // Returns null when the key is missing, and DoNotExpandEnvironmentNames keeps any
                // %…% text literal.
                return settings?.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            }
        }

        static MainGUI Open()
        {
            MainGUI gui = new MainGUI();
            // Show, not ShowDialog, so the call returns and the test drives the window itself.
            gui.Show();
            return gui;
        }

        [Fact]
        public void StartListsEachSupportedInstallationOnceNewestFirst()
        {
            // HKLM has 2010, 2016 and V33, and HKCU has 2016 and V31: the list expects three
            // entries, with 2010 left out and 2016 shown once although it is in both hives, newest
            // first.
            Install(Registry.LocalMachine, "Accounts 2010", "Accounts 2016", "Accounts V33");
            Install(Registry.CurrentUser, "Accounts 2016", "Accounts V31");
            using (MainGUI gui = Open())
            {
                ComboBox versions = gui.Get<ComboBox>("VersionCombo");
                Assert.Equal(new[] { "Sage 50 Accounts V33", "Sage 50 Accounts V31 (2025)", "Sage 50 Accounts V22 (2016)" },
                    versions.Items.Cast<VersionData>().Select(v => v.Name));
                Assert.Equal(0, versions.SelectedIndex);
                Assert.True(versions.Enabled);
            }

            // Only V33 in HKLM is left, so the list has a single entry and the combo is disabled.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Sage");
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Sage\Accounts 2016");
            using (MainGUI gui = Open())
            {
                ComboBox versions = gui.Get<ComboBox>("VersionCombo");
                Assert.Single(versions.Items);
                Assert.False(versions.Enabled);
            }
        }

        [Fact]
        public void StartWithNoInstallationShowsTheErrorInsteadOfTheWindow()
        {
            MethodInfo main = typeof(MainGUI).Assembly.EntryPoint;
            // Invokes the program's entry point with no installations: only the error box appears,
            // OK dismisses it, and no MainGUI stays open.
            Assert.Equal(new[] { "No Installations Found" }, Scratch.Answer(() => main.Invoke(null, null), "OK"));
            Assert.Empty(Application.OpenForms.OfType<MainGUI>());
        }

        [Fact]
        public void AboutMenuItemOpensTheAboutBoxOwnedByTheWindow()
        {
            Install(Registry.LocalMachine, "Accounts V33");
            using (MainGUI gui = Open())
            {
                // Builds a window message with these numbers and passes it to the protected
                // WndProc by reflection; the test expects this to open an About box owned by the
                // window.
                object[] args = { Message.Create(gui.Handle, 274, new IntPtr(256), IntPtr.Zero) };
                typeof(MainGUI).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gui, args);

                AboutBox box = Assert.IsType<AboutBox>(Assert.Single(gui.OwnedForms));
                Assert.Contains("Version " + typeof(MainGUI).Assembly.GetName().Version, box.Get<Label>("ProductLabel").Text);
                // Clicking OK must close and dispose the box.
                box.Get<Button>("OKBtn").PerformClick();
                Assert.True(box.IsDisposed);
            }
        }

        [Fact]
        public void SelectingAVersionLoadsEachTabFromItsHive()
        {
            Install(Registry.LocalMachine, "Accounts 2016", "Accounts V33");
            // Index 0 is V33, the newest, so at first the HKCU company file and HKLM reports come
            // from V33; selecting index 1 loads the 2016 values and clears the V33 fields.
            SetValue(Registry.CurrentUser, V33Settings, "CompanyFilePath", @"U:\Company");
            SetValue(Registry.LocalMachine, V33Settings, "ReportsPath", @"S:\Reports");
            SetValue(Registry.LocalMachine, V22Settings, "DataPath", @"S:\Data");
            using (MainGUI gui = Open())
            {
                Assert.Equal(@"U:\Company", gui.Get<TextBox>("HKCUCompanyFile").Text);
                Assert.Equal(@"S:\Reports", gui.Get<TextBox>("HKLMReports").Text);
                Assert.Equal("", gui.Get<TextBox>("HKLMCompanyFile").Text);

                gui.Get<ComboBox>("VersionCombo").SelectedIndex = 1;
                Assert.Equal(@"S:\Data", gui.Get<TextBox>("HKLMData").Text);
                Assert.Equal("", gui.Get<TextBox>("HKCUCompanyFile").Text);
            }
        }

        [Fact]
        public void AHiveThatCannotBeWrittenGetsItsTabDisabledAndTheWindowGrows()
        {
            Install(Registry.LocalMachine, "Accounts 2016", "Accounts V33");
            // A file where the version's Settings key would go: Mono cannot create the key.
            string settings = Path.Combine(Scratch.Folder, "hklm", "LocalMachine", "software", "sage", "accounts 2016", "settings");
            // A file takes the place of the 2016 Settings key, so only HKLM for that version
            // cannot be written.
            File.WriteAllText(settings, "");
            using (MainGUI gui = Open())
            {
                // The height is recorded first: the unwritable version disables the HKLM tab,
                // shows its message and grows the window by 50, and going back to V33 restores
                // both.
                int height = gui.Height;
                gui.Get<ComboBox>("VersionCombo").SelectedIndex = 1;

                Assert.False(gui.Get<TextBox>("HKLMData").Enabled);
                Assert.True(gui.Get<TextBox>("HKCUData").Enabled);
                Assert.StartsWith("Unable to write registry values to HKLM hive.", gui.Get<Label>("HKLMMessage").Text);
                Assert.False(gui.Get<Label>("HKCUMessage").Visible);
                Assert.Equal(height + 50, gui.Height);

                gui.Get<ComboBox>("VersionCombo").SelectedIndex = 0;
                Assert.True(gui.Get<TextBox>("HKLMData").Enabled);
                Assert.Equal(height, gui.Height);
            }
        }

        [Fact]
        public void ApplyWritesTheFieldsToBothHives()
        {
            Install(Registry.LocalMachine, "Accounts V33");
            using (MainGUI gui = Open())
            {
                // The %APPDATA% entry is expected to be stored as ExpandString, and the plain
                // S:\Sage as String.
                gui.Get<TextBox>("HKCUData").Text = @"%APPDATA%\Sage";
                gui.Get<TextBox>("HKLMSageIni").Text = @"S:\Sage";
                Assert.Equal(new[] { "Changes Applied" }, Scratch.Answer(gui.Get<Button>("Save").PerformClick, "OK"));
                Assert.Equal(@"%APPDATA%\Sage", GetValue(Registry.CurrentUser, V33Settings, "DataPath"));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(V33Settings))
                {
                    Assert.Equal(RegistryValueKind.ExpandString, key.GetValueKind("DataPath"));
                }
                Assert.Equal(@"S:\Sage", GetValue(Registry.LocalMachine, V33Settings, "SageIniPath"));
                Assert.Equal(RegistryValueKind.String, Registry.LocalMachine.OpenSubKey(V33Settings).GetValueKind("SageIniPath"));
            }
        }

        [Fact]
        public void ApplyDeletesTheValueWhoseDeleteBoxIsTicked()
        {
            Install(Registry.LocalMachine, "Accounts V33");
            SetValue(Registry.LocalMachine, V33Settings, "ReportsPath", @"S:\Reports");
            SetValue(Registry.CurrentUser, V33Settings, "ReportsPath", @"U:\Reports");
            using (MainGUI gui = Open())
            {
                TextBox field = gui.Get<TextBox>("HKLMReports");
                CheckBox delete = gui.Get<CheckBox>("HKLMReportsDelete");
                // The delete box stays disabled while the field has text. Clearing the field lets
                // it be ticked, and typing again both unticks and disables it.
                Assert.False(delete.Enabled);
                field.Text = "";
                delete.Checked = true;
                field.Text = "S";
                Assert.False(delete.Enabled);
                Assert.False(delete.Checked);
                field.Text = "";
                delete.Checked = true;
                // Save removes only the HKLM value; the HKCU copy with the same name is untouched.
                Scratch.Answer(gui.Get<Button>("Save").PerformClick, "OK");

                Assert.Null(GetValue(Registry.LocalMachine, V33Settings, "ReportsPath"));
                Assert.Equal(@"U:\Reports", GetValue(Registry.CurrentUser, V33Settings, "ReportsPath"));
            }
        }

        [Fact]
        public void BrowseStartsAtTheFieldsPathAndFillsItWithTheChosenFolder()
        {
            // Mono's folder dialog finds a path given to it under the home folder only.
            string start = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "vconf-tests-browse");
            Directory.CreateDirectory(Path.Combine(start, "Company"));
            // The stored path is where the folder dialog is expected to start.
            SetValue(Registry.CurrentUser, V33Settings, "CompanyFilePath", start);
            Install(Registry.LocalMachine, "Accounts V33");
            try
            {
                using (MainGUI gui = Open())
                {
                    TextBox field = gui.Get<TextBox>("HKCUCompanyFile");
                    string startedAt = null;
                    // The folder dialog is modal, so PerformClick blocks; this timer ticks inside
                    // its message loop. It reads the start path from the selected node's Tag and
                    // selects the Company child. It clicks OK only if the start path matched, and
                    // Cancel otherwise, so a wrong start fails the asserts instead of hanging.
                    Timer chooser = new Timer { Interval = 100 };
                    chooser.Tick += (s, e) =>
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                        if (dialog != null)
                        {
                            chooser.Stop();
                            TreeView tree = dialog.Controls.OfType<TreeView>().First();
                            startedAt = (string)tree.SelectedNode?.Tag;
                            tree.SelectedNode?.Expand();
                            tree.SelectedNode = tree.SelectedNode?.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Company");
                            dialog.Controls.OfType<Button>().First(b => b.Text == (startedAt == start ? "OK" : "Cancel")).PerformClick();
                        }
                    };
                    chooser.Start();
                    gui.Get<Button>("HKCUCompanyFileBrowse").PerformClick();
                    chooser.Dispose();

                    Assert.Equal(start, startedAt);
                    Assert.Equal(Path.Combine(start, "Company"), field.Text);
                    // Choosing a folder must set the private bFormDirty flag.
                    Assert.True(gui.Get<bool>("bFormDirty"));
                }
            }
            finally
            {
                // The folder lies under the home folder, outside the scratch folder that Reset
                // clears, so it is removed here.
                Directory.Delete(start, true);
            }
        }

        [Fact]
        public void CloseWithUnsavedChangesAsksToSave()
        {
            Install(Registry.LocalMachine, "Accounts V33");
            // Not in a using block, because the test expects Close to dispose the window.
            MainGUI gui = Open();
            gui.Get<TextBox>("HKLMData").Text = @"S:\Data";

            // Cancel keeps the window open and saves nothing; DataPath reads as an empty string,
            // not null.
            Assert.Equal(new[] { "Save Changes" }, Scratch.Answer(gui.Close, "Cancel"));
            Assert.False(gui.IsDisposed);
            Assert.Equal("", GetValue(Registry.LocalMachine, V33Settings, "DataPath"));

            // Yes saves, shows the confirmation box and then closes the window.
            Assert.Equal(new[] { "Save Changes", "Changes Applied" }, Scratch.Answer(gui.Close, "Yes", "OK"));
            Assert.True(gui.IsDisposed);
            Assert.Equal(@"S:\Data", GetValue(Registry.LocalMachine, V33Settings, "DataPath"));

            gui = Open();
            gui.Get<TextBox>("HKLMData").Text = @"S:\Other";
            // No closes without saving, so the earlier value stays.
            Scratch.Answer(gui.Close, "No");
            Assert.True(gui.IsDisposed);
            Assert.Equal(@"S:\Data", GetValue(Registry.LocalMachine, V33Settings, "DataPath"));
        }

        [Fact]
        public void ChangingTheVersionWithUnsavedChangesAsksToSaveTheOldOne()
        {
            Install(Registry.LocalMachine, "Accounts 2016", "Accounts V33");
            using (MainGUI gui = Open())
            {
                ComboBox versions = gui.Get<ComboBox>("VersionCombo");
                TextBox field = gui.Get<TextBox>("HKLMData");
                versions.Focus();
                field.Text = @"S:\V33";

                // Cancel puts the selection back to V33 and keeps the edited text.
                Assert.Equal(new[] { "Save Changes" }, Scratch.Answer(() => versions.SelectedIndex = 1, "Cancel"));
                Assert.Equal(0, versions.SelectedIndex);
                Assert.Equal(@"S:\V33", field.Text);

                // Yes then OK saves the edit to V33 before the 2016 values load, and the 2016
                // DataPath is empty, which clears the field.
                Scratch.Answer(() => versions.SelectedIndex = 1, "Yes", "OK");
                Assert.Equal(@"S:\V33", GetValue(Registry.LocalMachine, V33Settings, "DataPath"));
                Assert.Equal("", GetValue(Registry.LocalMachine, V22Settings, "DataPath"));
                Assert.Equal("", field.Text);
            }
        }

        [Fact]
        public void TheHelpFileWithItsTableOfContentsIsBesideTheProgram()
        {
            string help = Path.Combine(Path.GetDirectoryName(typeof(MainGUI).Assembly.Location), "Citrix_Configuration_Utility.chm");
            string content = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(help));

            // A compiled help file starts with this header signature, and the .hhc name shows that
            // it carries a table of contents.
            Assert.StartsWith("ITSF", content);
            Assert.Contains(".hhc", content);
        }
    }
}
