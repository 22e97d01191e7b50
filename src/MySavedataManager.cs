/*
 * Maps each piece of saved progress and settings to a fixed storage key and exposes it as a static
 * property or Get/Set pair over the base class's GetInt/GetString and SetInt/SetString. Every
 * getter reads storage anew with a default of 0 or an empty string, except charaPosInMap, which
 * defaults to 1. Every setter writes the value straight through, with no caching in this class.
 * Numbered series such as party lists, stage clears and unit release flags have fixed properties
 * for the low numbers. They also have Get/Set methods that build the key by putting the number
 * into a template string.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Garvevik;

public class MySavedataManager : Garvevik.SaveDataManager {

    /// <summary>
    /// Each constant is the storage key the accessors below pass verbatim. The template keys
    /// further down must keep the literal placeholder that their Replace calls search for.
    /// </summary>
    private static readonly string SYSTEM_SOUND_KEY = "SYSTEM_SOUND_KEY";
    private static readonly string SYSTEM_TUTORIAL_FLAG_KEY = "SYSTEM_TUTORIAL_FLAG_KEY";
    private static readonly string SYSTEM_PARTY_LIST0_KEY = "SYSTEM_PARTY_LIST0_KEY";
    private static readonly string SYSTEM_PARTY_LIST1_KEY = "SYSTEM_PARTY_LIST1_KEY";
    private static readonly string SYSTEM_PARTY_LIST2_KEY = "SYSTEM_PARTY_LIST2_KEY";
    private static readonly string SYSTEM_PARTY_LIST3_KEY = "SYSTEM_PARTY_LIST3_KEY";
    private static readonly string SYSTEM_PARTY_LIST4_KEY = "SYSTEM_PARTY_LIST4_KEY";
    /// <summary>
    /// Template for GetpartyListN and SetpartyListN. The single N in LISTN is replaced by the
    /// number, so 7 gives SYSTEM_PARTY_LIST7_KEY. No other N occurs in the string, so Replace
    /// changes only that one spot.
    /// </summary>
    private static readonly string SYSTEM_PARTY_LISTN_KEY = "SYSTEM_PARTY_LISTN_KEY";
    private static readonly string SYSTEM_STAGE1_CLEAR_KEY = "SYSTEM_STAGE1_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE2_CLEAR_KEY = "SYSTEM_STAGE2_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE3_CLEAR_KEY = "SYSTEM_STAGE3_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE4_CLEAR_KEY = "SYSTEM_STAGE4_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE5_CLEAR_KEY = "SYSTEM_STAGE5_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE6_CLEAR_KEY = "SYSTEM_STAGE6_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE7_CLEAR_KEY = "SYSTEM_STAGE7_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE8_CLEAR_KEY = "SYSTEM_STAGE8_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE9_CLEAR_KEY = "SYSTEM_STAGE9_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE10_CLEAR_KEY = "SYSTEM_STAGE10_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE11_CLEAR_KEY = "SYSTEM_STAGE11_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE12_CLEAR_KEY = "SYSTEM_STAGE12_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE13_CLEAR_KEY = "SYSTEM_STAGE13_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE14_CLEAR_KEY = "SYSTEM_STAGE14_CLEAR_KEY";
    private static readonly string SYSTEM_STAGE15_CLEAR_KEY = "SYSTEM_STAGE15_CLEAR_KEY";
    /// <summary>
    /// Template for the stage-clear Get/Set pair. 16 gives SYSTEM_STAGE16_CLEAR_KEY, and 1 to 15
    /// produce exactly the keys of stageClear1 to stageClear15.
    /// </summary>
    private static readonly string SYSTEM_STAGEN_CLEAR_KEY = "SYSTEM_STAGEN_CLEAR_KEY";
    private static readonly string SYSTEM_EXP_KEY = "SYSTEM_EXP_KEY";
    private static readonly string SYSTEM_CURRENT_STAGE_KEY = "SYSTEM_CURRENT_STAGE_KEY";
    private static readonly string SYSTEM_TITLE_STAGESELECT_FLAG = "SYSTEM_TITLE_STAGESELECT_FLAG";
    private static readonly string SYSTEM_CASTLE_HP = "SYSTEM_CASTLE_HP";
    private static readonly string SYSTEM_COST = "SYSTEM_COST";

    private static readonly string SYSTEM_UNIT_RELEASE1 = "SYSTEM_UNIT_RELEASE1";
    private static readonly string SYSTEM_UNIT_RELEASE2 = "SYSTEM_UNIT_RELEASE2";
    private static readonly string SYSTEM_UNIT_RELEASE3 = "SYSTEM_UNIT_RELEASE3";
    private static readonly string SYSTEM_UNIT_RELEASE4 = "SYSTEM_UNIT_RELEASE4";
    private static readonly string SYSTEM_UNIT_RELEASE5 = "SYSTEM_UNIT_RELEASE5";
    private static readonly string SYSTEM_UNIT_RELEASE6 = "SYSTEM_UNIT_RELEASE6";
    private static readonly string SYSTEM_UNIT_RELEASE7 = "SYSTEM_UNIT_RELEASE7";
    private static readonly string SYSTEM_UNIT_RELEASE8 = "SYSTEM_UNIT_RELEASE8";
    private static readonly string SYSTEM_UNIT_RELEASE9 = "SYSTEM_UNIT_RELEASE9";
    /// <summary>
    /// The placeholder is the doubled NN because UNIT also holds an N. Replacing NN leaves UNIT
    /// intact, so 10 gives SYSTEM_UNIT_RELEASE10 and 1 to 9 give the keys above.
    /// </summary>
    private static readonly string SYSTEM_UNIT_RELEASEN = "SYSTEM_UNIT_RELEASENN";

    private static readonly string SYSTEM_PARTY_TUTORIAL = "SYSTEM_PARTY_TUTORIAL";
    private static readonly string SYSTEM_CHARA_POSITION = "SYSTEM_CHARA_POSITION";

    private static readonly string SYSTEM_WIN_COUNTER = "SYSTEM_WIN_COUNTER";
    private static readonly string SYSTEM_LOSE_COUNTER = "SYSTEM_LOSE_COUNTER";

    private static readonly string IS_MUTE = "IS_MUTE";



    /// <summary>
    /// A saved tally starts at 0. An increment through this property is a read via GetInt followed
    /// by a separate write via SetInt.
    /// </summary>
    public static ObscuredInt winCounter {
        get {
            return GetInt(SYSTEM_WIN_COUNTER, 0);
        }

        set {
            SetInt(SYSTEM_WIN_COUNTER, value);
        }
    }

    public static ObscuredInt loseCounter {
        get {
            return GetInt(SYSTEM_LOSE_COUNTER, 0);
        }

        set {
            SetInt(SYSTEM_LOSE_COUNTER, value);
        }
    }

    public static ObscuredInt sound {
        get {
            return GetInt(SYSTEM_SOUND_KEY, 0);
        }

        set {
            SetInt(SYSTEM_SOUND_KEY, value);
        }
    }

    /// <summary>
    /// Stored as an int rather than a bool; reads 0 until something is saved.
    /// </summary>
    public static ObscuredInt tutorialFlag {
        get {
            return GetInt(SYSTEM_TUTORIAL_FLAG_KEY, 0);
        }

        set {
            SetInt(SYSTEM_TUTORIAL_FLAG_KEY, value);
        }
    }

    /// <summary>
    /// An unsaved slot reads back as string.Empty, which cannot be told apart from a slot saved as
    /// an empty string.
    /// </summary>
    public static ObscuredString partyList0 {
        get {
            return GetString(SYSTEM_PARTY_LIST0_KEY, string.Empty);
        }

        set {
            SetString(SYSTEM_PARTY_LIST0_KEY, value);
        }
    }

    public static ObscuredString partyList1 {
        get {
            return GetString(SYSTEM_PARTY_LIST1_KEY, string.Empty);
        }

        set {
            SetString(SYSTEM_PARTY_LIST1_KEY, value);
        }
    }

    public static ObscuredString partyList2 {
        get {
            return GetString(SYSTEM_PARTY_LIST2_KEY, string.Empty);
        }

        set {
            SetString(SYSTEM_PARTY_LIST2_KEY, value);
        }
    }

    public static ObscuredString partyList3 {
        get {
            return GetString(SYSTEM_PARTY_LIST3_KEY, string.Empty);
        }

        set {
            SetString(SYSTEM_PARTY_LIST3_KEY, value);
        }
    }

    public static ObscuredString partyList4 {
        get {
            return GetString(SYSTEM_PARTY_LIST4_KEY, string.Empty);
        }

        set {
            SetString(SYSTEM_PARTY_LIST4_KEY, value);
        }
    }

    /// <summary>
    /// Builds the key from the template: n = 2 gives SYSTEM_PARTY_LIST2_KEY, the same key
    /// partyList2 uses, so both routes share one stored value. A negative n keeps its minus sign,
    /// e.g. -1 gives SYSTEM_PARTY_LIST-1_KEY.
    /// </summary>
    public static ObscuredString GetpartyListN(int n) {
        return GetString(SYSTEM_PARTY_LISTN_KEY.Replace("N", n.ToString()), string.Empty);
    }

    /// <summary>
    /// Writes under the same derived key as GetpartyListN, so a set with n followed by a get with n
    /// returns the stored name.
    /// </summary>
    public static void SetpartyListN(int n, string name) {
        SetString(SYSTEM_PARTY_LISTN_KEY.Replace("N", n.ToString()), name);
    }

    /// <summary>
    /// A stage with nothing saved reads 0.
    /// </summary>
    public static ObscuredInt stageClear1 {
        get {
            return GetInt(SYSTEM_STAGE1_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE1_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear2 {
        get {
            return GetInt(SYSTEM_STAGE2_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE2_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear3 {
        get {
            return GetInt(SYSTEM_STAGE3_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE3_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear4 {
        get {
            return GetInt(SYSTEM_STAGE4_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE4_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear5 {
        get {
            return GetInt(SYSTEM_STAGE5_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE5_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear6 {
        get {
            return GetInt(SYSTEM_STAGE6_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE6_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear7 {
        get {
            return GetInt(SYSTEM_STAGE7_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE7_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear8 {
        get {
            return GetInt(SYSTEM_STAGE8_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE8_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear9 {
        get {
            return GetInt(SYSTEM_STAGE9_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE9_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear10 {
        get {
            return GetInt(SYSTEM_STAGE10_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE10_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear11 {
        get {
            return GetInt(SYSTEM_STAGE11_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE11_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear12 {
        get {
            return GetInt(SYSTEM_STAGE12_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE12_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear13 {
        get {
            return GetInt(SYSTEM_STAGE13_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE13_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear14 {
        get {
            return GetInt(SYSTEM_STAGE14_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE14_CLEAR_KEY, value);
        }
    }

    public static ObscuredInt stageClear15 {
        get {
            return GetInt(SYSTEM_STAGE15_CLEAR_KEY, 0);
        }

        set {
            SetInt(SYSTEM_STAGE15_CLEAR_KEY, value);
        }
    }

    /// <summary>
    /// n = 3 gives SYSTEM_STAGE3_CLEAR_KEY, the key of stageClear3. Stages above 15 have no fixed
    /// property, so in this class they are reached only through this pair.
    /// </summary>
    public static ObscuredInt GetStageClearN(int n) {
        return GetInt(SYSTEM_STAGEN_CLEAR_KEY.Replace("N", n.ToString()), 0);
    }

    /// <summary>
    /// i is stored unchanged under the key derived from n; neither number is range-checked here.
    /// </summary>
    public static void SetStageClearN(int n, int i) {
        SetInt(SYSTEM_STAGEN_CLEAR_KEY.Replace("N", n.ToString()), i);
    }


    /// <summary>
    /// The default 0 equals UnitReleaseFlag_N.Not_Release, so a unit with no saved entry reads as
    /// not released.
    /// </summary>
    public static ObscuredInt unitReleaseFlag1 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE1, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE1, value);
        }
    }

    public static ObscuredInt unitReleaseFlag2 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE2, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE2, value);
        }
    }

    public static ObscuredInt unitReleaseFlag3 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE3, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE3, value);
        }
    }

    public static ObscuredInt unitReleaseFlag4 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE4, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE4, value);
        }
    }

    public static ObscuredInt unitReleaseFlag5 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE5, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE5, value);
        }
    }

    public static ObscuredInt unitReleaseFlag6 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE6, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE6, value);
        }
    }

    public static ObscuredInt unitReleaseFlag7 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE7, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE7, value);
        }
    }

    public static ObscuredInt unitReleaseFlag8 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE8, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE8, value);
        }
    }

    public static ObscuredInt unitReleaseFlag9 {
        get {
            return GetInt(SYSTEM_UNIT_RELEASE9, 0);
        }

        set {
            SetInt(SYSTEM_UNIT_RELEASE9, value);
        }
    }

    /// <summary>
    /// n = 12 gives SYSTEM_UNIT_RELEASE12. For 1 to 9 it shares storage with unitReleaseFlag1 to
    /// unitReleaseFlag9. The result is meant to be compared with the UnitReleaseFlag_N values.
    /// </summary>
    public static ObscuredInt GetUnitReleaseFlagN(int n) {
        return GetInt(SYSTEM_UNIT_RELEASEN.Replace("NN", n.ToString()), 0);
    }

    /// <summary>
    /// Uses the same NN substitution as the getter, so values written for a given n are read back
    /// by GetUnitReleaseFlagN with that n.
    /// </summary>
    public static void SetUnitReleaseFlagN(int n, int i) {
        SetInt(SYSTEM_UNIT_RELEASEN.Replace("NN", n.ToString()), i);
    }

    public static ObscuredInt exp {
        get {
            return GetInt(SYSTEM_EXP_KEY, 0);
        }

        set {
            SetInt(SYSTEM_EXP_KEY, value);
        }
    }

    /// <summary>
    /// Reads 0 when never saved, while the fixed stage-clear properties number stages from 1.
    /// </summary>
    public static ObscuredInt currentStage {
        get {
            return GetInt(SYSTEM_CURRENT_STAGE_KEY, 0);
        }

        set {
            SetInt(SYSTEM_CURRENT_STAGE_KEY, value);
        }
    }

    public static ObscuredInt title2StageselectFlag {
        get {
            return GetInt(SYSTEM_TITLE_STAGESELECT_FLAG, 0);
        }
        set {
            SetInt(SYSTEM_TITLE_STAGESELECT_FLAG, value);
        }
    }

    /// <summary>
    /// Both castleHP and cost read 0 until a value is saved, so a fresh save cannot be told apart
    /// from a stored 0.
    /// </summary>
    public static ObscuredInt castleHP {
        get {
            return GetInt(SYSTEM_CASTLE_HP, 0);
        }
        set {
            SetInt(SYSTEM_CASTLE_HP, value);
        }
    }

    public static ObscuredInt cost {
        get {
            return GetInt(SYSTEM_COST, 0);
        }

        set {
            SetInt(SYSTEM_COST, value);
        }
    }

    public static ObscuredInt isCompletedPartyTutorial {
        get {
            return GetInt(SYSTEM_PARTY_TUTORIAL, 0);
        }

        set {
            SetInt(SYSTEM_PARTY_TUTORIAL, value);
        }
    }

    /// <summary>
    /// This is the only accessor whose default is 1 rather than 0, so a save with no position entry
    /// reads 1.
    /// </summary>
    public static ObscuredInt charaPosInMap {
        get {
            return GetInt(SYSTEM_CHARA_POSITION, 1);
        }

        set {
            SetInt(SYSTEM_CHARA_POSITION, value);
        }
    }

    /// <summary>
    /// The default 0 equals Mute.OFF below, so a save with no mute entry reads as OFF.
    /// </summary>
    public static ObscuredInt IsMute {
        get {
            return GetInt(IS_MUTE, 0);
        }

        set {
            SetInt(IS_MUTE, value);
        }
    }

    public class Mute { public const int OFF = 0; }    // IsMute の値: OFF = サウンドあり
    public enum UnitReleaseFlag_N { Not_Release = 0, Release = 1 }    // GetUnitReleaseFlagN の値
}
