/*
 * A static table of string keys for GUI images, one public field per key. The key sits in the
 * value and the field name is its PascalCase form: underscores are dropped and each part is
 * capitalised, so "action_blob_sd" becomes ActionBlobSd. Callers pass a field instead of typing
 * the literal, which keeps one spelling in one place. Fields are mostly grouped by prefix (dialog,
 * profile, quest, shop, smartphone, topbar, work) and are kept roughly in order of their values.
 */
namespace Zallanex.Infrastructure
{
    /// <summary>
    /// The fields are static but neither const nor readonly, so any code can assign a new string.
    /// Every later reader then sees that value. A key changes only if the string on the right is
    /// edited; renaming the field alone does not change it.
    /// </summary>
    public static class MainGuiSdAtlas
    {
        /// <summary>
        /// Action entries: a backing blob plus drink, gift, hand and talk icons.
        /// </summary>
        public static string ActionBlobSd = "action_blob_sd";

        public static string ActionIcoDrinkSd = "action_ico_drink_sd";

        public static string ActionIcoGiftSd = "action_ico_gift_sd";

        public static string ActionIcoHandSd = "action_ico_hand_sd";

        public static string ActionIcoTalkSd = "action_ico_talk_sd";

        /// <summary>
        /// Arrow and back-navigation entries. BackToBuildingSd belongs here too, although its
        /// prefix differs.
        /// </summary>
        public static string ArrowBack1Sd = "arrow_back_1_sd";

        public static string ArrowBack2Sd = "arrow_back_2_sd";

        public static string ArrowBackTomapSd = "arrow_back_tomap_sd";

        public static string ArrowGreenSd = "arrow_green_sd";

        public static string ArrowTutorialSd = "arrow_tutorial_sd";

        public static string BackToBuildingSd = "back_to_building_sd";

        /// <summary>
        /// Badge entries form a grid of two shapes, ribbon and star, each in green, orange and
        /// purple. Choosing one means combining a shape with a colour.
        /// </summary>
        public static string BadgeRibbonGreenSd = "badge_ribbon_green_sd";

        public static string BadgeRibbonOrangeSd = "badge_ribbon_orange_sd";

        public static string BadgeRibbonPurpleSd = "badge_ribbon_purple_sd";

        public static string BadgeStarGreenSd = "badge_star_green_sd";

        public static string BadgeStarOrangeSd = "badge_star_orange_sd";

        public static string BadgeStarPurpleSd = "badge_star_purple_sd";

        /// <summary>
        /// Entries whose value holds "3slice" (and "9slice" below) keep that digit in the field
        /// name with Slice capitalised, as in ButtonOrange3SliceSd.
        /// </summary>
        public static string BankItemPlaqueShortSd = "bank_item_plaque_short_sd";

        public static string ButtonOrange3SliceSd = "button_orange_3slice_sd";

        /// <summary>
        /// Comics entries: bubble and caption pieces plus next and skip controls.
        /// </summary>
        public static string ComicsBubble3SliceSd = "comics_bubble_3slice_sd";

        public static string ComicsCaption3SliceSd = "comics_caption_3slice_sd";

        public static string ComicsNextSd = "comics_next_sd";

        public static string ComicsSkipSd = "comics_skip_sd";

        /// <summary>
        /// Contacts entries: avatar, name frame and plaque.
        /// </summary>
        public static string ContactsAvatar3SliceSd = "contacts_avatar_3slice_sd";

        public static string ContactsNameframeSd = "contacts_nameframe_sd";

        public static string ContactsPlaque3SliceSd = "contacts_plaque_3slice_sd";

        /// <summary>
        /// Dialog entries. The bar group has a frame for friend, love, study and work. Matching
        /// empty and full keys exist only for the plain, love and work bars; study and friend have
        /// a frame key only. Code that looks up an empty or full key for those two will find no
        /// field here.
        /// </summary>
        public static string DialogAnswerBlueSd = "dialog_answer_blue_sd";

        public static string DialogAnswerPurpleSd = "dialog_answer_purple_sd";

        public static string DialogBarDividerSd = "dialog_bar_divider_sd";

