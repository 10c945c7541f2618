/// <summary>
/// Holds string constants, all public const members of one class, whose values are uppercase tokens
/// naming text items rather than finished text. Most values equal the constant's name with the
/// _STRING suffix removed.
/// </summary>
public class TextId
{
    /// <summary>
    /// As C# const fields, these values are copied into each assembly that reads them at compile
    /// time, so changing a value means rebuilding those callers too.
    /// </summary>
    public const string OK_STRING = "OK";
    public const string CANCEL_STRING = "CANCEL";
    public const string YES_STRING = "YES";
    public const string NO_STRING = "NO";
    public const string PAUSED_STRING = "PAUSED";
    public const string RESUME_STRING = "RESUME";
    public const string QUIT_STRING = "QUIT";
    public const string QUIT_MATCH_POPUP_MESSAGE_STRING = "QUIT_MATCH_POPUP_MESSAGE";
    public const string SUCCESS_STRING = "SUCCESS";
    public const string PURCHASE_SUCCEEDED_MSG_STRING = "PURCHASE_SUCCEEDED_MSG";
    public const string TRY_AGAIN_STRING = "TRY_AGAIN";
    public const string NEW_CAR_STRING = "NEW_CAR"; 
    public const string WATCHED_ADS_TITLE_STRING = "WATCHED_ADS_TITLE";
    public const string WATCHED_ADS_MSG_STRING = "WATCHED_ADS_MSG";
    /// <summary>
    /// The value must be formatted before use; for example string.Format with 2 turns it into
    /// NOTIFICATION_PRIZE_TITLE_2, and likewise for the message constant below.
    /// </summary>
    public const string NOTIFICATION_PRIZE_TITLE_STRING = "NOTIFICATION_PRIZE_TITLE_{0}"; //{0} is the title index
    public const string NOTIFICATION_PRIZE_MSG_STRING = "NOTIFICATION_PRIZE_MSG_{0}"; //{0} is the msg index
    public const string SKIPPED_ADS_TITLE_STRING = "SKIPPED_ADS_TITLE";
    public const string SKIPPED_ADS_MSG_STRING = "SKIPPED_ADS_MSG";
    public const string YOU_EARNED_STRING = "YOU_EARNED";
    public const string COIN_ABBREVIATION_STRING = "COIN_ABBREVIATION";
    public const string SHARE_IOS_LINK_STRING = "SHARE_IOS_LINK";
    public const string SHARE_ANDROID_LINK_STRING = "SHARE_ANDROID_LINK";
    public const string SHARE_SCORE_TEXT_STRING = "SHARE_SCORE_TEXT";
    public const string SHARE_CAR_SUBJECT_STRING = "SHARE_CAR_SUBJECT";
    public const string SHARE_CAR_MESSAGE_STRING = "SHARE_CAR_MESSAGE";
    public const string SHARE_CAR_TITLE_STRING = "SHARE_CAR_TITLE";
    public const string SHARE_TO_STRING = "SHARE_TO";
    public const string PURCHASE_FAILED_MESSAGE_STRING = "PURCHASE_FAILED_MESSAGE";
    public const string PURCHASE_FAILED_TITLE_STRING = "PURCHASE_FAILED_TITLE";
    /// <summary>
    /// The value is ALREADY_OWN_CAR, without the leading P of the constant's name, so searching by
    /// value and by constant name gives different results here.
    /// </summary>
    public const string PALREADY_OWN_CAR_STRING = "ALREADY_OWN_CAR";
    public const string SUCCESS_RESTORING_PURCHASES_STRING =  "SUCCESS_RESTORING_PURCHASES";
    public const string FAILED_STRING = "FAILED";
    public const string FAILED_RESTORING_PURCHASES_STRING =  "FAILED_RESTORING_PURCHASES";
    public const string CAR_PRICE_ANDROID_STRING = "CAR_PRICE_ANDROID";
    public const string CAR_PRICE_IOS_STRING = "CAR_PRICE_IOS";
}
