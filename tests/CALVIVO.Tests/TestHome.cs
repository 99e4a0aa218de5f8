using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace CALVIVO.Tests
{
    /// <summary>
    /// The client keeps its files under the user's Documents folder (HOME/Documents here), read once
    /// into static fields: HOME points at a fresh folder before any of them is touched.
    /// </summary>
    internal static class TestHome
    {
        private static string home;

        [ModuleInitializer]
        internal static void Init()
        {
            home = Path.Combine(Path.GetTempPath(), "calvivo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }

        /// <summary>
        /// The file that a path written with backslashes under Documents names here.
        /// </summary>
        public static string Find(string nameEnd)
        {
            return Directory.GetFiles(home, "*" + nameEnd)[0];
        }
    }
}
