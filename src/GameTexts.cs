/// <summary>
/// Contiene todas las constantes relacionadas a los textos
/// y menus multilenguaje del juego
/// </summary>
public class GameTexts
{
    #region INTRO DIALOGO
    /// <summary>
    /// Each constant holds a lookup key, not display text. The value must match its entry wherever
    /// the multilanguage text is resolved, while the constant name can change freely.
    /// </summary>
    public const string CINTRO_DIALOG_01 = "128BITS_INICIAL_CUTSCENE_0_STRING";
    public const string CINTRO_DIALOG_02 = "128BITS_INICIAL_CUTSCENE_1_STRING";
    /// <summary>
    /// The _02_2 and _04_2 constants add extra lines after _02 and _04, with keys CUTSCENE_1_2 and
    /// CUTSCENE_3_2. Constant numbers run one ahead of key numbers; for example, CINTRO_DIALOG_03
    /// maps to CUTSCENE_2.
    /// </summary>
    public const string CINTRO_DIALOG_02_2 = "128BITS_INICIAL_CUTSCENE_1_2_STRING";
    public const string CINTRO_DIALOG_03 = "128BITS_INICIAL_CUTSCENE_2_STRING";
    public const string CINTRO_DIALOG_04 = "128BITS_INICIAL_CUTSCENE_3_STRING";
    public const string CINTRO_DIALOG_04_2 = "128BITS_INICIAL_CUTSCENE_3_2_STRING";
    public const string CINTRO_DIALOG_05 = "128BITS_INICIAL_CUTSCENE_4_STRING";
    public const string CINTRO_DIALOG_06 = "128BITS_INICIAL_CUTSCENE_5_STRING";
    public const string CINTRO_DIALOG_07 = "128BITS_INICIAL_CUTSCENE_6_STRING";
    public const string CINTRO_DIALOG_08 = "128BITS_INICIAL_CUTSCENE_7_STRING";
    #endregion

    #region FPS CUT SCENE DIALOGO
    /// <summary>
    /// Unlike the intro keys, these keys have no _STRING ending and count from 0, so
    /// C_PRE_FPS_DIALOG_01 pairs with PRE_FPS_0.
    /// </summary>
    public const string C_PRE_FPS_DIALOG_01 = "128BITS_CUTSCENE_PRE_FPS_0";
    public const string C_PRE_FPS_DIALOG_02 = "128BITS_CUTSCENE_PRE_FPS_1";
    public const string C_PRE_FPS_DIALOG_03 = "128BITS_CUTSCENE_PRE_FPS_2";
    #endregion

    #region BOSS CUT SCENE DIALOGO
    /// <summary>
    /// The seven boss lines use keys PRE_BOSS_0 to PRE_BOSS_6. An eighth line would be constant _08
    /// with key suffix 7.
    /// </summary>
    public const string C_PRE_BOSS_DIALOG_01 = "128BITS_CUTSCENE_PRE_BOSS_0";
    public const string C_PRE_BOSS_DIALOG_02 = "128BITS_CUTSCENE_PRE_BOSS_1";
    public const string C_PRE_BOSS_DIALOG_03 = "128BITS_CUTSCENE_PRE_BOSS_2";
    public const string C_PRE_BOSS_DIALOG_04 = "128BITS_CUTSCENE_PRE_BOSS_3";
    public const string C_PRE_BOSS_DIALOG_05 = "128BITS_CUTSCENE_PRE_BOSS_4";
    public const string C_PRE_BOSS_DIALOG_06 = "128BITS_CUTSCENE_PRE_BOSS_5";
    public const string C_PRE_BOSS_DIALOG_07 = "128BITS_CUTSCENE_PRE_BOSS_6";
    #endregion

    #region PAUSE

    /// <summary>
    /// The sound and music toggle labels, one key for each toggle and state.
    /// </summary>
    public const string PAUSE_SFX_ON = "128BITS_PAUSE_SFX_ON";
    /// <summary>
    /// Each OFF key differs from its ON partner only in its last word, so both members of a pair
    /// need an entry.
    /// </summary>
    public const string PAUSE_SFX_OFF = "128BITS_PAUSE_SFX_OFF";
    public const string PAUSE_MUSIC_ON = "128BITS_PAUSE_MUSIC_ON";
    public const string PAUSE_MUSIC_OFF = "128BITS_PAUSE_MUSIC_OFF";

    #endregion

    #region TUTORIALS

    /// <summary>
    /// There are six titles, and each has a TIP_DESCRIPTION constant below with the same ending.
    /// Adding a tip means adding both.
    /// </summary>
    public const string TIP_TITLE_SHOOT = "128BITS_TIP_TITLE_SHOOT";
    public const string TIP_TITLE_COVER = "128BITS_TIP_TITLE_COVER";
    public const string TIP_TITLE_KO = "128BITS_TIP_TITLE_KO";
    public const string TIP_TITLE_BOOST = "128BITS_TIP_TITLE_BOOST";
    public const string TIP_TITLE_KO_TUTORIAL = "128BITS_TIP_TITLE_KO_TUTORIAL";
    public const string TIP_TITLE_COVER_TUTORIAL = "128BITS_TIP_TITLE_COVER_TUTORIAL";


