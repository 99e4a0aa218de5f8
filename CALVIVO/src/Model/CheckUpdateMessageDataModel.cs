/*
 * Holds one entry of an update-check message: a seller id, a product id and a version, all as
 * strings. Each setter stores the value and raises PropertyChanged with the property's name only
 * when the text actually differs, so bound views refresh once per real change.
 */
namespace CALVIVO.Model
{
    /// <summary>
    /// 检测更新消息的一项
    /// </summary>
    public class CheckUpdateMessageDataModel : ModelBase
    {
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

        /// <summary>
        /// The product id is kept as text, and no conversion to UpdateType happens here.
        /// </summary>
        private string _productId = string.Empty;
        public string productId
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
    }
}
