// Stand-in for the host program's library: the plug-in contracts.
using System.Windows.Controls;

namespace GalvaNo.Contracts
{
    public interface IPlugin<T>
    {
        string Name { get; }
        T Content { get; }
        UserControl Panel { get; }
    }

    public abstract class PluginBase<T> : IPlugin<T>
    {
        public string Name { get; protected set; }
        public T Content { get; protected set; }
        public UserControl Panel { get; protected set; }
    }

    public interface ILoadable
    {
        void Load();
        void Unload();
    }
}
