/*
 * Drives a phone-number account form that serves several flows, chosen by
 * GameData.Ins.m_cnAccountType. Values 1 and 4 show the registration title, 2 the binding title
 * and 3 the forgotten-password title, and the same value picks where each request is sent.
 * Requesting a code checks the phone and sends an HTTP request; any reply Id other than "0" starts
 * a 120-second countdown that update() ticks down on unscaled time. Confirming runs getErrorTips,
 * then submits phone, code, password, device and OS. A reply Id of "1" saves the returned
 * credentials to PlayerPrefs and switches to server selection.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DataMgr;
using LitJson;
using UnityEngine;



namespace UI
{
    public class UIChinalRegister : PanelBase
    {
        private const PanelID id = PanelID.ChinaRegisterPanel;

        private UIInput _phoneText;

        private UIInput _codeText;

        private UIInput _pwdText;

        private UIInput _pwdRepeatText;

        private GameObject _rightGo;

        private GameObject _errorGo;

        private GameObject _titleReg;

        private GameObject _titleBinding;

        private GameObject _titleForgetpwd;

        private GameObject _agreementClause;

        private GameObject _protocolBtn;

        private GameObject _hasAccountBtn;

        /// <summary>
        /// True while the code countdown runs; onCodeVerifyHandle sets it and update clears it once
        /// the count reaches zero.
        /// </summary>
        private bool _isStart;

        /// <summary>
        /// Fraction of a second carried between countdown ticks, so partial seconds are not lost
        /// when update subtracts only whole seconds.
        /// </summary>
        private float _fFixTime;

        private UILabel _timeLbl;

        /// <summary>
        /// Seconds left in the countdown; each accepted code request sets it back to 120, and it is
        /// forced to -1 when it expires.
        /// </summary>
        private int _totalTime = 120;

        /// <summary>
        /// Gate for the code button: it is cleared before a request goes out and set again only
        /// when the server refuses the request or the countdown ends, so clicks in between are
        /// ignored.
        /// </summary>
        private bool _isClickVerify = true;

        /// <summary>
        /// Unscaled time of the last countdown tick; Time.unscaledTime is unaffected by
        /// Time.timeScale, so the countdown keeps running while the game is paused.
        /// </summary>
        private float _time = -1f;

        public UIChinalRegister()
        {
        }

        public override string GetResPath()
        {
            return "UiChinaLoginCreate.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChinaRegisterPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Wires the buttons to their handlers and caches the inputs and indicators; the panel
            // starts hidden, and onShow resets it each time it appears.
            UIEventListener.Get(PanelTools.FindChild(Root, "QueRen")).onClick = OnLoginClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "QuXiao")).onClick = OnCancleClick;
            _hasAccountBtn = PanelTools.FindChild(Root, "YiYouLogin");
            UIEventListener.Get(_hasAccountBtn).onClick = OnGotoLoginClick;
            _protocolBtn = PanelTools.FindChild(Root, "Protocol");
            UIEventListener.Get(_protocolBtn).onClick = OnOpenAgreementClick;
            UIEventListener.Get(PanelTools.Find(Root, "UserAgreement/Rule/ButtonClose")).onClick = OnCloseAgreementClick;
            UIEventListener.Get(PanelTools.Find(Root, "CodeNmuber/HuoQu")).onClick = OnGetCodeVerifyClick;
            _phoneText = PanelTools.Find<UIInput>(Root, "PhoneNumber/Phone/Input");
            _codeText = PanelTools.Find<UIInput>(Root, "CodeNmuber/Code/Input");
            _pwdText = PanelTools.Find<UIInput>(Root, "PassWord/Input");
            _pwdRepeatText = PanelTools.Find<UIInput>(Root, "Password1/Input");
            _rightGo = PanelTools.Find(Root, "PhoneNumber/Dui");
            _errorGo = PanelTools.Find(Root, "PhoneNumber/Cuo");
            _titleReg = PanelTools.Find(Root, "CreateNumber/TiTle/New");
            _titleBinding = PanelTools.Find(Root, "CreateNumber/TiTle/Old");
            _titleForgetpwd = PanelTools.Find(Root, "CreateNumber/TiTle/binding");
            _timeLbl = PanelTools.Find<UILabel>(Root, "CodeNmuber/HuoQu/Label");
            _agreementClause = PanelTools.FindChild(Root, "UserAgreement");
            // Checks the phone on every change of the input, so the tick or cross beside it
            // follows the typed text.
            EventDelegate.Add(_phoneText.onChange, onSubmitHandle);
            PanelManage.me.LoginAnimLoad(Root);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Clears every input and hides the agreement, both phone indicators and all three
            // titles; the has-account and protocol buttons are re-enabled because an earlier mode
            // may have hidden them.
            _phoneText.value = string.Empty;
            _codeText.value = string.Empty;
            _pwdText.value = string.Empty;
            _pwdRepeatText.value = string.Empty;
            _agreementClause.SetActive(false);
            _rightGo.SetActive(false);
            _errorGo.SetActive(false);
            _titleReg.SetActive(false);
            _titleBinding.SetActive(false);
            _titleForgetpwd.SetActive(false);
            _hasAccountBtn.SetActive(true);
            _protocolBtn.SetActive(true);
            // Mode 2 hides the has-account button, and mode 3 also hides the protocol button; any
            // other value leaves every title hidden.
            if (GameData.Ins.m_cnAccountType == 1 || GameData.Ins.m_cnAccountType == 4)
            {
                _titleReg.SetActive(true);
                return;
            }
            if (GameData.Ins.m_cnAccountType == 2)
            {
                _titleBinding.SetActive(true);
                _hasAccountBtn.SetActive(false);
                return;
            }
            if (GameData.Ins.m_cnAccountType == 3)
            {
                _titleForgetpwd.SetActive(true);
                _hasAccountBtn.SetActive(false);
                _protocolBtn.SetActive(false);
            }
        }

        private bool getIsCorrectPhone(string str)
        {
            // Matches one or more 1s, then one or more digits from 2 to 9, then exactly nine
            // digits, so the shortest match is 11 characters; for example "13812345678" passes as
            // 1, 3 and "812345678", while "10012345678" fails because 0 is not in 2 to 9.
            return Regex.IsMatch(str, "^[1]+[2-9]+\\d{9}$");
        }

        private void onSubmitHandle()
        {
            bool b = getIsCorrectPhone(_phoneText.value);
            _rightGo.SetActive(b);
            _errorGo.SetActive(!b);
        }

        private void OnOpenAgreementClick(GameObject go)
        {
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "UserAgreement/Rule/ScrollViewBody/ScrollView"));
            _agreementClause.SetActive(true);
        }

        private void OnCloseAgreementClick(GameObject go)
        {
            _agreementClause.SetActive(false);
        }

        private void OnGotoLoginClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaLoginPanel, null);
            SetVisible(false);
        }

        private void OnGetCodeVerifyClick(GameObject go)
        {
            // The regex check is repeated here because the tick indicator only displays the result
            // and does not block this button.
            if (!getIsCorrectPhone(_phoneText.value))
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1168), ErrorID.Def);
                return;
            }
            if (!_isClickVerify)
            {
                return;
            }
            // The flag is cleared before sending; onCodeVerifyHandle restores it only when the
            // reply Id is "0", otherwise it stays false until the countdown ends.
            _isClickVerify = false;
            // Modes 1 and 4 send the same single phone parameter to the same endpoint; mode 2 also
            // sends the phone saved under PlayerPrefs key "cnloginPhone" as oldPhone, and mode 3
            // uses its own endpoint.
            if (GameData.Ins.m_cnAccountType == 1)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("https://dev.accounts.example:10080/check", onCodeVerifyHandle, false, "get", new Net.UrlParam[]
                {
                    Net.UrlParam.GenParams("phone", _phoneText.value)
                });
                return;
            }
            if (GameData.Ins.m_cnAccountType == 2)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("https://dev.accounts.example:10080/bindGen", onCodeVerifyHandle, false, "get", new Net.UrlParam[]
                {
                    Net.UrlParam.GenParams("oldPhone", PlayerPrefs.GetString("cnloginPhone")),
                    Net.UrlParam.GenParams("newPhone", _phoneText.value)
                });
                return;
            }
            if (GameData.Ins.m_cnAccountType == 3)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("https://dev.accounts.example:10080/reset", onCodeVerifyHandle, false, "get", new Net.UrlParam[]
                {
                    Net.UrlParam.GenParams("phone", _phoneText.value)
                });
                return;
            }
            if (GameData.Ins.m_cnAccountType == 4)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("https://dev.accounts.example:10080/check", onCodeVerifyHandle, false, "get", new Net.UrlParam[]
                {
                    Net.UrlParam.GenParams("phone", _phoneText.value)
                });
            }
        }

        private void OnLoginClick(GameObject go)
        {
            // getErrorTips returns an empty string only when every check passes; otherwise the
            // first failing check's message is shown and nothing is sent.
            string errorTips = getErrorTips();
            if (!string.IsNullOrEmpty(errorTips))
            {
                PanelManage.me.ShowCommonTips(errorTips, ErrorID.Def);
                return;
            }
            // The OS name and device model go through Utils.ToBase64 before being added as query
            // parameters.
            string os = Utils.ToBase64(SystemInfo.operatingSystem);
            string device = Utils.ToBase64(SystemInfo.deviceModel);
            // Binding (mode 2) sends both the old and the new phone to its own endpoint and
            // returns early, so the DataeyeStep call below runs only for the other modes.
            if (GameData.Ins.m_cnAccountType == 2)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("https://dev.accounts.example:10080/bindReg", onRegisterHandle, false, "get", new Net.UrlParam[]
                {
                    Net.UrlParam.GenParams("oldPhone", PlayerPrefs.GetString("cnloginPhone")),
                    Net.UrlParam.GenParams("newPhone", _phoneText.value),
                    Net.UrlParam.GenParams("code", _codeText.value),
                    Net.UrlParam.GenParams("pass", _pwdText.value),
                    Net.UrlParam.GenParams("device", device),
                    Net.UrlParam.GenParams("os", os)
                });
                return;
            }
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("https://dev.accounts.example:10080/reg", onRegisterHandle, false, "get", new Net.UrlParam[]
            {
                Net.UrlParam.GenParams("phone", _phoneText.value),
                Net.UrlParam.GenParams("code", _codeText.value),
                Net.UrlParam.GenParams("pass", _pwdText.value),
                Net.UrlParam.GenParams("device", device),
                Net.UrlParam.GenParams("os", os)
            });
            Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V3);
        }

        private void cnRegDataStatisticsHandle(string result)
        {
        }

        private void onCodeVerifyHandle(string result)
        {
            // An Id of "0" counts as a refused request: the code button is re-enabled and the raw
            // reply goes to ErrorManager. Any other Id starts a fresh 120-second countdown from
            // the current unscaled time.
            JsonData jsonData = JsonMapper.ToObject(result);
            if (jsonData["Id"].ToString() == "0")
            {
                _isClickVerify = true;
                Singleton<ErrorManager>.me.LonginSystemHandler(result);
                return;
            }
            _fFixTime = 0f;
            _totalTime = 120;
            _time = Time.unscaledTime;
            _isStart = true;
        }

        private void onRegisterHandle(string result)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            // Only Id "1" counts as success; because the else branch stores the Id itself, both
            // branches write "1" to cnguestLoginTag.
            if (jsonData["Id"].ToString() == "1")
            {
                if (GameData.Ins.m_cnAccountType == 2)
                {
                    PlayerPrefs.SetString("cnguestLoginTag", "1");
                }
                else
                {
                    PlayerPrefs.SetString("cnguestLoginTag", jsonData["Id"].ToString());
                }
                // Saves the GUID, key and login time from the reply, plus the phone and password
                // from this form; the mode 2 requests in this class read cnloginPhone back as
                // oldPhone.
                PlayerPrefs.SetString("cnguidLoginTag", jsonData["GUID"].ToString());
                PlayerPrefs.SetString("cnkeyLoginTag", jsonData["Key"].ToString());
                PlayerPrefs.SetString("cntimestampLoginTag", jsonData["LoginTime"].ToString());
                PlayerPrefs.SetString("cnloginPhone", _phoneText.value);
                PlayerPrefs.SetString("cnloginUPass", _pwdText.value);
                switchPanel();
            }
            else
            {
                Singleton<ErrorManager>.me.LonginSystemHandler(result);
            }
        }

        public override void update()
        {
            // A tick runs once at least a second has passed and subtracts the whole elapsed
            // seconds plus any whole second built up in _fFixTime. Example: 1.3 s elapsed gives
            // 120-1=119 with 0.3 carried; a later 1.8 s raises the carry to 1.1, so the count
            // becomes 119-1-1=117 and 0.1 is carried.
            if (_isStart && Time.unscaledTime - _time >= 1f)
            {
                _fFixTime += (Time.unscaledTime - _time) % 1f;
                _totalTime = _totalTime - (int)(Time.unscaledTime - _time) - (int)_fFixTime;
                _fFixTime -= (int)_fFixTime;
                _time = Time.unscaledTime;
                _timeLbl.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1170), _totalTime);
            }
            // Runs after the tick, so the label ends on the restart text rather than a zero or
            // negative count; _totalTime becomes -1 and the code button is usable again.
            if (_totalTime <= 0 && _isStart)
            {
                _totalTime = -1;
                _isStart = false;
                _isClickVerify = true;
                _timeLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1169);
            }
        }

        private void switchPanel()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaSelectServerPanel, null);
            SetVisible(false);
        }

        private void OnCancleClick(GameObject go)
        {
            // Each mode returns to its own panel, with modes 3 and 4 both going to the login
            // panel; any other value only hides this one.
            if (GameData.Ins.m_cnAccountType == 1)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaMainPanel, null);
            }
            else if (GameData.Ins.m_cnAccountType == 2)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaGuestPanel, null);
            }
            else if (GameData.Ins.m_cnAccountType == 3)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaLoginPanel, null);
            }
            else if (GameData.Ins.m_cnAccountType == 4)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaLoginPanel, null);
            }
            SetVisible(false);
        }

        private string getErrorTips()
        {
            string result = string.Empty;
            // Checks run in order and the first failure wins: empty phone, empty code, empty
            // password, empty repeat, mismatched repeat, phone length not 11, regex failure, and
            // password length outside 6 to 15 inclusive. The empty-repeat and mismatch cases share
            // one message.
            if (string.IsNullOrEmpty(_phoneText.value))
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1171);
            }
            else if (string.IsNullOrEmpty(_codeText.value))
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1172);
            }
            else if (string.IsNullOrEmpty(_pwdText.value))
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1173);
            }
            else if (string.IsNullOrEmpty(_pwdRepeatText.value))
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1174);
            }
            else if (!_pwdRepeatText.value.Equals(_pwdText.value))
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1174);
            }
            else if (_phoneText.value.Length != 11)
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1175);
            }
            else if (!getIsCorrectPhone(_phoneText.value))
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1168);
            }
            else if (_pwdText.value.Length < 6 || _pwdText.value.Length > 15)
            {
                result = Singleton<StringManager>.me.GetById(StringIndex.Name1176);
            }
            return result;
        }
    }
}
