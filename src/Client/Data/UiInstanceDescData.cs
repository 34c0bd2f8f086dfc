using System.Collections.Generic;
using BattleClient;

namespace Client.Data
{
    /// <summary>
    /// The stage the player looks at before a battle (curretInstanceId) and what its description
    /// screen shows: name, text, vigour cost, monsters, drops and the stars already won.
    /// </summary>
    public class UiInstanceDescData
    {
        public int curretInstanceId;
        public string title = string.Empty;
        public string Desc = string.Empty;
        public int consumeVigour;
        public int starNum;
        public List<CardTableData> monsterID = new List<CardTableData>();
        public Dictionary<int, Item> dropitems = new Dictionary<int, Item>();
        /// <summary>
        /// Stages that give extra drops in the running drop event.
        /// </summary>
        public List<int> extDropInstanceList = new List<int>();

        public bool isCanSweep;
        public bool isMultiTImes;
        public bool isShowHighShopTip;

        public void Init()
        {
            curretInstanceId = 0;
            monsterID.Clear();
            dropitems.Clear();
            extDropInstanceList.Clear();
        }

        /// <summary>
        /// Fills the description from the tables for curretInstanceId.
        /// </summary>
        public void UpdateInstanceData()
        {
            monsterID.Clear();
            dropitems.Clear();
            InstanceData data = Singleton<Table<InstanceData>>.me.GetById(curretInstanceId);
            if (data == null)
            {
                return;
            }
            title = data.Name;
            Desc = data.Desc;
            consumeVigour = data.ConsumeVigour;
            int star;
            Singleton<UserData>.me.player.Instance.Instances.TryGetValue(curretInstanceId, out star);
            starNum = star;

            MonsterGroupData group = Singleton<Table<MonsterGroupData>>.me.GetById(data.Step1);
            if (group != null)
            {
                int[] monsters = { group.M1, group.M2, group.M3, group.M4, group.M5, group.M6 };
                for (int i = 0; i < monsters.Length; i++)
                {
                    CardTableData card = monsters[i] != 0 ? Singleton<Table<CardTableData>>.me.GetById(monsters[i]) : null;
                    if (card != null)
                    {
                        monsterID.Add(card);
                    }
                }
            }

            if (data.DropIcon != null)
            {
                for (int i = 0; i < data.DropIcon.Length; i++)
                {
                    ItemData itemData = Singleton<Table<ItemData>>.me.GetById(data.DropIcon[i]);
                    if (itemData != null && !dropitems.ContainsKey(itemData.Id))
                    {
                        dropitems.Add(itemData.Id, new Item() { item = itemData, count = 1 });
                    }
                }
            }
        }

        /// <summary>
        /// How many times a day the stage may be fought; 0 means without limit.
        /// </summary>
        public int getInstanceDailyTime()
        {
            InstanceData data = Singleton<Table<InstanceData>>.me.GetById(curretInstanceId);
            return data != null ? data.DailyTimes : 0;
        }

        /// <summary>
        /// The stage after instanceId. A chapter's base id (e.g. 10100, no stage of its own) leads
        /// to its first stage.
        /// </summary>
        public int GetNextInsId(int instanceId)
        {
            InstanceData data = Singleton<Table<InstanceData>>.me.GetById(instanceId);
            return data != null ? data.NextId : instanceId + 1;
        }

        /// <summary>
        /// The elite chapters chain their stages the same way.
        /// </summary>
        public int getNextInsId(int instanceId)
        {
            return GetNextInsId(instanceId);
        }

        /// <summary>
        /// The stage that must be won before instanceId, 0 when none.
        /// </summary>
        public int GetPreInsId(int instanceId)
        {
            InstanceData data = Singleton<Table<InstanceData>>.me.GetById(instanceId);
            return data != null ? data.PreId : 0;
        }
    }
}
