/*
 * Shop indices set explicitly from 1 to 11, so none is 0 and default(ShopIndexType) matches no
 * named member.
 */
namespace Client.Data
{
    public enum ShopIndexType
    {
        ShopSimple =1, 
        ShopArena   =2,
        ShopLabour  =3, 
        ShopVip     =4,
        ShopFortress    =5,
        ShopSoul    =6,
        ShopTower   =7,
        BattleField = 8,
        Nkof = 9,
        NGem = 10,
        NShip = 11,
    }
}
