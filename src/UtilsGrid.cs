/*
 * Converts between a flat formation grid array and the hero, animal and helper arrays of
 * EmbattleBase. Slots 0 to 5 hold heroes, 6 to 10 hold animals and 11 to 20 hold helpers.
 * CreateBattleGrid reads slots 0 to 10 back into a new EmbattleBase along with the chosen god id.
 * The GetBattleGrids overloads read either the player's formation or a given one. The overload
 * that takes a formation also sets the selected god id in GameData.
 */
using Net.Data;
using Net;
using Client.Data;

public class UtilsGrid
{
    /// <summary>
    /// The full layout: 6 heroes + 5 animals + 10 helpers = 21 slots.
    /// </summary>
    public const int mGridsNum = 21;
    /// <summary>
    /// Used as the length of the five-slot animal array.
    /// </summary>
    public const int mHerosNum = 5;



   /// <summary>
   /// 神兽
   /// </summary>
    public static EmbattleBase CreateBattleGrid(int[] grid,int selectGodId)
    {
        return new EmbattleBase
        {
            Heros = getHerosEmbattle(grid),
            Animals = getAnimalsEmbattle(grid),
            BattleAnimal = getEmmbattleAnimalId(selectGodId),
        };
    }

    /// <summary>
    /// 获得当前布阵的训练师 神兽站位
    /// </summary>
    public static int[] GetBattleGrids()
    {
        // Only 11 slots, heroes then animals, with no helpers. The player's Heros array must hold
        // at least 6 entries and Animals at least 5.
        int[] _x = new int[11];
        for (int i = 0; i < _x.Length; i++)
        {
            if (i < 6)
            {
                _x[i]=(Singleton<UserData>.me.player.Embattle.Heros[i]);
            }
            else
            {
                _x[i] = (Singleton<UserData>.me.player.Embattle.Animals[i - 6]);
            }
        }
        return _x;
    }

    /// <summary>
    /// 获得当前布阵的训练师 神兽站位
    /// </summary>
    public static int[] GetBattleGrids(EmbattleBase _battle)
    {
        // A null formation or a null sub-array leaves its slots at 0.
        int[] _x = new int[mGridsNum];
        for (int i = 0; i < mGridsNum; i++)
        {
            if (i < 6)
            {
                if (_battle != null && _battle.Heros != null)
                {
                    _x[i] = (_battle.Heros[i]);
                }
            }
            else if (i < 11)
            {
                if (_battle != null && _battle.Animals != null)
                {
                    _x[i] = (_battle.Animals[i - 6]);
                }
            }
            else
            {
                if (_battle != null && _battle.Helps != null)
                {
                    // When present, Helps must hold at least 10 entries; slot 15, for example,
                    // reads Helps[4].
                    _x[i] = (_battle.Helps[i-11]);
                }
            }
            
        }
        if (_battle != null)
        {
            // The shared selected god id follows the formation just read, or is reset to 0 when it
            // is null.
            GameData.Ins.mCurrentGridSelectGodId = _battle.BattleAnimal;
        }
        else
        {
            GameData.Ins.mCurrentGridSelectGodId = 0;
        }
        
        return _x;
    }

    public static int[] getHerosEmbattle(int[] battleGrid)
    {
        int[] A=new int[6];
        for (int i = 0; i < 6 ; i++)
        {
            A[i]=(battleGrid[i]);
        }
        return A;
    }
    public static int[] getAnimalsEmbattle(int[] battleGrid)
    {
        int[] A = new int[mHerosNum];
        // battleGrid needs at least 11 entries; slot 6 maps to index 0, so slots 6 to 10 fill
        // indexes 0 to 4.
        for (int i = 6; i < 11; i++)
        {
            A[i - 6] = (battleGrid[i]);
        }
        return A;
    }

    /// <summary>
    /// /布阵信息的神兽
    /// </summary>
    public static int getEmmbattleAnimalId(int id)
    {
        return id;
    
    }

}
