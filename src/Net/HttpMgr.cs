/*
 * Runs HTTP requests one at a time through a queue driven by Update. SendMsg and SendMsgStr build
 * a request whose form is RSA-encrypted and enqueue it. Update takes one item, sends it on the
 * following frame, and polls until it is done before dealing with the reply and taking the next
 * one. Game replies are split into JSON messages and dispatched through DataTriggerMgr before the
 * caller's handler gets the list; string replies go straight to their handler. The loading panel
 * and click flag are set on send and cleared on reply. Init must run before any send, because it
 * builds the key.
 */
using System.Collections;
using Client;
using Client.Data;
using UnityEngine;
using System;
using UI;
using System.Collections.Generic;

using HTTP;
using UnityEngine.UI;
using System.Security.Cryptography;

namespace Net
{
    public class HttpMgr : SingletonMonoBehaviourNoCreate<HttpMgr>
    {
        /// <summary>
        /// Time of the most recent SendMsg, which parseAckData uses to measure how long a failed
        /// request took.
        /// </summary>
        private float mPrevTime;
        /// <summary>
        /// These reconnection fields hold the arguments of the latest SendMsg, so that
        /// ReconnectionSendMsg can replay it.
        /// </summary>
        private string reconnectionUrl;
        private bool reconnectionRepeatSend;
        private MsgCallBackHandler reconnectionHandler;
        private UrlParam[] reconnectionArgs;
        /// <summary>
        /// One response body can carry several JSON messages separated by this character.
        /// </summary>
        private const char SplitMark = '\r';
        /// <summary>
        /// Both tags are passed to Utils.GetString2Int to locate the MsgId value inside one JSON
        /// message.
        /// </summary>
        private const string MSG_ID_START_TAG = "\"MsgId\":";
        private const string MSG_ID_END_TAG = ",";

        /// <summary>
        /// Pending items in FIFO order; curSendItem is the item in flight, and index stamps items
        /// in the order they were enqueued.
        /// </summary>
        Queue<SendItem> sendqueue = new Queue<SendItem>();
        private SendItem curSendItem = null;
        private int index = 0;
        //公钥
        private string publickey = "-----BEGIN PUBLIC KEY-----\n" +
            "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCdaiNdiGXPeV0R/MBKF2yYjETw\n" +
            "XU64QE1V+wdj1q4OsHRmC65iVKBKFdAR1jqEGk2BvgRbG4wf02aBYA9fXIuuQORA\n" +
            "6oHpZLWKb75enR0PDitxsSvC7N5m6G0z+YA8QraV+eMwVYhe+4TyYlcdhOixB5vl\n" +
            "qu9q1rHo9bgx+9x5WQIDAQAB\n" +
            "-----END PUBLIC KEY-----";

        /// <summary>
        /// Built in Init from publickey and used by UEncryptForm to encrypt every queued request
        /// body.
        /// </summary>
        private RSACryptoServiceProvider rsa;

        protected override void Init()
        {
            base.Init();
            string type = null;
            char mark = '\0';
            // Only the decoded key bytes are used; the type and mark outputs are not read.
            byte[] decode = UEncrypt.PemUnpack(publickey, out type, out mark);
            rsa = UEncrypt.PemDecodePublicKey(decode);
        }

        public int GetMsgId(string json)
        {
            return Utils.GetString2Int(json, MSG_ID_START_TAG, MSG_ID_END_TAG);
        }

