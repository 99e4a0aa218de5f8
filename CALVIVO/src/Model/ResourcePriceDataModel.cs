/*
 * Holds one resource's price and its free and discount terms as bindable properties. Each setter
 * compares the new value with the stored one and calls OnPropertyChanged with the property's name
 * only when they differ, so a bound view is notified once per real change and not on repeated
 * equal assignments. The free flag, both time windows and the remaining free count are kept as
 * strings. Only the two prices are integers.
 */
namespace CALVIVO.Model
{
    /// <summary>
    /// 资源价格（价格以分为单位）
    /// </summary>
    public class ResourcePriceDataModel : ModelBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, so the setter's comparison and any bound
        /// text see an empty value until a caller assigns something else.
        /// </summary>
        private string _isFree = string.Empty;
        /// <summary>
        /// 0 免费
        /// </summary>
        public string isFree
        {
            get { return _isFree; }
            set
            {
                // String inequality compares contents, so assigning an equal string with different
                // identity raises no notification.
                if (_isFree != value)
                {
                    _isFree = value;
                    OnPropertyChanged("isFree");
                }
            }
        }

        private string _freeLimitStartTime = string.Empty;
        public string freeLimitStartTime
        {
            get { return _freeLimitStartTime; }
            set
            {
                if (_freeLimitStartTime != value)
                {
                    _freeLimitStartTime = value;
                    OnPropertyChanged("freeLimitStartTime");
                }
            }
        }

        private string _freeLimitEndTime = string.Empty;
        public string freeLimitEndTime
        {
            get { return _freeLimitEndTime; }
            set
            {
                if (_freeLimitEndTime != value)
                {
                    _freeLimitEndTime = value;
                    OnPropertyChanged("freeLimitEndTime");
                }
            }
        }

        /// <summary>
        /// The remaining free count is text, so a caller that needs to count or compare it must
        /// parse it first.
        /// </summary>
        private string _surplusFreeNumbers = string.Empty;
        public string surplusFreeNumbers
        {
            get { return _surplusFreeNumbers; }
            set
            {
                if (_surplusFreeNumbers != value)
                {
                    _surplusFreeNumbers = value;
                    OnPropertyChanged("surplusFreeNumbers");
                }
            }
        }

        /// <summary>
        /// The discount window is held as two separate strings, and nothing in this class checks
        /// that start comes before end or relates the window to the prices.
        /// </summary>
        private string _discountStartTime = string.Empty;
        public string discountStartTime
        {
            get { return _discountStartTime; }
            set
            {
                if (_discountStartTime != value)
                {
                    _discountStartTime = value;
                    OnPropertyChanged("discountStartTime");
                }
            }
        }

        private string _discountEndTime = string.Empty;
        public string discountEndTime
        {
            get { return _discountEndTime; }
            set
            {
                if (_discountEndTime != value)
                {
                    _discountEndTime = value;
                    OnPropertyChanged("discountEndTime");
                }
            }
        }

        /// <summary>
        /// Defaults to 0 until set, so assigning 0 to a fresh model leaves the value unchanged and
        /// raises no notification.
        /// </summary>
        private int _originalPrice;
        public int originalPrice
        {
            get { return _originalPrice; }
            set
            {
                if (_originalPrice != value)
                {
                    _originalPrice = value;
                    OnPropertyChanged("originalPrice");
                }
            }
        }

        /// <summary>
        /// Kept independently of originalPrice: this class neither derives one from the other nor
        /// checks that the selling price is the lower one.
        /// </summary>
        private int _sellingPrice;
        public int sellingPrice
        {
            get { return _sellingPrice; }
            set
            {
                if (_sellingPrice != value)
                {
                    _sellingPrice = value;
                    OnPropertyChanged("sellingPrice");
                }
            }
        }
    }
}
