/// <summary>
/// Holds compile-time constants in one class: string names for stored values, integer thresholds
/// and a cost, path fragments and achievement identifiers. Because each member is const, its value
/// is copied into any code that reads it, so a change takes effect only once that code is
/// recompiled. For the stored-value names, the string text is what matters, not the constant name.
/// For example, LAST_PRIZE_TIME_MS holds LastGiverPrizeTimeMilliseconds, so renaming the constant
/// is harmless but editing its text gives a different name.
/// </summary>
public class GameConstants
{
    public const string COINS_SAVE_NAME = "Coins";
    public const string SCORE_SAVE_NAME = "Score";
    public const string LAST_SCORE_SAVE_NAME = "LastScore";
    public const string SFX_STATE_SAVE_NAME = "Sfx";
    public const string LAST_PLAYED_CAR_SAVE_NAME = "LastPlayedCar";
    public const string RATE_ME_POPUP_DISPLAYED_TIMES = "RateMePopupDisplayedTimes";
    public const string SHOULD_SHOW_RATE_ME_POPUP = "ShouldShowRateMePopup";
    public const string LAST_PRIZE_TIME_MS = "LastGiverPrizeTimeMilliseconds";
    public const string LAST_PRIZE_TIME_INDEX = "LastGiverPrizeTimeIndex";
	public const string NEXT_PRIZE_TIME_MS = "NextPrizeTime";
	public const string LAST_REPLAY_POPUP_TIME = "LastReplayPopupTime";
	public const string UNLOCKED_CARS_LIST = "UnlockedCars";
	public const string PURCHASED_CARS_LIST = "PurchasedCars";
	public const string LAST_ADS_TIME_SAVE_NAME = "LastAdsTimeSaveName";
	public const string LAST_ADS_TIME_INDEX_SAVE_NAME = "LastAdsTimeIndexSaveName";
	public const string LANGUAGE_SAVE_NAME = "SelectedLanguage";
    public const string DEATH_MODE_SAVE_NAME = "DeathMode";
    public const string GOT_NEW_CAR_SAVE_NAME = "GotNewCar";
    public const string CURRENT_AD_NETWORK = "CurrentAdNetwork";
    public const string FIRST_GIFT_SAVE_NAME = "IsFirstGift";


    public const int MIN_SCORE_TO_SHOW_RATE_ME = 3;
    public const int MIN_SCORE_DIFF_TO_SHOW_RATE_ME = 2;
    public const int CAR_COST = 100;
    public const int       COINS_TO_GIVE_ON_WATCH_TRAILER = 20;
    public const int MINUTES_TO_SHOW_REPLAY_POPUP = 5;
    /// <summary>
    /// The two paths begin with a slash, so they are meant to be appended to a directory string.
    /// SHARE_SCORE_IMAGE_NAME repeats the last segment of SHARE_SCORE_IMAGE_PATH, so the two must
    /// change together.
    /// </summary>
    public const string THUMBNAIL_PATH = "/thumbnail.jpg";
    public const string SHARE_SCORE_IMAGE_PATH = "/Images/DefaultScoreShareImage.png";
    public const string SHARE_SCORE_IMAGE_NAME = "DefaultScoreShareImage.png";

    /// <summary>
    /// The car-count thresholds rise from 5 to 10 to 17. Together with the score thresholds 7 and
    /// 25 they share the numbering 00 to 04 used by the ids below.
    /// </summary>
    public const int NUMBER_OF_CARS_TO_ACHIEVEMENT_00 = 5;
    public const int NUMBER_OF_CARS_TO_ACHIEVEMENT_01 = 10;
    public const int NUMBER_OF_CARS_TO_ACHIEVEMENT_02 = 17;

    public const int SCORE_TO_ACHIEVEMENT_03 = 7;
    public const int SCORE_TO_ACHIEVEMENT_04 = 25;

    public const string ACHIEVEMENT00_ID = "YOUR_ACHIEVEMENT_00_ID";
    public const string ACHIEVEMENT01_ID = "YOUR_ACHIEVEMENT_01_ID";
    public const string ACHIEVEMENT02_ID = "YOUR_ACHIEVEMENT_02_ID";
    public const string ACHIEVEMENT03_ID = "YOUR_ACHIEVEMENT_03_ID";
    public const string ACHIEVEMENT04_ID = "YOUR_ACHIEVEMENT_04_ID";
}