        public static string DialogBarEmptySd = "dialog_bar_empty_sd";

        public static string DialogBarFriendFrameSd = "dialog_bar_friend_frame_sd";

        public static string DialogBarFullSd = "dialog_bar_full_sd";

        public static string DialogBarLoveEmptySd = "dialog_bar_love_empty_sd";

        public static string DialogBarLoveFrameSd = "dialog_bar_love_frame_sd";

        public static string DialogBarLoveFullSd = "dialog_bar_love_full_sd";

        public static string DialogBarStudyFrameSd = "dialog_bar_study_frame_sd";

        public static string DialogBarWorkEmptySd = "dialog_bar_work_empty_sd";

        public static string DialogBarWorkFrameSd = "dialog_bar_work_frame_sd";

        public static string DialogBarWorkFullSd = "dialog_bar_work_full_sd";

        /// <summary>
        /// Dialog blackout, buttons, speech bubbles, character ring and talk icon. The white bubble
        /// key is the flipped one; only that flipped variant is listed.
        /// </summary>
        public static string DialogBlackoutTopSd = "dialog_blackout_top_sd";

        public static string DialogBtnContinueSd = "dialog_btn_continue_sd";

        public static string DialogBtnSkipSd = "dialog_btn_skip_sd";

        public static string DialogBubbleBlue9SliceSd = "dialog_bubble_blue_9slice_sd";

        public static string DialogBubbleWhiteFlip9SliceSd = "dialog_bubble_white_flip_9slice_sd";

        public static string DialogCharRingSd = "dialog_char_ring_sd";

        public static string DialogIcoTalkSd = "dialog_ico_talk_sd";

        /// <summary>
        /// Drop-stat stars in bronze, gold and silver. Like the other groups they are listed
        /// alphabetically, so this order says nothing about rank.
        /// </summary>
        public static string DropstatStarBronzeSd = "dropstat_star_bronze_sd";

        public static string DropstatStarGoldSd = "dropstat_star_gold_sd";

        public static string DropstatStarSilverSd = "dropstat_star_silver_sd";

        /// <summary>
        /// Miscellaneous single images, from a tableau and exclamation marks to a flashlight.
        /// </summary>
        public static string ElectroTableauSd = "electro_tableau_sd";

        public static string ExclaimGreenSd = "exclaim_green_sd";

        public static string ExclaimYellowSd = "exclaim_yellow_sd";

        public static string FlashlightSd = "flashlight_sd";

        /// <summary>
        /// The gk prefix covers the puck, throw guide dot and throw target. The goalkeeper counter
        /// and icons further down use the separate mg_goalkeeper prefix.
        /// </summary>
        public static string GkMgPuckSd = "gk_mg_puck_sd";

        public static string GkThrowGuideDotSd = "gk_throw_guide_dot_sd";

        public static string GkThrowTargetSd = "gk_throw_target_sd";

        /// <summary>
        /// These values begin with upper-case "GUI_", yet the field names start with Gui. They are
        /// separate keys from the lower-case "topbar_" entries further down, so "GUI_topbar_nrj_sd"
        /// and "topbar_nrj_fill_sd" are not interchangeable.
        /// </summary>
        public static string GuiTopbarNrjBack3SliceSd = "GUI_topbar_nrj_back_3slice_sd";

        public static string GuiTopbarNrjSd = "GUI_topbar_nrj_sd";

        public static string GuiTopbarTimerSd = "GUI_topbar_timer_sd";

        /// <summary>
        /// Holder, money icon, inventory arrows, job glow, level-up rays and location labels.
        /// </summary>
        public static string Holder3SliceSd = "holder_3slice_sd";

        public static string IcoMoneySd = "ico_money_sd";

        public static string InventoryArrowBackSd = "inventory_arrow_back_sd";

        public static string InventoryArrowScrollSd = "inventory_arrow_scroll_sd";

        public static string JobWhiteglowSd = "job_whiteglow_sd";

        public static string LevelupRaysQuarterSd = "levelup_rays_quarter_sd";

