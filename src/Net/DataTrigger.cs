/*
 * Applies messages pushed by the server to the client's in-memory game state. Each private static
 * MsgDataTrigger field is a delegate that takes one message's raw JSON body and deserializes it
 * with MsgJson into its own payload type. It then writes the result into
 * Singleton<UserData>.me.player, a DataManager store, a singleton list such as CardList or
 * EquipList, or a panel fetched through PanelManage. Load passes every delegate to DataTriggerMgr
 * under a MsgId, and because the fields are private that registration is the only way they are
 * reached. The handlers keep no state of their own: they depend on the records they write into
 * (player, Bag, Cards, CrossArena, Tower, Labour, Event) already existing, and several copy one
 * value into two stores so both copies agree. The login handler also sends one request, and
 * OnLoopResult handles the batch that comes back.
 */
using System;
using System.Collections.Generic;
using Net.Data;
using Client.Data;
using Client;
using UI;
using UnityEngine;
using U8SDK;
using U8SDK;
using DataMgr;
using SLG;

namespace Net
{
    /// <summary>
    /// Holds one handler per message the server pushes. Each handler takes the raw JSON body,
    /// deserializes its own payload type and writes into the player data or a data manager. A
    /// handler runs only once Load has registered it under its message id.
    /// </summary>
    public class DataTrigger
    {
        #region Net Msg Trigger

        /// <summary>
        /// Login handler. The test is a plain substring search on the raw JSON text, so "User"
        /// appearing anywhere, whether in a key or inside a value, lets the payload through.
        /// Nothing is deserialized here: the whole JSON string is handed to UserData.initialize,
        /// which parses it itself.
        /// </summary>
        private static MsgDataTrigger _ackLogin = (json) =>
        {
            // Only a payload containing "User" is treated as a login; anything else is ignored.
            if (json.IndexOf("User") != -1)
            {
                // initialize runs as a coroutine. The loop request below is therefore sent right
                // away, not after the user data has finished loading.
                Game.Ins.starupStartCoroutine(Singleton<UserData>.me.initialize(json));

                // The response batch goes to OnLoopResult.
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("setting/loop", OnLoopResult, false);
            }
        };

        /// <summary>
        /// Picks the loop notification out of a response batch and reloads the ticker. A batch
        /// without one changes nothing. _ackLoopNotifyNew does the same for the pushed form of that
        /// message.
        /// </summary>
        private static void OnLoopResult(List<MsgData> allData)
        {
            // MsgId2Int turns the enum into the integer id that GetSingleData looks for among the
            // MsgData entries of the batch. The next line treats a null result as a batch that
            // held no loop notification.
            MsgData msgData = Singleton<Net.Data.Tools>.me.GetSingleData(Convert.MsgId2Int(MsgId.ACK_LOOP_NOTIFY), allData);
            if (msgData != null)
            {
                // Only the Data body of the entry that was found is deserialized. Every other
                // entry in allData is ignored here.
                LoopNotifies notifies = MsgJson.JsonDeserializeObject<LoopNotifies>(msgData.Data);
                DataManager.getTvData().Reload(notifies.Notify);
            }
        }
       
        /// <summary>
        /// Handler for a card the player has just received. The card goes into the player's Cards
        /// dictionary first and into the card list second.
        /// </summary>
        private static MsgDataTrigger _ackNewCard = (json) =>
        {
            // NewCard wraps the card in its Card member. Card.Id is the key that every card
            // handler in this class uses for player.Cards.
            NewCard newCard = MsgJson.JsonDeserializeObject<NewCard>(json);

            // Dictionary.Add throws if the card id is already held, so this message must only
            // arrive for a card the player did not have. _ackCard uses the indexer and replaces
            // instead.
            Singleton<UserData>.me.player.Cards.Add(newCard.Card.Id, newCard.Card);
            // AddSingleCard runs only after the dictionary insert. If Add throws on a duplicate
            // id, the card list is therefore left untouched as well.
            Singleton<UserData>.me.AddSingleCard(newCard.Card);
        };

        /// <summary>
        /// Handler for a card record that has changed. It uses the same NewCard payload as
        /// _ackNewCard, but it tolerates an id that is already stored.
        /// </summary>
        private static MsgDataTrigger _ackCard = (json) =>
        {
            NewCard newCard = MsgJson.JsonDeserializeObject<NewCard>(json);
            // Inserts or replaces the card under its id, then refreshes the card list from it.
            Singleton<UserData>.me.player.Cards[newCard.Card.Id] = newCard.Card;

            // This handler calls UpdateSingleCard where _ackNewCard calls AddSingleCard. Together
            // with the indexer write above, these two calls are the only differences between the
            // two handlers.
            Singleton<UserData>.me.UpdateSingleCard(newCard.Card);
        };

        /// <summary>
        /// Handler for an item count given as an absolute number. Value is written directly as the
        /// stored count, so it is treated as the new total for that item Id.
        /// </summary>
        private static MsgDataTrigger _ackItem = (json) =>
        {
            Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(json);

            // The absolute count is written first, and a count of 0 then removes the entry, so the
            // bag never keeps an item at zero. The bag list gets the same Value, 0 included.
            Singleton<UserData>.me.player.Bag.Item[item.Id] = item.Value;
            if (item.Value == 0)
            {
                Singleton<UserData>.me.player.Bag.Item.Remove(item.Id);
            }
            // Example: Id 5 with Value 0 leaves no key 5 in Bag.Item and then passes (5, 0) to the
            // bag list. Id 5 with Value 3 stores 3 and passes (5, 3). The bag list receives Value
            // whether or not the dictionary entry was removed.
            Singleton<BagList>.me.UpdateCountOrAddOrDel(item.Id, item.Value);
        };

        /// <summary>
        /// Handler for an item change given as a delta. Changed is the amount to apply to the local
        /// count, and Value is the server's resulting total.
        /// </summary>
        private static MsgDataTrigger _ackOtehrItem = (json) =>
        {
            Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(json);

            // The bag entry moves by the delta in Changed, starting from Changed when the item is
            // new. Removal and the list update go by the absolute Value instead.
            if (!Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.Id))
            {
                // Example: an item that is not yet held and arrives with Changed 4 is stored as 4,
                // whatever Value says.
                Singleton<UserData>.me.player.Bag.Item[item.Id] = item.Changed;
            }
            else
            {
                // Example: a stored count of 10 with Changed -3 becomes 7. The dictionary follows
                // the local arithmetic, while the bag list below is given the server's Value.
                Singleton<UserData>.me.player.Bag.Item[item.Id] += item.Changed;
            }
            // Removal tests the server's Value, not the count just computed. An entry is dropped
            // only when Value is 0, even if the local count reached 0 earlier.
            if (item.Value == 0)
            {
                Singleton<UserData>.me.player.Bag.Item.Remove(item.Id);
            }
            Singleton<BagList>.me.UpdateCountOrAddOrDel(item.Id, item.Value);
        };

        /// <summary>
        /// Handler for a new equip. The indexer write means a repeated equip id replaces the stored
        /// equip instead of throwing, unlike the card Add in _ackNewCard.
        /// </summary>
        private static MsgDataTrigger _ackNewEquip = (json) =>
        {
            NewEquip newEquip = MsgJson.JsonDeserializeObject<NewEquip>(json);
            Debuger.Log("item >> " + newEquip.Equip);
            // Bag.Equip is keyed by the equip's own Id, the same key that _ackDelEquip,
            // _ackOnEquip and _ackUnLoadEquip use.
            Singleton<UserData>.me.player.Bag.Equip[newEquip.Equip.Id] = newEquip.Equip;

            // EquipList is refreshed with the same deserialized equip that was just stored in the
            // bag, so both copies start out equal.
            Singleton<EquipList>.me.UpdateEquip(newEquip.Equip);
        };

