/*
 * Base class that raises PropertyChanged for the models derived from it.
 */
using System;
using System.ComponentModel;

namespace CALVIVO.Model
{
    /// <summary>
    /// 模型基类：属性变化通知
    /// </summary>
    [Serializable]
    public class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate field. This
        /// keeps subscribed handlers out of the serialized data, so serializing a model does not
        /// try to serialize its listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
