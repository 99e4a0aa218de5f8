/*
 * Reads and writes key values in one section of an INI-format file through the Win32
 * profile-string functions. Both public methods ignore a null or empty key. On first use they
 * create the folder and a file holding just the section header, then store the current culture
 * name under Language.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;

namespace CALVIVO.Common
{
    public class IniConfigure
    {
        private static string iniFilePath =
                        String.Format("{0}\\evdeBex\\UserData\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CALVIVO.cfg");
        private const string iniName = "CALVIVO";


        /// <summary>
        /// Returns zero on failure, which WriteIniData turns into false.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        private static void InitIniFile()
        {
            if(!File.Exists(iniFilePath))
            {
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(iniFilePath));
                StreamWriter sw = File.CreateText(iniFilePath);
                sw.WriteLine(string.Format("[{0}]", iniName));

                sw.Flush();
                sw.Dispose();


                
                // The file exists by this point, so the WriteIniData call reached from here does
                // not run InitIniFile again.
                SetDefaultLanguage();
            }
        }

        private static void SetDefaultLanguage()
        {
            string strCurrLang = Thread.CurrentThread.CurrentCulture.Name;

            WriteIniData("Language", strCurrLang);
        }

        public static string ReadIniData(string KeyName)
        {
            string result = "";

            if (!string.IsNullOrEmpty(KeyName))
            {
                if (!File.Exists(iniFilePath))
                {
                    InitIniFile();
                }

                // A value longer than the 1024-character buffer comes back truncated, and a
                // missing key yields the empty default.
                StringBuilder temp = new StringBuilder(1024);

                GetPrivateProfileString(iniName, KeyName, "", temp, 1024, iniFilePath);

                result = temp.ToString();
            }
            return result;
        }

        public static bool WriteIniData(string KeyName, string KeyValue)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(KeyName))
            {
                if (!File.Exists(iniFilePath))
                {
                    InitIniFile();
                }


                // A null KeyValue is passed straight through, and the Win32 call then deletes the
                // key instead of storing a value.
                result = WritePrivateProfileString(iniName, KeyName, KeyValue, iniFilePath) == 0 ? false : true;
            }
            return result;
        }
    }
}
