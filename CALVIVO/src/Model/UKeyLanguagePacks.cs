/*
 * Holds the display strings for the key management and recharge screens, plus a string-to-string
 * dictionary named RechargeResult. String properties start null and notify through
 * OnPropertyChanged, under their own name, only when text of a different value is assigned.
 * RechargeResult starts as an empty dictionary and notifies only when a different dictionary
 * object is assigned, not when its entries change.
 */
using System.Collections.Generic;

namespace CALVIVO.Model
{
    public class UKeyLanguagePacks : LanguagePackBase
    {


        private string uKeyIsInvalidMessage;
        /// <summary>
        /// 非法接入提醒
        /// </summary>
        public string UKeyIsInvalidMessage
        {
            get { return uKeyIsInvalidMessage; }
            set
            {
                // A repeat of the same warning text raises no notification.
                if (uKeyIsInvalidMessage != value)
                {
                    uKeyIsInvalidMessage = value;
                    OnPropertyChanged("UKeyIsInvalidMessage");
                }
            }
        }
        private string rechargeFileCategory;
        /// <summary>
        /// 密钥种类
        /// </summary>
        public string RechargeFileCategory
        {
            get { return rechargeFileCategory; }
            set
            {
                // The text is stored before the event, so handlers reading RechargeFileCategory
                // see the new value.
                if (rechargeFileCategory != value)
                {
                    rechargeFileCategory = value;
                    OnPropertyChanged("RechargeFileCategory");
                }
            }
        }

        /// <summary>
        /// The message shown during or after a key recharge.
        /// </summary>
        private string rechargeUKeyMessage;
        public string RechargeUKeyMessage
        {
            get { return rechargeUKeyMessage; }
            set
            {
                // Starts null, and the first assignment of any non-null text, empty included,
                // notifies.
                if (rechargeUKeyMessage != value)
                {
                    rechargeUKeyMessage = value;
                    OnPropertyChanged("RechargeUKeyMessage");
                }
            }
        }

        private string noRechargeTime;
        public string NoRechargeTime
        {
            get { return noRechargeTime; }
            set
            {
                // Like the others, it is announced under exactly its property name,
                // "NoRechargeTime".
                if (noRechargeTime != value)
                {
                    noRechargeTime = value;
                    OnPropertyChanged("NoRechargeTime");
                }
            }
        }

        private string uKeyConnectStatusText;
        /// <summary>
        /// 已连接
        /// </summary>
        public string UKeyConnectStatusText
        {
            get { return uKeyConnectStatusText; }
            set
            {
                // Comparison is case-sensitive, so changing only the letter case counts as a
                // change.
                if (uKeyConnectStatusText != value)
                {
                    uKeyConnectStatusText = value;
                    OnPropertyChanged("UKeyConnectStatusText");
                }
            }
        }
        private string rechargeButtonText;
        /// <summary>
        /// 充值
        /// </summary>
        public string RechargeButtonText
        {
            get { return rechargeButtonText; }
            set
            {
                // Assigning null after a value notifies, and the getter then returns null.
                if (rechargeButtonText != value)
                {
                    rechargeButtonText = value;
                    OnPropertyChanged("RechargeButtonText");
                }
            }
        }
        private string uKeyAppNoText;
        /// <summary>
        /// 序号
        /// </summary>
        public string UKeyAppNoText
        {
            get { return uKeyAppNoText; }
            set
            {
                // Holds only the column label text; nothing here numbers anything.
                if (uKeyAppNoText != value)
                {
                    uKeyAppNoText = value;
                    OnPropertyChanged("UKeyAppNoText");
                }
            }
        }
        private string uKeyAppNameText;
        /// <summary>
        /// AppName
        /// </summary>
        public string UKeyAppNameText
        {
            get { return uKeyAppNameText; }
            set
            {
                // Independent of UKeyAppNoText and UKeyAppCanUseCountText; each label changes on
                // its own.
                if (uKeyAppNameText != value)
                {
                    uKeyAppNameText = value;
                    OnPropertyChanged("UKeyAppNameText");
                }
            }
        }
        private string uKeyAppCanUseCountText;
        /// <summary>
        /// 剩余点数
        /// </summary>
        public string UKeyAppCanUseCountText
        {
            get { return uKeyAppCanUseCountText; }
            set
            {
                // A label string only; this class holds no count value.
                if (uKeyAppCanUseCountText != value)
                {
                    uKeyAppCanUseCountText = value;
                    OnPropertyChanged("UKeyAppCanUseCountText");
                }
            }
        }
        /// <summary>
        /// Starts as an empty dictionary rather than null, so callers can read it before anything
        /// is assigned.
        /// </summary>
        private Dictionary<string, string> rechargeResult = new Dictionary<string, string>();