        public static string LocationCozy3SliceSd = "location_cozy_3slice_sd";

        public static string LocationLabel3SliceSd = "location_label_3slice_sd";

        public static string LocationLabelIco3SliceSd = "location_label_ico_3slice_sd";

        /// <summary>
        /// Entries with the mg prefix cover headers, info, names, rewards, stats panels and
        /// required-item plaques. "1pixel" becomes 1Pixel in the field name.
        /// </summary>
        public static string Mg1Pixel3SliceSd = "mg_1pixel_3slice_sd";

        public static string MgArrowForthSd = "mg_arrow_forth_sd";

        public static string MgBotbar1Pixel3SliceSd = "mg_botbar_1pixel_3slice_sd";

        public static string MgBotbarStep3SliceSd = "mg_botbar_step_3slice_sd";

        public static string MgGoalkeeperCounterBgSd = "mg_goalkeeper_counter_bg_sd";

        public static string MgGoalkeeperIconClockSd = "mg_goalkeeper_icon_clock_sd";

        public static string MgGoalkeeperIconPuckSd = "mg_goalkeeper_icon_puck_sd";

        public static string MgHeaderHalfSd = "mg_header_half_sd";

        public static string MgInfoSd = "mg_info_sd";

        public static string MgNames3SliceSd = "mg_names_3slice_sd";

        public static string MgParameterdHeader3SliceSd = "mg_parameterd_header_3slice_sd";

        /// <summary>
        /// These two values contain a space before "1", as in "mg_required_header_3slice 1_sd". The
        /// field names render it as an underscore, giving 3Slice_1Sd. A lookup must use the value
        /// exactly as written, space included.
        /// </summary>
        public static string MgRequiredHeader3Slice_1Sd = "mg_required_header_3slice 1_sd";

        public static string MgRequiredPlaque9Slice_1Sd = "mg_required_plaque_9slice 1_sd";

        public static string MgRequiredPlaqueShadow3SliceSd = "mg_required_plaque_shadow_3slice_sd";

        public static string MgRequiredRaysQuarterSd = "mg_required_rays_quarter_sd";

        /// <summary>
        /// Reward entries: plaque, blob, cash and coin.
        /// </summary>
        public static string MgReward3SliceSd = "mg_reward_3slice_sd";

        public static string MgRewardBlobSd = "mg_reward_blob_sd";

        public static string MgRewardCashSd = "mg_reward_cash_sd";

        public static string MgRewardCoinSd = "mg_reward_coin_sd";

        public static string MgStatsBlobSd = "mg_stats_blob_sd";

        public static string MgStatspanel3SliceSd = "mg_statspanel_3slice_sd";

        public static string NumberDividerSd = "number_divider_sd";

        /// <summary>
        /// The value has a capital W in "ringWave". The field name lowers it to PhoneRingwaveSd, so
        /// the field name cannot be turned back into the key by case rules alone.
        /// </summary>
        public static string PhoneRingwaveSd = "phone_ringWave_sd";

        /// <summary>
        /// Premium entries: top divider, plaque, scroll slider and track, and a tab in normal and
        /// active states. The field name keeps the value's spelling "divier".
        /// </summary>
        public static string PremiumDivierTop3SliceSd = "premium_divier_top_3slice_sd";

        public static string PremiumPlaque3SliceSd = "premium_plaque_3slice_sd";

        public static string PremiumScrollSlider3SliceSd = "premium_scroll_slider_3slice_sd";

        public static string PremiumScrollTrack3SliceSd = "premium_scroll_track_3slice_sd";

        public static string PremiumTab3SliceSd = "premium_tab_3slice_sd";

        public static string PremiumTabActive3SliceSd = "premium_tab_active_3slice_sd";

        /// <summary>
        /// Profile entries. Stat bars come as back and fill pairs in a plain, a hockey and a social
        /// version, with blob and plaque keys for hockey and social.
        /// </summary>
        public static string ProfileInfoSd = "profile_info_sd";

        public static string ProfileStatBarBackSd = "profile_stat_bar_back_sd";

        public static string ProfileStatBarFillSd = "profile_stat_bar_fill_sd";