        /// <summary>
        /// Holds the urls of SendMsg requests that are in flight; Update removes an entry when its
        /// reply arrives.
        /// </summary>
        List<string> ReqIds = new List<string>();
        //SEND MSG 成功
        List<MsgData> parseAckData(Request r)
        {
            // Success needs no exception and HTTP 200. A null return, on failure or after
            // ACK_ERROR, means DealAck skips the caller's handler.
            if (r.exception == null && r.response.status == 200)
            {
        
                PanelManage.me.getPanelById( PanelID.LoadingHttp).SetVisible(false);

                // remove extra tailing \n.
                string data = r.response.Text.TrimEnd();

                Debuger.Log("origin result = " + data);

                // For example, a body with two messages separated by a carriage return yields two
                // strings, each parsed for its own MsgId.
                string[] jsons = data.Split(SplitMark);

                List<MsgData> ret = new List<MsgData>(jsons.Length);

                MsgData extraData = null;        //额外的数据
                for (int i = 0; i < jsons.Length; i++)
                {
                    int msgId = GetMsgId(jsons[i]);

                    Debuger.Log("Recv MsgId(" + msgId + ")_" + (MsgId)msgId);

                    // Entries whose id comes back negative are dropped.
                    if (msgId < 0)
                        continue;

                    // ACK_TEAM_LEVEL_UP is held back and appended after all others, so for ids A,
                    // LEVEL_UP, B the dispatch order is A, B, LEVEL_UP. If several arrive, only
                    // the last is kept.
                    if (msgId == System.Convert.ToInt32(MsgId.ACK_TEAM_LEVEL_UP))
                    {
                        extraData = new MsgData(msgId, jsons[i]);
                        continue;
                    }
                    ret.Add(new MsgData(msgId, jsons[i]));
                }

                if (extraData != null)
                    ret.Add(extraData);

                for (int i = 0; i < ret.Count; i++)
                {
                    // Each message reaches its registered trigger before the caller's handler sees
                    // the list.
                    Singleton<DataTriggerMgr>.me.Do(ret[i].MsgId, ret[i].Data);

                    //如果遇到系统消息立即跳出, 防止插入的消息切换场景导致的错误
                    if (ret[i].MsgId == (int)MsgId.ACK_ERROR)
                        return null;
                }

                // Reached only when no ACK_ERROR arrived; DealAck then gives this list to the
                // handler.
                return ret;

            }
            else     //客户端hasSend==true说明请求成功发送  请求回来的是错误的 返回status = 0  exception不为空
            {
                    //重连3秒
                    float delat =Time.time - mPrevTime;
					
                    // When more than 3 s have passed since the send, the tips panel shows at once.
                    // Otherwise the loading panel stays up and Delay shows the tips 3 s later; a
                    // failure 1.2 s after sending shows them at about 4.2 s.
                    if (delat >3)
                    {
                        //提示网络不太好
                        PanelManage.me.getPanelById(PanelID.ReconnectionTipsPanel).SetVisible(true);

                    }else
                    {
                        Debuger.Log("delay ");
                        PanelManage.me.getPanelById(PanelID.LoadingHttp).SetVisible(true);
                        StartCoroutine(Delay());
                    }
            }

            return null;
        }

        /// <summary>
        /// Coroutine that swaps the loading panel for the reconnection tips after 3 seconds.
        /// </summary>
        IEnumerator Delay()
        {
            yield return new WaitForSeconds(3);

            PanelManage.me.getPanelById(PanelID.LoadingHttp).SetVisible(false);
            //提示网络不太好
            PanelManage.me.getPanelById(PanelID.ReconnectionTipsPanel).SetVisible(true);

        }

        //专门为第三方使用
        Request GetRequest(string url, string reqId, UrlParam[] args, string method = "POST", bool bIsRefresh = false)
        {
            // spliceUrl becomes the real request URL, while weburl only feeds the log line.
            Request r = null;

            string spliceUrl = url;            //拼接url字符串

            string weburl = spliceUrl;
            // The random suffix goes only into weburl, which is logged and not sent.
            if (bIsRefresh)
            {
                // 目前有周基金和遭遇战在使用(不携带sid)
                weburl = weburl + "?" + UnityEngine.Random.Range(0, int.MaxValue);
            }
            else if (Singleton<UserData>.me.sid != null)
            {
                // The sid is shown masked in the log; the real value goes into the form further
                // down.
                weburl = weburl + "?sid=***";
            }
            WWWForm form = new WWWForm();
            // The comparison is exact against lowercase "get"; any other string, "GET" included,
            // takes the form branch. With args (a,1) and (b,2) the URL becomes url?a=1&b=2. Null
            // entries are skipped and do not advance i.
            if (method == "get")
            {
                int i = 0;
                foreach (UrlParam item in args)
                {
                    if (item != null)
                    {

                        if (i == 0)
                        {
                            spliceUrl += "?";
                        }
                        else
                        {
                            spliceUrl += "&";
                        }
                        spliceUrl = spliceUrl + item.Param + "=" + item.Value.ToString();

                        i++;
                    }
                }
            }
            else
            {
                foreach (UrlParam item in args)
                {
                    if (item != null)
                    {
                        weburl = weburl + "&" + item.Param + "=" + item.Value.ToString();
                        form.AddField(item.Param, item.Value.ToString());
                    }
                }
            }

            Debuger.Log("GetRequest url = " + weburl);

            // Only reqId "login" skips adding the sid; both branches then encrypt the form and set
            // a 30 s timeout.
            if (reqId != "login")
            {
                if (Singleton<UserData>.me.sid != null)
                {
                    form.AddField("sid", Singleton<UserData>.me.sid);
                }
                // The sid is added before encryption, so it travels inside the ciphertext.
                UEncryptForm(ref form);
                r = new Request(spliceUrl, form);
                r.method = method;
                r.timeout = 30.0f;
            }
            else
            {
                UEncryptForm(ref form);
                r = new Request(spliceUrl, form);
                r.method = method;
                r.timeout = 30.0f;

            }
            return r;
        }

