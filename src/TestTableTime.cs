/*
 * A play-mode test panel with IMGUI buttons. They load the Buff table, time access to it, and run
 * deserialization of the SceneConfig table as a coroutine. Each timed block is bracketed by a
 * ComputeTimeCtrl Start and Stop pair.
 */
using UnityEngine;

public class TestTableTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 100, 150, 30), "LoadTable"))
        {
            LoadTable();
        }
        if (GUI.Button(new Rect(10, 150, 150, 30), "TestTime"))
        {
            TestTime();
        }
        if (GUI.Button(new Rect(10, 200, 150, 30), "DeSerialize"))
        {
            DeSerialize();
        }
        if (GUI.Button(new Rect(10, 250, 150, 30), "LastDeSerialize"))
        {
            // Shows the SceneConfig table state after the DeSerialize button has run.
            Debug.Log("count:" + Table<SceneConfigData>.me.count);
            Debug.Log("datas.Length:" + Table<SceneConfigData>.me.datas.Length);
        }
    }

    void LoadTable()
    {
        // Pressing the button again does nothing once the table has loaded.
        if (!Table<BuffTableData>.me.hasLoaded)
        {
            Table<BuffTableData>.me.LoadDirectly("Csv/Buff", false);
        }
    }

    void TestTime()
    {
        // Times only fetching the datas array.
        ComputeTimeCtrl.me.Start("listData");
        BuffTableData[] dataLists = Table<BuffTableData>.me.datas;
        ComputeTimeCtrl.me.Stop();
        Debug.Log("listData:" + dataLists.Length);

        TableTime(101);
        TableTime(102);
        TableTime(103240111);
        TableTime(39994001);
        // Repeats the first ID so its time can be compared with the first measurement.
        TableTime(101);
    }

    void TableTime(int iID)
    {
        ComputeTimeCtrl.me.Start("TableTime(" + iID + ")");
        // 1000 lookups per ID make the time measurable; the results are discarded.
        for(int i = 0 ; i < 1000 ; ++i)
        {
            BuffTableData data = Table<BuffTableData>.me.GetById(iID);
            if (data != null)
            {
            }
        }
        ComputeTimeCtrl.me.Stop();
    }

    void DeSerialize()
    {
        StartCoroutine(Table<SceneConfigData>.me.DeSerializeNow("SceneConfig"));
    }
}
