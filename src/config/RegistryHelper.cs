/*
 * Reads, writes and deletes string values in the registry, using a hive and a 32- or 64-bit view
 * held by each instance. Every operation calls GetHive to open the base key again, so a change
 * made through Set or SetIs64Bit applies from the next call onward. The TextBox overloads pass a
 * control's text to Save, or put Load's result into the control.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace allatro
{
    class RegistryHelper
    {
        public enum RegistryHiveEnum
        {
            HKLM,
            HKCU
        }

        /// <summary>
        /// Selects the hive GetHive opens; the parameterless constructor starts it at HKLM.
        /// </summary>
        RegistryHiveEnum _RegMode;
        /// <summary>
        /// True selects the 64-bit registry view and false the 32-bit view, which is also the
        /// default.
        /// </summary>
        bool _Is64Bit;

        public RegistryHelper()
        {
            _RegMode = RegistryHiveEnum.HKLM;
            _Is64Bit = false;
        }

        public RegistryHelper(RegistryHiveEnum RegMode, bool Is64Bit)
        {
            _RegMode = RegMode;
            _Is64Bit = Is64Bit;
        }

        public void Set( RegistryHiveEnum RegMode ) { _RegMode = RegMode; }
        public RegistryHiveEnum Get() { return _RegMode; }

        public void SetIs64Bit( bool Is64Bit ) { _Is64Bit = Is64Bit; }
        public bool GetIs64Bit() { return _Is64Bit; }

        /// <summary>
        /// Yields the enum's underlying number, so HKLM converts to 0 and HKCU to 1.
        /// </summary>
        public static implicit operator int( RegistryHelper helper )
        {
            return ( int )( helper.Get() );
        }

        private RegistryKey GetHive()
        {
            // Any mode other than HKCU falls through to LocalMachine.
            return RegistryKey
                .OpenBaseKey(_RegMode == RegistryHiveEnum.HKCU
                    ? RegistryHive.CurrentUser
                    : RegistryHive.LocalMachine,
                 _Is64Bit
                    ? RegistryView.Registry64
                    : RegistryView.Registry32);
        }

        /// <summary>
        /// Returns null when the subkey or the value is missing; otherwise the stored value's
        /// ToString.
        /// </summary>
        public string Load(string sKey, string sValue)
        {
            string out_value = null;
            RegistryKey oKey = GetHive();

            oKey = oKey.OpenSubKey(sKey);
            if (oKey != null)
            {
                // DoNotExpandEnvironmentNames returns %NAME% references as they are stored, so
                // text written by Save reads back unchanged.
                var regValue = oKey.GetValue(sValue,
                    defaultValue: null,
                    options: RegistryValueOptions.DoNotExpandEnvironmentNames);
                if (regValue != null)
                {
                    out_value = regValue.ToString();
                }
            }

            return out_value;
        }

        public string Load(string sKey, string sValue, TextBox Control)
        {
            var result = Load(sKey, sValue);
            Control.Text = result;
            return result;
        }

        public void Save(string sKey, string sValue, string sData)
        {
            if (sKey == null || sValue == null || sData == null)
                return;
            // Any percent sign makes the value an ExpandString: "%TEMP%\x" is stored as
            // ExpandString and "C:\x" as String.
            bool expandsValues = sData.Contains("%");
            RegistryKey oKey = GetHive();

            // CreateSubKey builds any missing part of the path and opens the key writable, which
            // SetValue needs.
            oKey = oKey.CreateSubKey(sKey);
            if (oKey != null)
            {
                oKey.SetValue(
                    name: sValue,
                    value: sData,
                    valueKind: expandsValues
                        ? RegistryValueKind.ExpandString
                        : RegistryValueKind.String);
            }
        }

        public void Save(string sKey, string sValue, TextBox Control)
        {
            Save(sKey, sValue, Control.Text);
        }

        public void Delete(string sKey, string sValue)
        {
            RegistryKey oKey = GetHive();

            oKey = oKey.OpenSubKey(name: sKey, writable: true);
            if (oKey != null)
            {
                // A missing value is ignored here, and a missing subkey is skipped by the null
                // check above.
                oKey.DeleteValue(sValue, throwOnMissingValue: false);
            }
        }
    }
}