        /// <summary>
        /// Handler for a single artifact record. The record is stored in the bag first and then
        /// handed to the artifact list.
        /// </summary>
        private static MsgDataTrigger _ackArtifact = (json) =>
        {
            NewAritifact data = MsgJson.JsonDeserializeObject<NewAritifact>(json);
            // The artifact id is cast to long for the Bag.Artifact key. A repeated id replaces the
            // stored artifact.
            Singleton<UserData>.me.player.Bag.Artifact[(long)data.Artifact.Id] = data.Artifact;

            // UpdateArtifectList receives the artifact after the bag already holds it.
            Singleton<ArtifactList>.me.UpdateArtifectList(data.Artifact);
        };
        /// <summary>
        /// Handler for an artifact's star-up. Four fields from the message are copied onto the
        /// stored artifact. The result then goes to the main card panel's artifact slots, back into
        /// the bag, and to the card panel and three artifact panel sections.
        /// </summary>
        private static MsgDataTrigger _ackArtifactUpStar = (json) =>
        {
            NewArtifactUpstar data = MsgJson.JsonDeserializeObject<NewArtifactUpstar>(json);
            // The artifact is changed and then stored back at the end. This keeps the dictionary
            // current even if Artifect is a value type.
            Artifect artifact = Singleton<UserData>.me.player.Bag.Artifact[data.ArtifactId];
            // The indexer read above throws if ArtifactId is not yet in Bag.Artifact, so the
            // artifact must have been stored earlier, for example by _ackArtifact.
            artifact.CardId = data.CardId;
            artifact.Star = data.UpStar;
            artifact.Skill1 = data.Skill1;
            artifact.Skill2 = data.Skill2;
            // The loop walks every slot of mainPanel.artifacts. Null slots, and slots holding a
            // different artifact id, are skipped. Each slot that matches receives the updated
            // artifact.
            for (int i = 0; i < Singleton<UiCardData>.me.mainPanel.artifacts.Length; i++)
            {
                if (Singleton<UiCardData>.me.mainPanel.artifacts[i] != null && Singleton<UiCardData>.me.mainPanel.artifacts[i].artifect.Id == data.ArtifactId)
                {
                    Singleton<UiCardData>.me.mainPanel.artifacts[i].artifect = artifact;
                }
            }
            Singleton<UserData>.me.player.Bag.Artifact[data.ArtifactId] = artifact;
            // The card and artifact panels are fetched and redrawn whether or not they are open.
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiEquipBg.UpdateUi();

            // Each of the three UIArtifactMain sections is reached through its own GetPanel call.
            // They refresh in this order: base info, up-star, then enchant.
            PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).baseInfoCommon.UpdateItemData();
            PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).upstarCommon.UpdateUi();
            PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).enchantCommon.UpdateUi();
        };
        /// <summary>
        /// Handler for an artifact's enchant result. Only Exp and Level change on the stored
        /// artifact.
        /// </summary>
        private static MsgDataTrigger _ackArtifactLevelAndExp = (json) =>
        {
            NewArtifactEnchance data = MsgJson.JsonDeserializeObject<NewArtifactEnchance>(json);
            // Same read, change and store-back pattern as the up-star handler, followed by the
            // same panel redraws.
            Artifect artifact = Singleton<UserData>.me.player.Bag.Artifact[data.ArtifactId];
            // Both values are overwrites, not increments. Example: an artifact at Level 3
            // receiving Level 4 and Exp 20 ends with exactly Level 4 and Exp 20, whatever its old
            // Exp was.
            artifact.Exp = data.Exp;
            artifact.Level = data.Level;
            Singleton<UserData>.me.player.Bag.Artifact[data.ArtifactId] = artifact;
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiEquipBg.UpdateUi();

            PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).baseInfoCommon.UpdateItemData();
            PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).upstarCommon.UpdateUi();
            PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).enchantCommon.UpdateUi();
        };


        /// <summary>
        /// Handler for an equip's star-up. It stores and refreshes the whole equip exactly as
        /// _ackNewEquip does, but reads an UpStarEquip payload.
        /// </summary>
        private static MsgDataTrigger _ackEquipUpStar = (json) =>
        {
            UpStarEquip newEquip = MsgJson.JsonDeserializeObject<UpStarEquip>(json);
            Debuger.Log("item >> " + newEquip.Equip);
            // The upgraded equip replaces the stored one under its Id.
            Singleton<UserData>.me.player.Bag.Equip[newEquip.Equip.Id] = newEquip.Equip;
            Singleton<EquipList>.me.UpdateEquip(newEquip.Equip);
        };

        /// <summary>
        /// Handler for equips that have been deleted. Ids is an array, so one message can remove
        /// several equips.
        /// </summary>
        private static MsgDataTrigger _ackDelEquip = (json) =>
        {
            EquipDel s = MsgJson.JsonDeserializeObject<EquipDel>(json);
            // An empty Ids array removes nothing and touches neither the bag nor the list.
            for (int i = 0; i < s.Ids.Length; ++i)
            {
                // Each id leaves both the bag and the equip list. An id missing from the bag is a
                // no-op there.
                Singleton<UserData>.me.player.Bag.Equip.Remove(s.Ids[i]);
                Singleton<EquipList>.me.DelEquip(s.Ids[i]);
            }
        };

        /// <summary>
        /// Replaces the whole Vigour value. Fields read elsewhere, such as MaxValue in
        /// _ackTeamAndLevel and BuyTimes in the daily reset, therefore take whatever this message
        /// holds.
        /// </summary>
        private static MsgDataTrigger _ackVigour = (json) =>
        {
            VigourChange vigourChange = MsgJson.JsonDeserializeObject<VigourChange>(json);
            Singleton<UserData>.me.player.Vigour = vigourChange.Vigour;
        };

        /// <summary>
        /// Skill points are set to the server's number; no delta is applied.
        /// </summary>
        private static MsgDataTrigger _ackSkillPoint = (json) =>
        {
            SkillPointChange skillPointChange = MsgJson.JsonDeserializeObject<SkillPointChange>(json);
            Singleton<UserData>.me.player.SkillPoint = skillPointChange.SkillPoint;
        };

        /// <summary>
        /// Handler for the Expd shop. All of the shop handlers share the ShopMsg payload and differ
        /// only in which player field receives shop.Shop.
        /// </summary>
        private static MsgDataTrigger _ackExpdShop = (json) =>
        {
            // Each shop message replaces the whole record for its shop, including RefNum, which
            // the daily reset later zeroes.
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.ExpdShop = shop.Shop;
        };
        // 跨服商店
        private static MsgDataTrigger _ackKofShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.KofShop = shop.Shop;
        };
        // 怪物挑战商店
        private static MsgDataTrigger _ackTowerShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.TowerShop = shop.Shop;
        };
        /// <summary>
        /// Load registers this handler under ACK_GEM_SHOE. GemShop is not touched by the daily
        /// reset.
        /// </summary>
        private static MsgDataTrigger _ackGemShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.GemShop = shop.Shop;
        };

        /// <summary>
        /// The arena shop is stored inside player.Arena, which must already exist. Its RefNum is
        /// zeroed by the daily reset.
        /// </summary>
        private static MsgDataTrigger _ackArenaShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.Arena.Shop = shop.Shop;
        };

        /// <summary>
        /// Load registers this handler under ACK_SHOP_STATE. It replaces the main Shop record, and
        /// the daily reset later zeroes that record's RefNum and PagerRefNum.
        /// </summary>
        private static MsgDataTrigger _ackShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.Shop = shop.Shop;
        };

        /// <summary>
        /// SmeltShop is replaced here, and the daily reset leaves it alone.
        /// </summary>
        private static MsgDataTrigger _ackSmeltShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.SmeltShop = shop.Shop;
        };

        /// <summary>
        /// VIPShop is written only here in this class, and the daily reset does not touch it.
        /// </summary>
        private static MsgDataTrigger _ackVipShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.VIPShop = shop.Shop;
        };

        /// <summary>
        /// Coin.Value is stored without a cast. The Kof, tower, soul, enchant and glory handlers
        /// below narrow the same payload field to int.
        /// </summary>
        private static MsgDataTrigger _ackCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.Coin = coin.Value;
        };

        /// <summary>
        /// Reads a BaseNetData2 payload. The value is written to the player record and to the arena
        /// online data so that the two copies match.
        /// </summary>
        private static MsgDataTrigger _ackGloryCoin = (json) =>
        {
            BaseNetData2 coin = MsgJson.JsonDeserializeObject<BaseNetData2>(json);
            Singleton<UserData>.me.player.GloryCoin = coin.Value;
            DataManager.getArenaOnlineData().gloryNum = coin.Value;
        };

        /// <summary>
        /// KofCoin, TowerCoin, SoulCoin and EnchantCoin are all fed by an explicit (int) cast of
        /// Coin.Value, one handler per message id.
        /// </summary>
        private static MsgDataTrigger _ackKofCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.KofCoin = (int)coin.Value;
        };

        private static MsgDataTrigger _ackTowerCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.TowerCoin = (int)coin.Value;
        };

        private static MsgDataTrigger _ackSoulCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.SoulCoin = (int)coin.Value;
        };

        private static MsgDataTrigger _ackEnchantCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.EnchantCoin = (int)coin.Value;
        };

        /// <summary>
        /// Load registers this handler under ACK_GLORY_COIN. It reads a Coin payload and casts it
        /// to int, while _ackGloryCoin reads BaseNetData2, so the two messages carry different
        /// payload types for the same player field.
        /// </summary>
        private static MsgDataTrigger _ackGloryCoin2 = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.GloryCoin = (int)coin.Value;
        };

        /// <summary>
        /// VipCoin takes Value from a BaseNetData2 payload without a cast.
        /// </summary>
        private static MsgDataTrigger _ackVIPCoin = (json) =>
        {
            BaseNetData2 vipCion = MsgJson.JsonDeserializeObject<BaseNetData2>(json);
            Singleton<UserData>.me.player.VipCoin = vipCion.Value;
        };
        
        /// <summary>
        /// GemCoin and GemToken arrive in separate messages with the same BaseNetData2 payload
        /// type. Each handler writes only its own field.
        /// </summary>
        private static MsgDataTrigger _ackGemCoin = (json) =>
        {
            BaseNetData2 Cion = MsgJson.JsonDeserializeObject<BaseNetData2>(json);
            Singleton<UserData>.me.player.GemCoin = Cion.Value;
        };
        private static MsgDataTrigger _ackGemToken = (json) =>
        {
            BaseNetData2 Cion = MsgJson.JsonDeserializeObject<BaseNetData2>(json);
            Singleton<UserData>.me.player.GemToken = Cion.Value;
        };
        /// <summary>
        /// Handler for VIP mall purchase limits. It keeps one count per mall entry id.
        /// </summary>
        private static MsgDataTrigger _ackVIPMallLimit = (json) =>
        {
            ShopPointMallLimit count = MsgJson.JsonDeserializeObject<ShopPointMallLimit>(json);
            // Insert or overwrite, one count per mall entry id.
            if (Singleton<UserData>.me.player.VIPMallCount.ContainsKey(count.Id))
            {
                Singleton<UserData>.me.player.VIPMallCount[count.Id] = count.Value;
            }
            else {
                Singleton<UserData>.me.player.VIPMallCount.Add(count.Id, count.Value);
            }
        };

        /// <summary>
        /// Handler for a card's level and exp. The new values are written into the card list
        /// objects rather than into the player record.
        /// </summary>
        private static MsgDataTrigger _ackLevelAndExp = (json) =>
        {
            CardLevelAndExp data = MsgJson.JsonDeserializeObject<CardLevelAndExp>(json);
            // Only the card list and the god card list are searched, and only the first match in
            // each is updated. The player's Cards dictionary is not touched here.
            for (int i = 0; i < CardList.me.cards.Count; i++)
            {
                if (CardList.me.cards[i].card.Id == data.CardId)
                {
                    // Level and Exp are overwritten directly on the list's card object. No
                    // level-up logic runs here.
                    CardList.me.cards[i].card.Level = data.Level;
                    CardList.me.cards[i].card.Exp = data.Exp;
                    break;
                }
            }

            // mGodCards is searched on its own, after the normal list. A card id present in both
            // lists is therefore updated in both.
            for (int i = 0; i < CardList.me.mGodCards.Count; i++)
            {
                if (CardList.me.mGodCards[i].card.Id == data.CardId)
                {
                    CardList.me.mGodCards[i].card.Level = data.Level;
                    CardList.me.mGodCards[i].card.Exp = data.Exp;

                    break;
                }
            }
        };

        private static MsgDataTrigger _ackTeamAndLevel = (json) =>
        {
            // Every team exp message first snapshots the current team level and maximum vigour
            // into GameData. This keeps the values as they stood before this update.
            GameData.Ins.TeamLevelPre = Singleton<UserData>.me.player.TeamLevel;
            GameData.Ins.MaxVigourPre = Singleton<UserData>.me.player.Vigour.MaxValue;

            TeamAndLevel tal = MsgJson.JsonDeserializeObject<TeamAndLevel>(json);
            // Only TeamExp is written here. TeamLevel is changed by _ackTeamAndLevelUpdate.
            Singleton<UserData>.me.player.TeamExp = tal.Value;
        };

        /// <summary>
        /// Handler for a team level-up. It stores the old and new levels, tells the SDK manager,
        /// refreshes the main panel icons and fills the level-up panel. It then either defers the
        /// panel or shows it, and finally requests the mine data again.
        /// </summary>
        private static MsgDataTrigger _ackTeamAndLevelUpdate = (json) =>
        {
            TeamUpdate teamUpdate = MsgJson.JsonDeserializeObject<TeamUpdate>(json);
            // TeamPreLevel is taken from the message rather than from the local TeamLevel.
            Singleton<UserData>.me.player.TeamPreLevel = teamUpdate.OldTeamLevel;
            // TeamLevel and TeamPreLevel both come from this one message, so they always describe
            // the same level-up.
            Singleton<UserData>.me.player.TeamLevel = teamUpdate.NewTeamLevel;
            // The SDK manager is given the new level right after the player record changes.
            Singleton<U8SDKMgr>.me.SetTeamLevel(teamUpdate.NewTeamLevel);
            // The main panel's icons are refreshed before the code decides whether the level-up
            // panel opens now or later.
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).UpdateIconRefresh();
            // The panel gets its data on every level-up, even when it is only flagged for later.
            PanelManage.me.GetPanel<UiTeamUpdate>(PanelID.TeamUpdatePanel).SetTeamData(teamUpdate.OldTeamLevel, teamUpdate.NewTeamLevel, teamUpdate.CurVigour, teamUpdate.AddVigour);
            // Remove(0, 1) drops the first character of the request URL before comparing, so
            // ReqURL must be non-empty. After one of these finish requests the level-up is only
            // flagged on the win data for the result screen. For any other request the sound plays
            // and the level-up panel opens at once.
            if (teamUpdate.Netcode.ReqURL.Remove(0, 1).Equals("instance/finish") || teamUpdate.Netcode.ReqURL.Remove(0, 1).Equals("expd/finish") || teamUpdate.Netcode.ReqURL.Remove(0, 1).Equals("animal/finish") || teamUpdate.Netcode.ReqURL.Remove(0, 1).Equals("trial/finish") || teamUpdate.Netcode.ReqURL.Remove(0, 1).Equals("activity/finish"))
            {
                // Example: a ReqURL of "/expd/finish" becomes "expd/finish" after the first
                // character is dropped, so it matches and only isShowLevelUp is set. "/card/roll"
                // matches none of the five and takes the else branch.
                DataManager.getWinData().isShowLevelUp = true;
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0008", AudioManager.ChannelName.Sound, false, false);
                // SwitchOnlyPanel opens TeamUpdatePanel, which already holds this level-up's data
                // from the SetTeamData call above.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TeamUpdatePanel);
            }
            // The mine data is requested again on every level change, whichever path was taken
            // above.
            DataManager.getMineData().SendGetMineData();
        };

        /// <summary>
        /// Handler for a card's LP. The absolute value is written to the player record and to the
        /// card list, and a positive change also shows an effect.
        /// </summary>
        private static MsgDataTrigger _ackLp = (json) =>
        {
            LP lp = MsgJson.JsonDeserializeObject<LP>(json);
            // Cards[lp.Id] must exist, or the indexer throws before any effect is shown.
            Singleton<UserData>.me.player.Cards[lp.Id].Lp = lp.Value;
            // The effect plays only for a gain. Its text is the prefix "10" followed by the
            // change, so a change of 5 shows "105".
            if (lp.Changed > 0)
            {
                // The effect panel reference is fetched first. The switch then shows that panel,
                // and ShowEffectNum fills in the number.
                UIEffectCommon uiEffectCommon = PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel);
                uiEffectCommon.ShowEffectNum(EffectType.LevelUpCard, "10" + lp.Changed);
            }
            // Only the first matching entry in the card list is updated.
            for (int i = 0; i < CardList.me.cards.Count; i++)
            {
                if (CardList.me.cards[i].card.Id == lp.Id)
                {
                    CardList.me.cards[i].card.Lp = lp.Value;
                    break;
                }
            }
        };
        private static MsgDataTrigger _ackError = (json) =>
        {
            // Pending seaway events are cleared before an error is dispatched. _ackWarnning uses
            // the same dispatcher without clearing them.
            DataManager.getSeawayData().ClearEvent();
            // ErrorDistributionHandler receives the deserialized Net.Data.Error. All handling of
            // the error's content happens there.
            ErrorManager.me.ErrorDistributionHandler(MsgJson.JsonDeserializeObject<Net.Data.Error>(json));
        };

        /// <summary>
        /// Load registers this handler under INFO_CLIENT_MESSAGE_BOX. It reuses the error
        /// dispatcher and its payload type.
        /// </summary>
        private static MsgDataTrigger _ackWarnning = (json) =>
        {
            ErrorManager.me.ErrorDistributionHandler(MsgJson.JsonDeserializeObject<Net.Data.Error>(json));
        };

        /// <summary>
        /// Handler for a card's star. Star is set on the player record through the indexer, which
        /// throws for an unknown card id. UpdateSingleCardStar then receives the id and the new
        /// star.
        /// </summary>
        private static MsgDataTrigger _ackCardStar = (json) =>
        {
            UpStar upStar = MsgJson.JsonDeserializeObject<UpStar>(json);
            Singleton<UserData>.me.player.Cards[upStar.Id].Star = upStar.Value;
            Singleton<UserData>.me.UpdateSingleCardStar(upStar.Id , upStar.Value);
        };


        private static MsgDataTrigger _ackFinishQuest = (json) =>
        {
            QuestFinish questFinish = MsgJson.JsonDeserializeObject<QuestFinish>(json);
            // The quest leaves the active list first. Removing an id that is not there does
            // nothing.
            Singleton<UserData>.me.player.Quest.Quests.Remove(questFinish.Value);

            // td is used without a null check, so the finished quest's id must be present in the
            // TaskData table.
            TaskData td = Singleton<Table<TaskData>>.me.GetById(questFinish.Value);
            // Type 1 quests form chains. The finished quest replaces its predecessor (PreId) in
            // finishQuest, so the list holds the latest finished quest of each chain. Any other
            // type is marked done in DailyQuests until the daily reset clears it.
            if (td.Type == 1)
            {
                for (int i = 0; i < FinishQuest.me.finishQuest.Count; i++)
                {
                    if (td.PreId == FinishQuest.me.finishQuest[i])
                    {
                        FinishQuest.me.finishQuest.RemoveAt(i);
                    }
                }
                // Example: finishQuest holds [100, 205] and a type 1 quest 206 with PreId 205
                // finishes. The list becomes [100, 206].
                FinishQuest.me.finishQuest.Add(questFinish.Value);
            }
            else
            {
                // Example: a finished non-chain quest 3001 sets DailyQuests[3001] to 1, and a
                // repeated message writes 1 again.
                Singleton<UserData>.me.player.Quest.DailyQuests[questFinish.Value] = 1;
            }
        };

        /// <summary>
        /// Handler for putting an equip on a card. The bag equip's CardId becomes the card's id,
        /// and the EquipOn payload itself goes to EquipList.
        /// </summary>
        private static MsgDataTrigger _ackOnEquip = (json) =>
        {
            EquipOn equipOn = MsgJson.JsonDeserializeObject<EquipOn>(json);
            // Bag.Equip[EquipId] must exist.
            Singleton<UserData>.me.player.Bag.Equip[equipOn.EquipId].CardId = equipOn.CardId;
            // EquipList receives the EquipOn payload here rather than the bag equip.
            Singleton<EquipList>.me.UpdateEquip(equipOn);
        };
        /// <summary>
        /// Handler for taking an equip off. The equip stays in the bag, with CardId set to 0.
        /// </summary>
        private static MsgDataTrigger _ackUnLoadEquip = (json) =>
        {
            EquipOn equipOn = MsgJson.JsonDeserializeObject<EquipOn>(json);
            Singleton<UserData>.me.player.Bag.Equip[equipOn.EquipId].CardId = 0;
            // The message copy is zeroed too, so EquipList sees the equip as unloaded whatever
            // CardId the server sent.
            equipOn.CardId = 0;
            Singleton<EquipList>.me.UpdateEquip(equipOn);
        };

        /// <summary>
        /// Handler for a quest's progress. The value is written through the indexer, so a quest id
        /// not seen before is inserted.
        /// </summary>
        private static MsgDataTrigger _ackQuestState = (json) =>
        {
            QuestState state = MsgJson.JsonDeserializeObject<QuestState>(json);
            Singleton<UserData>.me.player.Quest.Quests[state.Id] = state.Value;
            // The task list is redrawn only while its panel is visible.
            if (PanelManage.me.IsVisiblePanelById(PanelID.TaskPanel))
            {
                UiTask ui = PanelManage.me.GetPanel<UiTask>(PanelID.TaskPanel);
                ui.updateTaskList();
            }
        };

        /// <summary>
        /// Handler for one new mail.
        /// </summary>
        private static MsgDataTrigger _ackMail = (json) =>
        {
            MailOne mail = MsgJson.JsonDeserializeObject<MailOne>(json);
            // The mail container is created on first use.
            if (Singleton<UserData>.me.player.Mail == null)
            {
                // A newly created Mail gets its Mails dictionary straight away, because the Add
                // below writes into it.
                Singleton<UserData>.me.player.Mail = new Mail();
                Singleton<UserData>.me.player.Mail.Mails = new Dictionary<int, MailData>();
            }
            // Mails.Add throws on a mail id that is already stored.
            Singleton<UserData>.me.player.Mail.Mails.Add(mail.Mail.Id, mail.Mail);
            // The main panel's red point is refreshed for every new mail.
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefreshRedPoint();
        };

        /// <summary>
        /// Handler for diamonds. It stores the balance, then takes the gain branch when Changed is
        /// above 0 and the spend branch when Changed is 0 or below. The gain branch can carry a
        /// purchase mark, and the spend branch tracks the listed request URLs.
        /// </summary>
        private static MsgDataTrigger _ackDiamond = (json) =>
        {
            Diamond diamond = MsgJson.JsonDeserializeObject<Diamond>(json);
            Singleton<UserData>.me.player.Diamond = diamond.Value;
            // The same balance is mirrored into the arena online data, which keeps its own copy.
            DataManager.getArenaOnlineData().diamondNum = diamond.Value;

            //记录钻石的来源
            if (diamond.Changed > 0)
            {
                // The request URL selects a case. "mail/get" and "quest/finish" each fill a local
                // dictionary with a label and the new balance Value.
                switch (diamond.Netcode.ReqURL)
                {
                    case "mail/get":
                        Dictionary<string, string> InsertRecord1 = new Dictionary<string, string>();
                        InsertRecord1.Add("Item_Id", "邮件获取钻石");
                        InsertRecord1.Add("Item_Type", "邮件获取钻石");
                        InsertRecord1.Add("Item_Count", diamond.Value.ToString());
                        InsertRecord1.Add("Use_Reason", "test");
                        break;
                    case "quest/finish":
                        Dictionary<string, string> InsertRecord2 = new Dictionary<string, string>();
                        InsertRecord2.Add("Item_Id", "任务获取钻石");
                        InsertRecord2.Add("Item_Type", "任务获取钻石");
                        InsertRecord2.Add("Item_Count", diamond.Value.ToString());
                        InsertRecord2.Add("Use_Reason", "test");
                        break;
                }
                // The ReqURL that selected the case above is read again here as the order mark.
                string ordermark = diamond.Netcode.ReqURL;
                // A purchase delivery is recognised by a request mark starting with "order_".
                // Other gains only update the balance above.
                if (!string.IsNullOrEmpty(ordermark))
                {
                    if (ordermark.StartsWith("order_"))
                    {
                        Debug.LogWarning("HandleItemInfo:Order(" + ordermark + ")");
                        // The mark is split on its first and last underscore. For "order_123_4",
                        // orderId is "123" and cashIndex is "4". The mark must carry a second
                        // underscore after the prefix; with only one, the length passed to
                        // Substring works out to -1.
                        int fIndex = ordermark.IndexOf("_");
                        int lIndex = ordermark.LastIndexOf("_");
                        string orderId = ordermark.Substring(fIndex + 1, lIndex - fIndex - 1);
                        // Substring(lIndex + 1) runs to the end of the mark, so cashIndex is
                        // everything after the last underscore. For "order_7_" that is the empty
                        // string.
                        string cashIndex = ordermark.Substring(lIndex + 1);
                        // StatistZhiInfo receives both parts as strings; nothing is parsed into
                        // numbers here.
                        Singleton<U8SDKMgr>.me.StatistZhiInfo(orderId, cashIndex);
                    }
                }
            }
            else
            {
                // eventname starts as null, and a ReqURL that matches no case below leaves it
                // null.
                string eventname = null;
                // Only the request URLs listed here are reported. Any other spend leaves eventname
                // null and nothing is tracked.
                switch (diamond.Netcode.ReqURL)
                {
                    case "shop/buy":
                        eventname = "商城消费";
                        break;
                    case "arena/buyitem":
                        eventname = "竞技场次数购买消费";
                        break;
                    case "labour/create":
                        eventname = "公会创建消费";
                        break;
                    case "shop/ref":
                        eventname = "商城刷新消费";
                        break;
                    case "item/exchange":
                        eventname = "钻石换体力消费";
                        break;
                    case "card/roll":
                        eventname = "抽卡消费";
                        break;
                }
                if (eventname != null)
                {
                    // The tracked amount is the absolute value of Changed, so a Changed of -50
                    // from card/roll is sent as the label followed by "50".
                    Game.Ins.AppsFlyerTrack("af_usediamond", null, eventname + Mathf.Abs(diamond.Changed).ToString());

                    // Item_Count is a minus sign followed by the absolute change. Changed -50
                    // gives "-50", and a Changed of 0 on a listed URL gives "-0".
                    Dictionary<string, string> eventValues = new Dictionary<string, string>();
                    eventValues.Add("Item_Id", eventname);
                    eventValues.Add("Item_Type", eventname);
                    eventValues.Add("Item_Count", "-" + Mathf.Abs(diamond.Changed).ToString());
                    eventValues.Add("Virtual_Currency", "1");
                    eventValues.Add("Currency_Type", "xqmx");
                }
            }
        };

        /// <summary>
        /// Handler for the diamond-to-coin count in DailyTimes. _ackTimes replaces the whole
        /// DailyTimes value, which overwrites this count as well.
        /// </summary>
        private static MsgDataTrigger _ackDiamondCoin = (json) =>
        {
            Net.Data.Diamond diamond = MsgJson.JsonDeserializeObject<Net.Data.Diamond>(json);
            // The count arrives in the Id field, not in Value.
            Singleton<UserData>.me.player.DailyTimes.Diamond2Coin = diamond.Id;
        };

        /// <summary>
        /// Replaces the Expd formation, so player.Expd must already exist. A later _ackExpdInfo
        /// installs a new Expd object and carries over only expdBitSet, so this Embattle then
        /// becomes whatever that object holds.
        /// </summary>
        private static MsgDataTrigger _ackExpdEmbattle = (json) =>
        {
            EmbattleS s = MsgJson.JsonDeserializeObject<EmbattleS>(json);
            Singleton<UserData>.me.player.Expd.Embattle = s.Embattle;
        };

        /// <summary>
        /// Handler for an arena update. The fields are copied one at a time instead of replacing
        /// player.Arena, so Arena.Shop and any field not listed here keep their values.
        /// </summary>
        private static MsgDataTrigger _ackArnenaUpdate = (json) =>
        {
            ArenaUpdate au = MsgJson.JsonDeserializeObject<ArenaUpdate>(json);
            Singleton<UserData>.me.player.Arena.DailyTimes = au.DailyTimes;
            Singleton<UserData>.me.player.Arena.Value = au.Value;
            Singleton<UserData>.me.player.Arena.DefenseEmbattle = au.DefenseEmbattle;
            // TopData is created on first use so the fields below have an object to land in.
            if (Singleton<UserData>.me.player.Arena.TopData == null)
            {
                Singleton<UserData>.me.player.Arena.TopData = new TopData();
            }
            Singleton<UserData>.me.player.Arena.TopData.HistoryTop = au.HistoryTop;
            Singleton<UserData>.me.player.Arena.TopData.LastGainValue = au.LastGainValue;
            Singleton<UserData>.me.player.Arena.TopData.LastPosTime = au.LastPosTime;
            // FailCD belongs to Arena itself, not to TopData, even though it is set in the middle
            // of the TopData writes.
            Singleton<UserData>.me.player.Arena.FailCD = au.FailCD;
            Singleton<UserData>.me.player.Arena.TopData.LastTop = au.LastTop;
            Singleton<UserData>.me.player.Arena.TopData.Position = au.Position;
            Singleton<UserData>.me.player.Arena.TopData.WinTimes = au.WinTimes;
            Singleton<UserData>.me.player.Arena.BuyTimes = au.BuyTimes;
        };

        private static MsgDataTrigger _ackArenaCross = (json) =>
        {
            ArenaCross s = MsgJson.JsonDeserializeObject<ArenaCross>(json);
            TopData topData = null;
            // A full cross arena record replaces the old one, but the local TopData is carried
            // over when one exists. Ranking data set by _ackCrossArenaTopData therefore survives
            // this message. Only when there is no local TopData does the incoming one stay.
            if (Singleton<UserData>.me.player.CrossArena != null && Singleton<UserData>.me.player.CrossArena.TopData != null)
            {
                topData = Singleton<UserData>.me.player.CrossArena.TopData;
            }
            if (topData != null)
            {
                s.ArenaData.TopData = topData;
            }
            // s.ArenaData, now carrying any kept TopData, becomes the player's CrossArena record.
            Singleton<UserData>.me.player.CrossArena = s.ArenaData;
        };

        /// <summary>
        /// Handler for the per-day instance attempt counter, keyed by RefId.
        /// </summary>
        private static MsgDataTrigger _ackRefTimesChange = (json) =>
        {
            RefTimesChange change = MsgJson.JsonDeserializeObject<RefTimesChange>(json);
            // The value goes through its string form into a byte, so it must lie in 0..255. A
            // value of 3 stores 3, while 300 or -1 makes byte.Parse throw.
            Singleton<UserData>.me.player.Instance.DailyInstanceTimes[change.RefId] = byte.Parse(change.Value.ToString());
        };

        private static MsgDataTrigger _ackGetQuest = (json) =>
        {
        };

        /// <summary>
        /// Stores BaseNetData.Value as the Expd score.
        /// </summary>
        private static  MsgDataTrigger _ackExpdScore = (json) =>
        {
            BaseNetData s = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            Singleton<UserData>.me.player.ExpdScore = s.Value;
        };

        /// <summary>
        /// CrossArena must already exist. Only RefreshTimes changes here, and the daily reset sets
        /// it back to 0.
        /// </summary>
        private static  MsgDataTrigger _ackArnenaOnLineRefTime = (json) =>
        {
            ArenaOnlienRefTime aor = MsgJson.JsonDeserializeObject<ArenaOnlienRefTime>(json);
            Singleton<UserData>.me.player.CrossArena.RefreshTimes = aor.Times;
        };

        /// <summary>
        /// Handler for a card's mettle. Mettle is written only on the card list's copy, not on
        /// player.Cards.
        /// </summary>
        private static MsgDataTrigger _ackLoveMettle = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // GetSingleCard must find the card. The effect plays on every message, with the change
            // appended to "20": a change of 7 shows "207".
            CardList.me.GetSingleCard(data.Id).card.Mettle = data.Value;
            UIEffectCommon uiEffectCommon = PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel);
            uiEffectCommon.ShowEffectNum(EffectType.LoveReward, "20" + data.Changed);
        };

        /// <summary>
        /// Cultivation, like Mettle, is written only on the card list's copy of the card.
        /// </summary>
        private static MsgDataTrigger _ackLoveCultivation = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // Same as mettle, with the prefix "30": a change of 7 shows "307".
            CardList.me.GetSingleCard(data.Id).card.Cultivation = data.Value;
            UIEffectCommon uiEffectCommon = PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel);
            uiEffectCommon.ShowEffectNum(EffectType.LoveReward, "30" + data.Changed);
        };

        /// <summary>
        /// Knowledge is also written only on the card list's copy of the card.
        /// </summary>
        private static MsgDataTrigger _ackLoveKnowledge = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // Same as mettle, with the prefix "40": a change of 7 shows "407".
            CardList.me.GetSingleCard(data.Id).card.Knowledge = data.Value;
            UIEffectCommon uiEffectCommon = PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel);
            uiEffectCommon.ShowEffectNum(EffectType.LoveReward, "40" + data.Changed);
           
        };

        private static MsgDataTrigger _ackLoveLevel = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // Written to the player record first, then to the first matching entry in the card
            // list.
            Singleton<UserData>.me.player.Cards[data.Id].LpLevel = data.Value;
            for (int i = 0; i < CardList.me.cards.Count; i++)
            {
                if (CardList.me.cards[i].card.Id == data.Id)
                {
                    CardList.me.cards[i].card.LpLevel = data.Value;
                    break;
                }
            }
        };

        /// <summary>
        /// Love must already exist. Power is the absolute value sent by the server.
        /// </summary>
        private static MsgDataTrigger _ackLovePower = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            Singleton<UserData>.me.player.Love.Power = data.Value;
        };

        /// <summary>
        /// Glamour is written the same way as Power, from a BaseNetData payload.
        /// </summary>
        private static MsgDataTrigger _ackLoveGlamour = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            Singleton<UserData>.me.player.Love.Glamour = data.Value;
        };

        /// <summary>
        /// Handler for joining a Labour. Labour must already exist, since only its Id and Name are
        /// set.
        /// </summary>
        private static MsgDataTrigger _ackLabourAdd = (json) =>
        {
            LabourAdd data = MsgJson.JsonDeserializeObject<LabourAdd>(json);
            Singleton<UserData>.me.player.Labour.Id = data.Id;
            Singleton<UserData>.me.player.Labour.Name = data.Name;

            // Listeners on SystemLabourMessage are notified only after Id and Name are set.
            ObserverEvent.SendEvent(eEventType.SystemLabourMessage, new ObserverEventArgs());
        };

        private static MsgDataTrigger _ackQuestNew = (json) =>
        {
            TaskNew data = MsgJson.JsonDeserializeObject<TaskNew>(json);
            // Each id in Value starts at progress 0, and an id already present is reset to 0.
            for (int i = 0; i < data.Value.Length; ++i)
            {
                // Example: Value [11, 12] sets Quests[11] and Quests[12] to 0. An empty array
                // changes nothing.
                int val = data.Value[i];
                Singleton<UserData>.me.player.Quest.Quests[val] = 0;
            }
        };

        /// <summary>
        /// The seaway shop is stored on player.Seaway, which must already exist.
        /// </summary>
        private static MsgDataTrigger _ackSeawayShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.Seaway.Shop = shop.Shop;
        };

        /// <summary>
        /// SoulShop is replaced here, and the daily reset later zeroes its RefNum and PagerRefNum.
        /// </summary>
        private static MsgDataTrigger _ackSoulShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.SoulShop = shop.Shop;
        };

        /// <summary>
        /// Seaway.Coin takes Coin.Value without a cast, unlike the coin handlers that narrow to
        /// int.
        /// </summary>
        private static MsgDataTrigger _ackSeawayCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.Seaway.Coin = coin.Value;
        };

        /// <summary>
        /// CrossArena must already exist. DailyTimes here is the same counter that the daily reset
        /// sets back to 0.
        /// </summary>
        private static MsgDataTrigger _ackCrossBattleTimes = (json) =>
        {
           Net.Data.BaseNetData2 battleTimes = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData2>(json);
           Singleton<UserData>.me.player.CrossArena.DailyTimes = battleTimes.Value;
        };


        /// <summary>
        /// Copies ten seaway counters and cool-downs from the payload onto player.Seaway. It then
        /// asks the route panel to redraw its daily times whether or not that panel is visible.
        /// </summary>
        private static MsgDataTrigger _ackSeawayCDTimes = (json) =>
        {
            SeawayCDTimes data = MsgJson.JsonDeserializeObject<SeawayCDTimes>(json);
            Singleton<UserData>.me.player.Seaway.CaptureIslandTime = data.CaptureIslandTime;
            Singleton<UserData>.me.player.Seaway.SailTimes = data.SailTimes;
            Singleton<UserData>.me.player.Seaway.RollBoatTimes = data.RollBoatTimes;
            Singleton<UserData>.me.player.Seaway.ResetRobCDTimes = data.ResetRobCDTimes;
            Singleton<UserData>.me.player.Seaway.ResetAttackIslandCDTimes = data.ResetAttackIslandCDTimes;
            Singleton<UserData>.me.player.Seaway.RobIslandCD = data.RobIslandCD;
            Singleton<UserData>.me.player.Seaway.RobBoatCD = data.RobBoatCD;
            Singleton<UserData>.me.player.Seaway.RobBoatTimes = data.RobBoatTimes;
            Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes = data.RobBoatBuyTimes;
            Singleton<UserData>.me.player.Seaway.RobIslandTimes = data.RobIslandTimes;
            PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).UpdateDalityTimes();
        };

        private static MsgDataTrigger _ackQuestValueNew = (json) =>
        {
            TaskNew data = MsgJson.JsonDeserializeObject<TaskNew>(json);
            // Value is a flat list of pairs, quest id then progress. [101, 3, 102, 0] sets quest
            // 101 to 3 and quest 102 to 0. The length must be even, since each step also reads
            // Value[i + 1].
            for (int i = 0; i < data.Value.Length; i += 2)
            {
                Singleton<UserData>.me.player.Quest.Quests[data.Value[i]] = data.Value[i + 1];
            }
        };

        /// <summary>
        /// Value and AddValue are both copied onto Arena exactly as they were sent.
        /// </summary>
        private static MsgDataTrigger _ackArenaScore = (json) =>
        {
            ArenaScore data = MsgJson.JsonDeserializeObject<ArenaScore>(json);
            Singleton<UserData>.me.player.Arena.Value = data.Value;
            Singleton<UserData>.me.player.Arena.AddValue = data.AddValue;
        };

        private static MsgDataTrigger _ackServerNotify = (json) =>
        {
            NotifyServer data = MsgJson.JsonDeserializeObject<NotifyServer>(json);
            // System notices are handled only while the guide step is not 0; at step 0 the message
            // is dropped.
            if (GuideManager.me.m_curStep!=0)
            {
                // Type 2 notices skip the on-screen ticker. Like every other type, they still land
                // in the chat as a system entry.
                if (data.Type != 2)
                {
                    UiTvPanel notice = PanelManage.me.GetPanel<UiTvPanel>(PanelID.TvPanel);
                    notice.showSystemNotice(data.Content);
                }

                ChatData d = new ChatData();
                // PID -1 and type 2 are set on every system entry handed to the chat data. The
                // timestamp is the local server time at arrival, not a value from the message.
                d.PID = -1;
                d.Timestamp = Singleton<ServerTime>.me.serverTime;
                d.Content = data.Content;
                d.type = 2;
                DataManager.getChatData().AddSystemNotice(d);
            }
        };

        private static MsgDataTrigger _ackEventCfgEventNotify = (json) =>
        {
        };

        /// <summary>
        /// 独立副本清理
        /// </summary>
        private static MsgDataTrigger _ackExpdInfo = (json) =>
        {
            ExpdResetmsg data = MsgJson.JsonDeserializeObject<ExpdResetmsg>(json);
            // A message with a null Expd leaves the local Expd and its expdBitSet untouched.
            if (data.Expd != null)
            {
                // The Expd object from the server replaces the local one, so the local expdBitSet
                // is saved first and put back onto the new object.
                Bit.BitSet bitset = null;
                if (Singleton<UserData>.me.player.Expd != null)
                {
                    bitset = Singleton<UserData>.me.player.Expd.expdBitSet;
                }
                Singleton<UserData>.me.player.Expd = data.Expd;
                if (bitset != null)
                {
                    Singleton<UserData>.me.player.Expd.expdBitSet = bitset;
                }
            }
            // Serialization runs even when the message carried no Expd, writing out whatever Expd
            // is held now.
            Singleton<UserData>.me.SerializationExpdToBytes();

        };

        /// <summary>
        /// 跨服奖励，buff，怪物挑战索引
        /// </summary>
        private static MsgDataTrigger _ackCrossRewardIndex = (json) =>
        {
            Net.Data.TowerStepReward data = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(json);
            // Sets the reward bit numbered by data.Bit. CrossArena must already exist.
            Singleton<UserData>.me.player.CrossArena.GloaryRewardBit.Set(data.Bit);
        };

        /// <summary>
        /// Privilege is replaced as a whole, including MonthCard, which _ackMonthState otherwise
        /// sets on its own.
        /// </summary>
        private static MsgDataTrigger _ackPrivilege = (json) =>
        {
            GmPribilege data = MsgJson.JsonDeserializeObject<GmPribilege>(json);
            Singleton<UserData>.me.player.Privilege = data.Privilege;
        };

        /// <summary>
        /// Routes one configured event into a NewActivityData field chosen by EWel.Id, then tells
        /// NewActivityData to update. Example: Id 3 fills cfRecharge. Id 6, and any id outside 1 to
        /// 14, match no case, so nothing is stored but UpdateNetActive still runs.
        /// </summary>
        private static MsgDataTrigger _ackCfgevent = (json) =>
        {
            Net.Data.CFGwelfareInfo info = MsgJson.JsonDeserializeObject<Net.Data.CFGwelfareInfo>(json);
            switch (info.EWel.Id)
            {
                case 1:
                    DataManager.getNewActivityData().cfCoinUse = info.EWel;
                    break;
                case 2:
                    DataManager.getNewActivityData().cfDiamondUse = info.EWel;
                    break;
                case 3:
                    DataManager.getNewActivityData().cfRecharge = info.EWel;
                    break;
                case 4:
                    DataManager.getNewActivityData().cfXiMei = info.EWel;
                    break;
                case 5:
                    DataManager.getNewActivityData().cfInfo = info.EWel;
                    break;
                case 7:
                    DataManager.getNewActivityData().cfDiamondCall = info.EWel;
                    break;
                case 8:
                    DataManager.getNewActivityData().cfDailyRecharge = info.EWel;
                    break;
                case 9:
                    DataManager.getNewActivityData().cfDail = info.EWel;
                    break;
                case 10:
                    DataManager.getNewActivityData().cfForcesTo = info.EWel;
                    break;
                case 11:
                    DataManager.getNewActivityData().cfForcesUp = info.EWel;
                    break;
                case 12:
                    DataManager.getNewActivityData().cfExchange = info.EWel;
                    break;
                case 13:
                    DataManager.getNewActivityData().cfLoginTop = info.EWel;
                    break;
                case 14:
                    DataManager.getNewActivityData().cfSingleCharge = info.EWel;
                    break;
            }
            DataManager.getNewActivityData().UpdateNetActive();
        };

        /// <summary>
        /// dropRateConf is keyed by InstanceId, so a repeated id replaces the earlier entry.
        /// </summary>
        private static MsgDataTrigger _ackDropRate = (json) =>
        {
            Net.Data.OneDropRate info = MsgJson.JsonDeserializeObject<Net.Data.OneDropRate>(json);
            DataManager.getNewActivityData().dropRateConf[info.InstanceId] = info.DropData;
        };

        /// <summary>
        /// dropExtConf is filled the same way, one entry per InstanceId.
        /// </summary>
        private static MsgDataTrigger _ackExtDrop = (json) =>
        {
            Net.Data.Ext_Drop info = MsgJson.JsonDeserializeObject<Net.Data.Ext_Drop>(json);
            DataManager.getNewActivityData().dropExtConf[info.InstanceId] = info.DropData;
        };

        private static MsgDataTrigger _ackDailyReset = (json) =>
        {
            DailyReset data = MsgJson.JsonDeserializeObject<DailyReset>(json);
            // The daily reset zeroes refresh and purchase counters and clears the per-day
            // instance, reset and quest tables. The kof, tower and glory shops, the cross arena
            // and the mine data are checked for null first; the other records are assumed present.
            Singleton<UserData>.me.player.Shop.RefNum = 0;
            Singleton<UserData>.me.player.SoulShop.PagerRefNum = 0;
            Singleton<UserData>.me.player.Shop.PagerRefNum = 0;
            Singleton<UserData>.me.player.Arena.Shop.RefNum = 0;
            Singleton<UserData>.me.player.SoulShop.RefNum = 0;
            Singleton<UserData>.me.player.ExpdShop.RefNum = 0;
            Singleton<UserData>.me.player.Arena.DailyTimes = 0;
            Singleton<UserData>.me.player.Arena.BuyTimes = 0;
            Singleton<UserData>.me.player.Labour.DailyWorship = 0;
            Singleton<UserData>.me.player.Vigour.BuyTimes = 0;
            // Clear empties these dictionaries but keeps the same objects, so later handlers such
            // as _ackRefTimesChange and _ackFinishQuest write into them.
            Singleton<UserData>.me.player.Instance.DailyInstanceTimes.Clear();
            Singleton<UserData>.me.player.Instance.HighInstanceResetTimes.Clear();
            Singleton<UserData>.me.player.Quest.DailyQuests.Clear();
            Singleton<UserData>.me.player.Labour.DailySkillDevTimes = 0;
            Singleton<UserData>.me.player.DailyTimes.LuckDraw = 0;
            if (Singleton<UserData>.me.player.KofShop != null)
            {
                Singleton<UserData>.me.player.KofShop.RefNum = 0;
            }
            if (Singleton<UserData>.me.player.TowerShop != null)
            {
                Singleton<UserData>.me.player.TowerShop.RefNum = 0;
            }
            if (Singleton<UserData>.me.player.GloryShop != null)
            {
                Singleton<UserData>.me.player.GloryShop.RefNum = 0;
            }
            if(Singleton<UserData>.me.player.CrossArena!=null)
            {
                Singleton<UserData>.me.player.CrossArena.BuyTimes = 0;
                Singleton<UserData>.me.player.CrossArena.DailyTimes = 0;
                Singleton<UserData>.me.player.CrossArena.Value = 0;
                Singleton<UserData>.me.player.CrossArena.RefreshTimes = 0;
                // A new 512-bit set replaces the old one, so every daily reward bit starts
                // cleared.
                Singleton<UserData>.me.player.CrossArena.DailyRewardBitSet = new Bit.BitSet(512);
            }
            if (Singleton<UserData>.me.player.playMine != null)
            {
                Singleton<UserData>.me.player.playMine.AtkBuyTimes = 0;
                Singleton<UserData>.me.player.playMine.AtkTimes = 0;
            }
        };

        private static MsgDataTrigger _ackLoginDays = (json) =>
        {
            SevenDayData data = MsgJson.JsonDeserializeObject<SevenDayData>(json);
            // LoginDays comes from the Id field, narrowed to int.
            Singleton<UserData>.me.player.Other.LoginDays = (int)data.Id;
        };

        /// <summary>
        /// DailyCDS and DailyTimes are both replaced as whole values, so DailyTimes.Diamond2Coin
        /// and DailyTimes.LuckDraw take the values in this message.
        /// </summary>
        private static MsgDataTrigger _ackTimes = (json) =>
        {
            ResetCDTimes data = MsgJson.JsonDeserializeObject<ResetCDTimes>(json);
            Singleton<UserData>.me.player.DailyCDS = data.CD;
            Singleton<UserData>.me.player.DailyTimes = data.Times;
        };

        /// <summary>
        /// Sets DailyWorship. _ackCdTimes and _ackLabourWorship write the same field.
        /// </summary>
        private static MsgDataTrigger _ackLabourWorshipTimes = (json) =>
        {
            Worship data = MsgJson.JsonDeserializeObject<Worship>(json);
            Singleton<UserData>.me.player.Labour.DailyWorship = data.Value;
        };

        /// <summary>
        /// Only SevenLogin is taken from the Event payload; the other player Event fields keep
        /// their values. The main panel's seven-day icon is then redrawn.
        /// </summary>
        private static MsgDataTrigger _ackEventSeven = (json) =>
        {
            Net.Data.Event ev = MsgJson.JsonDeserializeObject<Net.Data.Event>(json);
            Singleton<UserData>.me.player.Event.SevenLogin = ev.SevenLogin;
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).Update7DayIcon();
        };

        /// <summary>
        /// Replaces the whole Guide record.
        /// </summary>
        private static MsgDataTrigger _ackGuide = (json) =>
        {
            GuideMsg data = MsgJson.JsonDeserializeObject<GuideMsg>(json);
            Singleton<UserData>.me.player.Guide = data.Guide;
        };

        private static MsgDataTrigger _ackInstance = (json) =>
        {
            InstanceFinish data = MsgJson.JsonDeserializeObject<InstanceFinish>(json);
            // A zero-star result is dropped before anything is stored.
            if (data.Star == 0)
            {
                return;
            }
            // The log prints the id and its mode. For 20305 it shows "20305/2".
            Debuger.LogWarning(data.InstanceId + "/" + data.InstanceId / 10000);
            // A record is written only on a first clear or when the star count beats the stored
            // one. A replay with fewer stars leaves the stars, isInstancesChanged and the chapter
            // progress as they were.
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(data.InstanceId) ||
                Singleton<UserData>.me.player.Instance.Instances[data.InstanceId] < data.Star)
            {
                DataManager.getWinData().isInstancesChanged = true;
                Singleton<UserData>.me.player.Instance.Instances[data.InstanceId] = data.Star;

                // The id packs mode, chapter and stage in decimal: id / 10000 is the mode, (id %
                // 10000) / 100 the chapter and id % 100 the stage. For 20305 that is mode 2, so
                // HighChapter becomes {3, 5}. Mode 1 writes Chapter instead, and any other mode
                // only records stars.
                if (data.InstanceId / 10000 == 2)
                {
                    Singleton<UserData>.me.player.Instance.HighChapter[0] = (data.InstanceId % 10000) / 100;
                    Singleton<UserData>.me.player.Instance.HighChapter[1] = data.InstanceId % 100;
                }

                if (data.InstanceId / 10000 == 1)
                {
                    // Example: 10512 is mode 1, so Chapter becomes {5, 12}. A later better-star
                    // replay of the same stage writes those same values again.
                    Singleton<UserData>.me.player.Instance.Chapter[0] = (data.InstanceId % 10000) / 100;
                    Singleton<UserData>.me.player.Instance.Chapter[1] = data.InstanceId % 100;
                }
            }
        };

        /// <summary>
        /// Replaces the whole OneTime record.
        /// </summary>
        private static MsgDataTrigger _ackOneTime = (json) =>
        {
            OneTimeMsg data = MsgJson.JsonDeserializeObject<OneTimeMsg>(json);
            Singleton<UserData>.me.player.OneTime = data.OneTime;
        };

        /// <summary>
        /// Id carries the Vip level, Value the VipExp and Value2 the VipGMExp.
        /// </summary>
        private static MsgDataTrigger _ackVip = (json) =>
        {
            VipMsg data = MsgJson.JsonDeserializeObject<VipMsg>(json);
            Singleton<UserData>.me.player.Vip = data.Id;
            Singleton<UserData>.me.player.VipExp = data.Value;
            Singleton<UserData>.me.player.VipGMExp = data.Value2;
        };

        /// <summary>
        /// InitOnlineInfo runs after the record is stored, so it reads the new OnlineReward.
        /// </summary>
        private static MsgDataTrigger _ackOnlinedReward = (json) =>
        {
            OnlineRewardMsg data = MsgJson.JsonDeserializeObject<OnlineRewardMsg>(json);
            Singleton<UserData>.me.player.Event.OnlineReward = data.OnlineReward;
            DataManager.getNewOnlineData().InitOnlineInfo();
        };

        /// <summary>
        /// GrowthFund takes Value from a GrowthData payload, the same payload type that _ackVIPgift
        /// reads.
        /// </summary>
        private static MsgDataTrigger _ackGrowthFund = (json) =>
        {
            GrowthData data = MsgJson.JsonDeserializeObject<GrowthData>(json);
            Singleton<UserData>.me.player.Event.GrowthFund = data.Value;
        };

        /// <summary>
        /// Labour.Coin takes Coin.Value without a cast.
        /// </summary>
        private static MsgDataTrigger _ackLabourCoin = (json) =>
        {
            Coin coin = MsgJson.JsonDeserializeObject<Coin>(json);
            Singleton<UserData>.me.player.Labour.Coin = coin.Value;
        };

        /// <summary>
        /// Handler for one relation of a card. It stores a RelationProperty under CardId, then
        /// GroupIndex, then TargetId, creating any missing level of that structure along the way.
        /// </summary>
        private static MsgDataTrigger _ackRelation = (json) =>
        {
            RelationData data = MsgJson.JsonDeserializeObject<RelationData>(json);

            // Cards[data.CardId] must exist. Its relations list is created on first use.
            if(Singleton<UserData>.me.player.Cards[data.CardId].Relations==null)
            {
                Singleton<UserData>.me.player.Cards[data.CardId].Relations =
                    new List<Dictionary<int,RelationProperty>>();
            }

            // Relations is indexed by group, so the list is padded with null slots until
            // GroupIndex is a valid index. With Count 1 and GroupIndex 3, three nulls are appended
            // and Count becomes 4.
            while (Singleton<UserData>.me.player.Cards[data.CardId].Relations.Count <= data.GroupIndex)
            {
                Singleton<UserData>.me.player.Cards[data.CardId].Relations.Add(null);
            }

            // A padded slot, or one left null earlier, gets its dictionary here.
            if (Singleton<UserData>.me.player.Cards[data.CardId].Relations[data.GroupIndex]==null)
            {
                Singleton<UserData>.me.player.Cards[data.CardId].Relations[data.GroupIndex] =
                    new Dictionary<int, RelationProperty>();
            }

            // This inserts a new target or replaces the stored relation, so there is one entry per
            // TargetId.
            if(Singleton<UserData>.me.player.Cards[data.CardId].Relations[data.GroupIndex].ContainsKey(data.TargetId))
            {
                Singleton<UserData>.me.player.Cards[data.CardId].Relations[data.GroupIndex][data.TargetId] = data.Relation;
            }
            else
            {
                Singleton<UserData>.me.player.Cards[data.CardId].Relations[data.GroupIndex].Add(
                    data.TargetId, data.Relation);
            }
        };

        /// <summary>
        /// Replaces Labour.Shop. _ackCdTimes later sets that record's RefNum.
        /// </summary>
        private static MsgDataTrigger _ackLabourShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.Labour.Shop = shop.Shop;
        };

        /// <summary>
        /// Load registers this handler under ACK_CROSS_GLORYSHOP. GloryShop is null-checked in the
        /// daily reset before its RefNum is cleared.
        /// </summary>
        private static MsgDataTrigger _ackCrossGloryShop = (json) =>
        {
            ShopMsg shop = MsgJson.JsonDeserializeObject<ShopMsg>(json);
            Singleton<UserData>.me.player.GloryShop = shop.Shop;
        };

        private static MsgDataTrigger _ackLabourExp = (json) =>
        {
            LabourExp data = MsgJson.JsonDeserializeObject<LabourExp>(json);
            Singleton<UserData>.me.player.Labour.Exp = data.Value;
        };

        /// <summary>
        /// LabourSkill takes the payload's Id field.
        /// </summary>
        private static MsgDataTrigger _ackLabourSkillChange = (json) =>
        {
            LabourSkillChange data = MsgJson.JsonDeserializeObject<LabourSkillChange>(json);
            Singleton<UserData>.me.player.Labour.LabourSkill = data.Id;
        };

        /// <summary>
        /// Only MonthCheckIn is copied from the Event payload.
        /// </summary>
        private static MsgDataTrigger _ackEventCheckIn = (json) =>
        {
            Net.Data.Event ev = MsgJson.JsonDeserializeObject<Net.Data.Event>(json);
            Singleton<UserData>.me.player.Event.MonthCheckIn = ev.MonthCheckIn;
        };

        private static MsgDataTrigger _ackProducts = (json) =>
        {
            Product product = MsgJson.JsonDeserializeObject<Product>(json);
            Singleton<UserData>.me.player.Product = product.Products;
            // The product UI is refreshed only once the VIP panel has been shown; until then only
            // the data is stored.
            if (DataManager.getVipData().isHadShow)
            {
                PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).RefreshProductUi();
            }
        };

        /// <summary>
        /// Reuses the LabourRefuse payload for its Id and sets the bit with that number in
        /// Battle.BattleBytes. This handler never clears a bit.
        /// </summary>
        private static MsgDataTrigger _ackCombo = (json) =>
        {
            LabourRefuse lr = MsgJson.JsonDeserializeObject<LabourRefuse>(json);
            Singleton<UserData>.me.player.Battle.BattleBytes.Set(lr.Id);
        };

        /// <summary>
        /// Sets the bit numbered by Id in UsedFramesBit, using the same LabourRefuse payload as
        /// _ackCombo.
        /// </summary>
        private static MsgDataTrigger _ackFrameUsed = (json) =>
        {
            LabourRefuse lr = MsgJson.JsonDeserializeObject<LabourRefuse>(json);
            Singleton<UserData>.me.player.Achievements.UsedFramesBit.Set(lr.Id);
        };

        /// <summary>
        /// Frames maps a frame id to its Value. The indexer write inserts a new frame or overwrites
        /// an existing one.
        /// </summary>
        private static MsgDataTrigger _ackFrameNew = (json) =>
        {
            FrameNewMsg lr = MsgJson.JsonDeserializeObject<FrameNewMsg>(json);
            Singleton<UserData>.me.player.Achievements.Frames[lr.Id] = lr.Value;
        };

        private static MsgDataTrigger _ackFrameExpire = (json) =>
        {
            LoveRoll lr = MsgJson.JsonDeserializeObject<LoveRoll>(json);
            // The frame id arrives in State.
            if (Singleton<UserData>.me.player.Achievements.Frames.ContainsKey(lr.State))
            {
                Singleton<UserData>.me.player.Achievements.Frames.Remove(lr.State);
            }
        };

        private static MsgDataTrigger _ackQualityValue = (json) =>
        {
            QualityValue data = MsgJson.JsonDeserializeObject<QualityValue>(json);
            // This comparison must run before Quality is overwritten below. A new quality resets
            // Step to 0 and flags the success display. An unchanged quality instead merges the
            // step bit from Value2 into the existing Step.
            if (Singleton<UserData>.me.player.Cards[data.Id].Quality != data.Value)
            {
                Singleton<UiCardData>.me.m_isShowQualitySuccess = true;
                Singleton<UserData>.me.player.Cards[data.Id].Step = 0;
            }
            else
            {
                Singleton<UiCardData>.me.m_isShowQualitySuccess = false;
                Singleton<UserData>.me.player.Cards[data.Id].Step = Utils.setBitValue(data.Value2, Singleton<UserData>.me.player.Cards[data.Id].Step);
            }
            Singleton<UserData>.me.player.Cards[data.Id].Quality = data.Value;
            // The card list is refreshed from the record only after both Step and Quality are set.
            Singleton<UserData>.me.UpdateSingleCard(Singleton<UserData>.me.player.Cards[data.Id]);
        };

        private static MsgDataTrigger _ackCardFp = (json) =>
        {
            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // Fp is written to both the player record and the card list copy, so both must hold
            // the card.
            Singleton<UserData>.me.player.Cards[data.Id].Fp = data.Value;
            Singleton<CardList>.me.GetSingleCard(data.Id).card.Fp = data.Value;
        };

        private static MsgDataTrigger _ackSeawayIslandLeave = (json) =>
        {
            // DeIslandCards is replaced by seven zeroed slots before the notice is queued.
            DataManager.getSeawayData().DeIslandCards = new int[7];
            SeawayGiftsMsg data = MsgJson.JsonDeserializeObject<SeawayGiftsMsg>(json);
            NoticeMessage mess = new NoticeMessage();
            mess.type = NoticeType.IslandLevel;
            // Without Content, the notice keeps its default gifts.
            if (data.Content != null) { mess.gifts = data.Content; }
            // Notices are appended, so several can wait in the list at once.
            DataManager.getSeawayData().notice.Add(mess);
        };

        private static MsgDataTrigger _ackSeawayIslandLose = (json) =>
        {
            // DeIslandCards is cleared here too. Gifts and losses are copied only when present.
            DataManager.getSeawayData().DeIslandCards = new int[7];
            SeawayLose data = MsgJson.JsonDeserializeObject<SeawayLose>(json);
            NoticeMessage mess = new NoticeMessage();
            mess.type = NoticeType.IslandLose;
            // AttackerNick and AttackerLevel are copied whether or not Content and Lose are
            // present.
            mess.Nick= data.AttackerNick;
            mess.Level= data.AttackerLevel;
            if (data.Content != null) { mess.gifts = data.Content; }
            if (data.Lose != null) { mess.lose = data.Lose; }
            DataManager.getSeawayData().notice.Add(mess);
        };

        private static MsgDataTrigger _ackSeawayBoatArrived = (json) =>
        {
            BoatMsg data = MsgJson.JsonDeserializeObject<BoatMsg>(json);
            // The boat is reinitialised and the arrival flag set before the main panel's seaway
            // button is redrawn.
            DataManager.getSeawayData().myBoat.Init(data.Boat);
            Singleton<UserData>.me.player.Ext.SeawayArrived = true;
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).UpdateSeawayBtn();
        };

        /// <summary>
        /// Mail.Mails must already exist. An empty Ids array removes nothing.
        /// </summary>
        private static MsgDataTrigger _ackDelMails = (json) =>
        {
            MailGo data = MsgJson.JsonDeserializeObject<MailGo>(json);
            for (int i = 0; i < data.Ids.Length; i++)
            {
                // Ids not in the dictionary are skipped without error.
                Singleton<UserData>.me.player.Mail.Mails.Remove(data.Ids[i]);
            }
        };

        /// <summary>
        /// Only sets a flag on SeawayData; the JSON body is not read at all.
        /// </summary>
        private static MsgDataTrigger _ackSeawayIslandChange = (json) =>
        {
            DataManager.getSeawayData().isIslandStateChanged = true;
        };

        /// <summary>
        /// DailyDigTimes and DailyDigBuyTimes each have their own handler here, and _ackCdTimes
        /// also sets both together.
        /// </summary>
        private static MsgDataTrigger _ackLabourDigTimes = (json) =>
        {
            BaseNetData2 data = MsgJson.JsonDeserializeObject<BaseNetData2>(json);
            Singleton<UserData>.me.player.Labour.DailyDigTimes = data.Value;
        };

        private static MsgDataTrigger _ackDigBuyTimes = (json) =>
        {
            BaseNetData2 data = MsgJson.JsonDeserializeObject<BaseNetData2>(json);
            Singleton<UserData>.me.player.Labour.DailyDigBuyTimes = data.Value;
        };

        /// <summary>
        /// IsGetTreasure takes NetBool.State.
        /// </summary>
        private static MsgDataTrigger _ackGetTreasure = (json) =>
        {
            NetBool data = MsgJson.JsonDeserializeObject<NetBool>(json);
            Singleton<UserData>.me.player.Labour.IsGetTreasure = data.State;
        };

        private static MsgDataTrigger _ackFoundTreasure = (json) =>
        {
        };

        /// <summary>
        /// Replaces the whole Labour.Treasure record.
        /// </summary>
        private static MsgDataTrigger _ackTreasure = (json) =>
        {
            NetLabourTreasure data = MsgJson.JsonDeserializeObject<NetLabourTreasure>(json);
            Singleton<UserData>.me.player.Labour.Treasure = data.Treasure;
        };

        /// <summary>
        /// Copies the Labour counters from one LabourCD payload. Several of these fields are also
        /// set one at a time by the single-value handlers above.
        /// </summary>
        private static MsgDataTrigger _ackCdTimes = (json) =>
        {
            LabourCD data = MsgJson.JsonDeserializeObject<LabourCD>(json);
            Singleton<UserData>.me.player.Labour.DailyWorship = data.DailyWorship;
            Singleton<UserData>.me.player.Labour.DailySkillDevTimes = data.DailySkillDevTimes;
            Singleton<UserData>.me.player.Labour.DailyDigBuyTimes = data.DailyDigBuyTimes;
            Singleton<UserData>.me.player.Labour.IsGetTreasure = data.IsGetTreasure;
            // Labour.Shop and Labour.InstanceData must already exist; only their fields are
            // written here.
            Singleton<UserData>.me.player.Labour.Shop.RefNum = data.ShopRefNum;
            Singleton<UserData>.me.player.Labour.DailyDigTimes = data.DailyDigTimes;
            Singleton<UserData>.me.player.Labour.TreasureDigLog = data.TreasureDigLog;
            Singleton<UserData>.me.player.Labour.InstanceData.DailyTimes = data.InstanceDailyTimes;
        };

        /// <summary>
        /// Replaces the whole Labour.Instance record.
        /// </summary>
        private static MsgDataTrigger _ackLabourInstance=(json)=>
        {
            LabourInstanceMsg data = MsgJson.JsonDeserializeObject<LabourInstanceMsg>(json);
            Singleton<UserData>.me.player.Labour.Instance = data.LabourInstance;
        };

        /// <summary>
        /// The chapter info is stored in LabourData rather than on the player record.
        /// </summary>
        private static MsgDataTrigger _ackLabourInstanceChapter = (json) =>
        {
            LabourInsChapterMsg data = MsgJson.JsonDeserializeObject<LabourInsChapterMsg>(json);
            DataManager.getLabourData().mInsChapterData = data.ChapterInfo;
        };

        /// <summary>
        /// Replaces Labour.InstanceData, the object into which _ackCdTimes and
        /// _ackLabourInstanceLootOrder write their fields.
        /// </summary>
        private static MsgDataTrigger _ackLabourLiteInstance=(json)=>
        {
            LabourLiteInsMsg data = MsgJson.JsonDeserializeObject<LabourLiteInsMsg>(json);
            Singleton<UserData>.me.player.Labour.InstanceData = data.InstanceData;
        };

        private static MsgDataTrigger _ackLabourInstanceLootOrder = (json) =>
        {
            LabourInstanceLootOrderMsg data = MsgJson.JsonDeserializeObject<LabourInstanceLootOrderMsg>(json);
            // InstanceData must already exist; only its loot order is replaced.
            Singleton<UserData>.me.player.Labour.InstanceData.LootsOrder = data.LootsOrder;
        };

        private static MsgDataTrigger _ackExtTimes = (json) =>
        {
            Ext data = MsgJson.JsonDeserializeObject<Ext>(json);
            // The whole Ext record is replaced, so SeawayArrived and the world boss times take
            // whatever this message holds.
            Singleton<UserData>.me.player.Ext = data;
        };

        /// <summary>
        /// MonthCard is written on Privilege, which must already exist. _ackPrivilege replaces
        /// Privilege as a whole.
        /// </summary>
        private static MsgDataTrigger _ackMonthState = (json) =>
        {
            Net.Data.NetMonthCard data = MsgJson.JsonDeserializeObject<Net.Data.NetMonthCard>(json);
            Singleton<UserData>.me.player.Privilege.MonthCard = data.Month;
            UiMouthCardPanel ui = PanelManage.me.GetPanel<UiMouthCardPanel>(PanelID.MonthCardPanel);
            // Redrawn only while visible.
            if (ui.IsVisible() == true)
            {
                ui.UpdateShow(null);
            }
        };

        /// <summary>
        /// VipGift takes Value from a GrowthData payload.
        /// </summary>
        private static MsgDataTrigger _ackVIPgift = (json) =>
        {
            GrowthData data = MsgJson.JsonDeserializeObject<GrowthData>(json);
            Singleton<UserData>.me.player.Event.VipGift = data.Value;
            Debuger.LogWarning(data.Value);
        };

        private static MsgDataTrigger _ackCarnival = (json) =>
        {
            CarnivalMsg carnival = MsgJson.JsonDeserializeObject<CarnivalMsg>(json);
            Singleton<UserData>.me.player.Event.Carnivals = carnival.Carnivals;
        };

        /// <summary>
        /// The whole EventFpListData payload is passed to UpdateZhanLiData.
        /// </summary>
        private static MsgDataTrigger _ackFPListData = (json) =>
        {
            EventFpListData ev = MsgJson.JsonDeserializeObject<EventFpListData>(json);
            DataManager.getNewActivityData().UpdateZhanLiData(ev);
        };

        private static MsgDataTrigger _ackHistoryFp = (json) =>
        {
            FpValue ev = MsgJson.JsonDeserializeObject<FpValue>(json);
            // The history value arrives in Id.
            Singleton<UserData>.me.player.HistoryFp = ev.Id;
        };

        /// <summary>
        /// Replaces the whole FPRewards record.
        /// </summary>
        private static MsgDataTrigger _ackFpEvents = (json) =>
        {
            FPRewardData ev = MsgJson.JsonDeserializeObject<FPRewardData>(json);
            Singleton<UserData>.me.player.Event.FPRewards = ev.FPRewards;
        };

        /// <summary>
        /// Count and Bit are copied onto Event.UseCoin, which must already exist. The next handlers
        /// do the same for UseDiam, AllCharge and DiamRoll.
        /// </summary>
        private static MsgDataTrigger _ackEventUseCoin = (json) =>
        {
            EventTongYong ev = MsgJson.JsonDeserializeObject<EventTongYong>(json);
            Singleton<UserData>.me.player.Event.UseCoin.Count = ev.Count;
            Singleton<UserData>.me.player.Event.UseCoin.Bit = ev.Bit;
        };

        private static MsgDataTrigger _ackEventUsedimaond = (json) =>
        {
            EventTongYong ev = MsgJson.JsonDeserializeObject<EventTongYong>(json);
            Debuger.LogWarning(ev.Count);
            Singleton<UserData>.me.player.Event.UseDiam.Count = ev.Count;
            Singleton<UserData>.me.player.Event.UseDiam.Bit = ev.Bit;
        };

        private static MsgDataTrigger _ackEventRecharge = (json) =>
        {
            EventTongYong ev = MsgJson.JsonDeserializeObject<EventTongYong>(json);
            Singleton<UserData>.me.player.Event.AllCharge.Count = ev.Count;
            Singleton<UserData>.me.player.Event.AllCharge.Bit = ev.Bit;
        };

        private static MsgDataTrigger _ackEventOnceRecharge = (json) =>
        {
            SingleData data = MsgJson.JsonDeserializeObject<SingleData>(json);
            // Only this handler checks its inputs. A null payload, player or Event is logged, and
            // the reward is left untouched.
            if (data == null)
            {
                Debug.LogError("ACK_EVENT_SINGLE_RECHARGE:json(" + json + ")");
            }
            else
            {
                // player is read once into a local for the null checks, while the final write
                // reads the singleton again.
                Net.Data.Player player = Singleton<Client.Data.UserData>.me.player;
                if (player == null)
                {
                    Debug.LogError("ACK_EVENT_SINGLE_RECHARGE:player is null");
                }
                else if (player.Event == null)
                {
                    Debug.LogError("ACK_EVENT_SINGLE_RECHARGE:player.Event is null");
                }
                else
                {
                    Singleton<UserData>.me.player.Event.SingleReward = data.SingleReward;
                }
            }
        };

        private static MsgDataTrigger _ackEventdiamondRoll = (json) =>
        {
            EventTongYong ev = MsgJson.JsonDeserializeObject<EventTongYong>(json);
            Singleton<UserData>.me.player.Event.DiamRoll.Count = ev.Count;
            Singleton<UserData>.me.player.Event.DiamRoll.Bit = ev.Bit;
        };

        /// <summary>
        /// DailyPayData carries Num in addition to the Count and Bit pair, and all three are
        /// copied.
        /// </summary>
        private static MsgDataTrigger _ackDailyCharge = (json) =>
        {
            DailyPayData ev = MsgJson.JsonDeserializeObject<DailyPayData>(json);
            Singleton<UserData>.me.player.Event.DailyReward.Count = ev.Count;
            Singleton<UserData>.me.player.Event.DailyReward.Bit = ev.Bit;
            Singleton<UserData>.me.player.Event.DailyReward.Num = ev.Num;
        };

        /// <summary>
        /// FPs from FrameChangedFb goes to the player's LimitItemVIPCount. The next handler stores
        /// the same field of the same payload type in NewActivityData instead.
        /// </summary>
        private static MsgDataTrigger _ackEventLimitVipDiscount = (json) =>
        {
            Net.Data.FrameChangedFb data = MsgJson.JsonDeserializeObject<Net.Data.FrameChangedFb>(json);
            Singleton<UserData>.me.player.Event.LimitItemVIPCount = data.FPs;
        };

        private static MsgDataTrigger _ackEventLimitVipDiscountCounts = (json) =>
        {
            Net.Data.FrameChangedFb data = MsgJson.JsonDeserializeObject<Net.Data.FrameChangedFb>(json);
            DataManager.getNewActivityData().LimitVIPCount = data.FPs;
        };

        /// <summary>
        /// BestCheckIn is replaced, then the sign panel's high list is redrawn whether or not that
        /// panel is visible.
        /// </summary>
        private static MsgDataTrigger _ackEventMostSign = (json) =>
        {
            SignBese data = MsgJson.JsonDeserializeObject<SignBese>(json);
            Singleton<UserData>.me.player.Event.BestCheckIn = data.BestCheckIn;
            PanelManage.me.GetPanel<UISign>(PanelID.SignPanel).UpdateHighSignList();
        };

        /// <summary>
        /// Three fields of TotalCheckIn are copied, so TotalCheckIn must exist in both the payload
        /// and the player Event.
        /// </summary>
        private static MsgDataTrigger _ackEventTotalSign = (json) =>
        {
            TotalDic data = MsgJson.JsonDeserializeObject<TotalDic>(json);
            Singleton<UserData>.me.player.Event.TotalCheckIn.TotalId = data.TotalCheckIn.TotalId;
            Singleton<UserData>.me.player.Event.TotalCheckIn.TotalCount = data.TotalCheckIn.TotalCount;
            Singleton<UserData>.me.player.Event.TotalCheckIn.DrawCount = data.TotalCheckIn.DrawCount;
            PanelManage.me.GetPanel<UISign>(PanelID.SignPanel).UpdateTopListData();
        };
        private static MsgDataTrigger _ackAnimalTraining = (json) =>
        {
            AnimalTrain data = MsgJson.JsonDeserializeObject<AnimalTrain>(json);
            // AnimalTraining records the start id, including 0.
            Singleton<UserData>.me.player.AnimalTraining = data.StartId;
            // An id of 0 means no card on that side, so each block runs only for a nonzero id.
            // GetSingleGodCard must find any nonzero id it is given.
            if (data.StartId != 0)
            {
                Singleton<CardList>.me.GetSingleGodCard(data.StartId).card.ExpStar = data.StartCardExp;
                Singleton<CardList>.me.GetSingleGodCard(data.StartId).card.UpStarTime = data.StartCardUpTime;
            }
            if (data.StopId != 0)
            {
                Singleton<CardList>.me.GetSingleGodCard(data.StopId).card.ExpStar = data.StopCardExp;
                Singleton<CardList>.me.GetSingleGodCard(data.StopId).card.UpStarTime = data.StopCardUpTime;
            }
        };
        // 限时限购
        private static MsgDataTrigger _ackEventLimitDiscount = (json) =>
        {
            Net.Data.FrameChangedFb data = MsgJson.JsonDeserializeObject<Net.Data.FrameChangedFb>(json);
            if (Singleton<UserData>.me.player.Event.LimitItemCount == null)
            {
                Singleton<UserData>.me.player.Event.LimitItemCount = new Dictionary<int, Dictionary<int, int>>();
            }
            // The counts are filed under the day the client currently holds in xianShiDay, not one
            // sent with the message, so that value must already be set when this arrives. Insert
            // or overwrite keeps one entry per day.
            if (Singleton<UserData>.me.player.Event.LimitItemCount.ContainsKey(DataManager.getNewActivityData().xianShiDay))
            {
                Singleton<UserData>.me.player.Event.LimitItemCount[DataManager.getNewActivityData().xianShiDay] = data.FPs;
            }else{
                Singleton<UserData>.me.player.Event.LimitItemCount.Add(DataManager.getNewActivityData().xianShiDay,data.FPs);
            }
            // The list redraws only while its panel is visible.
            if (PanelManage.me.IsVisiblePanelById(PanelID.XianShiPanel))
            {
                PanelManage.me.GetPanel<UiXianShiPanel>(PanelID.XianShiPanel).UpdateList();
            }
        };

        /// <summary>
        /// DailyWorship and WorshipIncome both come from one LabourWorship payload.
        /// </summary>
        private static MsgDataTrigger _ackLabourWorship = (json) =>
        {
            LabourWorship data = MsgJson.JsonDeserializeObject<LabourWorship>(json);
            Singleton<UserData>.me.player.Labour.DailyWorship = data.DailyWorship;
            Singleton<UserData>.me.player.Labour.WorshipIncome = data.WorshipIncome;
        };

        /// <summary>
        /// Copies Bit and Count onto CnfUseCoin. The Cnf handlers that follow use the same pattern
        /// for their own Event fields.
        /// </summary>
        private static MsgDataTrigger _ackEventCnfUseCoin=(json)=>{
            Net.Data.CnfrechargeEvent data = MsgJson.JsonDeserializeObject<Net.Data.CnfrechargeEvent>(json);
            Singleton<UserData>.me.player.Event.CnfUseCoin.Bit = data.Bit;
            Singleton<UserData>.me.player.Event.CnfUseCoin.Count = data.Count;
        };

        /// <summary>
        /// CnfDailyRecharge takes Count, Bit and Num, like _ackDailyCharge.
        /// </summary>
        private static MsgDataTrigger _ackEventCnfDailyRecharge=(json)=>
        {
            DailyPayData ev = MsgJson.JsonDeserializeObject<DailyPayData>(json);
            Singleton<UserData>.me.player.Event.CnfDailyRecharge.Count = ev.Count;
            Singleton<UserData>.me.player.Event.CnfDailyRecharge.Bit = ev.Bit;
            Singleton<UserData>.me.player.Event.CnfDailyRecharge.Num = ev.Num;
        };

        private static MsgDataTrigger _ackEventCnfUseDiamond = (json) =>
        {
            Net.Data.CnfrechargeEvent data = MsgJson.JsonDeserializeObject<Net.Data.CnfrechargeEvent>(json);
            Singleton<UserData>.me.player.Event.CnfUseDiamond.Bit = data.Bit;
            Singleton<UserData>.me.player.Event.CnfUseDiamond.Count = data.Count;
        };

        private static MsgDataTrigger _ackEventCnfRecharge = (json) =>
        {
            Net.Data.CnfrechargeEvent data = MsgJson.JsonDeserializeObject<Net.Data.CnfrechargeEvent>(json);
            Singleton<UserData>.me.player.Event.CnfRecharge.Bit = data.Bit;
            Singleton<UserData>.me.player.Event.CnfRecharge.Count = data.Count;
        };

        private static MsgDataTrigger _ackEventCnfFight = (json) =>
        {
            Net.Data.CnfrechargeEvent data = MsgJson.JsonDeserializeObject<Net.Data.CnfrechargeEvent>(json);
            Singleton<UserData>.me.player.Event.CnfFight.Bit = data.Bit;
            Singleton<UserData>.me.player.Event.CnfFight.Count = data.Count;
            // The log runs after the assignments, so it prints the new Bit and Count.
            Debuger.Log("cfUseCoin.Bit" + data.Bit + "cfUseCoin.Count" + data.Count);
        };

        private static MsgDataTrigger _ackEventCnfTotalLogin = (json) =>
        {
            EventTongYong data = MsgJson.JsonDeserializeObject<EventTongYong>(json);
            // The log runs before the assignment, so it prints the values being replaced.
            Debuger.Log(Singleton<UserData>.me.player.Event.CnfTotalLogin.Bit + "！！！！！！！！" + Singleton<UserData>.me.player.Event.CnfTotalLogin.Count);
            Singleton<UserData>.me.player.Event.CnfTotalLogin.Bit = data.Bit;
            Singleton<UserData>.me.player.Event.CnfTotalLogin.Count = data.Count;
        };

        private static MsgDataTrigger _ackEventCnfFightUp = (json) =>
        {
            Net.Data.CnfrechargeEvent data = MsgJson.JsonDeserializeObject<Net.Data.CnfrechargeEvent>(json);
            Singleton<UserData>.me.player.Event.CnfFightUp.Bit = data.Bit;
            Debuger.Log("cfUseCoin.Bit"+data.Bit);
            Singleton<UserData>.me.player.Event.CnfFightUp.Count = data.Count;
        };

        private static MsgDataTrigger _ackEventCnfDiamondRoll = (json) =>
        {
            Net.Data.CnfrechargeEvent data = MsgJson.JsonDeserializeObject<Net.Data.CnfrechargeEvent>(json);
            Singleton<UserData>.me.player.Event.CnfDiamondRoll.Bit = data.Bit;
            Singleton<UserData>.me.player.Event.CnfDiamondRoll.Count = data.Count;
        };



        private static MsgDataTrigger _ackLoopNotifyNew = (json) =>
        {
            LoopNotifies data = MsgJson.JsonDeserializeObject<LoopNotifies>(json);
            DataManager.getTvData().Reload(data.Notify);
        };

        /// <summary>
        /// Ext must already exist. Only the two world boss times change here, while _ackExtTimes
        /// replaces Ext as a whole.
        /// </summary>
        private static MsgDataTrigger _ackWorldBossInfo = (json) =>
        {
            WorldBossInfo data = MsgJson.JsonDeserializeObject<WorldBossInfo>(json);
            Singleton<UserData>.me.player.Ext.WorldBossOpenTime = data.WorldBoss.OpenTime;
            Singleton<UserData>.me.player.Ext.WorldBossCloseTime = data.WorldBoss.CloseTime;
        };
        //怪物挑战
        /*怪物挑战－开始*/
        /// <summary>
        /// 怪物挑战信息
        /// </summary>
        private static MsgDataTrigger _ackTowerInfo = (json) =>
        {
            TowerInfo data = MsgJson.JsonDeserializeObject<TowerInfo>(json);
            // The tower record is replaced wholesale and then serialized again.
            Singleton<UserData>.me.player.Tower = data.Tower;
            // SerializationTowerToBytes runs after the new Tower is stored, so it serializes that
            // record.
            Singleton<UserData>.me.SerializationTowerToBytes();
        };

        /// <summary>
        /// 怪物挑战钻石宝箱
        /// </summary>
        private static MsgDataTrigger _ackTowerBox = (json) =>
        {
            TowerBox data = MsgJson.JsonDeserializeObject<TowerBox>(json);
            // needDiaond takes DiamondBox from the payload. Tower must already exist for the
            // FreeBox write that follows.
            DataManager.getQCTdata().needDiaond = data.DiamondBox;
            Singleton<UserData>.me.player.Tower.FreeBox = data.FreeBox;
            // boxTimes goes up by one for each box message received.
            DataManager.getQCTdata().boxTimes++;
        };
        /// <summary>
        /// 怪物挑战排行榜数据
        /// </summary>
        private static MsgDataTrigger _ackTowerTopdata = (json) =>
        {
            TowerTopList data = MsgJson.JsonDeserializeObject<TowerTopList>(json);
            // topData in QCT data is replaced by the payload's Data.
            DataManager.getQCTdata().topData = data.Data;
        };
        /// <summary>
        /// 挑战BUFF信息
        /// </summary>
        private static MsgDataTrigger _ackTowerBuff = (json) =>
        {
            TowerBuff data = MsgJson.JsonDeserializeObject<TowerBuff>(json);
            // Three Tower fields are set from TowerBuff: CommonProp, Buff from IdStatus and
            // ConsumStar from Consume.
            Singleton<UserData>.me.player.Tower.CommonProp = data.CommonProp;
            Singleton<UserData>.me.player.Tower.Buff = data.IdStatus;
            Singleton<UserData>.me.player.Tower.ConsumStar = data.Consume;
        };
        /// <summary>
        /// 挑战BUFF取消返回
        /// </summary>
        private static MsgDataTrigger _ackTowerBuffCancel = (json) =>
        {
            TowerBuffCan data = MsgJson.JsonDeserializeObject<TowerBuffCan>(json);
            // BuffCancel takes the payload's Status.
            Singleton<UserData>.me.player.Tower.BuffCancel = data.Status;
        };
        /// <summary>
        /// 挑战信息推送（类似于创建角色）
        /// </summary>
        private static MsgDataTrigger _ackNewTower = (json) =>
        {
            NewTower data = MsgJson.JsonDeserializeObject<NewTower>(json);
            // Sets the five fields that describe a new run. Tower must already exist.
            Singleton<UserData>.me.player.Tower.OneceProgress = data.Progress;
            Singleton<UserData>.me.player.Tower.EnemyCards = data.CardS;
            Singleton<UserData>.me.player.Tower.EnemyCardsInfo = data.CardsInfo;
            Singleton<UserData>.me.player.Tower.HardMode = data.HardMode;
            Singleton<UserData>.me.player.Tower.OnlyProf = data.Prof;
        };
        /// <summary>
        /// 挑战buff信息
        /// </summary>
        private static MsgDataTrigger _ackTowerBuffInfo = (json) =>
        {
            BuffInfo data = MsgJson.JsonDeserializeObject<BuffInfo>(json);
            // Here Buff comes from Ids, while _ackTowerBuff fills it from IdStatus.
            Singleton<UserData>.me.player.Tower.Buff = data.Ids;
            Singleton<UserData>.me.player.Tower.SweepBuffIndex = data.Index;
        };
        /// <summary>
        /// 怪物挑战一键推图结束
        /// </summary>
        private static MsgDataTrigger _ackTowerSweepDone = (json) =>
        {
            TowerSweepDone data = MsgJson.JsonDeserializeObject<TowerSweepDone>(json);
            // The sweep result sets three Tower fields: SweepDone, SweepBoxMax and SweepBuffMax.
            Singleton<UserData>.me.player.Tower.SweepDone = data.Status;
            Singleton<UserData>.me.player.Tower.SweepBoxMax = data.MaxBox;
            Singleton<UserData>.me.player.Tower.SweepBuffMax = data.MaxBuff;
        };
        /// <summary>
        /// 怪物挑战一键宝箱获得
        /// </summary>
        private static MsgDataTrigger _ackTowerSweepBoxDone = (json) =>
        {
            SweepBoxDone data = MsgJson.JsonDeserializeObject<SweepBoxDone>(json);
            // SweepBoxDone and SweepDiamondBox come from one SweepBoxDone payload.
            Singleton<UserData>.me.player.Tower.SweepBoxDone = data.Status;
            Singleton<UserData>.me.player.Tower.SweepDiamondBox = data.Num;
        };
        /// <summary>
        /// 怪物挑战一键buff获得
        /// </summary>
        private static MsgDataTrigger _ackTowerSweepBuffDone = (json) =>
        {
            SweepDone data = MsgJson.JsonDeserializeObject<SweepDone>(json);
            // Only SweepBuffDone changes.
            Singleton<UserData>.me.player.Tower.SweepBuffDone = data.Status;
        };
        private static MsgDataTrigger _ackTowerStop = (json) =>
        {
            TowerStop data = MsgJson.JsonDeserializeObject<TowerStop>(json);
            // A stop with Reset set changes nothing locally.
            if (data.Reset == false)
            {
                Singleton<UserData>.me.player.Tower.PreviousResult = data.Win;
                Singleton<UserData>.me.player.Tower.OneceGetStar = data.Star;
                Singleton<UserData>.me.player.Tower.OneceProgress = data.Progress;
                Singleton<UserData>.me.player.Tower.CardsInfo = data.CardsInfo;
                // Only a loss refreshes the enemy card info and HardMode.
                if (data.Win == false)
                {
                    // EnemyIndex 3 maps back to slot 0, and any other index is used as is: 1
                    // writes slot 1, 3 writes slot 0.
                    int index = DataManager.getQCTdata().EnemyIndex == 3 ? 0 : DataManager.getQCTdata().EnemyIndex;
                    Singleton<UserData>.me.player.Tower.EnemyCardsInfo[index] = data.ECardsInfo;
                    Singleton<UserData>.me.player.Tower.HardMode = data.HardMode;//灼热开始
                }
            }
        };
        /// <summary>
        /// 怪物挑战阵型信息
        /// </summary>
        private static MsgDataTrigger _ackTowerEmbattle = (json) =>
        {
            EmbattleS data = MsgJson.JsonDeserializeObject<EmbattleS>(json);
            // Replaces the Tower formation.
            Singleton<UserData>.me.player.Tower.Embattle = data.Embattle;
        };

        private static MsgDataTrigger _ackTowerRankReward = (json) =>
        {
            TowerSelfFrank data = MsgJson.JsonDeserializeObject<TowerSelfFrank>(json);
            // mIndex takes the rank index from TowerSelfFrank.
            DataManager.getQCTdata().mIndex = data.Index;
        };
        /*怪物挑战－结束*/

        private static MsgDataTrigger _ackEquipRefine = (json) =>
        {
            // Stores and refreshes the whole equip exactly as _ackNewEquip does, but reads an
            // EquipRefine payload.
            EquipRefine data = MsgJson.JsonDeserializeObject<EquipRefine>(json);
            Debuger.Log("item >> " + data.Equip);

            Singleton<UserData>.me.player.Bag.Equip[data.Equip.Id] = data.Equip;
            Singleton<EquipList>.me.UpdateEquip(data.Equip);
        };

        private static MsgDataTrigger _ackSmeltCoin = (json) =>
        {

            BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // SmeltCoin takes BaseNetData.Value.
            Singleton<UserData>.me.player.SmeltCoin = data.Value;
        };

        private static MsgDataTrigger _ackOnlineRoll = json =>
        {
            Net.Data.NetOnLineReward data =
                MsgJson.JsonDeserializeObject<Net.Data.NetOnLineReward>(json);

            // The whole payload is passed to InitData.
            DataManager.getNewOnlineData().InitData(data);
        };

        private static MsgDataTrigger _ackArenaBeaten = json =>
        {

            // Only logs the raw JSON as a warning; no state changes.
            Debuger.LogWarning("ACK_ARENA_BEATEN----<> " + json);
        };

        private static MsgDataTrigger _ackArenaStateLog = json =>
        {

            // Only logs the raw JSON as a warning; no state changes.
            Debuger.LogWarning("ACK_ARENA_LOG_STATE----<> " + json);
        };

        private static MsgDataTrigger _ackPeakTeamLevel = json =>
        {

            BaseNetData data =
                MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // Id holds the peak team level and Value its exp.
            Singleton<UserData>.me.player.Peak.TeamLevel = data.Id;
            Singleton<UserData>.me.player.Peak.TeamExp = data.Value;

        };

        private static MsgDataTrigger _ackPeakSkillLevel = json =>
        {

            BaseNetData data =
                MsgJson.JsonDeserializeObject<BaseNetData>(json);
            // Id is the skill key and Value its new level.
            Singleton<UserData>.me.player.Peak.SkillLevels[data.Id] = data.Value;
        };

        private static MsgDataTrigger _ackTowerStepReward = (json) =>
        {
            Net.Data.TowerStepReward data = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(json);
            // Sets the bit numbered by Bit in Tower.stepLog. Tower must already exist.
            Singleton<UserData>.me.player.Tower.stepLog.Set(data.Bit);
        };

        private static MsgDataTrigger _ackExchange=(json)=>{
            ExchangeRecord data=MsgJson.JsonDeserializeObject<ExchangeRecord>(json);
            // Replaces the CnfExchange record.
            Singleton<UserData>.me.player.Event.CnfExchange=data.Record;
        };

        private static MsgDataTrigger _ackMinecaveInfo=(json)=>
        {
            MineInfoResp data = MsgJson.JsonDeserializeObject<MineInfoResp>(json);
            // The whole MineInfoResp goes to MineData.SetMineData.
            DataManager.getMineData().SetMineData(data);
        };

        private static MsgDataTrigger _ackCheckEnd = (json) =>
        {
            MineRewardListResp data = MsgJson.JsonDeserializeObject<MineRewardListResp>(json);
            // The reward list response goes to MineData.SetRewardList.
            DataManager.getMineData().SetRewardList(data);
        };

        private static MsgDataTrigger _ackCrossHistoryTop = (json) =>
        {
            ArenaHistoryTop data = MsgJson.JsonDeserializeObject<ArenaHistoryTop>(json);
            // The history top goes to the TopData copy when one exists, and always to the
            // CrossArena field itself.
            if (Singleton<UserData>.me.player.CrossArena.TopData!=null)
            {
                Singleton<UserData>.me.player.CrossArena.TopData.HistoryTop = data.CurPos;
            }
            Singleton<UserData>.me.player.CrossArena.HistoryTop = data.CurPos;
        };

        private static MsgDataTrigger _ackLabourMyexp = (json) =>
        {
            Net.Data.Coin coin = MsgJson.JsonDeserializeObject<Net.Data.Coin>(json);
            // MyExp takes Coin.Value narrowed to int.
            Singleton<Client.Data.UserData>.me.player.Labour.MyExp = (int)coin.Value;
        };

        private static MsgDataTrigger _ackCrossArenaTopData=(json)=>
        {
            ArenaOnlieMyArena data = MsgJson.JsonDeserializeObject<ArenaOnlieMyArena>(json);
            // Without a cross arena record, the top data from this message is not kept.
            if (Singleton<UserData>.me.player.CrossArena != null) {
                Singleton<UserData>.me.player.CrossArena.TopData = data.TopData;
            }
        };

        /// <summary>
        /// Filled by calling HandleGemStoneStatus, which returns the handler.
        /// </summary>
        private static MsgDataTrigger _ackGetGemStatus = HandleGemStoneStatus();

        /// <summary>
        /// Handler for a cash product delivery. It performs the same order-mark split and
        /// statistics call as the gain branch of _ackDiamond, but changes no balance.
        /// </summary>
        private static MsgDataTrigger _ackCashproductSend=(json)=>
        {
            CashProductSendResp data = MsgJson.JsonDeserializeObject<CashProductSendResp>(json);
            string ordermark = data.Netcode.ReqURL;

            if (!string.IsNullOrEmpty(ordermark))
            {
                if (ordermark.StartsWith("order_"))
                {
                    // The order mark is logged only when debug logging is on; the statistics call
                    // below runs either way.
                    if(Debuger.EnableLog)
                    {
                        Debuger.LogWarning("ACK_CASHPRODUCT_SEND HandleItemInfo:Order(" + ordermark + ")");
                    }
                    
                    // Same split as the diamond handler: "order_123_4" gives orderId "123" and
                    // cashIndex "4", and a second underscore is required.
                    int fIndex = ordermark.IndexOf("_");
                    int lIndex = ordermark.LastIndexOf("_");
                    string orderId = ordermark.Substring(fIndex + 1, lIndex - fIndex - 1);
                    string cashIndex = ordermark.Substring(lIndex + 1);
                    Singleton<U8SDKMgr>.me.StatistZhiInfo(orderId, cashIndex);
                }
            }
        };

        /// <summary>
        /// Builds the gem status handler.
        /// </summary>
        private static MsgDataTrigger HandleGemStoneStatus()
        {
            return (json) =>
            {
                GemStoneStatus newGem = MsgJson.JsonDeserializeObject<GemStoneStatus>(json);
                Debuger.Log("item >> " + newGem.Gem.GemId);
                // Status selects the action on the gem list: 0 updates the gem in place, 1 adds it
                // to the bag and 2 removes it from the bag. Any other status changes nothing.
                if (newGem.Status == 0)
                {
                    Singleton<GemStoneList>.me.UpdateGemStoneList(newGem.Gem);
                }
                else if (newGem.Status == 1)
                {
                    Singleton<GemStoneList>.me.AddGemToBag(newGem.Gem);       
                }
                else if (newGem.Status == 2)
                {
                    Singleton<GemStoneList>.me.DelGemFromBag(newGem.Gem);
                }
            };
        }

        #endregion

        #region Net Msg Trigger Register

        /// <summary>
        /// Registers every handler under its message id. All static field initializers have run
        /// before this body executes, so no handler passed here is null.
        /// </summary>
        public static void Load()
        {
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOGIN, _ackLogin);
            // _ackNewCard and _ackCard share the NewCard payload but are bound to different ids:
            // one adds a card and throws on a duplicate, the other replaces.
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_NEW_CARD, _ackNewCard);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CARD, _ackCard);
            // ACK_ITEM carries an absolute count, while ACK_OTHER_ITEM carries a delta in Changed.
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ITEM, _ackItem);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_OTHER_ITEM, _ackOtehrItem);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_NEW_EQUIP, _ackNewEquip);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARTIFACT, _ackArtifact);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARTIFACT_UPSTAR, _ackArtifactUpStar);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARTIFACT_LEVEL_AND_EXP, _ackArtifactLevelAndExp);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EQUIP_UPSTAR, _ackEquipUpStar);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DEL_EQUIP, _ackDelEquip);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_VIGOUR, _ackVigour);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SKILLPOINT, _ackSkillPoint);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EXPD_SHOP, _ackExpdShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_KOF_SHOP, _ackKofShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_SHOP, _ackTowerShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GEM_SHOE, _ackGemShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARENA_SHOP, _ackArenaShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SHOP_STATE, _ackShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SMELT_SHOP, _ackSmeltShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_VIP_SHOP, _ackVipShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_COIN, _ackCoin);
            // ACK_COIN_GLORYCOIN and ACK_GLORY_COIN both write GloryCoin. Only this one also
            // updates the arena online copy.
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_COIN_GLORYCOIN, _ackGloryCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_KOF_COIN, _ackKofCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_COIN, _ackTowerCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SOUL_COIN, _ackSoulCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ENCHANT_COIN, _ackEnchantCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GLORY_COIN, _ackGloryCoin2);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_VIP_COIN, _ackVIPCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GEMCOIN, _ackGemCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GEMTOKEN, _ackGemToken);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_VIP_MALL_LIMIT, _ackVIPMallLimit);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LEVEL_AND_EXP, _ackLevelAndExp);
            // ACK_TEAM_LEVEL stores exp and snapshots the old level. ACK_TEAM_LEVEL_UP sets the
            // new level and shows or defers the level-up panel.
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TEAM_LEVEL, _ackTeamAndLevel);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TEAM_LEVEL_UP, _ackTeamAndLevelUpdate);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LP, _ackLp);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ERROR, _ackError);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.INFO_CLIENT_MESSAGE_BOX, _ackWarnning);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CARD_STAR, _ackCardStar);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_FINISH_QUEST, _ackFinishQuest);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ON_EQUIP, _ackOnEquip);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_UNLOAD_EQUIP, _ackUnLoadEquip);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_QUEST_STATE, _ackQuestState);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_MAIL, _ackMail);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DIAMOND, _ackDiamond);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DIAMOND_COIN, _ackDiamondCoin);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EXPD_EMBATTLE, _ackExpdEmbattle);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARENA_UPDATE, _ackArnenaUpdate);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_ARENA_DATA, _ackArenaCross);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_REFTIME_CHANGE, _ackRefTimesChange);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GET_QUEST, _ackGetQuest);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EXPD_SCORE, _ackExpdScore);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_ARENA_REFRESHTIMES, _ackArnenaOnLineRefTime);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOVE_METTLE, _ackLoveMettle);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOVE_CULTIVATION, _ackLoveCultivation);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOVE_KNOWLEDGE, _ackLoveKnowledge);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOVE_LEVEL, _ackLoveLevel);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOVE_POWER, _ackLovePower);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOVE_GLAMOUR, _ackLoveGlamour);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_ADD, _ackLabourAdd);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_QUEST_NEW, _ackQuestNew);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_SHOP, _ackSeawayShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SHOP_SOUL, _ackSoulShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_COIN, _ackSeawayCoin);

            /*用户战斗次数*/
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_BATTLETIMES, _ackCrossBattleTimes);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_CD_TIMES, _ackSeawayCDTimes);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_QUEST_VALUE_NEW, _ackQuestValueNew);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARENA_SCORE, _ackArenaScore);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SERVER_NOTIFY, _ackServerNotify);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CFGEVENTNOTIFY, _ackEventCfgEventNotify);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EXPD_INFO, _ackExpdInfo);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_SHOP_REWARD, _ackCrossRewardIndex);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_PRIVILEGE, _ackPrivilege);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_OPENCFGEVENTACTIVE, _ackCfgevent);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DROP_RATE, _ackDropRate);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EXT_DROP, _ackExtDrop);

            // The daily reset handler is bound here; it zeroes the counters that many of the
            // handlers above set.
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DAILY_RESET, _ackDailyReset);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOGIN_DAYS, _ackLoginDays);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DAILY_TIMES, _ackTimes);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_WORSHIP_TIMES, _ackLabourWorshipTimes);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_SEVEN, _ackEventSeven);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GUIDE, _ackGuide);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_INSTANCE, _ackInstance);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ONE_TIME, _ackOneTime);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_VIP, _ackVip);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ONLINE_REWARD, _ackOnlinedReward);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_GROWTHFUND, _ackGrowthFund);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_COIN, _ackLabourCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_RELATION, _ackRelation);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_SHOP, _ackLabourShop);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_GLORYSHOP, _ackCrossGloryShop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_EXP, _ackLabourExp);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_SKILL, _ackLabourSkillChange);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CHECKIN, _ackEventCheckIn);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_PRODUCTS, _ackProducts);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_COMBO, _ackCombo);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_FRAME_USED, _ackFrameUsed);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_FRAME_NEW, _ackFrameNew);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_FRAME_EXPIRE, _ackFrameExpire);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CARD_QUALITY, _ackQualityValue);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CARD_FP, _ackCardFp);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_ISLAND_LEAVE, _ackSeawayIslandLeave);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_ISLAND_LOSE, _ackSeawayIslandLose);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_BOAT_ARRIVED, _ackSeawayBoatArrived);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DEL_MAILS, _ackDelMails);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SEAWAY_ISLAND_CHANGE, _ackSeawayIslandChange);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_DIG_TIMES, _ackLabourDigTimes);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_BUY_DIG_TIMES, _ackDigBuyTimes);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_GET_TREASURE, _ackGetTreasure);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_FOUND_TREASURE, _ackFoundTreasure);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_TREASURE, _ackTreasure);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_CD_TIMES, _ackCdTimes);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_INSTANCE, _ackLabourInstance);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_INSTANCE_CHAPTER, _ackLabourInstanceChapter);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_LITE_INSTANCE, _ackLabourLiteInstance);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_INSTANCE_LOOTS_ORDER, _ackLabourInstanceLootOrder);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_EXT_TIMES, _ackExtTimes);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_MONTH_CARD, _ackMonthState);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_VIPPKG, _ackVIPgift);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CARNIVAL, _ackCarnival);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_FP_EVENT_TOP_LIST, _ackFPListData);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_HISTORY_FP, _ackHistoryFp);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_FP_EVENT, _ackFpEvents);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_USECOIN, _ackEventUseCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_USEDIAMOND, _ackEventUsedimaond);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_RECHARGE, _ackEventRecharge);
            // VIP送礼（单笔充值）
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_SINGLE_RECHARGE, _ackEventOnceRecharge);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_DIAMONDROLL, _ackEventdiamondRoll);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_DAILYCHARGE, _ackDailyCharge);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_LIMITVIPDISCOUNT, _ackEventLimitVipDiscount);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_LIMITVIPCOUNTS, _ackEventLimitVipDiscountCounts);
            // 签到信息
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_BEST_CHECKIN, _ackEventMostSign);
            // 签到总信息
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_TOTAL_CHECKIN, _ackEventTotalSign);

            // 幻兽训练
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CARD_ANIMALTRAINING, _ackAnimalTraining);

            // 限时活动
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_LIMITDISCOUNT, _ackEventLimitDiscount);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_WORSHIP, _ackLabourWorship);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CNFUSECOIN, _ackEventCnfUseCoin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CFGDAILYRECHARGE, _ackEventCnfDailyRecharge);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CNFUSEDIAMOND, _ackEventCnfUseDiamond);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CNFRECHARGE, _ackEventCnfRecharge);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_FIGHT, _ackEventCnfFight);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CNFTOTALLOGIN, _ackEventCnfTotalLogin);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_FIGHTUP, _ackEventCnfFightUp);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CFGDIAMONDROLL, _ackEventCnfDiamondRoll);

            // The pushed loop notification reloads the ticker the same way OnLoopResult does for
            // the batch fetched at login.
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LOOP_NOTIFY, _ackLoopNotifyNew);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_WORLD_BOSS_INFO, _ackWorldBossInfo);

            /* 怪物挑战- 开始 */
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_INFO, _ackTowerInfo);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_BOX, _ackTowerBox);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_TOPDATA, _ackTowerTopdata);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_BUFF, _ackTowerBuff);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_BUFFCANCEL, _ackTowerBuffCancel);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_NEW_TOWER, _ackNewTower);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_BUFFINFO, _ackTowerBuffInfo);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_SWEEPDONE, _ackTowerSweepDone);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_SWEEPBOXDONE, _ackTowerSweepBoxDone);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_SWEEPBUFFDONE, _ackTowerSweepBuffDone);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_STOP, _ackTowerStop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_EMBATTLE, _ackTowerEmbattle);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_RANKREWARD, _ackTowerRankReward);
            /* 怪物挑战- 结束 */

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EQUIP_REFINE, _ackEquipRefine);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_SMELT_COIN, _ackSmeltCoin);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ONLINE_ROLLITEM, _ackOnlineRoll);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARENA_BEATEN, _ackArenaBeaten);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_ARENA_LOG_STATE, _ackArenaStateLog);


            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_PEAK_TEAM_LEVEL, _ackPeakTeamLevel);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_PEAK_SKILL_LEVEL, _ackPeakSkillLevel);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_TOWER_STEPREWARD, _ackTowerStepReward);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_EVENT_CFGEXCHANGE, _ackExchange);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_MINECAVE_INFO, _ackMinecaveInfo);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_MINECAVE_CHECK_REWARD, _ackCheckEnd);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_ARENA_HISTORY_TOP, _ackCrossHistoryTop);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_LABOUR_MYEXP, _ackLabourMyexp);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CROSS_ARENA_TOPDATA, _ackCrossArenaTopData);
            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_GET_GEM_STATUS, _ackGetGemStatus);

            Singleton<DataTriggerMgr>.me.RegTrigger(MsgId.ACK_CASHPRODUCT_SEND, _ackCashproductSend);
        }
        #endregion
    }
}
