/*
 * Exported through MEF as an IPlugin<ITracker>. Its constructor names the plugin, creates a new
 * tracker as its content and leaves the panel null. Any failure is logged under the plugin's
 * runtime type name rather than thrown.
 */
using System;
using System.ComponentModel.Composition;
using GalvaNo.Contracts;
using GalvaNo.Contracts.Trackers;
using GalvaNo.Helpers;

namespace GalvaNo.Trackers.RALNOTRATracker
{
    [Export(typeof(IPlugin<ITracker>))]
    public class RALNOTRAPlugin : PluginBase<ITracker>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public RALNOTRAPlugin()
        {
            try
            {
                this.Name = "RALNOTRA";
                this.Content = new RALNOTRATracker();
                // No panel is set here, so none is created for this plugin during construction.
                this.Panel = null;
            }
            catch(Exception ex)
            {
                Logger.Instance.Error(string.Format("Error while loading '{0}'", this.GetType().FullName), ex);
            }
        }
    }
}