        public static string ProfileStatFrame3SliceSd = "profile_stat_frame_3slice_sd";

        public static string ProfileStatHockeyBarBackSd = "profile_stat_hockey_bar_back_sd";

        public static string ProfileStatHockeyBarFillSd = "profile_stat_hockey_bar_fill_sd";

        public static string ProfileStatHockeyBlobSd = "profile_stat_hockey_blob_sd";

        public static string ProfileStatHockeyPlaque3SliceSd = "profile_stat_hockey_plaque_3slice_sd";

        public static string ProfileStatSocialBarBackSd = "profile_stat_social_bar_back_sd";

        public static string ProfileStatSocialBarFillSd = "profile_stat_social_bar_fill_sd";

        public static string ProfileStatSocialBlobSd = "profile_stat_social_blob_sd";

        public static string ProfileStatSocialPlaque3SliceSd = "profile_stat_social_plaque_3slice_sd";

        /// <summary>
        /// Top-bar pieces come as back, fill and frame. ProfileTopBarFillSd has no 3slice marker,
        /// while its hockey and social fills do, so the plain fill is not a drop-in match for them.
        /// </summary>
        public static string ProfileTopBarBack3SliceSd = "profile_top_bar_back_3slice_sd";

        public static string ProfileTopBarFillSd = "profile_top_bar_fill_sd";

        public static string ProfileTopBarFrame3SliceSd = "profile_top_bar_frame_3slice_sd";

        public static string ProfileTopBarHockeyBack3SliceSd = "profile_top_bar_hockey_back_3slice_sd";

        public static string ProfileTopBarHockeyFill3SliceSd = "profile_top_bar_hockey_fill_3slice_sd";

        public static string ProfileTopBarSocialBack3SliceSd = "profile_top_bar_social_back_3slice_sd";

        public static string ProfileTopBarSocialFill3SliceSd = "profile_top_bar_social_fill_3slice_sd";

        /// <summary>
        /// Top status, icon and plaque keys come in hockey and social versions, plus shared icon
        /// back and frame and star images.
        /// </summary>
        public static string ProfileTopHockeyStatusSd = "profile_top_hockey_status_sd";

        public static string ProfileTopIcoBackSd = "profile_top_ico_back_sd";

        public static string ProfileTopIcoFrameSd = "profile_top_ico_frame_sd";

        public static string ProfileTopIcoHockeySd = "profile_top_ico_hockey_sd";

        public static string ProfileTopIcoSocSd = "profile_top_ico_soc_sd";

        public static string ProfileTopPlaqueHockey3SliceSd = "profile_top_plaque_hockey_3slice_sd";

        public static string ProfileTopPlaqueSocial3SliceSd = "profile_top_plaque_social_3slice_sd";

        public static string ProfileTopSocialStatusSd = "profile_top_social_status_sd";

        public static string ProfileTopStarInsetSd = "profile_top_star_inset_sd";

        public static string ProfileTopStarSd = "profile_top_star_sd";

        public static string ProfileTopStarsCircleSd = "profile_top_stars_circle_sd";

        /// <summary>
        /// Trauma back and fill keys each come in orange, red and yellow. The trauma name plaques
        /// near the end use the same three colours, so one colour choice can select all three.
        /// </summary>
        public static string ProfileTraumaBackOrangeSd = "profile_trauma_back_orange_sd";

        public static string ProfileTraumaBackRedSd = "profile_trauma_back_red_sd";

        public static string ProfileTraumaBackYellowSd = "profile_trauma_back_yellow_sd";

        public static string ProfileTraumaFillOrangeSd = "profile_trauma_fill_orange_sd";

        public static string ProfileTraumaFillRedSd = "profile_trauma_fill_red_sd";

        public static string ProfileTraumaFillYellowSd = "profile_trauma_fill_yellow_sd";

        public static string ProfileTraumaHealSd = "profile_trauma_heal_sd";

        public static string ProfileTraumaPlaceholderSd = "profile_trauma_placeholder_sd";

