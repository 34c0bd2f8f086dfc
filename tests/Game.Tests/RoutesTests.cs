using System;
using System.Collections.Generic;
using System.Threading;
using Client.Data;
using DataMgr;
using Net;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Requests of the rebirth and smelting screen, sent by the screen's own code through HttpMgr to the
    /// server stand-in, whose replies DataTrigger applies to the logged-in player.
    /// </summary>
    public class RoutesTests
    {
        static GameServer.Server server;

        /// <summary>Sends a request as the client does and runs the frames until its reply is handled.</summary>
        static void Send(string url, params UrlParam[] args)
        {
            bool done = false;
            HttpMgr.me.SendMsg(url, data => done = true, false, args);
            Frames(() => done);
        }

        static void Frames(Func<bool> until)
        {
            for (int frame = 0; frame < 3000 && !until(); frame++)
            {
                FrameLoop.Step();
                Thread.Sleep(5);
            }
        }

        /// <summary>The game started on the server stand-in and the account logged in, holding a new Iron Sword (the last made).</summary>
        static Net.Data.Equip LoginWithSword(string uid)
        {
            server = ScreensTests.Start();
            Send("login", UrlParam.GenParams("uid", uid), UrlParam.GenParams("sex", 1), UrlParam.GenParams("nick", uid));
            // The sword's pieces come by mail (Refining Stone 300101 is the Iron Sword's BaseItem) and are merged.
            server.Store.SendMail(uid, "pieces", "", new Dictionary<int, int> { [300101] = 1 });
            Send("mail/read", UrlParam.GenParams("id", 1));
            Send(ReqURL.EQUIP_MERGE, UrlParam.GenParams("id", 300101));
            Net.Data.Equip made = null;
            foreach (Net.Data.Equip e in Singleton<UserData>.me.player.Bag.Equip.Values)
                if (made == null || e.Id > made.Id) made = e;
            return made;
        }

        [Fact]
        public void SmeltingTakesTheEquipmentAndGivesItsSmeltPoints()
        {
            Net.Data.Equip sword = LoginWithSword("smelter");
            UIReLifeMaster screen = PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster);
            UiRelifeData data = DataManager.getRelifiData();
            data._tapType = TapType.equip;
            data._itemList.Add(new Client.Data.Equip { equip = sword, item = Table<ItemData>.me.GetById(sword.EquipId), count = 1 });
            long smeltCoin = Singleton<UserData>.me.player.SmeltCoin, coin = Singleton<UserData>.me.player.Coin;

            screen.SendMSG();
            Frames(() => data._itemList.Count == 0);

            Assert.Empty(data._itemList);
            Assert.False(Singleton<UserData>.me.player.Bag.Equip.ContainsKey(sword.Id));
            Assert.Null(server.Store.Find("smelter").Player["Bag"]["Equip"][sword.Id.ToString()]);
            Assert.Equal(smeltCoin + 10, Singleton<UserData>.me.player.SmeltCoin);   // Equipment 200101's SmeltPoint
            Assert.Equal(coin + 200, Singleton<UserData>.me.player.Coin);           // its SellCoin (nothing was spent on it)
        }
    }
}
