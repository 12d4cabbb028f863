/*
 * Reads config.xml from the working directory in two passes, first only to validate it against its
 * DTD and then to walk its nodes, and writes the path settings it finds into the registry. A stack
 * of open element names decides what each attribute and text node means, while the current hive of
 * Reg, switched by hklm and hkcu elements, selects which slot of each two-slot array is filled.
 * After the version element is checked, SaveRegistry runs once for HKLM and once for HKCU, saving
 * or deleting each value. Log lines are buffered in memory and only written to the log file when
 * FlushLog runs, which the finalizer triggers.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

namespace allatro
{
    class ConfigXMLDocument
    {
        /// <summary>
        /// Static, so ValidationError can clear it from its handler; it is also the value
        /// ProcessXMLFile returns.
        /// </summary>
        private static bool bValid = true;
        /// <summary>
        /// Starts on the HKLM hive; its current hive is changed while parsing and again before each
        /// save.
        /// </summary>
        private RegistryHelper Reg = new RegistryHelper(RegistryHelper.RegistryHiveEnum.HKLM, false);
        private const string sXMLFile = "config.xml";
        private const string sDefaultLogFile = "config.txt";
        /// <summary>
        /// Replaced by the text of a logfile element after trimming and expanding environment
        /// variables such as %TEMP%; a blank value falls back to the default name.
        /// </summary>
        private string sLogFile = sDefaultLogFile;
        /// <summary>
        /// Taken from the first attribute of a logfile element. Once false, LogMessage stops
        /// buffering and FlushLog writes nothing, so even the lines buffered before the attribute
        /// was read are never written.
        /// </summary>
        private bool bLogEnabled = true;
        /// <summary>
        /// Buffer of timestamped lines waiting for FlushLog; it is cleared only after a successful
        /// append.
        /// </summary>
        private string sLogMessages = "";
        /// <summary>
        /// Set only by the finalizer, after which every LogMessage call writes straight through to
        /// the file.
        /// </summary>
        private bool bFlushLog = false;

        /// <summary>
        /// Each path array has two slots indexed through Reg, so a value read while an hklm element
        /// is open lands in a different slot from one read under hkcu; a slot that stays null means
        /// the setting is left alone for that hive.
        /// </summary>
        private Array CompanyFilePath = Array.CreateInstance(typeof(string), 2);
        private Array SageIniPath = Array.CreateInstance(typeof(string), 2);
        private Array DataPath = Array.CreateInstance(typeof(string), 2);
        private Array ReportsPath = Array.CreateInstance(typeof(string), 2);

        /// <summary>
        /// Delete flags start false in both slots and are set from the first attribute of the
        /// matching path element.
        /// </summary>
        private Array DeleteCompanyFilePath = Array.CreateInstance(typeof(bool), 2);
        private Array DeleteSageIniPath = Array.CreateInstance(typeof(bool), 2);
        private Array DeleteDataPath = Array.CreateInstance(typeof(bool), 2);
        private Array DeleteReportsPath = Array.CreateInstance(typeof(bool), 2);
        /// <summary>
        /// Text of the version element; it becomes part of the registry key path and must be a
        /// four-digit number.
        /// </summary>
        private string sVersion;


        /// <summary>
        /// The path is relative, so the check is made against the process's current directory.
        /// </summary>
        public bool XMLFileExists()
        {
            return File.Exists(sXMLFile);
        }

        public bool ProcessXMLFile()
        {
            // DTD processing is allowed and validated, so the document must carry a DTD; any
            // validation error reaches ValidationError, which throws.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ProhibitDtd = false;
            settings.ValidationType = ValidationType.DTD;
            settings.ValidationEventHandler += ValidationError;

            try
            {
                LogMessage(new string('-', 80));
                LogMessage("Start");
                LogMessage(new string('-', 80));
                LogMessage("Loading config.xml");

                // The first pass reads to the end only to trigger validation, and the loop stops
                // early once bValid is false.
                XmlReader XMLRdr = XmlReader.Create(sXMLFile, settings);
                LogMessage("Validating XML document schema");
                XMLRdr.Read();
                do { } while (XMLRdr.Read() && bValid);

                LogMessage("XML document schema is valid");

                // A fresh reader starts the second pass from the beginning, since the first reader
                // has already been consumed.
                XMLRdr = XmlReader.Create(sXMLFile, settings);
                Stack oStack = new Stack();
                // The sentinel keeps Peek from throwing on an empty stack, which the outer catch
                // would otherwise report as a failure.
                oStack.Push("{empty}");


                short iVersion = 0;
                // The first node is read and skipped before the loop; the loop's own Read then
                // moves to each later node.
                XMLRdr.Read();
                while (XMLRdr.Read())
                {
                    XMLRdr.MoveToElement();
                    switch (XMLRdr.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (XMLRdr.Name)
                            {
                                // Only the hive changes here; the element name is still pushed
                                // below so that its matching end element pops it.
                                case "hklm":
                                    Reg.Set(RegistryHelper.RegistryHiveEnum.HKLM);
                                    break;
                                case "hkcu":
                                    Reg.Set(RegistryHelper.RegistryHiveEnum.HKCU);
                                    break;
                            }
                            oStack.Push(XMLRdr.Name);

                            if (XMLRdr.HasAttributes)
                            {
                                // Only the first attribute is read, whatever its name, and its
                                // meaning comes from the element that was just pushed.
                                XMLRdr.MoveToAttribute(0);
                                switch (oStack.Peek().ToString())
                                {                                                                       
                                    case "logfile":
                                        bLogEnabled = ToBool(XMLRdr.Value);
                                        break;
                                    case "companyfilepath":
                                        DeleteCompanyFilePath.SetValue(ToBool(XMLRdr.Value), Reg);
                                        break;
                                    case "sageinipath":
                                        DeleteSageIniPath.SetValue(ToBool(XMLRdr.Value), Reg);
                                        break;
                                    case "companydatapath":
                                        DeleteDataPath.SetValue(ToBool(XMLRdr.Value), Reg);
                                        break;
                                    case "reportspath":
                                        DeleteReportsPath.SetValue(ToBool(XMLRdr.Value), Reg);
                                        break;
                                }
                            }

                            break;

                        case XmlNodeType.EndElement:
                            switch (oStack.Peek().ToString())
                            {
                                // There are unexplained issues with the framework deciding that a null, but set, 
                                // element isn't equal to a string.Empty as per the MSDN documentation, so these cases
                                // are protected against.
                                case "companyfilepath":
                                    // For example, a companyfilepath element with a true delete
                                    // attribute and no text leaves the slot null, so it becomes an
                                    // empty string and is later deleted. The same element with
                                    // text and the delete flag throws, and with text but no flag
                                    // the text is kept.
                                    if (CompanyFilePath.GetValue(Reg) == null)
                                        CompanyFilePath.SetValue(string.Empty, Reg);
                                    else if ((bool)DeleteCompanyFilePath.GetValue(Reg))
                                    {
                                        throw new System.InvalidOperationException("Error: " + oStack.Peek().ToString() + " has been specified for deletion but contains a value."
                                                                                   + "  To correct, set " + oStack.Peek().ToString()
                                                                                   + " to a blank element or remove the delete attribute.");
                                    }
                                    break;
                                case "sageinipath":
                                    if (SageIniPath.GetValue(Reg) == null)
                                        SageIniPath.SetValue(string.Empty, Reg);
                                    else if ((bool)DeleteSageIniPath.GetValue(Reg))
                                    {
                                        throw new System.InvalidOperationException("Error: " + oStack.Peek().ToString() + " has been specified for deletion but contains a value."
                                                                                   + "  To correct, set " + oStack.Peek().ToString()
                                                                                   + " to a blank element or remove the delete attribute.");
                                    }
                                    break;
                                case "companydatapath":
                                    if (DataPath.GetValue(Reg) == null)
                                        DataPath.SetValue(string.Empty, Reg);
                                    else if ((bool)DeleteDataPath.GetValue(Reg))
                                    {
                                        throw new System.InvalidOperationException("Error: " + oStack.Peek().ToString() + " has been specified for deletion but contains a value."
                                                                                   + "  To correct, set " + oStack.Peek().ToString()
                                                                                   + " to a blank element or remove the delete attribute.");
                                    }
                                    break;
                                case "reportspath":
                                    if (ReportsPath.GetValue(Reg) == null)
                                        ReportsPath.SetValue(string.Empty, Reg);
                                    else if ((bool)DeleteReportsPath.GetValue(Reg))
                                    {
                                        throw new System.InvalidOperationException("Error: " + oStack.Peek().ToString() + " has been specified for deletion but contains a value."
                                                                                   + "  To correct, set " + oStack.Peek().ToString()
                                                                                   + " to a blank element or remove the delete attribute.");
                                    }
                                    break;
                            }
                            // The pop pairs with the push on the start element, so Peek always
                            // names the innermost open element.
                            oStack.Pop();
                            break;

                        case XmlNodeType.Text:
                            switch (oStack.Peek().ToString())
                            {
                                case "version":
                                    // Stored as read; it is checked only after the whole document
                                    // has been walked.
                                    sVersion = XMLRdr.Value;
                                    break;
                                case "logfile":
                                    sLogFile = XMLRdr.Value;
                                    sLogFile = sLogFile.Trim();
                                    // A logfile element holding only whitespace reverts to the
                                    // default file name.
                                    if (sLogFile.Length == 0)
                                        sLogFile = sDefaultLogFile;

                                    sLogFile = Environment.ExpandEnvironmentVariables(sLogFile);
                                    break;
                                case "companyfilepath":
                                    // If an element yields several text nodes, each overwrites the
                                    // slot, so the last one wins.
                                    CompanyFilePath.SetValue(XMLRdr.Value, Reg);
                                    break;
                                case "sageinipath":
                                    SageIniPath.SetValue(XMLRdr.Value , Reg);
                                    break;
                                case "companydatapath":
                                    DataPath.SetValue(XMLRdr.Value, Reg);
                                    break;
                                case "reportspath":
                                    ReportsPath.SetValue(XMLRdr.Value, Reg);
                                    break;
                            }
                            break;
                    }
                }

                // Rejects a missing version, any length other than four characters, non-numbers,
                // and any value whose offset from PROGRAM_VERSION_GENESIS is below
                // MINIMUM_SUPPORTED_VERSION. A valid version also decides 64-bit registry use, by
                // comparing the same offset with PREFER64BITFROMVERSION.
                if ((sVersion == null) || (sVersion.Length != 4) || !Int16.TryParse(sVersion, out iVersion) || (iVersion - MainGUI.PROGRAM_VERSION_GENESIS < MainGUI.MINIMUM_SUPPORTED_VERSION))
                    throw new System.InvalidOperationException("Error: \'version\' element is invalid.  Valid values are 2011 onwards.");
                else
                    Reg.SetIs64Bit((iVersion - MainGUI.PROGRAM_VERSION_GENESIS >= MainGUI.PREFER64BITFROMVERSION));

                // Each hive is saved in its own try, so a failure writing HKLM is logged and HKCU
                // is still attempted.
                try
                {
                    Reg.Set(RegistryHelper.RegistryHiveEnum.HKLM);
                    SaveRegistry();
                }
                catch { LogMessage("Error: Unable to save registry values to HKLM"); }

                try
                {
                    Reg.Set(RegistryHelper.RegistryHiveEnum.HKCU);
                    SaveRegistry();
                }
                catch { LogMessage("Error: Unable to save registry values to HKCU"); }

            }
            catch (XmlException ex)
            {
                LogMessage("Error in XML file: " + ex.Message);
                bValid = false;
            }
            catch (FileNotFoundException ex)
            {
                LogMessage("Error file not found: " + ex.Message);
                bValid = false;
            }
            catch (InvalidOperationException ex)
            {
                // Covers the version and delete-with-value errors thrown above as well as the
                // validation errors thrown by ValidationError.
                LogMessage(ex.Message);
                bValid = false;
            }
            // Returns the static flag, so the result stays false after any earlier failure.
            return bValid;
        }

        /// <summary>
        /// The match ignores case; any text other than true or false, such as yes or 1, yields
        /// false.
        /// </summary>
        private static bool ToBool(string s)
        {
            bool ret = false;
            switch (s.ToLower())
            {
                case "true":
                    ret = true;
                    break;
                case "false":
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Clearing the flag and throwing stops the pass at the first error; the exception leaves
        /// the reader's Read and is handled in ProcessXMLFile.
        /// </summary>
        private void ValidationError(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            ConfigXMLDocument.bValid = false;
            throw new System.InvalidOperationException("Error validating XML: " + e.Message);
        }

        /// <summary>
        /// Saves when data is present and no deletion is requested, and deletes when it is
        /// requested. When the data is null and no deletion is requested, as for a path element
        /// that never appeared under the current hive, it does nothing. An empty string still
        /// counts as data and is saved.
        /// </summary>
        private void LogAndSaveOrDeleteRegistry(string sBaseKey, string sValue, string sData, bool bDelete)
        {
            if (sData != null && !bDelete)
            {
                LogMessage("Saving " + Reg.Get().ToString() + "\\" + sBaseKey + ": " + sValue + " = " + sData);
                Reg.Save(sBaseKey, sValue, sData);
            }
            else if (bDelete)
            {
                LogMessage("Deleting " + Reg.Get().ToString() + "\\" + sBaseKey + ": " + sValue);                
                Reg.Delete(sBaseKey, sValue);
            }
        }

        private void SaveRegistry()
        {

            // The version text is placed into the key path, so each version writes to its own key.
            // Each value comes from the slot for the hive Reg is currently set to, so this must
            // run after Reg.Set.
            string sBaseKey = @"Software\Sage\Accounts " + sVersion + @"\Settings";

            LogAndSaveOrDeleteRegistry(sBaseKey, "CompanyFilePath", (string)CompanyFilePath.GetValue(Reg), (bool)DeleteCompanyFilePath.GetValue(Reg));
            LogAndSaveOrDeleteRegistry(sBaseKey, "SageIniPath", (string)SageIniPath.GetValue(Reg), (bool)DeleteSageIniPath.GetValue(Reg));
            LogAndSaveOrDeleteRegistry(sBaseKey, "DataPath", (string)DataPath.GetValue(Reg), (bool)DeleteDataPath.GetValue(Reg));
            LogAndSaveOrDeleteRegistry(sBaseKey, "ReportsPath", (string)ReportsPath.GetValue(Reg), (bool)DeleteReportsPath.GetValue(Reg));

        }

        private void LogMessage(string sMessage)
        {
            if (bLogEnabled == true)
            {
                // Each line gets a general date and time stamp and a CRLF ending.
                sMessage = string.Format("{0:G}: {1}\r\n", DateTime.Now, (sMessage));
                sLogMessages = sLogMessages + sMessage;

                if (bFlushLog == true)
                    this.FlushLog();
            }
        }

        /// <summary>
        /// Appends the whole buffer in one write and clears it only when the write succeeds.
        /// </summary>
        private void FlushLog()
        {
            if (bLogEnabled == false)
                return;

            if (sLogMessages.Length > 0)
            {
                try
                {
                    File.AppendAllText(sLogFile, sLogMessages);
                    sLogMessages = string.Empty;
                }
                catch
                {
                    // When the write fails with a custom path, this switches to the default file
                    // for good and retries once. If the default file itself fails, the buffer is
                    // kept and nothing more happens.
                    if (sLogFile != sDefaultLogFile)
                    {
                        sLogFile = sDefaultLogFile;
                        try
                        {
                            FlushLog();
                        }
                        catch
                        {
                            bFlushLog = false;
                            bLogEnabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Buffered messages reach disk only here, when the object is finalized, and any later
        /// messages are written immediately.
        /// </summary>
        ~ConfigXMLDocument()
        {
            bFlushLog = true;
            FlushLog();
        }

    }
}
