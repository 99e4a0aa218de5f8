// The host's part: compose the plug-in through MEF, load it, print its rotation for five seconds, unload.
using System;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Threading;
using GalvaNo.Contracts;
using GalvaNo.Contracts.Trackers;

namespace TrackerHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var catalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "RALNOTRATracker.dll");
            var container = new CompositionContainer(catalog);
            ITracker tracker = container.GetExportedValue<IPlugin<ITracker>>().Content;
            ((ILoadable)tracker).Load();

            var print = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            print.Tick += (s, e) => Console.WriteLine("Rotation: " + tracker.Rotation);
            print.Start();

            // The frame ends after five seconds.
            var frame = new DispatcherFrame();
            var stop = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            stop.Tick += (s, e) => frame.Continue = false;
            stop.Start();
            Dispatcher.PushFrame(frame);

            ((ILoadable)tracker).Unload();
        }
    }
}
