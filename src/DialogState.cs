/// <summary>
/// Turns scripted story commands into callbacks. Each command method is invoked by name through
/// reflection and gets the command name as its first argument, followed by up to four text fields.
/// It writes a negative command code into Id with the fields it needs and passes the result to
/// CallBackFun, which must be assigned first. One DialogData instance is reused, so fields a call
/// does not write keep earlier values, and the receiver always gets the same reference.
/// </summary>
public class DialogState
{
	public delegate void CallBackDelegate(DialogData dlgData);
	public CallBackDelegate CallBackFun;

	DialogData dlgData = new DialogData ();
	public DialogState(){}

	public void end(string fun)
	{
		dlgData.Id = -4;
		CallBackFun(dlgData);
	}

    public void AddBg(string fun, string a)
	{
		dlgData.Id = -8;
		dlgData.BgUrl = a;
		CallBackFun(dlgData);
	}

	public void PictureMove(string fun, string a, string time)
	{
		dlgData.Id = -10;
		// float.Parse throws on non-numeric text and uses the current culture's decimal separator.
		dlgData.Time = float.Parse(time);
		dlgData.BgUrl = a;
		CallBackFun(dlgData);
	}

	public void PictureForward(string fun, string a)
	{
		dlgData.Id = -11;
		dlgData.BgUrl = a;
		CallBackFun(dlgData);
	}

	public void dialogShake(string fun, string a,string b,string c,string d)
	{
		dlgData.Id = -12;
		dlgData.CardId = a;
		dlgData.PosId = b;
		dlgData.ExpressId = c;
		dlgData.DialogContent = d;
		CallBackFun(dlgData);
	}

	/// <summary>
	/// Arguments come in the order group1, group1 args, group2, group2 args; parameters a and c
	/// fill the first group, b and d the second.
	/// </summary>
	public void select(string fun, string a,string c, string b,string d)
	{
		dlgData.Id = -3;
		dlgData.SelectDialogGroup1 = a;
		dlgData.SelectDialogGroup1Args = c;
		dlgData.SelectDialogGroup2 = b;
		dlgData.SelectDialogGroup2Args = d;
		CallBackFun(dlgData);
	}

	public void secondselect1(string fun, string a,string c, string b,string d){
		dlgData.Id = -3;
		dlgData.SelectDialogGroup1 = a;
		dlgData.SelectDialogGroup1Args = c;
		dlgData.SelectDialogGroup2 = b;
		dlgData.SelectDialogGroup2Args = d;
		CallBackFun(dlgData);
	}

	public void secondselect2(string fun, string a,string c, string b,string d){
		dlgData.Id = -3;
		dlgData.SelectDialogGroup1 = a;
		dlgData.SelectDialogGroup1Args = c;
		dlgData.SelectDialogGroup2 = b;
		dlgData.SelectDialogGroup2Args = d;
		CallBackFun(dlgData);
	}

    public void dialog(string fun, string a,string b,string c,string d)
	{
		Debuger.Log ("dialog:CardId(" + a + "),PosId(" + b + "),ExpressId(" + c + ")");
		dlgData.Id = -1;
		dlgData.CardId = a;
		dlgData.PosId = b;
		dlgData.ExpressId = c;
		dlgData.DialogContent = d;
		CallBackFun(dlgData);
	}

    public void music(string fun, string musicname)
    {
        Debuger.Log(fun);
        // Stops the current dialogue sound before starting the new one; code -2 then makes the
        // panel move on at once.
        SingletonMonoBehaviour<AudioManager>.me.StopChannel(AudioManager.ChannelName.Dialogue);
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/" + musicname, AudioManager.ChannelName.Dialogue, false, false);
        dlgData.Id = -2;
        CallBackFun(dlgData);
    }

	public void bgMusic(string fun, string bgmusic)
	{
		UnityEngine.Debug.Log(fun);
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/" + bgmusic, AudioManager.ChannelName.BgMusic, false, false);
		dlgData.Id = -2;
		CallBackFun(dlgData);
	}

}

/// <summary>
/// Carries one command to the dialog panel; Id selects the action, such as -1 for a line, -3 for a
/// choice or -4 for the end.
/// </summary>
public class DialogData
{
    public DialogData() { }
    public string FunName { get; set; }
    public int Id { get; set; }
    public string BgUrl { get; set; }
    public string CardId { get; set; }
    public string PosId { get; set; }
    public string ExpressId { get; set; }
    public string DialogContent { get; set; }
    public string SelectDialogGroup1 { get; set; }
    public string SelectDialogGroup2 { get; set; }
    public string SelectDialogGroup1Args { get; set; }
    public string SelectDialogGroup2Args { get; set; }
    public string CollectDialogGroup1 { get; set; }
    public string CollectDialogGroup1Args { get; set; }
    public string CollectDialogGroup2 { get; set; }
    public string CollectDialogGroup2Args { get; set; }
    public float Time { get; set; }

}