        /// <summary>
        /// Encrypts the whole encoded form body with rsa. It then replaces the caller's form,
        /// through ref, with just two fields: the base64 ciphertext as "content" and "en" set to 1.
        /// </summary>
        void UEncryptForm(ref WWWForm form)
        {
            byte[] content = UEncrypt.Encrypt(rsa, form.data);
            string msg = System.Convert.ToBase64String(content);
            form = new WWWForm();
            form.AddField("content", msg);
            form.AddField("en", 1);
        }
        //专门为Sid数据使用
        public void SendMsg(string url, MsgCallBackHandler handler, bool isRepeatSend = false, params UrlParam[] args)
        {
            // Clicks stay disabled until DealAck runs for a reply. Repeat sends skip the duplicate
            // check and are queued even while the same url is in flight.
            GameData.Ins.IsCanClick = false;
            if (!isRepeatSend)
            {
                if (QueueIsExit(url))
                    return;

                if (!ReqIds.Contains(url))
                {
                    ReqIds.Add(url);
                }
            }

            PanelManage.me.getPanelById(PanelID.LoadingHttp).SetVisible(true);
            // Saved before the request is built, so the reconnection tips can replay exactly this
            // call.
            reconnectionUrl = url;
            reconnectionHandler = handler;
            reconnectionArgs = args;
            reconnectionRepeatSend = isRepeatSend;

            mPrevTime = Time.time;
            // Every entry of args is dereferenced here, so none may be null.
            for (int i = 0; i < args.Length; i++)
            {
                Debuger.Log("URL:[" + url + "] Params:[" + args[i].Param + "]  value:[" + args[i].Value + "] ");
            }

            SendItem item = new SendItem();
            // The host is prefixed, and the bare url doubles as the reqId, so a url of "login" is
            // sent without the sid field.
            item.request = GetRequest(GameData.Ins.hostURL + url, url, args);
            item.ReqId = url;
            item.index = index++;
            item.handler = handler;
            item.hasSend = false;

            sendqueue.Enqueue(item);
        }

        public void ReconnectionSendMsg()
        {
            //重新发送请求
            SendMsg(reconnectionUrl, reconnectionHandler, reconnectionRepeatSend, reconnectionArgs);
        }

        //专门为第三方使用
        public void SendMsgStr(string url, MsgCallBackHandlerStr handler, bool isRepeatSend = false, string method = "get", params UrlParam[] args)
        {
            // Takes a full URL and defaults to "get". It checks ReqIds but never adds to it, so
            // only an in-flight SendMsg for the same url blocks it. The sid still goes into the
            // form when one is set.
            GameData.Ins.IsCanClick = false;
            if (!isRepeatSend)
                if (QueueIsExit(url))
                    return;
            for (int i = 0; i < args.Length; i++)
            {
                Debuger.Log("URL:[" + url + "] Params:[" + args[i].Param + "]  value:[" + args[i].Value + "] ");
            }

            SendItem item = new SendItem();
            item.request = GetRequest(url, string.Empty, args, method, true);
            item.ReqId = url;
            item.index = index++;
            item.handlerStr = handler;
            item.hasSend = false;

            sendqueue.Enqueue(item);
        }
        //返回为字符串
        private string parseAckDataStr(Request r)
        {
            // Returns the trimmed body on success and an empty string for a null request. On
            // failure it returns null after showing a tip.
            if (r == null)
            {

                Debuger.Log("parseAckData:r==null");
                return string.Empty;
            }
            if (r.response != null)
                Debuger.Log("parseAckData:string" + r.response.Text);
            if (r.exception == null && r.response.status == 200)
            {
                PanelManage.me.getPanelById(PanelID.LoadingHttp).SetVisible(false);
                // remove extra tailing \n.
                string str_response = r.response.Text.TrimEnd();

                Debuger.Log("Status(" + r.response.status + "),str_response(" + str_response + ")");
                return str_response;
            }
            else
            {
                // Any failed string request clears this flag.
                GameData.Ins.rechargeFinish = false;
                if (r.exception != null)
                {
                    Debuger.Log(r.exception.Message);
                    PanelManage.me.ShowCommonTips(r.exception.Message, ErrorID.Def);
                    return null;
                }
                else
                {

                    Debug.Log("r.response.status:" + r.response.status);
                    // A 502 status gets its own tip text; every other status shares one message.
                    if (r.response.status == 502)
                    {
                        PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name432), ErrorID.Def);
                    }
                    else
                    {
                        PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name433), ErrorID.Def);
                    }

