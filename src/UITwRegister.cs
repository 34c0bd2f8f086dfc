/*
 * Registration panel for PanelID.TwRegister. Only the username input is filtered, to letters and
 * digits. The register button checks the fields and sends passport and password with a GET.
 * callBack parses the JSON reply. On result "1001" it saves the credentials to PlayerPrefs, hides
 * the panel, shows the message, sets prevSelectLoginType to 2 and passes the raw reply to the
 * account manager's LoginCallBack. Any other result only shows the message. A rules button opens
 * the TwGameAgree panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Net;
using LitJson;

public class UITwRegister : UI.PanelBase
{
    private const UI.PanelID id = UI.PanelID.TwRegister;
    private UIInput usrName;
    private UIInput Usrpwd;
    private UIInput UsrRepeatPwd;
    private ToggleAgree agree;

    public UITwRegister()
    {

    }

    public override string GetResPath()
    {
        return "UiRegister.prefab";
    }

    public override UI.PanelID GetPanelID()
    {
        return UI.PanelID.TwRegister;
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
        UIEventListener.Get(UI.PanelTools.FindChild(this.Root, "ButtonClose")).onClick = OnCloseHandle;
        UIEventListener.Get(UI.PanelTools.FindChild(this.Root, "Button")).onClick = OnRegisterHandle;
        UIEventListener.Get(UI.PanelTools.Find(this.Root, "GuiZhang/Button")).onClick = OnGameAgreeHandle;

        usrName = UI.PanelTools.FindChild<UIInput>(this.Root, "Login Input");
        Usrpwd = UI.PanelTools.FindChild<UIInput>(this.Root, "Password Input");
        UsrRepeatPwd = UI.PanelTools.FindChild<UIInput>(this.Root, "Password Repeat Input");
        agree = UI.PanelTools.FindChild<ToggleAgree>(this.Root, "GuiZhang");
        usrName.onValidate = OnValidata;
        SetVisible(false);
    }

    /// <summary>
    /// The checks run in order and stop at the first failure: empty username, empty password, then
    /// passwords that differ. Equals compares exactly, so "abc" and "ABC" do not match.
    /// </summary>
    void OnRegisterHandle(GameObject go)
    {
        if (string.IsNullOrEmpty(usrName.value))
        {
            UI.PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name611), UI.ErrorID.Def);
            return;
        }
        if (string.IsNullOrEmpty(Usrpwd.value))
        {
            UI.PanelManage.me.ShowCommonTips("密碼不能為空", UI.ErrorID.Def);
            return;
        }
        if (!Usrpwd.value.Equals(UsrRepeatPwd.value))
        {
            UI.PanelManage.me.ShowCommonTips("密碼輸入不壹致", UI.ErrorID.Def);
            return;
        }
        SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("http://api.passport.example/mobile/user/passport.register.action.php", callBack, false, "get", UrlParam.GenParams("passport", usrName.value), UrlParam.GenParams("password", Usrpwd.value));
    }

    private void callBack(string result)
    {
        Debuger.Log(result);
        JsonData json = JsonMapper.ToObject(result);
        // The result field is compared as text, and only "1001" counts as success.
        if (json["result"].ToString() == "1001")
        {
            PlayerPrefs.SetString("userName", usrName.value);
            PlayerPrefs.SetString("userPwd", Usrpwd.value);
            SetVisible(false);
            UI.PanelManage.me.ShowCommonTips(json["msg"].ToString(), UI.ErrorID.Def);
            PlayerPrefs.SetInt("prevSelectLoginType", 2);
            UI.PanelManage.me.GetPanel<UITwAccountManager>(UI.PanelID.TwAccountManager).LoginCallBack(result);
        }
        else
        {
            UI.PanelManage.me.ShowCommonTips(json["msg"].ToString(), UI.ErrorID.Def);
        }

    }

    void OnGameAgreeHandle(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.TwGameAgree); 
    }

    void OnCloseHandle(GameObject go)
    {
        SetVisible(false);
    }

    protected override void onShow()
    {
        base.onShow();
    }

    /// <summary>
    /// Keeps a character only if Utils treats it as a digit or letter; returning '\0' tells UIInput
    /// to drop it.
    /// </summary>
    char OnValidata(string text, int charIndex, char addedChar)
    {
        if (Utils.isIntergerOrLetter(addedChar.ToString()))
        {
            return addedChar;
        }
        else
        {
            return '\0';
        }
    }

    /// <summary>
    /// Same filter pattern, accepting only characters that Utils.isInterger approves.
    /// </summary>
    char OnKeySum(string text, int charIndex, char addedChar)
    {
        if (Utils.isInterger(addedChar.ToString()))
        {
            return addedChar;
        }
        else
        {
            return '\0';
        }
    }
}
