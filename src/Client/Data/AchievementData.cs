/*
 * Plain field-only container holding an id, an Item and three further values.
 */
namespace Client.Data
{
	public class AchievementData
	{
        public int id;
        public Item item;
        public int needCoin;
        public int tiaoJian;
        public string decs;
	}
}
