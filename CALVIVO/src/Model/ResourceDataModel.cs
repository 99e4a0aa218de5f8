/*
 * Describes one downloadable resource as a set of string properties. Each is stored in a field
 * that starts as the empty string, and its setter calls OnPropertyChanged with the property's name
 * only when the value differs. Numeric codes such as type and status stay strings, and
 * ResourceType and ResourceStatus parse them into enums on each read. comments and versionNo share
 * one field, so either setter changes both values but announces only its own name.
 */
using System;
using CALVIVO.Common;

namespace CALVIVO.Model
{
    public class ResourceDataModel : ModelBase
    {
        /// <summary>
        /// Like every field in this class, it starts as the empty string rather than null, so an
        /// unset value reads as empty text.
        /// </summary>
        private string _resId = string.Empty;
        public string resId
        {
            get { return _resId; }
            set
            {
                // Assigning null over the initial empty string counts as a change and notifies;
                // the getter then returns null.
                if (_resId != value)
                {
                    _resId = value;
                    OnPropertyChanged("resId");
                }
            }
        }

        private string _typeId = string.Empty;
        /// <summary>
        /// 5 源代码 8 素材 101 3D内容
        /// </summary>
        public string typeId
        {
            get { return _typeId; }
            set
            {
                if (_typeId != value)
                {
                    _typeId = value;
                    // Only "typeId" is announced, so anything that shows ResourceType must also
                    // watch for typeId.
                    OnPropertyChanged("typeId");
                }
            }
        }

        /// <summary>
        /// Derived from typeId on each read, with no change event of its own. A numeric string such
        /// as "5" parses to that value, named member or not. If parsing fails, TryParse writes the
        /// enum's zero value, Any.
        /// </summary>
        public ResourceType ResourceType
        {
            get
            {
                ResourceType type = ResourceType.Any;
                // Example: "8" gives the ResourceType whose value is 8, while "abc" or null gives
                // Any.
                Enum.TryParse<ResourceType>(_typeId, out type);
                return type;
            }
        }

        private string _typeName = string.Empty;
        /// <summary>
        /// 源代码 素材 3d内容
        /// </summary>
        public string typeName
        {
            get { return _typeName; }
            set
            {
                if (_typeName != value)
                {
                    _typeName = value;
                    OnPropertyChanged("typeName");
                }
            }
        }

