/// <summary>
/// Keeps one lazily created shared instance that carries an AcquireDate. Notify passes that object
/// to every subscriber of subevent and does nothing when none are attached; Start and Update are
/// empty.
/// </summary>
public class UiacquireData
{
    private static UiacquireData ins;
    public AcquireDate a = new AcquireDate();

    public static UiacquireData Ins()
    {
        if (ins == null)
        {
            ins = new UiacquireData();
        }
        return ins;
    }
    public delegate void subEventHandler(AcquireDate a);
    public event subEventHandler subevent;
    void Start()
    {

    }

    void Update()
    {

    }
    public void Notify()
    {
        if (subevent != null)
        {
            subevent(a);
        }
    }

}
public class AcquireDate
{
    public string id;
    public string value;
    public string buttonname;
    public int i;
    public string clickbuttonname;
    public string SelectButton;
    /// <summary>
    /// The parallel arrays ids, values and isCardS are fixed at ten entries each.
    /// </summary>
    public string[] ids = new string[10];
    public string[] values = new string[10];
    public bool IsCard;
    public bool[] isCardS = new bool[10];

}
