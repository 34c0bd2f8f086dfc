/*
 * Holds four long cooldown values: card roll, diamond card roll, world chat and VIP shop trigger.
 */
namespace Net.Data
{
    public class DailyCDS
    {
        public long RollCardCD { get; set; }
        public long RollCardByDiamondCD { get; set; }
        public long WorldChatCD { get; set; }
        public long VIPShopTriggerCD { get; set; }

    }
}