        private string _name = string.Empty;
        public string name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("name");
                }
            }
        }

        private string _picUrl = string.Empty;
        public string picUrl
        {
            get { return _picUrl; }
            set
            {
                if (_picUrl != value)
                {
                    _picUrl = value;
                    OnPropertyChanged("picUrl");
                }
            }
        }

        private string _description = string.Empty;
        public string description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("description");
                }
            }
        }

        private string _size = string.Empty;
        public string size
        {

            get { return _size; }
            set
            {
                // Kept as text; nothing here parses or checks the size.
                if (_size != value)
                {
                    _size = value;
                    OnPropertyChanged("size");
                }
            }
        }

        private string _price = string.Empty;
        public string price
        {
            get { return _price; }
            set
            {
                // The price stays a string, so no numeric format is enforced when it is set.
                if (_price != value)
                {
                    _price = value;
                    OnPropertyChanged("price");
                }
            }
        }

        private string _downloadUrl = string.Empty;
        public string downloadUrl
        {
            get { return _downloadUrl; }
            set
            {
                if (_downloadUrl != value)
                {
                    _downloadUrl = value;
                    OnPropertyChanged("downloadUrl");
                }
            }
        }

        private string _downloadCount = string.Empty;
        public string downloadCount
        {
            get { return _downloadCount; }
            set
            {
                // Counts are held as text too; an arbitrary string is accepted and announced.
                if (_downloadCount != value)
                {
                    _downloadCount = value;
                    OnPropertyChanged("downloadCount");
                }
            }
        }

        private string _createTime = string.Empty;
        public string createTime
        {
            get { return _createTime; }
            set
            {
                if (_createTime != value)
                {
                    _createTime = value;
                    OnPropertyChanged("createTime");
                }
            }
        }

        private string _isFree = string.Empty;
        public string isFree
        {
            get { return _isFree; }
            set
            {
                // A string flag rather than a bool; the class does not limit which values it
                // holds.
                if (_isFree != value)
                {
                    _isFree = value;
                    OnPropertyChanged("isFree");
                }
            }
        }

        private string _appKey = string.Empty;
        /// <summary>
        /// 对应应用程序模块标识
        /// </summary>
        public string appKey
        {
            get { return _appKey; }
            set
            {
                if (_appKey != value)
                {
                    _appKey = value;
                    OnPropertyChanged("appKey");
                }
            }
        }

        private string _parameters = string.Empty;
        /// <summary>
        /// 传递给模块的参数
        /// </summary>
        public string parameters
        {
            get { return _parameters; }
            set
            {
                if (_parameters != value)
                {
                    _parameters = value;
                    OnPropertyChanged("parameters");
                }
            }
        }

        private string _domain = string.Empty;
        /// <summary>
        /// 对应模块分类 1 体验 2 培训 3 施工 4 维护 5 专业素材 6 背景素材 7 软件素材 101 我的3D作品
        /// </summary>
        public string domain
        {
            get { return _domain; }
            set
            {
                // Stored as given; the listed codes are not checked, so any string is accepted.
                if (_domain != value)
                {
                    _domain = value;
                    OnPropertyChanged("domain");
                }
            }
        }

        private string _status = string.Empty;
        /// <summary>
        /// 资源状态 0 未下载 1 队列中 2 下载中 3 已下载
        /// </summary>
        public string status
        {
            get { return _status; }
            set
            {
                // Only "status" is announced; ResourceStatus reads this field but raises no event,
                // so a watcher of ResourceStatus must also listen for status.
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("status");
                }
            }
        }

        /// <summary>
        /// Parsed again on every read, for example "3" gives the ResourceStatu whose value is 3,
        /// named member or not.
        /// </summary>
        public ResourceStatu ResourceStatus
        {
            get
            {
                ResourceStatu resource = ResourceStatu.None;
                // On a failed parse the out value becomes the enum's zero value, None.
                Enum.TryParse<ResourceStatu>(_status, out resource);
                return resource;
            }
        }

        private string _comments = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    // Writes the field that versionNo also returns, yet notifies only "comments",
                    // so a watcher of versionNo is not told.
                    _comments = value;
                    OnPropertyChanged("comments");
                }
            }
        }

        /// <summary>
        /// 版本号
        /// comments
        /// </summary>
        public string versionNo
        {
            // Reads _comments, the same storage as comments; there is no separate version field.
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    _comments = value;
                    // Notifies only "versionNo", although comments now returns the new value as
                    // well.
                    OnPropertyChanged("versionNo");
                }
            }
        }

        private string _progress = string.Empty;
        /// <summary>
        /// 进度
        /// </summary>
        public string progress
        {
            get { return _progress; }
            set
            {
                // Held as a string like every other field here; no range is checked.
                if (_progress != value)
                {
                    _progress = value;
                    OnPropertyChanged("progress");
                }
            }
        }

        private string _isUpdate = string.Empty;
        /// <summary>
        /// 修改过的资源 印记
        /// </summary>
        public string isUpdate
        {
            get { return _isUpdate; }
            set
            {
                // Any string is stored as the marker; the class gives no meaning to particular
                // values.
                if (_isUpdate != value)
                {
                    _isUpdate = value;
                    OnPropertyChanged("isUpdate");
                }
            }
        }

        private string _updateUrl = string.Empty;
        public string updateUrl
        {
            get { return _updateUrl; }
            set
            {
                // Independent of downloadUrl; setting one leaves the other as it was.
                if (_updateUrl != value)
                {
                    _updateUrl = value;
                    OnPropertyChanged("updateUrl");
                }
            }
        }
    }
}