        /// <summary>
        /// Quest entries split into main and secondary. Each has blob, counter, frame, glow, panel
        /// and timer keys. Some also have a complete and/or a collapsed variant; the completed
        /// collapsed timer has no main or secondary part.
        /// </summary>
        public static string QuestBlobCompleteSd = "quest_blob_complete_sd";

        public static string QuestBlobMainSd = "quest_blob_main_sd";

        public static string QuestBlobSecondarySd = "quest_blob_secondary_sd";

        public static string QuestCheckSd = "quest_check_sd";

        public static string QuestCounterMain3SliceSd = "quest_counter_main_3slice_sd";

        public static string QuestCounterSecondary3SliceSd = "quest_counter_secondary_3slice_sd";

        public static string QuestExclaimSd = "quest_exclaim_sd";

        public static string QuestFrameMainCompleteSd = "quest_frame_main_complete_sd";

        public static string QuestFrameMainSd = "quest_frame_main_sd";

        public static string QuestFrameSecondarySd = "quest_frame_secondary_sd";

        public static string QuestGlowCollapsedSd = "quest_glow_collapsed_sd";

        public static string QuestGlowMain3SliceSd = "quest_glow_main_3slice_sd";

        public static string QuestGlowSecondary3SliceSd = "quest_glow_secondary_3slice_sd";

        public static string QuestPanelMain3SliceSd = "quest_panel_main_3slice_sd";

        public static string QuestPanelMainComplete3SliceSd = "quest_panel_main_complete_3slice_sd";

        public static string QuestPanelSecondary3SliceSd = "quest_panel_secondary_3slice_sd";

        public static string QuestPanelSecondaryComplete3SliceSd = "quest_panel_secondary_complete_3slice_sd";

        public static string QuestTimerCompleteCollapsedSd = "quest_timer_complete_collapsed_sd";

        public static string QuestTimerMainCollapsedSd = "quest_timer_main_collapsed_sd";

        public static string QuestTimerMainCompleteSd = "quest_timer_main_complete_sd";

        public static string QuestTimerMainSd = "quest_timer_main_sd";

        public static string QuestTimerSecondaryCollapsedSd = "quest_timer_secondary_collapsed_sd";

        public static string QuestTimerSecondarySd = "quest_timer_secondary_sd";

        /// <summary>
        /// The question prefix sorts after the quest_ entries because '_' comes before 'i' in
        /// ordinal order. It covers the darkening strip, popup and progress back, fill and frame.
        /// </summary>
        public static string QuestionDarken3SliceSd = "question_darken_3slice_sd";

        public static string QuestionPopup9SliceSd = "question_popup_9slice_sd";

        public static string QuestionProgressBack3SliceSd = "question_progress_back_3slice_sd";

        public static string QuestionProgressFill3SliceSd = "question_progress_fill_3slice_sd";

        public static string QuestionProgressFrame3SliceSd = "question_progress_frame_3slice_sd";

        /// <summary>
        /// Rays, room menu pieces and two shadow shapes, circle and ellipse.
        /// </summary>
        public static string RaysGreenSd = "rays_green_sd";

        public static string RoomMenuCircleSd = "room_menu_circle_sd";

        public static string RoomMenuIconmarkerSd = "room_menu_iconmarker_sd";

        public static string RoomMenuPanel3SliceSd = "room_menu_panel_3slice_sd";

        public static string ShadowCircleSd = "shadow_circle_sd";

        public static string ShadowEllipseSd = "shadow_ellipse_sd";

        /// <summary>
        /// Social share entry. The VK lit and unlit keys near the end are upper-case in their
        /// values.
        /// </summary>
        public static string ShareVkSd = "share_vk_sd";

        /// <summary>
        /// Shop entries: buttons, checkmark, cloth frame and tabs, coin, item plaque, marker,
        /// notes, plain tabs in three states, and window parts. Cloth tabs use "active" and
        /// "unactive", while plain tabs use "active" and "inactive"; the two word sets are not
        /// interchangeable.
        /// </summary>
        public static string ShopButtonGreen3SliceSd = "shop_button_green_3slice_sd";

        public static string ShopCheckmarkSd = "shop_checkmark_sd";

