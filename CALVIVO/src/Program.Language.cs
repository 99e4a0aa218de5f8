/*
 * Fills the language-pack objects held in Session from one XML file per language, falling back to
 * English when the requested file is absent. Each pack is updated in place by copying its writable
 * properties, so views already bound to those objects keep their bindings and show the new text.
 * Main calls this after ReadSettings, so the saved language is known, and before any window or the
 * tray icon reads the packs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CALVIVO.Common;
using CALVIVO.Model;

namespace CALVIVO
{
    public static partial class Program
    {
        /// <summary>
        /// 加载语言包：从 Language\{languageType}.xml 读取各语言包的文本，填入 Session 中的语言包（界面绑定的实例）
        /// </summary>
        /// <param name="languageType">语言类型，如 en、zh-cn；没有该语言的文件时取英文</param>
        public static void LoadLanguagePacks(string languageType)
        {
            // Lower-casing makes "ZH-CN" and "zh-cn" name the same file and keeps Session.Language
            // lower case; a null argument throws here.
            languageType = languageType.ToLower();
            string strFilePath = GetLanguageFilePath(languageType);
            // Only one fallback is tried: a missing "fr" file switches to "en" without checking
            // that en.xml exists.
            if (!File.Exists(strFilePath))
            {
                languageType = "en";
                strFilePath = GetLanguageFilePath(languageType);
            }
            // Session records the language actually loaded, so after a fallback it holds "en"
            // rather than the requested value.
            Session.Language = languageType;

            LoadLanguagePack(strFilePath, Session.trayLanguagePacks);
            LoadLanguagePack(strFilePath, Session.navigationLanguagePacks);
            LoadLanguagePack(strFilePath, Session.CALVIVOLanguagePacks);
            LoadLanguagePack(strFilePath, Session.deviceLanguagePacks);
            LoadLanguagePack(strFilePath, Session.settingsLanguagePacks);
            LoadLanguagePack(strFilePath, Session.aboutLanguagePacks);
            LoadLanguagePack(strFilePath, Session.loginLanguagePacks);
        }

        private static string GetLanguageFilePath(string languageType)
        {
            // BaseDirectory ends with a separator, so C:\App\ and "en" give
            // C:\App\Language\en.xml.
            return string.Format("{0}Language\\{1}.xml", AppDomain.CurrentDomain.BaseDirectory, languageType);
        }

        /// <summary>
        /// 读取与语言包类同名的元素，将其属性值复制到已有的实例中
        /// </summary>
        private static void LoadLanguagePack<T>(string strFilePath, T pack) where T : LanguagePackBase
        {
            // Only the first element of type T is used. When none is found the pack keeps its
            // previous text.
            T texts = XMLDocumentHelper.ReadXmlToObject<T>(strFilePath).FirstOrDefault();
            if (texts != null)
            {
                // Read-only properties are skipped because SetValue would throw on them.
                foreach (PropertyInfo property in typeof(T).GetProperties().Where(item => item.CanWrite))
                {
                    property.SetValue(pack, property.GetValue(texts, null), null);
                }
            }
        }
    }
}
