/*
 * Tests that loading each language offered by the settings list fills every text of the session's
 * language packs, and that a language with no texts falls back to English. The static constructor
 * copies the language files into place before any test runs. Each test then calls
 * Program.LoadLanguagePacks and reads the results from Session.
 */
using System;
using System.IO;
using System.Linq;
using CALVIVO.Common;
using CALVIVO.Model;
using Xunit;

namespace CALVIVO.Tests
{
    public class LanguagePackTests
    {
        /// <summary>
        /// The program reads "Language\name.xml" beside itself; here that path is one file name.
        /// </summary>
        static LanguagePackTests()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Language")))
            {
                // Copies with overwrite on, so a second run does not fail on files already copied.
                File.Copy(file, AppDomain.CurrentDomain.BaseDirectory + "Language\\" + Path.GetFileName(file), true);
            }
        }

        /// <summary>
        /// These pack objects are captured once, when the class loads. The checks at 726 therefore
        /// see the new texts only if loading fills these same objects rather than replacing them in
        /// Session.
        /// </summary>
        private static readonly LanguagePackBase[] Packs =
        {
            Session.trayLanguagePacks, Session.navigationLanguagePacks, Session.CALVIVOLanguagePacks, Session.deviceLanguagePacks,
            Session.settingsLanguagePacks, Session.aboutLanguagePacks, Session.loginLanguagePacks
        };

        [Fact]
        public void EveryListedLanguageFillsEveryPackInPlace()
        {
            // The list the settings view offers, read as it reads it.
            var languages = XMLDocumentHelper.ReadXmlToObject<Language>(AppDomain.CurrentDomain.BaseDirectory + "Language\\LanguageDataSource.xml");
            // The list's values are lower-case, and they are what Session.Language must equal at
            // 721.
            Assert.Equal(new[] { "en", "zh-cn" }, languages.Select(item => item.LanguageType));

            string lastUserName = null;
            foreach (Language language in languages)
            {
                Program.LoadLanguagePacks(language.LanguageType);
                Assert.Equal(language.LanguageType, Session.Language);
                foreach (LanguagePackBase pack in Packs)
                {
                    foreach (var property in pack.GetType().GetProperties().Where(item => item.PropertyType == typeof(string)))
                    {
                        Assert.False(string.IsNullOrEmpty((string)property.GetValue(pack)), pack.GetType().Name + "." + property.Name + " in " + language.LanguageType);
                    }
                }
                // The user name must change from one language to the next, which shows each load
                // overwrites the earlier texts. On the first pass it is compared with null.
                Assert.NotEqual(lastUserName, Session.loginLanguagePacks.UserName);
                lastUserName = Session.loginLanguagePacks.UserName;
            }
        }

        [Fact]
        public void ALanguageWithoutTextsFallsBackToEnglish()
        {
            // The culture-style "zh-CN" is stored as "zh-cn". "fr-FR" has no texts, so it resolves
            // to "en" and the English strings.
            Program.LoadLanguagePacks("zh-CN");
            Assert.Equal("zh-cn", Session.Language);
            Program.LoadLanguagePacks("fr-FR");
            Assert.Equal("en", Session.Language);
            Assert.Equal("User name", Session.loginLanguagePacks.UserName);
        }
    }
}
