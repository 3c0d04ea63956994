/*
 * Holds game-wide state as static fields that any script reads and writes without an instance.
 * This covers damage, level and mode types, level outcome and pause flags, and camera settings. It
 * also holds flags recording which button opened a flow such as the rewarded video. Values last
 * until something overwrites them, so callers reset the flags themselves, as VideoAdConfirmation
 * does before setting one.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Action;
using RAIN.Navigation.Targets;
using RAIN.Representation;
using RAIN.Navigation.NavMesh;
using RAIN.Minds;
using RAIN.Perception.Sensors;
using RAIN.Serialization;
using RAIN.Animation;
using RAIN.Utility;
using RAIN.Navigation.Graph;


public class Variables
{
 
    //Damage Type
    public enum DamageType
    {
        FireBall,
        LandAttack
    }

    //Contains Level Types
    public enum LevelType
    {
        Monsters,
        NormalHuman,
        AIDragons,
        Archers,
        Props,
    };

    /// <summary>
    /// Unassigned enum fields start at their first member, so damage is FireBall, the level is
    /// Monsters and the mode is CAREERMODE.
    /// </summary>
    public static Variables.DamageType damageType;
    public static float cameraDistance = 4.5f;
    public static Variables.LevelType currentLevelType;
    
    //Mode Types
    public enum ModeType
    {
        CAREERMODE,
        FREEMODE
    }

    public static Variables.ModeType currentModeType;

    public static bool isLevelComplete;
    public static bool isLevelFail;
    public static bool isLevelSuccessfull;
    public static bool isPaused;
    public static float cameraHeight = 0;
    public static bool isBtnRestoreSource;
    public static bool isLevelUnlockBtnFreeSource;
    public static int currentMissionCount;
    public static int rateCount;
    public static bool neverRateUs;
    public static bool loggedInGPG;
    public static bool isEnemyHealthBarShowing;
    public static bool isFreeModeBtnSource;
    public static bool isPlayerUnlockBtnSource;
    public static bool isFreeCoinsBtnSource;
    public static bool isLevelTwoGround;
    public static bool isNear;
    public static bool isFreeModeQuit;

}
