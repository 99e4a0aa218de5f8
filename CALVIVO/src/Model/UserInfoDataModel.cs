/*
 * Holds the logged-in user's name, password, Id and login result code as bindable properties, each
 * setter notifying only on a real change. The Serializable attribute lets the whole object, every
 * field included, be written by the binary formatter.
 */
using System;

namespace CALVIVO.Model
{
    /// <summary>
    /// 登录用户信息（登录窗口以二进制缓存）
    /// </summary>
    [Serializable]
    public class UserInfoDataModel : ModelBase
    {
        private string _userName = string.Empty;
        public string userName
        {
            get { return _userName; }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("userName");
                }
            }
        }

        private string _password = string.Empty;
        public string password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("password");
                }
            }
        }

        private string _userId = string.Empty;
        public string userId
        {
            get { return _userId; }
            set
            {
                if (_userId != value)
                {
                    _userId = value;
                    OnPropertyChanged("userId");
                }
            }
        }

        /// <summary>
        /// The result code is text, so callers test it against "0", "-90" or "-97" as strings
        /// rather than as numbers.
        /// </summary>
        private string _resCode = string.Empty;
        /// <summary>
        /// 登录结果 0 成功 -90 密码错误 -97 用户不存在
        /// </summary>
        public string resCode
        {
            get { return _resCode; }
            set
            {
                if (_resCode != value)
                {
                    _resCode = value;
                    OnPropertyChanged("resCode");
                }
            }
        }
    }
}
