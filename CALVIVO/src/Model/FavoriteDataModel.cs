/*
 * Holds one favourite resource for display: its id, name, icon and short introduction, all as
 * strings that start empty. Each setter raises PropertyChanged with its property's name only when
 * the new text differs by value. Reassigning the same text therefore does nothing, while assigning
 * null over empty text does raise the event.
 */
namespace CALVIVO.Model
{
    /// <summary>
    /// 收藏的资源
    /// </summary>
    public class FavoriteDataModel : ModelBase
    {
        /// <summary>
        /// The id is compared as ordinal text, so ids that differ only in case count as a change.
        /// </summary>
        private string _resourcesId = string.Empty;
        public string resourcesId
        {
            get { return _resourcesId; }
            set
            {
                if (_resourcesId != value)
                {
                    _resourcesId = value;
                    OnPropertyChanged("resourcesId");
                }
            }
        }

        private string _resourcesName = string.Empty;
        public string resourcesName
        {
            get { return _resourcesName; }
            set
            {
                if (_resourcesName != value)
                {
                    _resourcesName = value;
                    OnPropertyChanged("resourcesName");
                }
            }
        }

        /// <summary>
        /// The icon value is stored exactly as given, and nothing here loads or checks what it
        /// refers to.
        /// </summary>
        private string _resourcesIcon = string.Empty;
        public string resourcesIcon
        {
            get { return _resourcesIcon; }
            set
            {
                if (_resourcesIcon != value)
                {
                    _resourcesIcon = value;
                    OnPropertyChanged("resourcesIcon");
                }
            }
        }

        private string _smallIntro = string.Empty;
        public string smallIntro
        {
            get { return _smallIntro; }
            set
            {
                if (_smallIntro != value)
                {
                    _smallIntro = value;
                    OnPropertyChanged("smallIntro");
                }
            }
        }
    }
}
