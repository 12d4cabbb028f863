/*
 * Runs config.xml documents through ConfigXMLDocument end to end and checks the registry values in
 * both hives and the log text that results. Each case writes its document into the scratch start
 * folder and calls Run, which processes it and returns the log. The valid example is read once
 * from the example folder beside the test assembly, and each refused case is made from it by one
 * string replacement. The constructor resets the registry and start folder before each fact.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace allatro.Tests
{
    public class ConfigXMLDocumentTests
    {
        /// <summary>
        /// The Settings key path, used under both HKLM and HKCU.
        /// </summary>
        const string Settings = @"Software\Sage\Accounts 2020\Settings";
        static readonly string Example = File.ReadAllText(Path.Combine(
            Path.GetDirectoryName(typeof(ConfigXMLDocumentTests).Assembly.Location), "example", "config.xml"));

        public ConfigXMLDocumentTests()
        {
            // xUnit builds a new instance for every fact, so each one starts with an empty
            // registry and start folder.
            Scratch.Reset();
        }

        // Runs config.xml from the start folder as Program does, checks whether it reports success, and returns the log,
        // written when the document is finalized.
        static string Run(string xml, string log, bool valid)
        {
            File.WriteAllText(Path.Combine(Scratch.Start, "config.xml"), xml);
            // bValid is static, so a false left by an earlier run in the same process would carry
            // over; it is set back to true before each run.
            typeof(ConfigXMLDocument).GetField("bValid", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            string folder = Environment.CurrentDirectory;
            // The document looks for config.xml in the current directory, so the directory is
            // switched to the start folder and restored in the finally block for later tests.
            Environment.CurrentDirectory = Scratch.Start;
            try
            {
                Assert.True(new ConfigXMLDocument().XMLFileExists());
                // On a thread of its own, so that no stack still holds the document when it is collected.
                bool processed = !valid;
                // processed starts as the opposite of the expected result: if the thread throws
                // before assigning it, the Equal check below fails.
                Thread process = new Thread(() => processed = new ConfigXMLDocument().ProcessXMLFile());
                process.Start();
                process.Join();
                // Forces the finalizer that writes the log to run before the log file is read
                // below.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Equal(valid, processed);
            }
            finally
            {
                Environment.CurrentDirectory = folder;
            }
            // The log name depends on the case: vconf.log, or config.txt for a DTD failure.
            return File.ReadAllText(Path.Combine(Scratch.Start, log));
        }

        static void AssertNothingWritten()
        {
            // Reset deleted this key in both hives, so any write by a refused document would bring
            // it back and fail the check.
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\Sage"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Sage"));
        }

        [Fact]
        public void TheExampleSetsAndDeletesValuesInBothHivesAndLogsEachStep()
        {
            // Seeds an HKCU ReportsPath so that the example's delete has a value to remove, which
            // the Null check on ReportsPath proves.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Settings))
            {
                key.SetValue("ReportsPath", @"U:\Reports");
            }

            string log = Run(Example, "vconf.log", true);

            using (RegistryKey hklm = Registry.LocalMachine.OpenSubKey(Settings))
            using (RegistryKey hkcu = Registry.CurrentUser.OpenSubKey(Settings))
            {
                Assert.Equal(@"S:\Sage\Company.000\ACCDATA", hklm.GetValue("DataPath"));
                Assert.Equal(@"S:\Sage\Reports", hklm.GetValue("ReportsPath"));
                // DoNotExpandEnvironmentNames keeps %APPDATA% as written, so the check sees the
                // stored text and not the expanded path.
                Assert.Equal(@"%APPDATA%\Sage\Company.000", hkcu.GetValue("CompanyFilePath", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                Assert.Equal(RegistryValueKind.ExpandString, hkcu.GetValueKind("CompanyFilePath"));
                Assert.Null(hkcu.GetValue("ReportsPath"));
                Assert.Null(hkcu.GetValue("DataPath"));
            }
            Assert.Contains(@"XML document schema is valid", log);
            Assert.Contains(@"Saving HKLM\Software\Sage\Accounts 2020\Settings: DataPath = S:\Sage\Company.000\ACCDATA", log);
            Assert.Contains(@"Saving HKCU\Software\Sage\Accounts 2020\Settings: CompanyFilePath = %APPDATA%\Sage\Company.000", log);
            Assert.Contains(@"Deleting HKCU\Software\Sage\Accounts 2020\Settings: ReportsPath", log);
        }

        [Fact]
        public void AVersionBefore2011IsRefused()
        {
            string log = Run(Example.Replace("<version>2020</version>", "<version>2010</version>"), "vconf.log", false);

            Assert.Contains("Error: 'version' element is invalid.  Valid values are 2011 onwards.", log);
            AssertNothingWritten();
        }

        [Fact]
        public void AFileThatBreaksItsDTDOrDeletesAPathThatHoldsAValueIsRefused()
        {
            // An element the DTD does not allow makes validation fail, and that error goes to
            // config.txt instead of vconf.log.
            string log = Run(Example.Replace("<hklm>", "<hklm><unknown/>"), "config.txt", false);
            Assert.Contains("Error validating XML", log);
            AssertNothingWritten();

            // Run rewrites config.xml, and the registry is still empty because the first run wrote
            // nothing.
            log = Run(Example.Replace("<reportspath delete=\"true\"></reportspath>", "<reportspath delete=\"true\">U:\\Reports</reportspath>"), "vconf.log", false);
            Assert.Contains("Error: reportspath has been specified for deletion but contains a value.", log);
            AssertNothingWritten();
        }
    }
}
