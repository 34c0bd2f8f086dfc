/*
 * Lazily builds a map from integer id to display string out of the string table, choosing the text
 * column by release version. The first GetById call triggers Init, and later calls read the map
 * directly.
 */
using System.Collections.Generic;

public class StringManager : Singleton<StringManager> {
    private Dictionary<int, string> datas = new Dictionary<int, string>();
    private bool isInit = false;

    public string GetById(StringIndex index) {
        if (!isInit) {
            Init();
        }
        // An id that is not in the table throws KeyNotFoundException.
        return datas[(int)index];
    }

    public string GetById(int index) {
        return GetById((StringIndex)index);
    }

    /// <summary>
    /// datas is never cleared, so calling Init again directly makes Add throw on the first repeated
    /// id.
    /// </summary>
    public void Init() {
        StringTableData[] tableDatas = Table<StringTableData>.me.datas;

        bool bIsChina = false;
        if (Game.Ins.eReleaseVersion == EReleaseVersion.CHINA ||
            Game.Ins.eReleaseVersion == EReleaseVersion.MALAYSIA) {
            bIsChina = true;
        }

        string strData = string.Empty;
        for (int i = 0; i < tableDatas.Length; ++i) {
            StringTableData data = tableDatas[i];
            // China and Malaysia read StrValue; Thailand, English and Vietnam read the translation
            // with "/0" replaced by a space. Any other version takes the translation as is, which
            // may be null.
            if (bIsChina == true) {
                strData = data.StrValue;
            }
            else {
                if ((Game.Ins.eReleaseVersion == EReleaseVersion.THAILAND ||
                     Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH || Game.Ins.eReleaseVersion ==
                     EReleaseVersion.Vietnam) && data.StrValueTranslate != null)
                    strData = data.StrValueTranslate.Replace("/0", " ");
                else
                    strData = data.StrValueTranslate;
            }

            datas.Add(data.Id, strData);
        }

        isInit = true;
    }
}