                    return null;
                }
            }

        }

        private void DealAck(Request request, MsgCallBackHandler handler, MsgCallBackHandlerStr handlerStr)
        {
            // A string handler (SendMsgStr) selects the plain-string path; every other reply goes
            // through DataTriggerMgr, also when its request has no handler. Clicks are re-enabled
            // before either parser runs.
            GameData.Ins.IsCanClick = true;
            if (handlerStr != null)
            {
                string result = parseAckDataStr(request);
                if (result != null)
                {
                    if (handlerStr != null)
                        handlerStr(result);
                }

            }
            else
            {
                List<MsgData> result = parseAckData(request);
                if (result != null)
                {

                    if (handler != null)
                        handler(result);
                }

            }
        }
        /// <summary>
        /// Update is a three-step state machine. A frame with no current item dequeues one, the
        /// next frame sends it, and later frames poll isDone. No second request starts until
        /// DealAck has run for the first.
        /// </summary>
        void Update()
        {
            if (curSendItem != null)
            {
                if (curSendItem != null)
                {

                    SendItem item = curSendItem;
					
                    if (item.hasSend == true && item.request.isDone == true)
                    {
                        // The url is removed before DealAck, so a handler may send the same url
                        // again without being treated as a duplicate.
                        if (ReqIds.Contains(item.ReqId))
                            ReqIds.Remove(item.ReqId);


                        // Cleared before DealAck, so requests enqueued by a handler are picked up
                        // on the next frame.
                        curSendItem = null;

                        DealAck(item.request, item.handler, item.handlerStr);
                    }
                    else if (item.hasSend == false)
                    {


                        // Marked before sending, so the request is sent only once and later frames
                        // only poll.
                        item.hasSend = true;

                        item.request.Send();
                    }
                }
            }
            else if (sendqueue.Count > 0)
            {

                curSendItem = sendqueue.Dequeue();
            }
        }

        /// <summary>
        /// SendMsg fills handler and SendMsgStr fills handlerStr; DealAck chooses its parse path by
        /// whether handlerStr is set.
        /// </summary>
        public class SendItem
        {
            public HTTP.Request request;
            public MsgCallBackHandler handler;
            public MsgCallBackHandlerStr handlerStr;    //返回string类型的为第三方使用
            public int index;
            public bool hasSend;

            public string ReqId;
        }

        /// <summary>
        /// Looks only at ReqIds, not at the contents of sendqueue.
        /// </summary>
        bool QueueIsExit(string reqId)
        {
            if (ReqIds.Contains(reqId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Skips the queue and encryption, sending the parameters in the query string. It spins
        /// until r.isDone, so the handler runs with the body, or null, before this call returns.
        /// </summary>
        public void sendTwLogin(string url, MsgCallBackHandlerStr handler, string method, params UrlParam[] args)
        {
            HTTP.Request r = null;
            string spliceUrl = url;            //拼接url字符串

            WWWForm form = new WWWForm();

            {
                int i = 0;
                foreach (UrlParam item in args)
                {
                    if (item != null)
                    {

                        if (i == 0)
                        {
                            spliceUrl += "?";
                        }
                        else
                        {
                            spliceUrl += "&";
                        }
                        spliceUrl = spliceUrl + item.Param + "=" + item.Value.ToString();
                        i++;

                        form.AddField(item.Param, item.Value.ToString());
                    }
                }
            }

            Debuger.Log("GetRequest url = " + spliceUrl);

            r = new Request(method, spliceUrl);
            r.timeout = 30.0f;
            r.Send();
            while (true)
            {
                if (r.isDone)
                {
                    string result = parseAckDataLogin(r);

                    handler(result);
                    break;
                }

            }
        }
        //名字引起误解，与原来不同。专门为第三方登录使用  返回：登录成功后返回给客户端Json信息，解析出sid即可
        private string parseAckDataLogin(Request r)
        {
            // Returns the trimmed body for HTTP 200 without an exception and null otherwise, with
            // no panels or tips shown.
            if (r == null)
            {

                Debuger.Log("parseAckData:r==null");
            }


            if (r.exception == null && r.response.status == 200)
            {

                string str_response = r.response.Text.TrimEnd();
                Debuger.Log("network parse  ====>> Status(" + r.response.status + "),str_response(" + str_response + ")");
                return str_response;
            }
            else
            {
                return null;
            }
        }
    }
}
