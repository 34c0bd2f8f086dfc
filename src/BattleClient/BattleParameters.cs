/*
 * Fixed tuning values for battle pacing: time scales for each speed level, delays after entering
 * each named battle state, a move speed, a kill reward, and KOF layout counts. Callers read these
 * values directly.
 */
namespace BattleClient
{
    public class BattleParameters
    {
        #region BATTLE TIME
		//for the speed
        public const float TIME_SCALE_FOR_ONE_SPEED = 1.5f;
        /// <summary>
        /// One scale for each accelerate level, rising from 1.5 to 2.5.
        /// </summary>
        public const float TIME_SCALE_FOR_TWO_SPEED = 2.2f;
        public const float TIME_SCALE_FOR_THREE_SPEED = 2.5f;

        /// <summary>
        /// Idle animation uses 1.2 at every speed level, so idles do not speed up with
        /// acceleration.
        /// </summary>
        public const float TIME_SCALE_FOR_ONE_SPEED_FOR_ROLEIDLE = 1.2f;
        public const float TIME_SCALE_FOR_TWO_SPEED_FOR_ROLEIDLE = 1.2f;
        public const float TIME_SCALE_FOR_THREE_SPEED_FOR_ROLEIDLE = 1.2f;

        //STATE: ROUND
        public const int MAX_ROUND_IN_BATTLE = 20;

        //STATE: ANIMAL_QUIT
        public const float TIME_TO_MAKE_ANIMAL_DISAPPEAR_SINCE_STATE_ANIMAL_QUIT = 0.0f;
        /// <summary>
        /// The ANIMAL_QUIT steps run in order: disappear at 0, scene switch at 0.5, birth effect at
        /// 1, role appearance at 1.5, leaving the state at 3.0.
        /// </summary>
        public const float TIME_TO_SWITCH_SCENE_SINCE_STATE_ANIMAL_QUIT = 0.5f;
        public const float TIME_TO_SHOW_BRITH_EFFECT_SINCE_STATE_ANIMAL_QUIT = 1f;
        public const float TIME_TO_ROLE_OCCUR_SINCE_STATE_ANIMAL_QUIT = 1.5f;
        public const float TIME_TO_LEAVE_STATE_SINCE_STATE_ANIMAL_QUIT = 3.0f;

        //STATE: ANIMAL_ENTER
        public const float TIME_TO_PLAY_SCRIPT_SINCE_STATE_ANIMAL_ENTER = 0f;

        //STATE: BANCH_START
        public const float TIME_TO_SHOW_UI_SINCE_STATE_BANCH_START = 0.1f;
        /// <summary>
        /// In BANCH_START, role birth comes at 0, UI and movement at 0.1, the monster effect at 2
        /// before the monster at 2.5, then the halo at 3.0 and the story at 3.1.
        /// </summary>
        public const float TIME_TO_ROLE_BIRTH_SINCE_STATE_BANCH_START = 0.0f;
        public const float TIME_TO_ROLE_MOVE_SINCE_STATE_BANCH_START = 0.1f;
        public const float TIME_TO_ROLE_STORY_SINCE_STATE_BANCH_START = 3.1f;

        public const float TIME_TO_MONSTER_EFFECT_OCCUR_SINCE_STATE_BANCH_START = 2f;
        public const float TIME_TO_MONSTER_OCCUR_SINCE_STATE_BANCH_START = 2.5f;
        public const float TIME_TO_SHOW_HALO_SINCE_STATE_BANCH_START = 3.0f;

        public const float TIME_TO_LEAVE_STATE_SINCE_STATE_BANCH_START = 0.5f;

        //STATE:BANCH_OVER
        public const float TIME_TO_HIDE_UI_SINCE_STATE_BANCH_OVER = 0.0f;
        /// <summary>
        /// BANCH_OVER hides the UI at once, moves roles at 1, fades to black at 2 and leaves at 3.
        /// </summary>
        public const float TIME_TO_ROLE_MOVE_SINCE_STATE_BANCH_OVER = 1.0f;
        public const float TIME_TO_FADE_BLACK_SINCE_STATE_BANCH_OVER = 2.0f;
        public const float TIME_TO_LEAVE_STATE_SINCE_STATE_BANCH_OVER = 3.0f;
        #endregion

        #region BATTLE SETTINGS
        /// <summary>
        /// Speed of the role movement during BANCH_OVER.
        /// </summary>
        public const float SPEED_FOR_ROLE_MOVE_IN_STATE_BANCH_OVER = 7f;
        #endregion

        #region BATTLE JSON
        /// <summary>
        /// Declared as a float even though the value is the whole number 300.
        /// </summary>
        public const float KILL_REWARD_VALUE = 300;
        #endregion

        #region KOF
        /// <summary>
        /// Constants for the KOF battle type, which InitBattleConfigAndUI handles apart from the
        /// others.
        /// </summary>
        public const int KOF_ROLE_POSITION = 2;
        public const int KOF_ROUND_COUNT = 10;
        #endregion
    }
}
