// Stand-in for the one call the client makes to the Windows Script Host's COM library (scrrun.dll),
// which can't be referenced in this build: FileSystemObject.GetFolder(path).Size.
using System.IO;
using System.Linq;

namespace Scripting
{
    public class FileSystemObject
    {
        public Folder GetFolder(string path)
        {
            return new Folder(path);
        }
    }

    public class Folder
    {
        private readonly string path;

        public Folder(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The total size in bytes of every file in the folder and its sub-folders.
        /// </summary>
        public long Size
        {
            get { return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => file.Length); }
        }
    }
}