        public Dictionary<string, string> RechargeResult
        {
            get { return rechargeResult; }
            set { 
                // Dictionaries compare by reference here: adding or changing entries in the
                // current instance raises no event, and only assigning a different instance does,
                // even one with the same contents.
                if(rechargeResult!=value)
                {
                    rechargeResult = value;
                    OnPropertyChanged("RechargeResult");
                }
            }
        }

        
        private string recharging;
        /// <summary>
        /// 充值中...
        /// </summary>
        public string Recharging
        {
            get { return recharging; }
            set
            {
                // Same check-store-notify order as the other strings; an unchanged value sends
                // nothing.
                if (recharging != value)
                {
                    recharging = value;
                    OnPropertyChanged("Recharging");
                }
            }
        }
        private string bindUseText;
        /// <summary>
        /// 绑定。
        /// </summary>
        public string BindUseText
        {
            get { return bindUseText; }
            set
            {

                // Follows the same rule despite the blank line above: only a different value
                // notifies.
                if (bindUseText != value)
                {
                    bindUseText = value;
                    OnPropertyChanged("BindUseText");
                }
            }
        }
        private string rechargeTimeText;
        /// <summary>
        /// 到期时间
        /// </summary>
        public string RechargeTimeText
        {
            get { return rechargeTimeText; }
            set
            {
                // Stored as display text; the class does not parse or check any date.
                if (rechargeTimeText != value)
                {
                    rechargeTimeText = value;
                    OnPropertyChanged("RechargeTimeText");
                }
            }
        }

        private string appCountText;
        /// <summary>
        /// 可用授权点数
        /// </summary>
        public string AppCountText
        {
            get { return appCountText; }
            set
            {
                // Separate from UKeyAppCanUseCountText; setting one leaves the other unchanged.
                if (appCountText != value)
                {
                    appCountText = value;
                    OnPropertyChanged("AppCountText");
                }

            }
        }

        private string uKeyManagementButtonText;
        /// <summary>
        /// Ukey 管理 按钮文字
        /// </summary>
        public string UKeyManagementButtonText
        {
            get { return uKeyManagementButtonText; }
            set
            {
                // The notified name keeps the property's spelling, "UKeyManagementButtonText".
                if (uKeyManagementButtonText != value)
                {
                    uKeyManagementButtonText = value;
                    OnPropertyChanged("UKeyManagementButtonText");
                }
            }
        }
        private string uKeyConnectionText;
        /// <summary>
        /// ukey连接 按钮文字
        /// </summary>
        public string UKeyConnectionText
        {
            get { return uKeyConnectionText; }
            set
            {
                // Independent of UKeyConnectStatusText, which holds its own text and raises its
                // own event.
                if (uKeyConnectionText != value)
                {
                    uKeyConnectionText = value;
                    OnPropertyChanged("UKeyConnectionText");
                }
            }
        }

        private string licenseTipText;
        /// <summary>
        /// 授权文件，充值提示
        /// </summary>
        public string LicenseTipText
        {
            get { return licenseTipText; }
            set
            {
                // The last text in the pack; like every string property here, it reads as null
                // until assigned.
                if (licenseTipText != value)
                {
                    licenseTipText = value;
                    OnPropertyChanged("LicenseTipText");
                }
            }
        }
        
    }
}
