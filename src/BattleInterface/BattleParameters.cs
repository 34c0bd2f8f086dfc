/*
 * Compile-time int and long constants used as battle limits. They cover execution and step count
 * guards, round caps for each kind of battle, round thresholds named for tiredness, and energy and
 * reward amounts. Const values are inlined into calling code, so changing one means rebuilding
 * every assembly that reads it.
 */
namespace BattleInterface
{
    public class BattleParameters
    {
        public const int MAX_EXEC_COUNT = 10000;
        public const int MAX_STEP_COUNT = 1000;
        public const int MAX_ROUND_IN_BATTLE = 20;
        public const int MAX_ROUND_IN_TRIANBATTLE = 10;
        public const int MAX_ROUND_IN_LABOURBATTLE = 6;
        public const int MAX_ROUND_IN_WORLDBOSSBATTLE = 10;
        /// <summary>
        /// The three tiredness thresholds rise 8, 12, 16, while the two KOF variants below use 6
        /// and 8.
        /// </summary>
        public const int TIRED_ONE_ROUND_IN_BATTLE = 8;
        public const int TIRED_TWO_ROUND_IN_BATTLE = 12;
        public const int TIRED_THREE_ROUND_IN_BATTLE = 16;
        public const int TIRED_TWO_ROUND_IN_BATTLE_KOF = 6;
        public const int TIRED_THREE_ROUND_IN_BATTLE_KOF = 8;
        public const int ROUND_NUM_ANIMAL_IN_BATTLE = 2;
        public const int ENERGY_FOR_ANIMAL_TO_BATTLE = 6000;
        public const int ENEGRY_INCREASE_FOR_DAXUE = 1500;
        public const int ENEGRY_INCREASE_FOR_SHENLONG = 3000;
        public const long OCCPATION_ADD_FACTOR = 1500L;
        public const long KILL_REWARD_VALUE = 300L;
        public const int KOF_MAX_ROUND = 10;
    }
}
