/*
 * Describes one update returned by the service as bindable properties, each setter raising
 * OnPropertyChanged only when the value really changes. UpdateType is not stored: it is recomputed
 * on every read by casting the product Id. So assigning productId also changes UpdateType, while
 * only the "productId" notification is raised.
 */
using System.Collections.Generic;
using CALVIVO.Common;

namespace CALVIVO.Model
{
    /// <summary>
    /// 服务返回的更新信息
    /// </summary>
    public class UpdateInfoDataModel : ModelBase
    {
        /// <summary>
        /// 更新类型，由产品Id得出（UpdateType 的值即产品Id）
        /// </summary>
        public UpdateType UpdateType
        {
            // The cast accepts any integer, including one with no named UpdateType member; for
            // example, productId 7 yields (UpdateType)7 rather than an error.
            get { return (UpdateType)_productId; }
        }

        private int _productId;
        /// <summary>
        /// 产品Id
        /// </summary>
        public int productId
        {
            get { return _productId; }
            set
            {
                if (_productId != value)
                {
                    _productId = value;
                    OnPropertyChanged("productId");
                }
            }
        }

        private string _sellersId = string.Empty;
        public string sellersId
        {
            get { return _sellersId; }
            set
            {
                if (_sellersId != value)
                {
                    _sellersId = value;
                    OnPropertyChanged("sellersId");
                }
            }
        }

        private string _version = string.Empty;
        public string version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    _version = value;
                    OnPropertyChanged("version");
                }
            }
        }

        private string _url = string.Empty;
        /// <summary>
        /// 更新文件地址
        /// </summary>
        public string url
        {
            get { return _url; }
            set
            {
                if (_url != value)
                {
                    _url = value;
                    OnPropertyChanged("url");
                }
            }
        }

        /// <summary>
        /// The update kind is text, so comparisons against the documented codes must use "1", "2"
        /// or "3" as strings, not numbers.
        /// </summary>
        private string _upgrade = string.Empty;
        /// <summary>
        /// 1 可选更新 2 强制更新 3 静默下载
        /// </summary>
        public string upgrade
        {
            get { return _upgrade; }
            set
            {
                if (_upgrade != value)
                {
                    _upgrade = value;
                    OnPropertyChanged("upgrade");
                }
            }
        }

        /// <summary>
        /// Unlike the string fields, this one starts as null, so readers must check for null before
        /// looking up a language. The setter compares references, which means adding or changing
        /// entries inside the same dictionary raises no notification.
        /// </summary>
        private Dictionary<string, string> _comment = null;
        /// <summary>
        /// 更新说明（语言 -> 说明）
        /// </summary>
        public Dictionary<string, string> comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged("comment");
                }
            }
        }
    }
}