        public static string ShopClothFrame9SliceSd = "shop_cloth_frame_9slice_sd";

        public static string ShopClothTabActiveSd = "shop_cloth_tab_active_sd";

        public static string ShopClothTabUnactiveSd = "shop_cloth_tab_unactive_sd";

        public static string ShopCoinSd = "shop_coin_sd";

        public static string ShopItemPlaqueSd = "shop_item_plaque_sd";

        public static string ShopMarkerBeaconSd = "shop_marker_beacon_sd";

        public static string ShopNotesSd = "shop_notes_sd";

        public static string ShopTab3SliceSd = "shop_tab_3slice_sd";

        public static string ShopTabActive3SliceSd = "shop_tab_active_3slice_sd";

        public static string ShopTabInactive3SliceSd = "shop_tab_inactive_3slice_sd";

        public static string ShopWindowBack9SliceSd = "shop_window_back_9slice_sd";

        public static string ShopWindowBodyGradient3SliceSd = "shop_window_body_gradient_3slice_sd";

        public static string ShopWindowBtnCloseSd = "shop_window_btn_close_sd";

        public static string ShopWindowBtnRimSd = "shop_window_btn_rim_sd";

        /// <summary>
        /// Smartphone entries: badge, battery, half body, camera and icons. Mini icons cover
        /// achievment, call, friend, gift, match, message and premium, and the mini switch has on
        /// and off states.
        /// </summary>
        public static string SmartphoneBadgeSd = "smartphone_badge_sd";

        public static string SmartphoneBatterySd = "smartphone_battery_sd";

        public static string SmartphoneBody3SliceHalfSd = "smartphone_body_3slice_half_sd";

        public static string SmartphoneCameraSd = "smartphone_camera_sd";

        public static string SmartphoneIcoBadgeSd = "smartphone_ico_badge_sd";

        public static string SmartphoneIcoMessagesSd = "smartphone_ico_messages_sd";

        public static string SmartphoneMiniIcoAchievmentSd = "smartphone_mini_ico_achievment_sd";

        public static string SmartphoneMiniIcoCallSd = "smartphone_mini_ico_call_sd";

        public static string SmartphoneMiniIcoFriendSd = "smartphone_mini_ico_friend_sd";

        public static string SmartphoneMiniIcoGiftSd = "smartphone_mini_ico_gift_sd";

        public static string SmartphoneMiniIcoMatchSd = "smartphone_mini_ico_match_sd";

        public static string SmartphoneMiniIcoMessageSd = "smartphone_mini_ico_message_sd";

        public static string SmartphoneMiniIcoPremiumSd = "smartphone_mini_ico_premium_sd";

        public static string SmartphoneMiniOffSd = "smartphone_mini_off_sd";

        public static string SmartphoneMiniOnSd = "smartphone_mini_on_sd";

        /// <summary>
        /// Splash entries. The resolution in the value, "1536x2732", becomes 1536X2732 in the field
        /// name. The group also holds loading bar back, fill and frame, three logos and a slogan.
        /// </summary>
        public static string SplashBack1536X2732TipSd = "splash_back_1536x2732_tip_sd";

        public static string SplashBarBack3SliceSd = "splash_bar_back_3slice_sd";

        public static string SplashBarFillSd = "splash_bar_fill_sd";

        public static string SplashBarFrame3SliceSd = "splash_bar_frame_3slice_sd";

        public static string SplashLogoTelbezoSd = "splash_logo_telbezo_sd";

        public static string SplashLogoGiSd = "splash_logo_gi_sd";

        public static string SplashLogoMolodezhkaSd = "splash_logo_molodezhka_sd";

        public static string SplashSloganSd = "splash_slogan_sd";

        /// <summary>
        /// The star image has no group prefix.
        /// </summary>
        public static string StarSd = "star_sd";

        /// <summary>
        /// Topbar entries. The bar frame is built from left, middle and right 3slice pieces, with
        /// experience back and fill, an energy fill, currency bars and add buttons.
        /// </summary>
        public static string TopbarAvatarBlobSd = "topbar_avatar_blob_sd";

