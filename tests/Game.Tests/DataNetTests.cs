/*
 * Each test swaps small item and card tables and a fresh player into the shared singletons, builds
 * the DataManager, screen registry and HttpMgr objects a reply needs, and then calls HttpMgr's
 * private DealAck directly with a request that has already finished. Dispose puts the swapped
 * tables and player back. The tests cover a card and an item arriving in one reply, an error
 * message part-way through a reply, and a string request that failed with no response.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Client.Data;
using Net;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A server reply goes the way the game takes it: HttpMgr splits the body at '\r', hands each
    /// message to DataTriggerMgr (whose handlers DataTrigger.Load registered) and only then to the
    /// request's own handler.
    /// </summary>
    public class DataNetTests : System.IDisposable
    {
        const int CardId = 10001;
        const int ItemId = 303;
        const int OtherItemId = 304;

        // The tables and player these tests replace, put back afterwards for the other tests.
        readonly ItemData[] items = Singleton<Table<ItemData>>.me.datas;
        /// <summary>
        /// xUnit builds a new instance for every test, so these initializers capture the state from
        /// before that test's own Setup.
        /// </summary>
        readonly CardTableData[] cards = Singleton<Table<CardTableData>>.me.datas;
        readonly Net.Data.Player oldPlayer = Singleton<UserData>.me.player;

        public void Dispose()
        {
            Singleton<Table<ItemData>>.me.datas = items;
            Singleton<Table<CardTableData>>.me.datas = cards;
            // The index is rebuilt only when there were rows to put back; a null table is restored
            // as it stood.
            if (items != null) Singleton<Table<ItemData>>.me.InitIndex();
            if (cards != null) Singleton<Table<CardTableData>>.me.InitIndex();
            // Written through reflection on the property named player, the same way Setup replaces
            // it.
            typeof(UserData).GetProperty("player").SetValue(Singleton<UserData>.me, oldPlayer);
        }

        static HttpMgr Setup()
        {
            // Two items, so the error test can show that the first was applied and the second
            // never was.
            Singleton<Table<ItemData>>.me.datas = new[]
            {
                new ItemData { Id = ItemId, Name = "item" },
                new ItemData { Id = OtherItemId, Name = "other" },
            };
            Singleton<Table<ItemData>>.me.InitIndex();
            Singleton<Table<CardTableData>>.me.datas = new[] { new CardTableData { Id = CardId, Type = 1, CardName = "hero", Talent = new int[2] } };
            Singleton<Table<CardTableData>>.me.InitIndex();
            // These tables are emptied so that rows left by other tests play no part in how the
            // card message is handled.
            Empty<CardStarData>();
            Empty<SkillTableData>();
            Empty<PassiveSkillTableData>();

            Net.Data.Player player = new Net.Data.Player();
            player.Cards = new Dictionary<int, Net.Data.Card>();
            player.Bag = new Net.Data.Bag { Item = new Dictionary<int, int>() };
            typeof(UserData).GetProperty("player").SetValue(Singleton<UserData>.me, player);
            // Cleared so that after a reply the bag list holds only what that reply added.
            Singleton<BagList>.me.mBags.Clear();

            // Created only when none exists yet, so Setup calls across tests share one
            // DataManager.
            if (SingletonMonoBehaviourNoCreate<DataMgr.DataManager>.me == null)
            {
                new GameObject("DataManager").AddComponent<DataMgr.DataManager>();
            }
            // The screens a reply may open (loading, prompts) registered as the game registers them.
            PanelInit panelInit = new GameObject("PanelInit").AddComponent<PanelInit>();
            // The private factory and resource registration run in this order, before any reply
            // could open a screen.
            typeof(PanelInit).GetMethod("InitFactory", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panelInit, null);
            typeof(PanelInit).GetMethod("InitResource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panelInit, null);
            // Runs on every Setup, after the tables and player are in place.
            DataTrigger.Load();
            return new GameObject("HttpMgr").AddComponent<HttpMgr>();
        }

        static void Empty<T>() where T : class, new()
        {
            Singleton<Table<T>>.me.datas = new T[0];
            Singleton<Table<T>>.me.InitIndex();
        }

        /// <summary>
        /// Feeds a 200 reply with this body to HttpMgr as a finished request; gives what the
        /// request's handler got (null when it was not called).
        /// </summary>
        static List<MsgData> Reply(HttpMgr http, string body)
        {
            // Nothing is sent to this address; the response is attached directly, as if the
            // request had completed.
            HTTP.Request request = new HTTP.Request("POST", "http://127.0.0.1/test");
            request.response = new HTTP.Response { status = 200, bytes = Encoding.UTF8.GetBytes(body) };
            List<MsgData> got = null;
            MsgCallBackHandler handler = list => got = list;
            // Arguments are the request, the list handler and the string handler (left null here).
            typeof(HttpMgr).GetMethod("DealAck", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(http, new object[] { request, handler, null });
            return got;
        }

        static string Item(int id, int value)
        {
            // Message 18 with both Value and Changed set to value; for example, Item(303, 3) gives
            // Id 303, Value 3 and Changed 3.
            return "{\"Netcode\":{\"MsgId\":18,\"ReqURL\":\"/test\"},\"Id\":" + id + ",\"Value\":" + value + ",\"Changed\":" + value + "}";
        }

        [Fact]
        public void ACardAndAnItemInOneReplyReachUserDataBeforeTheHandler()
        {
            HttpMgr http = Setup();
            string card = "{\"Netcode\":{\"MsgId\":20,\"ReqURL\":\"/test\"},\"Card\":{\"Id\":" + CardId
                + ",\"Level\":7,\"Star\":2,\"Quality\":1,\"Skills\":[0,0,0],\"PassSkills\":[0,0]}}";

            // Two messages joined by '\r', with a trailing '\n' after the last one.
            List<MsgData> got = Reply(http, card + "\r" + Item(ItemId, 3) + "\n");

            Assert.Equal(7, Singleton<UserData>.me.player.Cards[CardId].Level);
            Assert.Contains(Singleton<CardList>.me.cards, c => c.card.Id == CardId);
            Assert.Equal(3, Singleton<UserData>.me.player.Bag.Item[ItemId]);
            Assert.Equal(3, Singleton<BagList>.me.mBags.Find(i => i.item.Id == ItemId).count);
            // The handler receives the messages in the order of the body: the card (20) first,
            // then the item (18).
            Assert.Equal(new[] { 20, 18 }, got.ConvertAll(m => m.MsgId));
        }

        /// <summary>A string request (SendMsgStr's) that ended with no reply, as a refused connection ends, tips the failure and
        /// skips its handler.</summary>
        [Fact]
        public void AStringRequestWithNoReplyTipsTheFailure()
        {
            HttpMgr http = Setup();
            // A GET request with an exception and no response, which is how a refused connection
            // ends.
            HTTP.Request request = new HTTP.Request("GET", "http://127.0.0.1/server.lst");
            request.exception = new System.Net.Http.HttpRequestException("Connection refused");
            string got = null;
            MsgCallBackHandlerStr handler = text => got = text;
            // Here the list handler is null and only the string handler is given.
            typeof(HttpMgr).GetMethod("DealAck", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(http, new object[] { request, null, handler });

            Assert.Null(got);
            Assert.True(PanelManage.me.GetPanel<UiPromopt>(PanelID.PromptPanel).IsVisible());
        }

        [Fact]
        public void AnErrorMessageStopsTheDispatchAndTheHandler()
        {
            HttpMgr http = Setup();
            string error = "{\"Netcode\":{\"MsgId\":1,\"ReqURL\":\"/test\"},\"Id\":1,\"Desc\":\"error\"}";

            // Item, then error, then a second item: the first is applied, the dispatch stops at
            // the error, and the third is never reached.
            List<MsgData> got = Reply(http, Item(ItemId, 3) + "\r" + error + "\r" + Item(OtherItemId, 5));

            Assert.Null(got);
            Assert.Equal(3, Singleton<UserData>.me.player.Bag.Item[ItemId]);
            Assert.False(Singleton<UserData>.me.player.Bag.Item.ContainsKey(OtherItemId));
        }
    }
}
