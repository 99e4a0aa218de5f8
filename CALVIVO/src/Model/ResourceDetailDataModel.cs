/*
 * Holds the details of one web resource as received, nearly all as strings: images, ids, names,
 * column, cover, texts, size, download address, time, status and flags. Each setter raises
 * PropertyChanged with its own name only when the value differs. ResourceStatu is read-only and is
 * derived on each read by parsing the status text into the ResourceStatu enum.
 */
using System;
using System.Collections.Generic;
using CALVIVO.Common;

namespace CALVIVO.Model
{
    /// <summary>
    /// 网络资源详情
    /// </summary>
    public class ResourceDetailDataModel : ModelBase
    {
        /// <summary>
        /// The list starts empty, not null. The setter compares references, so adding to or
        /// clearing the current list raises nothing; only assigning a different list instance
        /// notifies bindings.
        /// </summary>
        private List<string> _imageList = new List<string>();
        /// <summary>
        /// 焦点图列表
        /// </summary>
        public List<string> imageList
        {
            get { return _imageList; }
            set
            {
                if (_imageList != value)
                {
                    _imageList = value;
                    OnPropertyChanged("imageList");
                }
            }
        }

        private string _resourceId = string.Empty;
        public string resourceId
        {
            get { return _resourceId; }
            set
            {
                if (_resourceId != value)
                {
                    _resourceId = value;
                    OnPropertyChanged("resourceId");
                }
            }
        }

        private string _resourceName = string.Empty;
        public string resourceName
        {
            get { return _resourceName; }
            set
            {
                if (_resourceName != value)
                {
                    _resourceName = value;
                    OnPropertyChanged("resourceName");
                }
            }
        }

        /// <summary>
        /// The column is held as text. The values "1" and "2" line up with ResourceType Video and
        /// App, but no conversion happens here.
        /// </summary>
        private string _columnId = string.Empty;
        /// <summary>
        /// 栏目 1 视频 2 程序
        /// </summary>
        public string columnId
        {
            get { return _columnId; }
            set
            {
                if (_columnId != value)
                {
                    _columnId = value;
                    OnPropertyChanged("columnId");
                }
            }
        }

        /// <summary>
        /// The cover address is kept as received text, and no image is loaded by this model.
        /// </summary>
        private string _coverImgUrl = string.Empty;
        public string coverImgUrl
        {
            get { return _coverImgUrl; }
            set
            {
                if (_coverImgUrl != value)
                {
                    _coverImgUrl = value;
                    OnPropertyChanged("coverImgUrl");
                }
            }
        }

        private string _smallIntroduce = string.Empty;
        public string smallIntroduce
        {
            get { return _smallIntroduce; }
            set
            {
                if (_smallIntroduce != value)
                {
                    _smallIntroduce = value;
                    OnPropertyChanged("smallIntroduce");
                }
            }
        }

        private string _longIntroduce = string.Empty;
        public string longIntroduce
        {
            get { return _longIntroduce; }
            set
            {
                if (_longIntroduce != value)
                {
                    _longIntroduce = value;
                    OnPropertyChanged("longIntroduce");
                }
            }
        }

        /// <summary>
        /// The size is kept as text as received. No unit parsing or numeric check is done, so an
        /// empty or malformed size is stored unchanged.
        /// </summary>
        private string _fileSize = string.Empty;
        public string fileSize
        {
            get { return _fileSize; }
            set
            {
                if (_fileSize != value)
                {
                    _fileSize = value;
                    OnPropertyChanged("fileSize");
                }
            }
        }

        /// <summary>
        /// The download address is stored as given; nothing here validates it or starts a download.
        /// </summary>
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

        /// <summary>
        /// The time is text only. No date parsing happens here, so any format passes through.
        /// </summary>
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

        private string _parameters = string.Empty;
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

        /// <summary>
        /// Changing status raises only "status". The derived ResourceStatu property below raises no
        /// notification of its own.
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// 资源状态（ResourceStatu 的名称）
        /// </summary>
        public string status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("status");
                }
            }
        }

        /// <summary>
        /// Flag-like values are kept as strings, like isCollection and isBuy below. This class does
        /// not interpret them, so "true", "1" or an empty string are all stored as they are.
        /// </summary>
        private string _isUpdate = string.Empty;
        public string isUpdate
        {
            get { return _isUpdate; }
            set
            {
                if (_isUpdate != value)
                {
                    _isUpdate = value;
                    OnPropertyChanged("isUpdate");
                }
            }
        }

        /// <summary>
        /// Version text only; no version comparison happens in this class.
        /// </summary>
        private string _insideVersion = string.Empty;
        public string insideVersion
        {
            get { return _insideVersion; }
            set
            {
                if (_insideVersion != value)
                {
                    _insideVersion = value;
                    OnPropertyChanged("insideVersion");
                }
            }
        }

        private string _isCollection = string.Empty;
        public string isCollection
        {
            get { return _isCollection; }
            set
            {
                if (_isCollection != value)
                {
                    _isCollection = value;
                    OnPropertyChanged("isCollection");
                }
            }
        }

        private string _isBuy = string.Empty;
        public string isBuy
        {
            get { return _isBuy; }
            set
            {
                if (_isBuy != value)
                {
                    _isBuy = value;
                    OnPropertyChanged("isBuy");
                }
            }
        }

        /// <summary>
        /// Display text taken as received, which stays an empty string until one is assigned.
        /// </summary>
        private string _languageName = string.Empty;
        public string languageName
        {
            get { return _languageName; }
            set
            {
                if (_languageName != value)
                {
                    _languageName = value;
                    OnPropertyChanged("languageName");
                }
            }
        }

        private string _tagName = string.Empty;
        public string tagName
        {
            get { return _tagName; }
            set
            {
                if (_tagName != value)
                {
                    _tagName = value;
                    OnPropertyChanged("tagName");
                }
            }
        }

        /// <summary>
        /// 由 status 解析，同 ResourceDataModel.ResourceStatus
        /// </summary>
        public ResourceStatu ResourceStatu
        {
            // Reparses _status on every read; for example, "Downloading" yields Downloading.
            // Enum.TryParse is case-sensitive here, so "downloading" fails and leaves the out
            // value at its default, None (0). The same happens for null or empty text. A numeric
            // string also parses, so "3" yields Downloading.
            get
            {
                ResourceStatu resource = ResourceStatu.None;
                // The boolean result is ignored because a failed parse already sets the out value
                // to None.
                Enum.TryParse<ResourceStatu>(_status, out resource);
                return resource;
            }
        }
    }
}
