/*
 * Wraps a native messaging SDK as one shared instance that sends JSON request packets to a service
 * and routes the service's JSON replies to the application's views and session state. Each request
 * method builds a packet with packet_id, packet_type and packet_message using LitJson's JsonWriter
 * and sends it through RALNOTRA_Send. When the send succeeds, the method records the id in
 * dicMessageId so the next request gets a higher id. Replies arrive on the native callback
 * ReceiveData, which copies and decodes them and queues ResolveData on the WPF dispatcher;
 * ResolveData switches on packet_type, fills model objects through ReadJsonDataToObj and calls the
 * matching view. Init must run before any reply can be received, while sending connects on demand.
 * The do-not-disturb flag and the firmware-updating flag are shared state that decide which
 * packets go out and how device replies are handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using LitJson;
using CALVIVO.Model;
using CALVIVO.View;

namespace CALVIVO.Common
{
    /// <summary>
    /// Holds one connection flag, one id counter and two behaviour flags for all traffic with the
    /// service, so every request and reply in the program goes through the same object.
    /// </summary>
    public class DataInterface
    {
        /// <summary>
        /// Created during type initialisation, so every caller of instance shares the same
        /// connection flag, message-id dictionary and flags.
        /// </summary>
        private static DataInterface _instance = new DataInterface();

        /// <summary>
        /// Signature the native library calls for each received message, with the buffer address
        /// and its length passed by reference; ReceiveData matches it.
        /// </summary>
        public delegate void ReceiveCallback(ref int address, ref int size);
        /// <summary>
        /// Keeps the delegate handed to RALNOTRA_Receive reachable. A delegate passed to native
        /// code as a function pointer must stay referenced from managed code, or the garbage
        /// collector may collect it while the native side still calls it.
        /// </summary>
        private ReceiveCallback call;

        /// <summary>
        /// True after RALNOTRA_ConnectTo reported success and until RALNOTRA_Disconnect reports
        /// success. RALNOTRA_Send reads it to decide whether to connect first. It tracks a single
        /// connection, whatever address was used to open it.
        /// </summary>
        private bool isConnected = false;
        //固件升级中
        private bool FirmwareUpdating = false;

        /// <summary>
        /// Entry points of the native SDK, called with the C calling convention. Each returns a
        /// success flag, which the methods below use to update isConnected or to decide whether to
        /// record a message id.
        /// </summary>
        [DllImport("SZVRSDK", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RALNOTRA_Init();

        [DllImport("SZVRSDK", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RALNOTRA_Close();

        [DllImport("SZVRSDK", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RALNOTRA_ConnectTo(string ip);

        [DllImport("SZVRSDK", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RALNOTRA_Disconnect(string ip);

        /// <summary>
        /// CharSet.Unicode marshals ip and data as UTF-16 strings, while replies come back as raw
        /// bytes that ReceiveData decodes as UTF-8.
        /// </summary>
        [DllImport("SZVRSDK", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool RALNOTRA_SendTo(string ip, string data, int dataLength);

        /// <summary>
        /// Registers the callback the SDK uses to deliver each received message; Init passes the
        /// call field here.
        /// </summary>
        [DllImport("SZVRSDK", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void RALNOTRA_Receive(ReceiveCallback callBack);

        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int dwFlag, int DwReserved);
        /// <summary>
        /// 是否免打扰
        /// </summary>
        private bool _isSilence = false;
        /// <summary>
        /// 是否免打扰
        /// </summary>
        public bool IsSilence
        {
            // Read by RALNOTRA_Send: while the flag is true, packets sent with IsUseSilence left
            // at true are dropped and reported as not sent, so their ids are not recorded.
            get
            {
                return this._isSilence;
            }
            set
            {
                this._isSilence = value;
            }
        }

        /// <summary>
        /// 消息Id集
        /// </summary>
        Dictionary<int, PacketType> dicMessageId = new Dictionary<int, PacketType>();

        /// <summary>
        /// Access point for the single shared object. There is no lazy creation or locking, because
        /// the static field is already set when the type is initialised.
        /// </summary>
        public static DataInterface instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// 初始化SDK
        /// </summary>
        public void Init()
        {
            // The delegate is stored in a field before it is handed to native code, so it outlives
            // this method. The receive callback is registered ahead of RALNOTRA_Init, and neither
            // call's return value is checked.
            call = new ReceiveCallback(ReceiveData);
            RALNOTRA_Receive(call);
            RALNOTRA_Init();
        }

        /// <summary>
        /// 转换时间(Linux时间戳->DateTime)
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private DateTime ConvertIntDateTime(double d)
        {
            // Converts the Unix epoch start with the current time zone, then adds d seconds, so
            // the result is a local time. Fractional seconds are kept because d is a double; for
            // example, d = 90.5 lands ninety and a half seconds after the converted epoch.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));            
            return startTime.AddSeconds(d);
        }

        #region 测试网络通不通

        /// <summary>
        /// 判断远程文件是否存在
        /// </summary>
        /// <param name="strFileUrl"></param>
        /// <returns></returns>
        public bool RemoteFileExists(string strFileUrl)
        {
            // An empty or null URL returns false without making any request.
            bool blExists = false;
            if (!string.IsNullOrEmpty(strFileUrl))
            {
                WebResponse webResponse = null;
                try
                {
                    // GetResponse either returns a response or throws. An HTTP error status raises
                    // a WebException, and that exception, like any other, is swallowed by the
                    // empty catch and leaves false.
                    webResponse = WebRequest.Create(strFileUrl).GetResponse();

                    blExists = webResponse != null;
                }
                catch
                {
                }
                finally
                {
                    // The response is closed in finally, so the connection is released whether or
                    // not the check succeeded.
                    if (webResponse != null) webResponse.Close();
                }
            }
            return blExists;
        }

        #endregion

        #region 与服务通信相关
       
        //请求返回情况
        private enum WaitingReceiveResult
        {
            IsWaiting = 0,
            GetLOCAL_RESOURCESRecevie = 1,
            GetUKEY_INFORecevie = 2,
            GetRECHARGE_UKEYRecevie = 3,
            GetSTART_UPDATERecevie = 4,
            GetCHECK_UPDATERecevie = 5,
            GetWEB_RESOURCESRecevie = 6,
            Bad = 7
        }

        /// <summary>
        /// 获取消息Id
        /// </summary>
        /// <param name="packetType"></param>
        /// <returns></returns>
        private int GetMessageId(PacketType packetType)
        {
            // The result is the largest id recorded across all packet types, or 0 when nothing has
            // been recorded yet, so every type draws from one shared sequence. Callers add 1 to
            // it; for example, keys {1, 2, 5} give 5, and the next packet goes out as 6.
            int id = 0;
            if (dicMessageId != null)
            {
                id = dicMessageId.Keys.ToList().OrderByDescending(item => item).FirstOrDefault();
            }
            return id;
        }
        /// <summary>
        /// 设置消息ID
        /// </summary>
        /// <param name="packetType"></param>
        /// <param name="id">消息ID</param>
        private void SetMessageId(PacketType packetType, int id)
        {
            // dicMessageId is keyed by id and maps each id to the packet type sent with it. An
            // existing id is overwritten with the new type instead of letting Add throw on a
            // duplicate key. Nothing in this class removes entries, so the highest key only grows.
            if (dicMessageId != null)
            {
                if (dicMessageId.ContainsKey(id))
                {
                    dicMessageId[id] = packetType;
                }
                else
                {
                    dicMessageId.Add(id, packetType);
                }
            }
        }

        /// <summary>
        /// 链接服务
        /// </summary>
        /// <param name="serviceIp"></param>
        /// <returns></returns>
        public bool ConnectToService(string serviceIp = "")
        {
            // An empty argument falls back to Session.ServiceIp. When already connected, the
            // native connect is skipped and true is returned; when both addresses are empty, the
            // current flag is returned unchanged.
            if (string.IsNullOrEmpty(serviceIp))
            {
                serviceIp = Session.ServiceIp;
            }
            if (!string.IsNullOrEmpty(serviceIp) && !isConnected)
            {
                isConnected = RALNOTRA_ConnectTo(serviceIp);
            }
            return isConnected;
        }
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="serviceIp"></param>
        public void Disconnect(string serviceIp = "")
        {
            // isConnected stays true if the native disconnect reports failure, so a later send
            // goes straight to RALNOTRA_SendTo without trying to reconnect.
            if (string.IsNullOrEmpty(serviceIp))
            {
                serviceIp = Session.ServiceIp;
            }
            if (RALNOTRA_Disconnect(serviceIp))
            {
                isConnected = false;
            }
        }
        /// <summary>
        /// 向服务发送信息
        /// </summary>
        /// <param name="strSendData"></param>
        /// <returns></returns>
        private bool RALNOTRA_Send(string strSendData, bool IsUseSilence = true, string strSendToIP = "", int SendDataLength = -1)
        {
            // Returns true only when the native send reports success. A packet that was suppressed
            // by do-not-disturb, or that could not connect, gives false, and callers record the
            // message id only on true.
            bool isSendSuccess = false;
            if (string.IsNullOrEmpty(strSendToIP))
            {
                strSendToIP = Session.ServiceIp;
            }
            // Connects on demand to the same address the packet is going to, so callers need not
            // call ConnectToService first.
            if (!this.isConnected)
            {
                this.ConnectToService(strSendToIP);
            }
            if (this.isConnected)
            {
                // IsUseSilence true means the packet obeys do-not-disturb, and nothing is sent
                // while _isSilence is set. Callers pass false for device and update queries, which
                // must go out regardless of the flag.
                if (IsUseSilence)
                {
                    if (!this._isSilence)//普通消息
                    {
                        isSendSuccess = RALNOTRA_SendTo(strSendToIP, strSendData, SendDataLength);
                        
                    }
                }
                else//免打扰消息
                {
                    isSendSuccess = RALNOTRA_SendTo(strSendToIP, strSendData, SendDataLength);
                }
            }
            return isSendSuccess;

        }

        //操作失败
        private void OperationFail(string strMessageBox = "")
        {
            if (string.IsNullOrEmpty(strMessageBox))
            {
            }
        }

        /// <summary>
        /// 从服务接收消息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="size"></param>
        private void ReceiveData(ref int address, ref int size)
        {
            // The bytes are copied out of the native buffer and decoded as UTF-8 here, on the
            // thread that called back, so the queued handler only works with the managed string.
            byte[] bytedata = new byte[size];
            Marshal.Copy((IntPtr)address, bytedata, 0, size);
            string dataString = System.Text.Encoding.UTF8.GetString(bytedata);
            // Parsing is queued with BeginInvoke, so ResolveData and the view calls it makes run
            // on the WPF UI thread without holding up the native callback. When no Application
            // exists, the message is discarded.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Exceptions escaping ResolveData are swallowed here so the dispatcher keeps
                    // running; ResolveData already logs the failures it catches itself.
                    try
                    {
                        ResolveData(dataString);
                    }
                    catch (Exception)
                    {
                    }
                }));
            }
        }

        /// <summary>
        /// Decodes one reply and routes it by packet type. status keeps the string form of
        /// packet_message.status, and most cases treat "1" as success. msgId keeps packet_id as
        /// text, which only the CHECK_UPDATE case reads.
        /// </summary>
        private void ResolveData(string response)
        {
            PacketType nType = PacketType.None;
            string msgId = string.Empty;
            string status = "";
            try
            {
                // Cuts the text after the last closing brace, so bytes trailing the JSON are
                // ignored; for example, {"a":1} followed by two zero bytes parses as {"a":1}. With
                // no closing brace at all, LastIndexOf gives -1, the substring is empty, and the
                // parse throws into the outer catch, which logs it.
                JsonData jsonData = JsonMapper.ToObject(response.Substring(0,response.LastIndexOf("}")+1));
                if (jsonData.Keys.Contains("packet_type"))
                {
                    // packet_type may arrive as a number or as a name, and Enum.TryParse accepts
                    // both forms. A reply without packet_type ends handling silently.
                    Enum.TryParse(Convert.ToString(jsonData["packet_type"]), out nType);
                }
                else
                {
                    return;
                }
                if (jsonData.Keys.Contains("packet_id"))
                {
                    //消息ID
                    msgId = Convert.ToString(jsonData["packet_id"]);
                }
                // Every handled reply must carry packet_message.status. Without it the message is
                // dropped before the switch, even for LOCAL_RESOURCES and CLOSE_APP, whose cases
                // never test status.
                if (jsonData.Keys.Contains("packet_message") && jsonData["packet_message"].Keys.Contains("status"))
                {
                    status = Convert.ToString(jsonData["packet_message"]["status"]);
                }
                else
                {
                    return;
                }

                // Packet types that have no case here, such as UKEY_INFO, LOGOUT and ADD_LOCALRES
                // replies, pass through the switch without any action.
                switch (nType)
                {
                    case PacketType.LOGIN://登录
                        // Fills the login window's existing UserInfo object in place from
                        // packet_message. When the reply sets no resCode, the packet status is
                        // used in its place, so LoginResult has a code to check.
                        UserInfoDataModel userInfo = LoginWindow.instance.UserInfo;
                        ReadJsonDataToObj(userInfo, jsonData["packet_message"]);
                        if (string.IsNullOrEmpty(userInfo.resCode))
                            userInfo.resCode = status;
                        LoginWindow.instance.LoginResult(userInfo);
                        break;
                    case PacketType.HOMEPAGE_ADDRESS://请求机构首页完成 返回机构首页
                        if (status == "1")
                        {
                            string url = Convert.ToString(jsonData["packet_message"]["homepage"]);                            
                            if (url.IndexOf("http://") != 0 && url.IndexOf("https://") != 0)
                            {
                                url = string.Format("http://{0}", url);
                            }
                            CalviVoView.instance.OpenHomePage(url);
                        }
                        break;
                    case PacketType.WEB_RESOURCE_INFO://请求显示资源详情完成 返回资源详情信息
                        if (status == "1")
                        {
                            // Scalar fields are copied by name from packet_message.detail. The
                            // three lists below sit beside detail in packet_message and are
                            // handled one by one.
                            ResourceDetailDataModel resInfo = new ResourceDetailDataModel();
                            ReadJsonDataToObj(resInfo, jsonData["packet_message"]["detail"]);

                            //图片列表
                            if (jsonData["packet_message"].Keys.Contains("focusImgList"))
                            {
                                List<string> imageLst = new List<string>();
                                foreach (JsonData jd in jsonData["packet_message"]["focusImgList"])
                                {
                                    imageLst.Add(Convert.ToString(jd));
                                }
                                resInfo.imageList = imageLst;
                            }

                            //支持语言列表
                            if (jsonData["packet_message"].Keys.Contains("languageList"))
                            {
                                // Languages are deduplicated by languageId, and their names are
                                // joined with commas; for example, ids 1, 2, 1 named A, B, A give
                                // "A,B". The comma is added only once languageName is non-empty.
                                List<string> languageId = new List<string>();
                                foreach (JsonData jd in jsonData["packet_message"]["languageList"])
                                {
                                    if (!languageId.Contains(Convert.ToString(jd["languageId"])))
                                    {
                                        languageId.Add(Convert.ToString(jd["languageId"]));
                                        resInfo.languageName += (string.IsNullOrEmpty(resInfo.languageName) ? "" : ",") + Convert.ToString(jd["languageName"]);
                                    }
                                }
                            }

                            //标签列表
                            if (jsonData["packet_message"].Keys.Contains("tagList"))
                            {
                                // Tags are deduplicated by tagId, and each name is appended
                                // followed by one space, so tags X and Y give "X Y " with the
                                // space kept at the end.
                                List<string> tagId = new List<string>();
                                foreach (JsonData jd in jsonData["packet_message"]["tagList"])
                                {
                                    if (!tagId.Contains(Convert.ToString(jd["tagId"])))
                                    {
                                        tagId.Add(Convert.ToString(jd["tagId"]));
                                        resInfo.tagName += Convert.ToString(jd["tagName"]) + " ";
                                    }
                                }
                            }

                            CalviVoView.instance.ResourceDetail(resInfo);
                        }
                        else if (status == "14")
                        {
                            // Status "14" shows the server's resDesc in a message box. A missing
                            // key is caught, and the fixed fallback text is shown instead. Other
                            // statuses that are not success show nothing.
                            string resInfo = "";
                            try
                            {
                                resInfo = Convert.ToString(jsonData["packet_message"]["resDesc"]);
                            }
                            catch
                            {
                            }
                            if (string.IsNullOrEmpty(resInfo)) resInfo = "网络错误，打开资源详情失败！";
                            MessageBoxCustom.Show(resInfo, Session.trayLanguagePacks.MessageWindowTitle);
                        }
                        break;
                    case PacketType.WEB_RESOURCE_PRICE:
                        if (status == "1")
                        {
                            // The whole packet_message is mapped onto the price model, so its
                            // property names have to match the reply's keys, ignoring case.
                            ResourcePriceDataModel priceModel = new ResourcePriceDataModel();
                            ReadJsonDataToObj(priceModel, jsonData["packet_message"]);
                            ResourceDetail.instance.SetResourcePrice(priceModel);
                        }
                        break;
                    case PacketType.WEB_RESOURCE_ORDER://请求立即购买完成 返回支付页面
                        if (status == "1")
                        {
                            string url = Convert.ToString(jsonData["packet_message"]["orderPage"]);
                            if (url.IndexOf("http://") != 0 && url.IndexOf("https://") != 0)
                            {
                                url = string.Format("http://{0}", url);
                            }
                            CalviVoView.instance.OpenOrderPage(url);
                        }
                        break;
                    case PacketType.DOWNLOAD://返回资源下载链接
                        {
                            // isDownload starts true and the ids start empty. If parsing throws
                            // part-way, the finally block still runs with whatever was read before
                            // the failure; a missing resourcesId then leaves resourceId empty, and
                            // no download starts.
                            bool isDownload = true;
                            string downloadUrl = "";
                            string resPlayType = "";
                            string resourceId = "";
                            try
                            {
                                // IsDownload and resourcesId are read from the reply's original
                                // object, using the same names GetResourceDownloadUrl writes into
                                // its request.
                                isDownload = Convert.ToString(jsonData["packet_message"]["original"]["IsDownload"]) == "1";
                                resourceId = Convert.ToString(jsonData["packet_message"]["original"]["resourcesId"]);
                                downloadUrl = Convert.ToString(jsonData["packet_message"]["url"]);
                                if (jsonData["packet_message"].Keys.Contains("resourcePlayType"))
                                {
                                    resPlayType = Convert.ToString(jsonData["packet_message"]["resourcePlayType"]);
                                }
                            }
                            catch (Exception)
                            {
                                Log.WriteOperationLog(string.Format("获取资源下载链接错误。资源id:{0};消息内容：{1}", resourceId, response), null, MessageType.None);
                            }
                            finally
                            {
                                // On success, a download request starts the download for the
                                // resource, and a try-now request passes the URL and play type to
                                // the play window when one is open.
                                if (status == "1")
                                {
                                    if (isDownload)
                                    {
                                        if (!string.IsNullOrEmpty(resourceId))
                                        {
                                            ResourceView_Downloading.instance.StartDownloadResource(resourceId, resPlayType, downloadUrl);
                                        }
                                    }
                                    else
                                    {
                                        if (ResourcePlayWindow.instance != null)
                                        {
                                            ResourcePlayWindow.instance.SetPlayInfo(downloadUrl, resPlayType);
                                        }
                                    }
                                }
                                else
                                {
                                    // On failure, a download request calls StartDownloadResource
                                    // with an empty play type and URL. A try-now request still
                                    // goes to the play window with whatever URL was read, which
                                    // may be empty.
                                    if (isDownload)
                                    {
                                        if (!string.IsNullOrEmpty(resourceId))
                                        {
                                            //下载失败
                                            ResourceView_Downloading.instance.StartDownloadResource(resourceId, "", "");
                                        }
                                    }
                                    else
                                    {
                                        if (ResourcePlayWindow.instance != null)
                                        {
                                            ResourcePlayWindow.instance.SetPlayInfo(downloadUrl, resPlayType);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case PacketType.SEARCH_WEB_RESOURCES://搜索资源
                        if (status == "1")//请求资源搜索完成 返回资源搜索URL
                        {
                            string url = Convert.ToString(jsonData["packet_message"]["searchPage"]);
                            // Same scheme prefixing as the home page and order page before the
                            // search page opens.
                            if (url.IndexOf("http://") != 0 && url.IndexOf("https://") != 0)
                            {
                                url = string.Format("http://{0}", url);
                            }
                            CalviVoView.instance.OpenSearchPage(url);
                        }
                        break;
                    case PacketType.ADD_FAVORATE://从网页收藏资源完成
                        if (status == "1")
                        {
                            // The new favourite's collectId is handed to the detail view on
                            // success.
                            string favId = Convert.ToString(jsonData["packet_message"]["collectId"]);
                            ResourceDetail.instance.AddFavorateSuccess(favId);
                        }
                        break;
                    case PacketType.REMOVE_FAVORATE://取消收藏
                        // Removal counts as done only when the outer status is "1" and the inner
                        // resCode is "0". The detail view is then told through AddFavorateSuccess
                        // with the id "0".
                        if (status == "1" && Convert.ToString(jsonData["packet_message"]["resCode"]) == "0")
                        {
                            ResourceDetail.instance.AddFavorateSuccess("0");
                        }
                        break;
                    case PacketType.FAVORATE_LIST://收藏的资源
                        if (status == "1")
                        {
                            // Each dataList entry becomes a FavoriteDataModel. A missing dataList
                            // throws into the outer catch, so the favourite view is not updated.
                            int dataCount = jsonData["packet_message"]["dataList"].Count;
                            ObservableCollection<FavoriteDataModel> datalist = new ObservableCollection<FavoriteDataModel>();
                            for (int i = 0; i < dataCount; i++)
                            {
                                FavoriteDataModel resModel = new FavoriteDataModel();
                                ReadJsonDataToObj(resModel, jsonData["packet_message"]["dataList"][i]);
                                datalist.Add(resModel);
                            }
                            int pageSize = Convert.ToInt32(Convert.ToString(jsonData["packet_message"]["pageSize"]));
                            int total = Convert.ToInt32(Convert.ToString(jsonData["packet_message"]["total"]));
                            int page;
                            // The page count is the ceiling of total / pageSize: total 25 with
                            // pageSize 10 gives 2 + 1 = 3, total 20 gives 2, and total 0 gives 0.
                            // A pageSize of 0 throws DivideByZeroException, which the outer catch
                            // logs.
                            if (total % pageSize == 0)
                            {
                                page = total / pageSize;
                            }
                            else
                            {
                                page = total / pageSize + 1;
                            }

                            ResourceView_Favorite.instance.SetListData(datalist, page);
                        }
                        break;
                    case PacketType.LOCAL_RESOURCES://获取本地资源列表

                        // Status is not tested here; the reply is used whenever packet_message has
                        // a list. A list with no entries still reaches a view as an empty
                        // collection.
                        if (jsonData["packet_message"].Keys.Contains("list"))
                        {
                            string strDownloadStatus = Convert.ToString(jsonData["packet_message"]["downloadStatus"]);
                            string strTypeId = Convert.ToString(jsonData["packet_message"]["typeId"]);
                            ResourceStatu result = ResourceStatu.None;
                            // downloadStatus is matched against ResourceStatu by name or by
                            // number; GetLocalResource sends the name.
                            Enum.TryParse<ResourceStatu>(strDownloadStatus, out result);
                            ResourceType resdType = ResourceType.Any;
                            Enum.TryParse<ResourceType>(strTypeId, out resdType);
                            ObservableCollection<ResourceDataModel> lstResource = new ObservableCollection<ResourceDataModel>();
                            int count = jsonData["packet_message"]["list"].Count;
                            for (int i = 0; i < count; i++)
                            {
                                ResourceDataModel resource = new ResourceDataModel();
                                ReadJsonDataToObj(resource, jsonData["packet_message"]["list"][i]);

                                lstResource.Add(resource);
                            }

                            //资源类型判断处理为安装完成的活动资源 赋值给 资源页显示列表
                            if (result == ResourceStatu.InstallFinished)
                            {
                                ResourceView_InstallFinish.instance.SetListData(lstResource);
                            }
                            else
                            {
                                // Any other parsed downloadStatus fills the downloading view, so
                                // this one reply type feeds two lists, depending on the status the
                                // request asked for.
                                ResourceView_Downloading.instance.SetListData(lstResource);
                            }

                        }
                        break;
                    case PacketType.REMOVE_RES://删除本地资源
                        if (status == "1")
                        {
                        }
                        break;
                    case PacketType.RUN_APP://运行APP
                        // Only a successful run enables the play window's exit and mirror buttons;
                        // a failure leaves them as they are.
                        if (status == "1")
                        {
                            ResourcePlayWindow.instance.SetExitPlayAndMirrorButtonIsEnabled(true);
                        }
                        break;
                    case PacketType.CLOSE_APP://退出APP
                        // A disconnected headset sends CLOSE_APP even when no play window was opened.
                        if (ResourcePlayWindow.instance != null)
                        {
                            ResourcePlayWindow.instance.Close();
                        }
                        if (ResourceDetail.instance != null)
                        {
                            // After any open play window is closed, the detail view reloads the
                            // resource price.
                            ResourceDetail.instance.LoadResourcePrice();
                        }
                        break;
                    case PacketType.RUN_MIRROR://启动镜像

                        // Any status other than "1" reports the mirror as not open, so the play
                        // window's mirror state follows the service's answer.
                        if (status == "1")
                        {
                            //打开镜像
                            ResourcePlayWindow.instance.IsOpenMirror(true);
                        }
                        else
                        {
                            ResourcePlayWindow.instance.IsOpenMirror(false);
                        }
                        break;

                    case PacketType.CLOSE_MIRROR://关闭镜像
                        // A failed close leaves the mirror state as it was.
                        if (status == "1")
                        {
                            //关闭镜像
                            ResourcePlayWindow.instance.IsOpenMirror(false);
                        }
                        break;
                    case PacketType.DEVICE_INFO://获取设备信息
                        // With status "1", only entries whose type is "1" become
                        // DeviceMonitorDataModel objects. Entries of other types leave dm null and
                        // are left out of the list passed to DevicesView.
                        if (status == "1")
                        {
                            //读取设备串号
                            if (jsonData["packet_message"].Keys.Contains("list"))
                            {
                                ObservableCollection<DeviceDataModel> deviceList = new ObservableCollection<DeviceDataModel>();
                                int listCount = jsonData["packet_message"]["list"].Count;
                                // Entries without an info object are skipped entirely.
                                for (int i = 0; i < listCount; i++)
                                {
                                    if (jsonData["packet_message"]["list"][i].Keys.Contains("info"))
                                    {
                                        DeviceDataModel dm = null;
                                        string strDeviceType = Convert.ToString(jsonData["packet_message"]["list"][i]["type"]);
                                        if (strDeviceType == "1")
                                        {
                                            DeviceMonitorDataModel mdm = new DeviceMonitorDataModel();
                                            ReadJsonDataToObj<DeviceMonitorDataModel>(mdm, jsonData["packet_message"]["list"][i]["info"]);
                                            dm = mdm;
                                            // A monitor counts as connected only when USB and the
                                            // monitor are both connected and DeviceSN is not the
                                            // literal "Disconnected". That device then becomes
                                            // Session.MonitorDevice, and the status becomes valid.
                                            if (mdm.USBIsConnected && mdm.MonitorIsConnected && mdm.DeviceSN != "Disconnected")
                                            {
                                                Program.ShowBalloonTip(string.Format("evdeBex {0} 已连接！", mdm.deviceName));
                                                Session.MonitorDeviceStatus = MonitorDeviceStatus.ValidMonitorDevice;
                                                Session.MonitorDevice = mdm;
                                            }
                                            else
                                            {
                                                // While FirmwareUpdating is true, the session is not
                                                // reset and no balloon or message removal happens;
                                                // only this entry is marked as updating firmware.
                                                if (!this.FirmwareUpdating)
                                                {
                                                    // The disconnect balloon is shown only when the
                                                    // device was connected before.
                                                    if (Session.MonitorDeviceStatus == MonitorDeviceStatus.ValidMonitorDevice)
                                                    {
                                                        Program.ShowBalloonTip(string.Format("evdeBex {0} 已断开！", Session.MonitorDeviceName));
                                                    }
                                                    // The pending update message for the previously
                                                    // stored monitor is removed by its UpdateType before
                                                    // the session is cleared.
                                                    if (UpgradeMessageWindow.instance != null && Session.MonitorDevice != null)
                                                    {
                                                        UpgradeMessageWindow.instance.RemoveUpdateMessage((int)Session.MonitorDevice.UpdateType);
                                                    }
                                                    Session.MonitorDeviceName = string.Empty;
                                                    Session.MonitorDeviceStatus = MonitorDeviceStatus.NoMonitorDevice;
                                                }
                                                else
                                                {
                                                    mdm.deviceStatus = MonitorDeviceStatus.UpdateFirmwareMonitorDevice;
                                                }
                                                // Sends CLOSE_APP whenever a monitor entry is not
                                                // connected, on both the firmware-update path and
                                                // the plain disconnect path.
                                                this.ClosePlay();
                                            }
                                        }
                                        if (dm != null)
                                        {
                                            // indexOfList records the entry's position in
                                            // deviceList, counted after the skipped entries have
                                            // been left out.
                                            dm.indexOfList = deviceList.Count;
                                            deviceList.Add(dm);
                                        }
                                    }
                                }
                                DevicesView.instance.AddDevices(deviceList);
                            }
                        }
                        else
                        {
                            //托盘设备信息
                            if (jsonData["packet_message"].Keys.Contains("list"))
                            {
                                // When status is not "1", every entry with an info object is
                                // mapped as a monitor, whatever its type, and Session is not
                                // touched; the list still goes to DevicesView.
                                ObservableCollection<DeviceDataModel> deviceList = new ObservableCollection<DeviceDataModel>();
                                int listCount = jsonData["packet_message"]["list"].Count;
                                for (int i = 0; i < listCount; i++)
                                {
                                    if (jsonData["packet_message"]["list"][i].Keys.Contains("info"))
                                    {
                                        DeviceMonitorDataModel dm = new DeviceMonitorDataModel();
                                        ReadJsonDataToObj<DeviceMonitorDataModel>(dm, jsonData["packet_message"]["list"][i]["info"]);
                                        dm.indexOfList = deviceList.Count;
                                        deviceList.Add(dm);
                                    }
                                }
                                DevicesView.instance.AddDevices(deviceList);
                            }
                        }
                        break;
                    case PacketType.START_UPDATE://开始升级固件
                        // Any reply to a firmware update clears the flag set by FirmwareUpdate, so
                        // later DEVICE_INFO replies again reset the session on disconnect. A
                        // failure also marks the monitor invalid before reporting the update as
                        // failed.
                        FirmwareUpdating = false;
                        if (status != "1")
                        {
                            DevicesView_Monitor.instance.MonitorDeviceStatuChanged(MonitorDeviceStatus.InvalidMonitorDevice);
                            DevicesView_Monitor.instance.FirmwareUpdateCompleted(false);
                        }
                        else
                        {
                            DevicesView_Monitor.instance.FirmwareUpdateCompleted(true);
                        }
                        break;
                    case PacketType.SET_DEVICE://设置摄像头

                        if (status == "1")
                        {
                            // A successful device setting is followed by a fresh monitor
                            // DEVICE_INFO request, whose reply refreshes DevicesView and the
                            // session.
                            GetDeviceInfo(DeviceType.MonitorDevice);
                        }
                        break;
                    case PacketType.CHECK_UPDATE://请求检测固件更新信息

                        // pType comes from the first item's productId inside the reply's original
                        // object. It is used only to choose between AboutView and
                        // DevicesView_Monitor when the reply has no items or fails. An unparsable
                        // productId leaves UpdateType.None, which selects DevicesView_Monitor.
                        UpdateType pType = UpdateType.None;
                        if (jsonData["packet_message"].Keys.Contains("original") && jsonData["packet_message"]["original"].Keys.Contains("items") && jsonData["packet_message"]["original"]["items"].Count > 0
                        && jsonData["packet_message"]["original"]["items"][0].Keys.Contains("productId"))
                        {
                            if (!Enum.TryParse<UpdateType>(Convert.ToString(jsonData["packet_message"]["original"]["items"][0]["productId"]), out pType))
                            {
                                pType = UpdateType.None;
                            }
                        }
                        if (status == "1")
                        {
                            if (jsonData["packet_message"].Keys.Contains("items"))
                            {
                                int count = jsonData["packet_message"]["items"].Count;
                                ObservableCollection<UpdateInfoDataModel> checkResultInfo = new ObservableCollection<UpdateInfoDataModel>();
                                UpdateInfoDataModel updateInfo = null;
                                if (count > 0)
                                {
                                    try
                                    {
                                        foreach (JsonData jd in jsonData["packet_message"]["items"])
                                        {
                                            UpdateInfoDataModel uim = null;
                                            // uim is null, so ReadJsonDataToObj creates a new
                                            // instance, and its return value has to be kept here.
                                            uim = ReadJsonDataToObj(uim, jd);
                                            checkResultInfo.Add(uim);
                                        }
                                        // Packet id -1001 marks an automatic check. Every item
                                        // becomes an update message, shown in UpgradeMessageWindow
                                        // when it exists and otherwise through MainWindow.
                                        if (msgId == "-1001")
                                        {
                                            foreach (UpdateInfoDataModel uim in checkResultInfo)
                                            {
                                                if (UpgradeMessageWindow.instance != null)
                                                {
                                                    UpgradeMessageWindow.instance.AddUpdateMessage(uim);
                                                }
                                                else
                                                {
                                                    MainWindow.instance.ShowUpdateMessage(uim);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A manual check shows only the first item, routed by
                                            // that item's own UpdateType: ProgramUpdate goes to
                                            // AboutView, and any other type goes to the monitor
                                            // view.
                                            updateInfo = checkResultInfo[0];
                                            if (updateInfo.UpdateType == UpdateType.ProgramUpdate)
                                            {
                                                AboutView.instance.SetCheckUpdate(updateInfo);
                                            }
                                            else
                                            {
                                                DevicesView_Monitor.instance.SetUpdateInfo(updateInfo);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.WriteOperationLog("读取服务返回的更新消息失败", ex, MessageType.ReceiveMessage);
                                    }
                                }
                                else
                                {
                                    // An empty items list on a manual check passes null, which is
                                    // still the value of updateInfo, to the view chosen by pType;
                                    // an automatic check shows nothing.
                                    if (msgId != "-1001")
                                    {
                                        if (pType == UpdateType.ProgramUpdate)
                                        {
                                            if (AboutView.instance != null)
                                            {
                                                AboutView.instance.SetCheckUpdate(updateInfo);
                                            }
                                        }
                                        else
                                        {
                                            if (DevicesView_Monitor.instance != null)
                                            {
                                                DevicesView_Monitor.instance.SetUpdateInfo(updateInfo);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A failed manual check also passes null to the view chosen by pType;
                            // a failed automatic check is ignored.
                            if (msgId != "-1001")
                            {
                                if (pType == UpdateType.ProgramUpdate)
                                {
                                    if (AboutView.instance != null)
                                    {
                                        AboutView.instance.SetCheckUpdate(null);
                                    }
                                }
                                else
                                {
                                    if (DevicesView_Monitor.instance != null)
                                    {
                                        DevicesView_Monitor.instance.SetUpdateInfo(null);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure inside any case is logged with the packet type, and the rest of the
                // message is dropped. View updates already made by earlier lines of that case stay
                // in place.
                Log.WriteOperationLog(string.Format("接收消息错误，错误模块：{0}", nType), ex, MessageType.None);
            }
        }

        /// <summary>
        /// 读取JSON数据到对象中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        private T ReadJsonDataToObj<T>(T obj, JsonData jsonData) where T : ModelBase
        {
            // Maps JSON keys onto the public properties of obj, comparing names without regard to
            // case. For each property, the first key that converts and assigns wins, and the loop
            // moves on; a key that fails is skipped and later keys are still tried. A null obj is
            // replaced by a new T, so callers that pass null must use the return value; a null
            // jsonData returns obj unchanged.
            try
            {
                if (jsonData != null)
                {
                    if (obj == null)
                    {
                        obj = Activator.CreateInstance<T>();
                    }
                    foreach (PropertyInfo pi in typeof(T).GetProperties())
                    {
                        foreach (string jdKey in jsonData.Keys)
                        {
                            if (string.Compare(jdKey, pi.Name, true) == 0)
                            {
                                try
                                {
                                    object value = null;
                                    if (pi.PropertyType.IsEnum)
                                    {
                                        // Enum.Parse accepts the member's name or its numeric
                                        // text; for example, both "ProgramUpdate" and its number
                                        // map to UpdateType.ProgramUpdate.
                                        value = Enum.Parse(pi.PropertyType, Convert.ToString(jsonData[jdKey]));
                                    }
                                    else
                                    {
                                        // A non-empty JSON object is flattened into a
                                        // case-insensitive Dictionary<string,string> of its
                                        // children's string forms. SetValue succeeds only if the
                                        // property can hold that dictionary.
                                        if ((jsonData[pi.Name].IsArray || jsonData[pi.Name].IsObject) && jsonData[pi.Name].Keys.Count > 0)
                                        {
                                            //对象
                                            Dictionary<string, string> dicValue = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                                            foreach (string key in jsonData[pi.Name].Keys)
                                            {
                                                dicValue.Add(key, Convert.ToString(jsonData[pi.Name][key]));
                                            }
                                            value = dicValue;
                                        }
                                        else
                                        {
                                            // Scalars go through their string form: JSON 1 becomes
                                            // "1", and then 1 for an int property or "1" for a
                                            // string property. A failed conversion is caught
                                            // below, and the property keeps its current value.
                                            value = Convert.ChangeType(Convert.ToString(jsonData[jdKey]), pi.PropertyType);
                                        }
                                    }
                                    pi.SetValue(obj, value, null);
                                    break;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteOperationLog("读取Json对象到实体模型中失败", ex, MessageType.None);
            }
            return obj;
        }
        #endregion

        #region 用户、页面相关

        /// <summary>
        /// 登录
        /// </summary>
        public void Login(UserInfoDataModel userInfo)
        {
            // Request pattern used by the senders below: the id is one more than the highest
            // recorded so far, and it is recorded only when the send succeeds. A failed or
            // suppressed send therefore reuses the same id next time; for example, with ids up to
            // 7 recorded, two failed logins both go out as 8.
            PacketType nType = PacketType.LOGIN;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("loginName");
            // The user name and password are sent as given. The reply is handled by the LOGIN case
            // of ResolveData, which writes into LoginWindow's UserInfo.
            jwText.Write(userInfo.userName);
            jwText.WritePropertyName("loginPassword");
            jwText.Write(userInfo.password);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        public void Logout()
        {
            // ResolveData has no LOGOUT case, so a reply to this packet triggers no action.
            PacketType nType = PacketType.LOGOUT;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("status");
            jwText.Write("");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 获取主页地址
        /// </summary>
        public void GetHomePage()
        {
            PacketType nType = PacketType.HOMEPAGE_ADDRESS;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("message");
            jwText.Write("");
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 获取资源详情
        /// </summary>
        /// <param name="resId">资源ID</param>
        public void GetResourceDetail(string resId)
        {
            PacketType nType = PacketType.WEB_RESOURCE_INFO;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("resourcesId");
            jwText.Write(resId);
            jwText.WritePropertyName("userId");
            // Unlike the other senders that include userId, a missing login user sends an empty
            // userId here instead of throwing a NullReferenceException.
            jwText.Write(Session.LoginUserInfo != null ? Session.LoginUserInfo.userId : "");
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 获取资源价格
        /// </summary>
        public void GetResourcePrice(string resId, string chargingType)
        {
            // Requires Session.LoginUserInfo to be set, since its userId is read directly. The
            // reply is mapped onto ResourcePriceDataModel and handed to ResourceDetail.
            PacketType nType = PacketType.WEB_RESOURCE_PRICE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("resourceId");
            jwText.Write(resId);
            jwText.WritePropertyName("chargingType");
            jwText.Write(chargingType);
            jwText.WritePropertyName("userId");
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("spareValue01");
            jwText.Write("-1");
            jwText.WritePropertyName("spareValue02");
            jwText.Write("-1");
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 获取资源下载链接
        /// </summary>
        /// <param name="ResourceData">资源实体数据</param>
        /// <param name="isDownload">true为下载 false为立即体验</param>
        public void GetResourceDownloadUrl(ResourceDataModel ResourceData, bool isDownload = true)
        {

            // isDownload travels as "1" or "0" and comes back under original.IsDownload. In
            // ResolveData, that value decides whether the returned URL starts a download or goes
            // to the play window.
            PacketType nType = PacketType.DOWNLOAD;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("resourcesId");
            jwText.Write(ResourceData.resId);
            jwText.WritePropertyName("userId");
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WritePropertyName("IsDownload");
            jwText.Write(isDownload ? "1" : "0");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }


        /// <summary>
        /// 搜索资源
        /// </summary>
        /// <param name="searchKey">搜索关键字</param>
        public void SearchResource(string searchKey)
        {
            PacketType nType = PacketType.SEARCH_WEB_RESOURCES;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("searchKey");
            // The key is URL-encoded as UTF-8 and then upper-cased as a whole, so escape sequences
            // and letters both change; for example, "vr game" becomes "VR+GAME".
            jwText.Write(System.Web.HttpUtility.UrlEncode(searchKey, System.Text.Encoding.UTF8).ToUpper());
            jwText.WritePropertyName("userId");
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }


        /// <summary>
        /// 资源立即购买
        /// </summary>
        /// <param name="resId">资源ID</param>
        public void ResourceOrder(string resId)
        {
            // The reply's orderPage is opened by CalviVoView after the same scheme prefixing as
            // the home page.
            PacketType nType = PacketType.WEB_RESOURCE_ORDER;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("userId");//用户ID
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("tradeType");//购买类型（默认填1）
            jwText.Write("1");
            jwText.WritePropertyName("appPendingType");//订单类型 1购买APP
            jwText.Write("1");
            jwText.WritePropertyName("bizId");//资源ID
            jwText.Write(resId);
            jwText.WritePropertyName("deviceInfo");//用户的设备信息
            jwText.Write("WEB");
            jwText.WritePropertyName("clientType");//默认填6
            jwText.Write("6");
            jwText.WritePropertyName("clientIp");//客户端IP（后台不需要，默认为""）
            jwText.Write("");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }
        #endregion

        #region 资源管理

        /// <summary>
        /// 获取本地资源列表，指定资源类型
        /// </summary>
        /// <param name="resourceType"></param>
        public void GetLocalResource(ResourceType resourceType, ResourceStatu resourceStatus = ResourceStatu.InstallFinished, string strDomain = "Web", int sinceId = -1, int size = 10000)
        {
            // resourceType goes out as its numeric value in text, and resourceStatus goes out by
            // its enum name. The reply's downloadStatus then decides which list view receives the
            // items.
            PacketType nType = PacketType.LOCAL_RESOURCES;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("typeId");
            jwText.Write(Convert.ToString((int)resourceType));
            jwText.WritePropertyName("sinceId");
            jwText.Write("-1");
            jwText.WritePropertyName("size");
            jwText.Write("100000");
            jwText.WritePropertyName("downloadStatus");
            jwText.Write(resourceStatus.ToString());
            jwText.WritePropertyName("domain");
            jwText.Write(strDomain);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }


        /// <summary>
        /// 添加本地资源
        /// </summary>
        /// <param name="resourceData"></param>
        public void AddLocalResource(ResourceDataModel resourceData)
        {
            // Copies the resource's fields into packet_message under the service's key names.
            // ResolveData has no ADD_LOCALRES case, so the reply triggers no action.
            PacketType nType = PacketType.ADD_LOCALRES;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)PacketType.ADD_LOCALRES);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("resId");
            jwText.Write(resourceData.resId);
            jwText.WritePropertyName("typeId");
            jwText.Write(((int)resourceData.ResourceType).ToString());
            jwText.WritePropertyName("typeName");
            jwText.Write(resourceData.typeName);
            jwText.WritePropertyName("name");
            jwText.Write(resourceData.name);
            jwText.WritePropertyName("picUrl");
            jwText.Write(resourceData.picUrl);
            jwText.WritePropertyName("description");
            jwText.Write(resourceData.description);
            jwText.WritePropertyName("size");
            jwText.Write(resourceData.size);
            jwText.WritePropertyName("price");
            jwText.Write(resourceData.price);
            jwText.WritePropertyName("downloadUrl");
            jwText.Write(resourceData.downloadUrl);
            jwText.WritePropertyName("downloadCount");
            jwText.Write(resourceData.downloadCount);
            jwText.WritePropertyName("createTime");
            jwText.Write(resourceData.createTime);
            jwText.WritePropertyName("isFree");
            jwText.Write(resourceData.isFree);
            jwText.WritePropertyName("appKey");
            jwText.Write(resourceData.appKey);
            jwText.WritePropertyName("parameters");
            jwText.Write(resourceData.parameters);
            jwText.WritePropertyName("domain");
            jwText.Write(resourceData.domain);
            jwText.WritePropertyName("status");
            jwText.Write(resourceData.status);
            jwText.WritePropertyName("comments");
            jwText.Write(resourceData.comments);
            jwText.WritePropertyName("progress");
            jwText.Write(resourceData.progress);
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }
        /// <summary>
        /// 删除本地资源
        /// </summary>
        /// <param name="resourceData"></param>
        public void DeleteLocalResource(ResourceDataModel resourceData)
        {
            // Sends the resource id and download URL. A successful REMOVE_RES reply reaches an
            // empty branch in ResolveData.
            PacketType nType = PacketType.REMOVE_RES;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId++);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("resId");
            jwText.Write(resourceData.resId);
            jwText.WritePropertyName("downloadUrl");
            jwText.Write(resourceData.downloadUrl);
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        #endregion

        #region 资源播放

        /// <summary>
        /// 运行一个资源
        /// </summary>
        /// <param name="resourceData"></param>
        public bool RunPlay(ResourceDataModel resourceData)
        {
            // Returns the send result so the caller can tell whether the request went out. A
            // RUN_APP reply with status "1" later enables the play window's buttons.
            PacketType nType = PacketType.RUN_APP;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)PacketType.RUN_APP);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("ID");
            jwText.Write(resourceData.resId);
            jwText.WritePropertyName("typeId");
            jwText.Write(((int)resourceData.ResourceType).ToString());
            jwText.WritePropertyName("typeName");
            jwText.Write(resourceData.typeName);
            jwText.WritePropertyName("name");
            jwText.Write(resourceData.name);
            jwText.WritePropertyName("downloadUrl");
            jwText.Write(resourceData.downloadUrl);
            jwText.WritePropertyName("parameters");
            jwText.Write(resourceData.parameters);
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            bool blIsOK = RALNOTRA_Send(sendString);
            if (blIsOK)
            {
                SetMessageId(nType, msgId);
            }
            return blIsOK;
        }
        /// <summary>
        /// 关闭一个资源
        /// </summary>
        public void ClosePlay()
        {
            // packet_message is an empty string rather than an object. This is also sent by the
            // DEVICE_INFO handler when a monitor is not connected, and the CLOSE_APP reply closes
            // any open play window.
            PacketType nType = PacketType.CLOSE_APP;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)PacketType.CLOSE_APP);
            jwText.WritePropertyName("packet_message");
            jwText.Write("");
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 打开窗口镜像
        /// </summary>
        public void RunMirror()
        {
            // Uses the same empty-string body as ClosePlay. The RUN_MIRROR reply sets the play
            // window's mirror state open or closed, depending on status.
            PacketType nType = PacketType.RUN_MIRROR;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.Write("");
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 关闭窗口镜像
        /// </summary>
        public void CloseMirror()
        {
            // Only a CLOSE_MIRROR reply with status "1" changes the play window's mirror state.
            PacketType nType = PacketType.CLOSE_MIRROR;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.Write("");
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }
        #endregion

        #region 收藏

        /// <summary>
        /// 添加收藏
        /// </summary>
        /// <param name="collectionType">收藏类型</param>
        /// <param name="resourceId">资源Id</param>
        public void AddFavorate(string collectionType, string resourceId)
        {
            // sourceId carries the resource id. The reply's collectId is passed to ResourceDetail.
            PacketType nType = PacketType.ADD_FAVORATE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("collectionType");
            jwText.Write(collectionType);
            jwText.WritePropertyName("sourceId");
            jwText.Write(resourceId);
            jwText.WritePropertyName("userId");
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }
        /// <summary>
        /// 取消收藏
        /// </summary>
        /// <param name="collectId"></param>
        public void Remove_Favorate(string collectId)
        {
            // collectIds carries the single string given. The reply counts as success only with
            // status "1" and resCode "0".
            PacketType nType = PacketType.REMOVE_FAVORATE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("collectIds");
            jwText.Write(collectId);
            jwText.WritePropertyName("userId");
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 获取收藏
        /// </summary>
        /// <param name="collectionType">收藏类型</param>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">每页条数</param>
        public void Favorate_List(string collectionType, int currPage, int pageSize)
        {
            // currPage and pageSize are written as JSON numbers, unlike most fields here, which
            // are strings. The reply's total and pageSize give the page count passed to
            // ResourceView_Favorite.
            PacketType nType = PacketType.FAVORATE_LIST;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("collectionType");
            jwText.Write(collectionType);
            jwText.WritePropertyName("currPage");
            jwText.Write(currPage);
            jwText.WritePropertyName("pageSize");
            jwText.Write(pageSize);
            jwText.WritePropertyName("userId");
            jwText.Write(Session.LoginUserInfo.userId);
            jwText.WritePropertyName("clientType");
            jwText.Write("6");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        #endregion

        #region 设备
        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <param name="deviceType">设备类型</param>
        public void GetDeviceInfo(DeviceType deviceType)
        {
            PacketType nType = PacketType.DEVICE_INFO;
            // Only a monitor request uses DEVICE_INFO. Any other device type asks with UKEY_INFO,
            // which has no case in ResolveData.
            if (deviceType == DeviceType.MonitorDevice)
            {
                nType = PacketType.DEVICE_INFO;
            }
            else
            {
                nType = PacketType.UKEY_INFO;
            }
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("message");
            jwText.Write("");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            // Device queries are sent as exempt messages (IsUseSilence false) so that device
            // monitoring continues while do-not-disturb is on.
            if (RALNOTRA_Send(sendString, false))
            {
                SetMessageId(nType, msgId);
            }
            //监听设备信息为免打扰消息
        }

        //重置驱动
        public void ResetMonitorDevice()
        {
            // Sends cmdType "0" and cmd "1" under SET_DEVICE. A successful reply makes ResolveData
            // request monitor device info again.
            PacketType nType = PacketType.SET_DEVICE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId++);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("cmdType");
            jwText.Write("0");
            jwText.WritePropertyName("cmd");
            jwText.Write("1");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 设置设备信息
        /// </summary>
        /// <param name="deviceData">除ukey类型 其他设备调用</param>
        public void SetDeviceInfo(DeviceMonitorDataModel deviceData)
        {
            // Sends the RotateMonitor command under SET_DEVICE. As with ResetMonitorDevice, a
            // successful reply leads ResolveData to request device info again.
            PacketType nType = PacketType.SET_DEVICE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("cmdType");
            jwText.Write("RotateMonitor");
            jwText.WritePropertyName("cmd");
            jwText.Write("");
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 固件更新
        /// </summary>
        /// <param name="strFilePath">固件文件路径</param>
        public void FirmwareUpdate(string strFilePath)
        {
            PacketType nType = PacketType.START_UPDATE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(msgId);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("firmwareAddress");
            jwText.Write(strFilePath);
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            // While the flag is up, DEVICE_INFO replies reporting the monitor as gone keep the
            // session state. The flag is lowered when the send fails or when the START_UPDATE
            // reply arrives.
            this.FirmwareUpdating = true;
            if (RALNOTRA_Send(sendString))
            {
                SetMessageId(nType, msgId);
            }
            else
            {
                this.FirmwareUpdating = false;
            }
        }

        #endregion

        #region 更新检测
        /// <summary>
        /// 检测更新
        /// </summary>
        /// <param name="strProductId"></param>
        /// <param name="strSellersId"></param>
        /// <param name="strVersion"></param>
        public void CheckUpdate(string strProductId, string strSellersId, string strVersion, bool IsAutoCheck = false)
        {
            // A manual check uses the next shared id. With IsAutoCheck, -1001 is written instead,
            // which ResolveData treats as an automatic check and shows every returned item as an
            // update message.
            PacketType nType = PacketType.CHECK_UPDATE;
            int msgId = GetMessageId(nType) + 1;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            if (!IsAutoCheck)
            {
                jwText.Write(msgId);
            }
            else
            {
                jwText.Write(-1001);
            }
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("ip");
            jwText.Write("");
            jwText.WritePropertyName("items");
            jwText.WriteArrayStart();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("sellersId");
            jwText.Write(strSellersId);
            jwText.WritePropertyName("productId");
            jwText.Write(strProductId);
            jwText.WritePropertyName("version");
            jwText.Write(strVersion);
            jwText.WriteObjectEnd();
            jwText.WriteArrayEnd();
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            // Sent with IsUseSilence false so the check still goes out while do-not-disturb is
            // on. The id stored after it is msgId even when -1001 was written.
            if (RALNOTRA_Send(sendString, false))//免打扰消息
            {
                SetMessageId(nType, msgId);
            }
        }

        /// <summary>
        /// 自动检测固件更新消息
        /// </summary>
        /// <param name="checkMessageDataModel">检测更新消息集合</param>
        public void CheckUpdate(List<CheckUpdateMessageDataModel> checkMessageDataModel)
        {
            // Batch form of the automatic check: one packet with id -1001 and one items entry per
            // model, in list order. No id is recorded and the send result is ignored; an empty
            // list sends an empty items array.
            PacketType nType = PacketType.CHECK_UPDATE;
            JsonWriter jwText = new JsonWriter();
            jwText.WriteObjectStart();
            jwText.WritePropertyName("packet_id");
            jwText.Write(-1001);
            jwText.WritePropertyName("packet_type");
            jwText.Write((int)nType);
            jwText.WritePropertyName("packet_message");
            jwText.WriteObjectStart();
            jwText.WritePropertyName("ip");
            jwText.Write("");
            jwText.WritePropertyName("items");
            jwText.WriteArrayStart();
            foreach (CheckUpdateMessageDataModel cumdm in checkMessageDataModel)
            {
                jwText.WriteObjectStart();
                jwText.WritePropertyName("sellersId");
                jwText.Write(cumdm.sellersId);
                jwText.WritePropertyName("productId");
                jwText.Write(cumdm.productId);
                jwText.WritePropertyName("version");
                jwText.Write(cumdm.version);
                jwText.WriteObjectEnd();
            }
            jwText.WriteArrayEnd();
            jwText.WriteObjectEnd();
            jwText.WriteObjectEnd();
            string sendString = jwText.ToString();
            RALNOTRA_Send(sendString, false);
        }
        #endregion

    }
}
