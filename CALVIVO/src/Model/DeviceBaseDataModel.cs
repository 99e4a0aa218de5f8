/*
 * Base data for a device entry in a list: its position, name, serial number and update type. Each
 * setter compares the new value with the stored one and raises PropertyChanged only on a change.
 * The name string it raises must match the property exactly, including the upper-case DeviceSN and
 * UpdateType, or bindings stop refreshing.
 */
using CALVIVO.Common;

namespace CALVIVO.Model
{
    /// <summary>
    /// 设备基类（监视器、摄像头、手柄、UKey）
    /// </summary>
    public class DeviceDataModel : ModelBase
    {
        /// <summary>
        /// The index starts at 0, so a newly created device reports the first list position until
        /// its owner assigns the real index.
        /// </summary>
        private int _indexOfList;
        /// <summary>
        /// 在设备列表中的位置
        /// </summary>
        public int indexOfList
        {
            get { return _indexOfList; }
            set
            {
                if (_indexOfList != value)
                {
                    _indexOfList = value;
                    OnPropertyChanged("indexOfList");
                }
            }
        }

        private string _deviceName = string.Empty;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string deviceName
        {
            get { return _deviceName; }
            set
            {
                if (_deviceName != value)
                {
                    _deviceName = value;
                    OnPropertyChanged("deviceName");
                }
            }
        }

        private string _deviceSN = string.Empty;
        /// <summary>
        /// 设备串号
        /// </summary>
        public string DeviceSN
        {
            get { return _deviceSN; }
            set
            {
                if (_deviceSN != value)
                {
                    _deviceSN = value;
                    OnPropertyChanged("DeviceSN");
                }
            }
        }

        /// <summary>
        /// The field starts at None (0). The property shares its name with the enum type, and C#
        /// resolves which one is meant from context.
        /// </summary>
        private UpdateType _updateType = UpdateType.None;
        /// <summary>
        /// 设备的更新类型（产品Id）
        /// </summary>
        public UpdateType UpdateType
        {
            get { return _updateType; }
            set
            {
                if (_updateType != value)
                {
                    _updateType = value;
                    OnPropertyChanged("UpdateType");
                }
            }
        }
    }
}