    public const string TIP_DESCRIPTION_SHOOT = "128BITS_TIP_DESCRIPTION_SHOOT";
    public const string TIP_DESCRIPTION_COVER = "128BITS_TIP_DESCRIPTION_COVER";
    public const string TIP_DESCRIPTION_KO = "128BITS_TIP_DESCRIPTION_KO";
    public const string TIP_DESCRIPTION_BOOST = "128BITS_TIP_DESCRIPTION_BOOST";
    public const string TIP_DESCRIPTION_KO_TUTORIAL = "128BITS_TIP_DESCRIPTION_KO_TUTORIAL";
    public const string TIP_DESCRIPTION_COVER_TUTORIAL = "128BITS_TIP_DESCRIPTION_COVER_TUTORIAL";


    /// <summary>
    /// The PT1 to PT3 keys mirror their constant names. The one exception is
    /// PT1_TUTORIAL_NEXT_BUTTON, whose key ends in BUTTON_NEXT, while PT2 and PT3 use NEXT_BUTTON,
    /// so the key cannot be rebuilt from the name.
    /// </summary>
    public const string PT1_TUTORIAL_OR = "128BITS_PT1_TUTORIAL_OR";
    public const string PT1_TUTORIAL_DIRECTION = "128BITS_PT1_TUTORIAL_DIRECTION";
    public const string PT1_TUTORIAL_MOVE = "128BITS_PT1_TUTORIAL_MOVE";
    public const string PT1_TUTORIAL_RUN = "128BITS_PT1_TUTORIAL_RUN";
    public const string PT1_TUTORIAL_SUBTITLE = "128BITS_PT1_TUTORIAL_SUBTITLE";
    public const string PT1_TUTORIAL_TITLE = "128BITS_PT1_TUTORIAL_TITLE";
    public const string PT1_TUTORIAL_NEXT_BUTTON = "128BITS_PT1_TUTORIAL_BUTTON_NEXT";
    public const string PT2_TUTORIAL_BOOST_TITLE = "128BITS_PT2_TUTORIAL_BOOST_TITLE";
    public const string PT2_TUTORIAL_DESCRIPTION_ONE = "128BITS_PT2_TUTORIAL_DESCRIPTION_ONE";
    public const string PT2_TUTORIAL_DESCRIPTION_TWO = "128BITS_PT2_TUTORIAL_DESCRIPTION_TWO";
    public const string PT2_TUTORIAL_SHAKE_TITLE = "128BITS_PT2_TUTORIAL_SHAKE_TITLE";
    public const string PT2_TUTORIAL_SUBTITLE = "128BITS_PT2_TUTORIAL_SUBTITLE";
    public const string PT2_TUTORIAL_TITLE = "128BITS_PT2_TUTORIAL_TITLE";
    public const string PT2_TUTORIAL_BACK_BUTTON = "128BITS_PT2_TUTORIAL_BACK_BUTTON";
    public const string PT2_TUTORIAL_NEXT_BUTTON = "128BITS_PT2_TUTORIAL_NEXT_BUTTON";
    public const string PT3_TUTORIAL_DESCRIPTION_ONE = "128BITS_PT3_TUTORIAL_DESCRIPTION_ONE";
    public const string PT3_TUTORIAL_DESCRIPTION_TWO = "128BITS_PT3_TUTORIAL_DESCRIPTION_TWO";
    public const string PT3_TUTORIAL_SUBTITLE = "128BITS_PT3_TUTORIAL_SUBTITLE";
    public const string PT3_TUTORIAL_TITLE = "128BITS_PT3_TUTORIAL_TITLE";
    public const string PT3_TUTORIAL_BACK_BUTTON = "128BITS_PT3_TUTORIAL_BACK_BUTTON";
    public const string PT3_TUTORIAL_NEXT_BUTTON = "128BITS_PT3_TUTORIAL_NEXT_BUTTON";
    /// <summary>
    /// The FPS tutorial has only a description, a title and a next-button key; unlike PT2 and PT3,
    /// it has no back-button key.
    /// </summary>
    public const string FPS_TUTORIAL_DESCRIPTION = "128BITS_FPS_TUTORIAL_DESCRIPTION";
    public const string FPS_TUTORIAL_TITLE = "128BITS_FPS_TUTORIAL_TITLE";
    public const string FPS_TUTORIAL_NEXT_BUTTON = "128BITS_FPS_TUTORIAL_NEXT_BUTTON";
    #endregion

    #region POPUP ERASE

    /// <summary>
    /// These keys give the erase popup a title, a message and two button labels.
    /// </summary>
    public const string POPUP_ERASE_GAME_TITLE = "128BITS_POPUP_ERASE_GAME_TITLE";
    public const string POPUP_ERASE_GAME_MESSAGE = "128BITS_POPUP_ERASE_GAME_MESSAGE";
    public const string POPUP_ERASE_BTN_CONTINUE = "128BITS_POPUP_ERASE_BTN_CONTINUE";
    public const string POPUP_ERASE_BTN_BACK = "128BITS_POPUP_ERASE_BTN_BACK";

    #endregion

    #region SHARE

    /// <summary>
    /// The share text and its title are separate keys and resolve independently.
    /// </summary>
    public const string SCORE_FACEBOOK_SHARE = "128BITS_SCORE_FACEBOOK_SHARE";
    public const string SCORE_FACEBOOK_SHARE_TITLE = "128BITS_SCORE_FACEBOOK_SHARE_TITLE";

    #endregion

    #region GAME STRINGS

    /// <summary>
    /// These are general in-game prompts, kept outside the cutscene and tutorial regions.
    /// </summary>
    public const string OPEN_DOOR = "128BITS_OPEN_DOOR";
    public const string ESC_TO_PAUSE = "128BITS_ESC_TO_PAUSE";

    #endregion


}