        public static string TopbarBarBanknotesSd = "topbar_bar_banknotes_sd";

        public static string TopbarBarCoinsSd = "topbar_bar_coins_sd";

        /// <summary>
        /// The value ends in "bar__sd" with two underscores, while the field name shows none. Copy
        /// the value rather than rebuilding it from the field name.
        /// </summary>
        public static string TopbarBlueBarSd = "topbar_blue_bar__sd";

        public static string TopbarBthAddnrjSd = "topbar_bth_addnrj_sd";

        public static string TopbarButtonAddcashSd = "topbar_button_addcash_sd";

        public static string TopbarExpBack3SliceSd = "topbar_exp_back_3slice_sd";

        public static string TopbarExpFillSd = "topbar_exp_fill_sd";

        public static string TopbarLeft3SliceSd = "topbar_left_3slice_sd";

        public static string TopbarLevelSd = "topbar_level_sd";

        public static string TopbarMiddle3SliceSd = "topbar_middle_3slice_sd";

        public static string TopbarNrjFillSd = "topbar_nrj_fill_sd";

        public static string TopbarRight3SliceSd = "topbar_right_3slice_sd";

        public static string TopbarStarsplaque3SliceSd = "topbar_starsplaque_3slice_sd";

        /// <summary>
        /// Trauma name plaques in orange, red and yellow, plus the panel, its divider and the
        /// timer.
        /// </summary>
        public static string TraumaNameOrange3SliceSd = "trauma_name_orange_3slice_sd";

        public static string TraumaNameRed3SliceSd = "trauma_name_red_3slice_sd";

        public static string TraumaNameYellow3SliceSd = "trauma_name_yellow_3slice_sd";

        public static string TraumaPanel3SliceSd = "trauma_panel_3slice_sd";

        public static string TraumaPanelDividerSd = "trauma_panel_divider_sd";

        public static string TraumaTimer3SliceSd = "trauma_timer_3slice_sd";

        /// <summary>
        /// Tutorial arrow and video-player pieces. The frame value says "9patch" where other
        /// entries say "9slice".
        /// </summary>
        public static string TutorArrowSd = "tutor_arrow_sd";

        public static string VideoplayerFrame9PatchSd = "videoplayer_frame_9patch_sd";

        public static string VideoplayerPlaySd = "videoplayer_play_sd";

        public static string VideoplayerStripSd = "videoplayer_strip_sd";

        /// <summary>
        /// The only values fully in upper case before the size suffix.
        /// </summary>
        public static string VkLitSd = "VK_LIT_sd";

        public static string VkUnlitSd = "VK_UNLIT_sd";

        /// <summary>
        /// Work entries: arrows, back, bar cells and fills, gears and an icon back.
        /// </summary>
        public static string WorkArrow1Sd = "work_arrow_1_sd";

        public static string WorkArrow2Sd = "work_arrow_2_sd";

        public static string WorkBack3SliceSd = "work_back_3slice_sd";

        public static string WorkBarCellLineSd = "work_bar_cell_line_sd";

        public static string WorkBarCellgrey3SliceSd = "work_bar_cellgrey_3slice_sd";

        public static string WorkBarEmpty3SliceSd = "work_bar_empty_3slice_sd";

        public static string WorkBarFullSd = "work_bar_full_sd";

        public static string WorkGearLargeSd = "work_gear_large_sd";

        public static string WorkGearSmallSd = "work_gear_small_sd";

        public static string WorkIcoBackSd = "work_ico_back_sd";

        /// <summary>
        /// Tick images are named duo, quad, quint, sext and trio and are listed alphabetically, not
        /// by count. Picking one from a number needs an explicit mapping, not this order.
        /// </summary>
        public static string WorkTicksDuoSd = "work_ticks_duo_sd";

        public static string WorkTicksQuadSd = "work_ticks_quad_sd";

        public static string WorkTicksQuintSd = "work_ticks_quint_sd";

        public static string WorkTicksSextSd = "work_ticks_sext_sd";

        public static string WorkTicksTrioSd = "work_ticks_trio_sd";
    }
}
