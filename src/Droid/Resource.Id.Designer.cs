#pragma warning disable 1591

namespace SolraFen.Droid
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int accessibility_action_clickable_span = 2131361987;
			
			public const int accessibility_custom_action_0 = 2131361988;
			
			public const int accessibility_custom_action_1 = 2131361989;
			
			public const int accessibility_custom_action_10 = 2131361990;
			
			public const int accessibility_custom_action_11 = 2131361991;
			
			public const int accessibility_custom_action_12 = 2131361992;
			
			public const int accessibility_custom_action_13 = 2131361993;
			
			public const int accessibility_custom_action_14 = 2131361994;
			
			public const int accessibility_custom_action_15 = 2131361995;
			
			public const int accessibility_custom_action_16 = 2131361996;
			
			public const int accessibility_custom_action_17 = 2131361997;
			
			public const int accessibility_custom_action_18 = 2131361998;
			
			public const int accessibility_custom_action_19 = 2131361999;
			
			public const int accessibility_custom_action_2 = 2131362000;
			
			public const int accessibility_custom_action_20 = 2131362001;
			
			public const int accessibility_custom_action_21 = 2131362002;
			
			public const int accessibility_custom_action_22 = 2131362003;
			
			public const int accessibility_custom_action_23 = 2131362004;
			
			public const int accessibility_custom_action_24 = 2131362005;
			
			public const int accessibility_custom_action_25 = 2131362006;
			
			public const int accessibility_custom_action_26 = 2131362007;
			
			public const int accessibility_custom_action_27 = 2131362008;
			
			public const int accessibility_custom_action_28 = 2131362009;
			
			public const int accessibility_custom_action_29 = 2131362010;
			
			public const int accessibility_custom_action_3 = 2131362011;
			
			public const int accessibility_custom_action_30 = 2131362012;
			
			public const int accessibility_custom_action_31 = 2131362013;
			
			public const int accessibility_custom_action_4 = 2131362014;
			
			public const int accessibility_custom_action_5 = 2131362015;
			
			public const int accessibility_custom_action_6 = 2131362016;
			
			public const int accessibility_custom_action_7 = 2131362017;
			
			public const int accessibility_custom_action_8 = 2131362018;
			
			public const int accessibility_custom_action_9 = 2131362019;
			
			public const int action0 = 2131362020;
			
			public const int actions = 2131362038;
			
			public const int action_bar = 2131362021;
			
			public const int action_bar_activity_content = 2131362022;
			
			public const int action_bar_container = 2131362023;
			
			public const int action_bar_root = 2131362024;
			
			public const int action_bar_spinner = 2131362025;
			
			public const int action_bar_subtitle = 2131362026;
			
			public const int action_bar_title = 2131362027;
			
			public const int action_container = 2131362028;
			
			public const int action_context_bar = 2131362029;
			
			public const int action_divider = 2131362030;
			
			public const int action_image = 2131362031;
			
			public const int action_menu_divider = 2131362032;
			
			public const int action_menu_presenter = 2131362033;
			
			public const int action_mode_bar = 2131362034;
			
			public const int action_mode_bar_stub = 2131362035;
			
			public const int action_mode_close_button = 2131362036;
			
			public const int action_text = 2131362037;
			
			public const int activity_chooser_view_content = 2131362039;
			
			public const int add = 2131362040;
			
			public const int adjust_height = 2131362041;
			
			public const int adjust_width = 2131362042;
			
			public const int alerts = 2131362044;
			
			public const int alertTitle = 2131362043;
			
			public const int all = 2131362045;
			
			public const int ALT = 2131361792;
			
			public const int always = 2131362046;
			
			public const int appt_details_notice = 2131362047;
			
			public const int appt_list_container = 2131362048;
			
			public const int appt_list_heading = 2131362049;
			
			public const int appt_list_no_time_view = 2131362050;
			
			public const int appt_list_notice = 2131362051;
			
			public const int appt_list_recycler = 2131362052;
			
			public const int appt_reschedule_confirm_action_note = 2131362053;
			
			public const int appt_reschedule_confirm_actions_container = 2131362054;
			
			public const int appt_reschedule_confirm_button = 2131362055;
			
			public const int appt_reschedule_confirm_cancel_button = 2131362056;
			
			public const int appt_reschedule_confirm_gl50 = 2131362057;
			
			public const int appt_reschedule_confirm_heading = 2131362058;
			
			public const int appt_reschedule_confirm_new_for_date = 2131362059;
			
			public const int appt_reschedule_confirm_new_for_label = 2131362060;
			
			public const int appt_reschedule_confirm_new_for_time = 2131362061;
			
			public const int appt_reschedule_confirm_notice = 2131362062;
			
			public const int appt_reschedule_confirm_orig_for_date = 2131362063;
			
			public const int appt_reschedule_confirm_orig_for_label = 2131362064;
			
			public const int appt_reschedule_confirm_orig_for_time = 2131362065;
			
			public const int appt_reschedule_confirm_reschedule_button = 2131362066;
			
			public const int appt_reschedule_date_label = 2131362067;
			
			public const int appt_reschedule_date_value = 2131362068;
			
			public const int appt_reschedule_for_date = 2131362069;
			
			public const int appt_reschedule_for_label = 2131362070;
			
			public const int appt_reschedule_for_time = 2131362071;
			
			public const int appt_reschedule_heading = 2131362072;
			
			public const int appt_reschedule_no_time_view = 2131362073;
			
			public const int appt_reschedule_time_confirm_view = 2131362074;
			
			public const int appt_reschedule_time_label = 2131362075;
			
			public const int appt_reschedule_time_value = 2131362076;
			
			public const int async = 2131362077;
			
			public const int auto = 2131362078;
			
			public const int automatic = 2131362079;
			
			public const int barrier = 2131362080;
			
			public const int beginning = 2131362081;
			
			public const int billBtnDownloadBill = 2131362082;
			
			public const int billBtnDownloadBillContainer = 2131362083;
			
			public const int billBtnMakeAPayment = 2131362084;
			
			public const int billBulletCurrentBalance = 2131362085;
			
			public const int billBulletLastPay = 2131362086;
			
			public const int billBulletPastDueBalance = 2131362087;
			
			public const int billDisclaimer = 2131362088;
			
			public const int billHistoryBorder = 2131362089;
			
			public const int billHistoryContainer = 2131362090;
			
			public const int billHistoryPeriodTitle = 2131362091;
			
			public const int billHistoryTotalLabel = 2131362092;
			
			public const int billInclude = 2131362096;
			
			public const int billInProgPayBorder = 2131362093;
			
			public const int billInProgPaymentContainer = 2131362094;
			
			public const int billInProgPaymentTitle = 2131362095;
			
			public const int billLblCurrentBalance = 2131362097;
			
			public const int billLblCurrentBalanceContainer = 2131362098;
			
			public const int billLblLastPay = 2131362099;
			
			public const int billLblLastPayContainer = 2131362100;
			
			public const int billLblPastDueBalance = 2131362101;
			
			public const int billLblPastDueBalanceContainer = 2131362102;
			
			public const int billLblTotalBalance = 2131362103;
			
			public const int billSchedPayBorder = 2131362104;
			
			public const int billSchedPayDateTitle = 2131362105;
			
			public const int billSchedPaymentContainer = 2131362107;
			
			public const int billSchedPayTitle = 2131362106;
			
			public const int billTransActivityTitle = 2131362108;
			
			public const int billTransBorder = 2131362109;
			
			public const int billTransChargeTitle = 2131362110;
			
			public const int billTransContainer = 2131362111;
			
			public const int billTransDateTitle = 2131362112;
			
			public const int billTransTitle = 2131362113;
			
			public const int billTxtCurrentBalance = 2131362114;
			
			public const int billTxtLastPay = 2131362115;
			
			public const int billTxtPastDueBalance = 2131362116;
			
			public const int billTxtTotalBalance = 2131362117;
			
			public const int blocking = 2131362118;
			
			public const int bottom = 2131362119;
			
			public const int box_count = 2131362120;
			
			public const int browser_actions_header_text = 2131362121;
			
			public const int browser_actions_menu_items = 2131362124;
			
			public const int browser_actions_menu_item_icon = 2131362122;
			
			public const int browser_actions_menu_item_text = 2131362123;
			
			public const int browser_actions_menu_view = 2131362125;
			
			public const int BtnReactiveCableBoxes = 2131361793;
			
			public const int BtnRemoveScheduledPayments = 2131361794;
			
			public const int BtnScheduleAPayment = 2131361795;
			
			public const int btnSignOut = 2131362126;
			
			public const int button = 2131362127;
			
			public const int buttonPanel = 2131362128;
			
			public const int cancel_action = 2131362129;
			
			public const int cancel_button = 2131362130;
			
			public const int cellBillHistoryChevron = 2131362131;
			
			public const int cellBillHistoryContainer = 2131362132;
			
			public const int cellBtnBillHistoryDetails = 2131362133;
			
			public const int cellLblBillHistoryCol1 = 2131362134;
			
			public const int cellLblBillHistoryCol2 = 2131362135;
			
			public const int cellPaymentDetailsContainer = 2131362136;
			
			public const int CellPPVAvail = 2131361797;
			
			public const int CellPPVImg = 2131361798;
			
			public const int cellThreeCol1 = 2131362137;
			
			public const int cellThreeCol2 = 2131362138;
			
			public const int cellThreeCol3 = 2131362139;
			
			public const int cellThreeColContainer = 2131362140;
			
			public const int center = 2131362141;
			
			public const int center_horizontal = 2131362142;
			
			public const int center_vertical = 2131362143;
			
			public const int chains = 2131362144;
			
			public const int change_password_actions_container = 2131362145;
			
			public const int change_password_cancel_button = 2131362146;
			
			public const int change_password_confirm_container = 2131362147;
			
			public const int change_password_confirm_label = 2131362148;
			
			public const int change_password_confirm_value = 2131362149;
			
			public const int change_password_divider = 2131362150;
			
			public const int change_password_fingerprint = 2131362151;
			
			public const int change_password_fingerprint_label = 2131362152;
			
			public const int change_password_fingerprint_switch = 2131362153;
			
			public const int change_password_gl50 = 2131362154;
			
			public const int change_password_new_container = 2131362155;
			
			public const int change_password_new_label = 2131362156;
			
			public const int change_password_new_value = 2131362157;
			
			public const int change_password_requirements = 2131362158;
			
			public const int change_password_update_button = 2131362159;
			
			public const int checkbox = 2131362160;
			
			public const int @checked = 2131362161;
			
			public const int chronometer = 2131362162;
			
			public const int clip_horizontal = 2131362163;
			
			public const int clip_vertical = 2131362164;
			
			public const int collapseActionView = 2131362165;
			
			public const int com_facebook_body_frame = 2131362166;
			
			public const int com_facebook_button_xout = 2131362167;
			
			public const int com_facebook_device_auth_instructions = 2131362168;
			
			public const int com_facebook_fragment_container = 2131362169;
			
			public const int com_facebook_login_fragment_progress_bar = 2131362170;
			
			public const int com_facebook_smart_instructions_0 = 2131362171;
			
			public const int com_facebook_smart_instructions_or = 2131362172;
			
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131362173;
			
			public const int com_facebook_tooltip_bubble_view_text_body = 2131362174;
			
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131362175;
			
			public const int confirmation_code = 2131362176;
			
			public const int container = 2131362177;
			
			public const int container_layout = 2131362178;
			
			public const int content = 2131362179;
			
			public const int contentPanel = 2131362180;
			
			public const int content_frame = 2131362181;
			
			public const int coordinator = 2131362182;
			
			public const int create_mop_actions_container = 2131362183;
			
			public const int create_mop_add_button = 2131362184;
			
			public const int create_mop_cancel_button = 2131362185;
			
			public const int create_mop_cc_exp_date = 2131362186;
			
			public const int create_mop_cc_exp_month = 2131362187;
			
			public const int create_mop_cc_exp_year = 2131362188;
			
			public const int create_mop_cc_logos = 2131362189;
			
			public const int create_mop_cc_num_label = 2131362190;
			
			public const int create_mop_cc_num_value = 2131362191;
			
			public const int create_mop_cc_num_value_scan = 2131362192;
			
			public const int create_mop_cc_num_value_wrapper = 2131362193;
			
			public const int create_mop_cc_view = 2131362194;
			
			public const int create_mop_dd_account_label = 2131362195;
			
			public const int create_mop_dd_account_num_label = 2131362196;
			
			public const int create_mop_dd_account_num_label_confirm = 2131362197;
			
			public const int create_mop_dd_account_num_value = 2131362198;
			
			public const int create_mop_dd_account_num_value_confirm = 2131362199;
			
			public const int create_mop_dd_account_type_label = 2131362200;
			
			public const int create_mop_dd_account_type_value = 2131362201;
			
			public const int create_mop_dd_account_value = 2131362202;
			
			public const int create_mop_dd_routing_num_label = 2131362203;
			
			public const int create_mop_dd_routing_num_label_confirm = 2131362204;
			
			public const int create_mop_dd_routing_num_value = 2131362205;
			
			public const int create_mop_dd_routing_num_value_confirm = 2131362206;
			
			public const int create_mop_dd_view = 2131362207;
			
			public const int create_mop_gl50 = 2131362208;
			
			public const int create_mop_method_label = 2131362209;
			
			public const int create_mop_method_value = 2131362210;
			
			public const int create_mop_method_view = 2131362211;
			
			public const int create_subaccount_actions_container = 2131362212;
			
			public const int create_subaccount_add_button = 2131362213;
			
			public const int create_subaccount_cancel_button = 2131362214;
			
			public const int create_subaccount_email_container = 2131362215;
			
			public const int create_subaccount_email_label = 2131362216;
			
			public const int create_subaccount_email_value = 2131362217;
			
			public const int create_subaccount_fname_container = 2131362218;
			
			public const int create_subaccount_fname_label = 2131362219;
			
			public const int create_subaccount_fname_value = 2131362220;
			
			public const int create_subaccount_gl50 = 2131362221;
			
			public const int create_subaccount_intro = 2131362222;
			
			public const int create_subaccount_lname_container = 2131362223;
			
			public const int create_subaccount_lname_label = 2131362224;
			
			public const int create_subaccount_lname_value = 2131362225;
			
			public const int create_subaccount_parentalcontrols_container = 2131362226;
			
			public const int create_subaccount_username_container = 2131362227;
			
			public const int create_subaccount_username_label = 2131362228;
			
			public const int create_subaccount_username_value = 2131362229;
			
			public const int CTRL = 2131361796;
			
			public const int custom = 2131362230;
			
			public const int customPanel = 2131362231;
			
			public const int dark = 2131362232;
			
			public const int dashboard_bill = 2131362233;
			
			public const int dashboard_bottom_navigation = 2131362234;
			
			public const int dashboard_home = 2131362235;
			
			public const int dashboard_myaccount = 2131362236;
			
			public const int dashboard_support = 2131362237;
			
			public const int data_usage_bandwidth_container = 2131362238;
			
			public const int data_usage_divider2 = 2131362239;
			
			public const int data_usage_download_legend_color = 2131362240;
			
			public const int data_usage_download_legend_text = 2131362241;
			
			public const int data_usage_limit_bar = 2131362242;
			
			public const int data_usage_limit_button = 2131362243;
			
			public const int data_usage_limit_footer = 2131362244;
			
			public const int data_usage_limit_icon = 2131362245;
			
			public const int data_usage_limit_label = 2131362246;
			
			public const int data_usage_limit_value = 2131362247;
			
			public const int data_usage_limit_view = 2131362248;
			
			public const int data_usage_mac_pre_label = 2131362249;
			
			public const int data_usage_mac_value_label = 2131362250;
			
			public const int data_usage_mac_view = 2131362251;
			
			public const int data_usage_monthly_plot = 2131362252;
			
			public const int data_usage_monthly_view = 2131362253;
			
			public const int data_usage_notice = 2131362254;
			
			public const int data_usage_past_months_heading = 2131362255;
			
			public const int data_usage_remaining_bar = 2131362256;
			
			public const int data_usage_remaining_button = 2131362257;
			
			public const int data_usage_remaining_footer = 2131362258;
			
			public const int data_usage_remaining_icon = 2131362259;
			
			public const int data_usage_remaining_label = 2131362260;
			
			public const int data_usage_remaining_value = 2131362261;
			
			public const int data_usage_remaining_view = 2131362262;
			
			public const int data_usage_upload_legend_color = 2131362263;
			
			public const int data_usage_upload_legend_text = 2131362264;
			
			public const int data_usage_used_bar = 2131362265;
			
			public const int data_usage_used_button = 2131362266;
			
			public const int data_usage_used_footer = 2131362267;
			
			public const int data_usage_used_icon = 2131362268;
			
			public const int data_usage_used_label = 2131362269;
			
			public const int data_usage_used_value = 2131362270;
			
			public const int data_usage_used_view = 2131362271;
			
			public const int decor_content_parent = 2131362272;
			
			public const int default_activity_button = 2131362273;
			
			public const int design_bottom_sheet = 2131362274;
			
			public const int design_menu_item_action_area = 2131362275;
			
			public const int design_menu_item_action_area_stub = 2131362276;
			
			public const int design_menu_item_text = 2131362277;
			
			public const int design_navigation_view = 2131362278;
			
			public const int dialog_actions = 2131362279;
			
			public const int dialog_actions_cancel_button = 2131362280;
			
			public const int dialog_actions_confirm_button = 2131362281;
			
			public const int dialog_actions_gl50 = 2131362282;
			
			public const int dialog_background = 2131362283;
			
			public const int dialog_box = 2131362284;
			
			public const int dialog_button = 2131362285;
			
			public const int dialog_input = 2131362286;
			
			public const int dialog_message = 2131362287;
			
			public const int dialog_screen = 2131362288;
			
			public const int dialog_title = 2131362289;
			
			public const int dimensions = 2131362290;
			
			public const int direct = 2131362291;
			
			public const int disableHome = 2131362292;
			
			public const int display_always = 2131362293;
			
			public const int drawer_container = 2131362294;
			
			public const int drawer_layout = 2131362295;
			
			public const int edit_account_accnum_container = 2131362296;
			
			public const int edit_account_accnum_label = 2131362297;
			
			public const int edit_account_accnum_value = 2131362298;
			
			public const int edit_account_actions_container = 2131362299;
			
			public const int edit_account_answer1_container = 2131362300;
			
			public const int edit_account_answer1_label = 2131362301;
			
			public const int edit_account_answer1_value = 2131362302;
			
			public const int edit_account_answer2_container = 2131362303;
			
			public const int edit_account_answer2_label = 2131362304;
			
			public const int edit_account_answer2_value = 2131362305;
			
			public const int edit_account_billaddr_container = 2131362306;
			
			public const int edit_account_billaddr_label = 2131362307;
			
			public const int edit_account_billaddr_value = 2131362308;
			
			public const int edit_account_cancel_button = 2131362309;
			
			public const int edit_account_divider1 = 2131362310;
			
			public const int edit_account_divider10 = 2131362311;
			
			public const int edit_account_divider11 = 2131362312;
			
			public const int edit_account_divider2 = 2131362313;
			
			public const int edit_account_divider3 = 2131362314;
			
			public const int edit_account_divider4 = 2131362315;
			
			public const int edit_account_divider5 = 2131362316;
			
			public const int edit_account_divider6 = 2131362317;
			
			public const int edit_account_divider7 = 2131362318;
			
			public const int edit_account_divider8 = 2131362319;
			
			public const int edit_account_divider9 = 2131362320;
			
			public const int edit_account_email_container = 2131362321;
			
			public const int edit_account_email_label = 2131362322;
			
			public const int edit_account_email_value = 2131362323;
			
			public const int edit_account_gl50 = 2131362324;
			
			public const int edit_account_homephone_container = 2131362325;
			
			public const int edit_account_homephone_label = 2131362326;
			
			public const int edit_account_homephone_value = 2131362327;
			
			public const int edit_account_mobilephone_container = 2131362328;
			
			public const int edit_account_mobilephone_label = 2131362329;
			
			public const int edit_account_mobilephone_value = 2131362330;
			
			public const int edit_account_name_container = 2131362331;
			
			public const int edit_account_name_label = 2131362332;
			
			public const int edit_account_name_value = 2131362333;
			
			public const int edit_account_parentalcontrols_container = 2131362334;
			
			public const int edit_account_question1_container = 2131362335;
			
			public const int edit_account_question1_label = 2131362336;
			
			public const int edit_account_question1_value = 2131362337;
			
			public const int edit_account_question2_container = 2131362338;
			
			public const int edit_account_question2_label = 2131362339;
			
			public const int edit_account_question2_value = 2131362340;
			
			public const int edit_account_serviceaddr_container = 2131362341;
			
			public const int edit_account_serviceaddr_label = 2131362342;
			
			public const int edit_account_serviceaddr_value = 2131362343;
			
			public const int edit_account_update_button = 2131362344;
			
			public const int edit_query = 2131362345;
			
			public const int edit_subaccount_actions_container = 2131362346;
			
			public const int edit_subaccount_cancel_button = 2131362347;
			
			public const int edit_subaccount_divider1 = 2131362348;
			
			public const int edit_subaccount_divider2 = 2131362349;
			
			public const int edit_subaccount_divider3 = 2131362350;
			
			public const int edit_subaccount_divider4 = 2131362351;
			
			public const int edit_subaccount_divider5 = 2131362352;
			
			public const int edit_subaccount_email_container = 2131362353;
			
			public const int edit_subaccount_email_label = 2131362354;
			
			public const int edit_subaccount_email_value = 2131362355;
			
			public const int edit_subaccount_gl50 = 2131362356;
			
			public const int edit_subaccount_homephone_container = 2131362357;
			
			public const int edit_subaccount_homephone_label = 2131362358;
			
			public const int edit_subaccount_homephone_value = 2131362359;
			
			public const int edit_subaccount_mobilephone_container = 2131362360;
			
			public const int edit_subaccount_mobilephone_label = 2131362361;
			
			public const int edit_subaccount_mobilephone_value = 2131362362;
			
			public const int edit_subaccount_name_container = 2131362363;
			
			public const int edit_subaccount_name_label = 2131362364;
			
			public const int edit_subaccount_name_value = 2131362365;
			
			public const int edit_subaccount_parentalcontrols_container = 2131362366;
			
			public const int edit_subaccount_update_button = 2131362367;
			
			public const int edit_subaccount_username_container = 2131362368;
			
			public const int edit_subaccount_username_label = 2131362369;
			
			public const int edit_subaccount_username_value = 2131362370;
			
			public const int end = 2131362371;
			
			public const int end_padder = 2131362372;
			
			public const int enterAlways = 2131362373;
			
			public const int enterAlwaysCollapsed = 2131362374;
			
			public const int exitUntilCollapsed = 2131362375;
			
			public const int expanded_menu = 2131362377;
			
			public const int expand_activities_button = 2131362376;
			
			public const int fill = 2131362378;
			
			public const int filled = 2131362381;
			
			public const int fill_horizontal = 2131362379;
			
			public const int fill_vertical = 2131362380;
			
			public const int fingerprint_cancel_button = 2131362382;
			
			public const int fingerprint_description = 2131362383;
			
			public const int fingerprint_status = 2131362384;
			
			public const int @fixed = 2131362385;
			
			public const int forever = 2131362386;
			
			public const int fragment_bill_viewpager = 2131362387;
			
			public const int fragment_container_view_tag = 2131362388;
			
			public const int FUNCTION = 2131361799;
			
			public const int ghost_view = 2131362389;
			
			public const int ghost_view_holder = 2131362390;
			
			public const int gone = 2131362391;
			
			public const int group_divider = 2131362392;
			
			public const int groups = 2131362393;
			
			public const int guideline = 2131362394;
			
			public const int guideline10 = 2131362395;
			
			public const int guideline90 = 2131362396;
			
			public const int home = 2131362397;
			
			public const int homeAsUp = 2131362398;
			
			public const int homeBtnBiometrics = 2131362399;
			
			public const int homeBtnInternet = 2131362400;
			
			public const int homeBtnMakePayment = 2131362401;
			
			public const int homeBtnPhone = 2131362402;
			
			public const int homeBtnTV = 2131362403;
			
			public const int homeBtnViewBill = 2131362404;
			
			public const int homeBulletDueDate = 2131362405;
			
			public const int homeBulletInProg = 2131362406;
			
			public const int homeBulletPastDueBalance = 2131362407;
			
			public const int homeExpiringCardContainer = 2131362408;
			
			public const int homeExpiringCardText = 2131362409;
			
			public const int homeExpiringIcon = 2131362410;
			
			public const int homeFeatures = 2131362411;
			
			public const int HomeGuideline10 = 2131361800;
			
			public const int HomeGuideline90 = 2131361801;
			
			public const int HomeInclude = 2131361802;
			
			public const int homeInternetBar = 2131362412;
			
			public const int homeInternetChevron = 2131362413;
			
			public const int homeInternetContainer = 2131362414;
			
			public const int homeInternetFooter = 2131362415;
			
			public const int homeInternetIcon = 2131362416;
			
			public const int homeLblBalance = 2131362417;
			
			public const int homeLblDueDate = 2131362418;
			
			public const int homeLblDueDateContainer = 2131362419;
			
			public const int homeLblInProg = 2131362420;
			
			public const int homeLblInProgContainer = 2131362421;
			
			public const int homeLblPastDueBalance = 2131362422;
			
			public const int homeLblPastDueBalanceContainer = 2131362423;
			
			public const int homePhoneBar = 2131362424;
			
			public const int homePhoneChevron = 2131362425;
			
			public const int homePhoneContainer = 2131362426;
			
			public const int homePhoneFooter = 2131362427;
			
			public const int homePhoneIcon = 2131362428;
			
			public const int homeTVBar = 2131362429;
			
			public const int homeTVChevron = 2131362430;
			
			public const int homeTVContainer = 2131362431;
			
			public const int homeTvFooter = 2131362432;
			
			public const int homeTvIcon = 2131362433;
			
			public const int homeTxtDueDate = 2131362434;
			
			public const int homeTxtInProg = 2131362435;
			
			public const int homeTxtInternet = 2131362436;
			
			public const int homeTxtInternetUpgrade = 2131362437;
			
			public const int homeTxtPastDueBalance = 2131362438;
			
			public const int homeTxtPhone = 2131362439;
			
			public const int homeTxtPhoneVoicemail = 2131362440;
			
			public const int HomeTxtTotalBalance = 2131361803;
			
			public const int homeTxtTV = 2131362441;
			
			public const int homeTxtTVOrder = 2131362442;
			
			public const int icon = 2131362443;
			
			public const int icon_group = 2131362444;
			
			public const int icon_only = 2131362445;
			
			public const int ifRoom = 2131362446;
			
			public const int image = 2131362447;
			
			public const int imageView = 2131362448;
			
			public const int info = 2131362449;
			
			public const int inline = 2131362450;
			
			public const int internet_secureplus_active = 2131362451;
			
			public const int internet_secureplus_active_check = 2131362452;
			
			public const int internet_secureplus_additional = 2131362453;
			
			public const int internet_secureplus_additional_description = 2131362454;
			
			public const int internet_secureplus_additional_sep = 2131362455;
			
			public const int internet_secureplus_agree_wrapper = 2131362456;
			
			public const int internet_secureplus_back = 2131362457;
			
			public const int internet_secureplus_back_link = 2131362458;
			
			public const int internet_secureplus_back_link_arrow = 2131362459;
			
			public const int internet_secureplus_back_link_text = 2131362460;
			
			public const int internet_secureplus_back_sep = 2131362461;
			
			public const int internet_secureplus_cancel_button = 2131362462;
			
			public const int internet_secureplus_confirm_button = 2131362463;
			
			public const int internet_secureplus_controls = 2131362464;
			
			public const int internet_secureplus_controls_agree_check = 2131362465;
			
			public const int internet_secureplus_controls_terms_wrapper = 2131362466;
			
			public const int internet_secureplus_description = 2131362467;
			
			public const int internet_secureplus_features = 2131362468;
			
			public const int internet_secureplus_features_1p_desc = 2131362469;
			
			public const int internet_secureplus_features_1p_headline = 2131362470;
			
			public const int internet_secureplus_features_1p_logo = 2131362471;
			
			public const int internet_secureplus_features_box = 2131362472;
			
			public const int internet_secureplus_features_enc_desc = 2131362473;
			
			public const int internet_secureplus_features_enc_headline = 2131362474;
			
			public const int internet_secureplus_features_enc_logo = 2131362475;
			
			public const int internet_secureplus_features_mal_desc = 2131362476;
			
			public const int internet_secureplus_features_mal_headline = 2131362477;
			
			public const int internet_secureplus_features_mal_logo = 2131362478;
			
			public const int internet_secureplus_gettingstarted = 2131362479;
			
			public const int internet_secureplus_header = 2131362480;
			
			public const int internet_secureplus_headline = 2131362481;
			
			public const int internet_secureplus_logo = 2131362482;
			
			public const int internet_secureplus_price = 2131362483;
			
			public const int internet_secureplus_price_text = 2131362484;
			
			public const int internet_secureplus_started_1 = 2131362485;
			
			public const int internet_secureplus_started_1_desc = 2131362486;
			
			public const int internet_secureplus_started_1_sep = 2131362487;
			
			public const int internet_secureplus_started_2 = 2131362488;
			
			public const int internet_secureplus_started_2_desc = 2131362489;
			
			public const int internet_secureplus_started_2_sep = 2131362490;
			
			public const int internet_secureplus_started_3 = 2131362491;
			
			public const int internet_secureplus_started_3_desc = 2131362492;
			
			public const int internet_secureplus_started_desc = 2131362493;
			
			public const int internet_secureplus_started_headline = 2131362494;
			
			public const int internet_secureplus_support_link = 2131362495;
			
			public const int internet_secureplus_support_link_arrow = 2131362496;
			
			public const int internet_secureplus_support_link_text = 2131362497;
			
			public const int internet_secureplus_terms = 2131362498;
			
			public const int internet_secureplus_thank = 2131362499;
			
			public const int internet_secureplus_thank_headline = 2131362500;
			
			public const int internet_secureplus_thank_msg = 2131362501;
			
			public const int internet_secureplus_thank_sep = 2131362502;
			
			public const int internet_secureplus_thank_thank = 2131362503;
			
			public const int internet_secureplus_underline = 2131362504;
			
			public const int internet_service_available_data_usage_button = 2131362505;
			
			public const int internet_service_available_data_usage_button_text = 2131362506;
			
			public const int internet_service_available_title = 2131362507;
			
			public const int internet_service_available_title_container = 2131362508;
			
			public const int internet_service_balance = 2131362509;
			
			public const int internet_service_balance_container = 2131362510;
			
			public const int internet_service_balance_inner_container = 2131362511;
			
			public const int internet_service_call_order = 2131362512;
			
			public const int internet_service_contact_error = 2131362513;
			
			public const int internet_service_current_plan = 2131362514;
			
			public const int internet_service_current_plan_msg = 2131362515;
			
			public const int internet_service_error_container = 2131362516;
			
			public const int internet_service_fsecure_container = 2131362517;
			
			public const int internet_service_fsecure_divider = 2131362518;
			
			public const int internet_service_fsecure_image = 2131362519;
			
			public const int internet_service_fsecure_key_label = 2131362520;
			
			public const int internet_service_fsecure_key_msg = 2131362521;
			
			public const int internet_service_fsecure_key_value = 2131362522;
			
			public const int internet_service_plan_divider = 2131362523;
			
			public const int internet_service_plan_dl_desc = 2131362524;
			
			public const int internet_service_plan_dl_num = 2131362525;
			
			public const int internet_service_plan_dl_upto = 2131362526;
			
			public const int internet_service_plan_msg = 2131362527;
			
			public const int internet_service_plan_order_now = 2131362528;
			
			public const int internet_service_plan_order_now_text = 2131362529;
			
			public const int internet_service_plan_price_change = 2131362530;
			
			public const int internet_service_plan_top_container = 2131362531;
			
			public const int internet_service_plan_ul_desc = 2131362532;
			
			public const int internet_service_rates = 2131362533;
			
			public const int internet_service_rates_basic_container = 2131362534;
			
			public const int internet_service_rates_basic_label = 2131362535;
			
			public const int internet_service_rates_basic_price = 2131362536;
			
			public const int internet_service_rates_blue_foot = 2131362537;
			
			public const int internet_service_rates_blue_head = 2131362538;
			
			public const int internet_service_rates_broadcast_container = 2131362539;
			
			public const int internet_service_rates_broadcast_label = 2131362540;
			
			public const int internet_service_rates_broadcast_value = 2131362541;
			
			public const int internet_service_rates_container = 2131362542;
			
			public const int internet_service_rates_plan_container = 2131362543;
			
			public const int internet_service_rates_plan_label = 2131362544;
			
			public const int internet_service_rates_plan_value = 2131362545;
			
			public const int internet_service_rates_without_cable_container = 2131362546;
			
			public const int internet_service_rates_without_cable_label = 2131362547;
			
			public const int internet_service_rates_without_cable_price = 2131362548;
			
			public const int internet_service_secureplus_active = 2131362549;
			
			public const int internet_service_secureplus_active_check = 2131362550;
			
			public const int internet_service_secureplus_center_container = 2131362551;
			
			public const int internet_service_secureplus_container = 2131362552;
			
			public const int internet_service_secureplus_divider = 2131362553;
			
			public const int internet_service_secureplus_headline = 2131362554;
			
			public const int internet_service_secureplus_info = 2131362555;
			
			public const int internet_service_secureplus_order_now = 2131362556;
			
			public const int internet_service_secureplus_order_now_text = 2131362557;
			
			public const int internet_service_secureplus_price = 2131362558;
			
			public const int internet_service_secureplus_title = 2131362559;
			
			public const int internet_service_unavailable_reason = 2131362560;
			
			public const int internet_service_upgrade_container = 2131362561;
			
			public const int internet_service_upgrade_plans = 2131362562;
			
			public const int internet_upgrade_actions_container = 2131362563;
			
			public const int internet_upgrade_cancel = 2131362564;
			
			public const int internet_upgrade_change = 2131362565;
			
			public const int internet_upgrade_changes_label = 2131362567;
			
			public const int internet_upgrade_change_price = 2131362566;
			
			public const int internet_upgrade_current_plan_desc = 2131362568;
			
			public const int internet_upgrade_current_plan_label = 2131362569;
			
			public const int internet_upgrade_current_plan_price = 2131362570;
			
			public const int internet_upgrade_footer = 2131362571;
			
			public const int internet_upgrade_gl50 = 2131362572;
			
			public const int internet_upgrade_header = 2131362573;
			
			public const int internet_upgrade_main_container = 2131362574;
			
			public const int internet_upgrade_new_plan_desc = 2131362575;
			
			public const int internet_upgrade_new_plan_label = 2131362576;
			
			public const int internet_upgrade_new_plan_price = 2131362577;
			
			public const int internet_upgrade_order_now = 2131362578;
			
			public const int internet_upgrade_title = 2131362579;
			
			public const int internet_upgrade_tos = 2131362580;
			
			public const int invisible = 2131362581;
			
			public const int italic = 2131362582;
			
			public const int item_appt_details_actions_container = 2131362583;
			
			public const int item_appt_details_cancel_button = 2131362584;
			
			public const int item_appt_details_container = 2131362585;
			
			public const int item_appt_details_date_label = 2131362586;
			
			public const int item_appt_details_date_value = 2131362587;
			
			public const int item_appt_details_gl50 = 2131362588;
			
			public const int item_appt_details_reschedule_button = 2131362589;
			
			public const int item_appt_details_service_label = 2131362590;
			
			public const int item_appt_details_service_value = 2131362591;
			
			public const int item_appt_details_top = 2131362592;
			
			public const int item_appt_details_window_label = 2131362593;
			
			public const int item_appt_details_window_value = 2131362594;
			
			public const int item_manage_textalerts_switch = 2131362595;
			
			public const int item_manage_textalerts_switch_container = 2131362596;
			
			public const int item_manage_textalerts_title = 2131362597;
			
			public const int item_myaccount_arrow = 2131362598;
			
			public const int item_myaccount_navigation_icon = 2131362599;
			
			public const int item_myaccount_navigation_text = 2131362600;
			
			public const int item_myaccount_subaccount_container = 2131362601;
			
			public const int item_myaccount_subaccount_edit_container = 2131362602;
			
			public const int item_myaccount_subaccount_edit_icon = 2131362603;
			
			public const int item_myaccount_subaccount_edit_text = 2131362604;
			
			public const int item_myaccount_subaccount_name_container = 2131362605;
			
			public const int item_myaccount_subaccount_name_label = 2131362606;
			
			public const int item_myaccount_subaccount_name_value = 2131362607;
			
			public const int item_myaccount_subaccount_remove_container = 2131362608;
			
			public const int item_myaccount_subaccount_remove_icon = 2131362609;
			
			public const int item_myaccount_subaccount_remove_text = 2131362610;
			
			public const int item_service_location_address = 2131362611;
			
			public const int item_service_location_area = 2131362612;
			
			public const int item_service_location_arrow = 2131362613;
			
			public const int item_service_location_icon = 2131362614;
			
			public const int item_service_location_link = 2131362615;
			
			public const int item_touch_helper_previous_elevation = 2131362616;
			
			public const int labeled = 2131362617;
			
			public const int large = 2131362618;
			
			public const int largeLabel = 2131362619;
			
			public const int LblLoadingText = 2131361804;
			
			public const int lblMyEQItemTitle = 2131362620;
			
			public const int lblMyEQItemValue = 2131362621;
			
			public const int lblMyEQLocationTitle = 2131362622;
			
			public const int lblMyEQMacAddyTitle = 2131362623;
			
			public const int lblMyEQMacAddyValue = 2131362624;
			
			public const int lblMyEQSerialNumTitle = 2131362625;
			
			public const int lblMyEQSerialNumValue = 2131362626;
			
			public const int LblPaymentDetailsBillingPeriod = 2131361806;
			
			public const int LblPaymentDetailsTitle1 = 2131361807;
			
			public const int LblPaymentDetailsTitle2 = 2131361808;
			
			public const int LblPaymentDetailsTitlePDF = 2131361809;
			
			public const int LblPaymentDetailsTotal = 2131361810;
			
			public const int lblPDAmountTitle = 2131362627;
			
			public const int lblPDAmountValue = 2131362628;
			
			public const int lblPDAutoPayTitle = 2131362629;
			
			public const int lblPDAutoPayValue = 2131362630;
			
			public const int LblPDPagination = 2131361805;
			
			public const int lblPDPaymentMethodTitle = 2131362631;
			
			public const int lblPDPaymentMethodValue = 2131362632;
			
			public const int lblPDPaymentReceivedTitle = 2131362633;
			
			public const int lblPDPaymentReceivedValue = 2131362634;
			
			public const int LblSchedulePayments = 2131361811;
			
			public const int lblSPAmountTitle = 2131362635;
			
			public const int lblSPAmountValue = 2131362636;
			
			public const int lblSPPaymentMethodTitle = 2131362637;
			
			public const int lblSPPaymentMethodValue = 2131362638;
			
			public const int lblSPReferenceNumberTitle = 2131362639;
			
			public const int lblSPReferenceNumberValue = 2131362640;
			
			public const int lblSPScheduledDateTitle = 2131362641;
			
			public const int lblSPScheduledDateValue = 2131362642;
			
			public const int left = 2131362643;
			
			public const int left_drawer = 2131362644;
			
			public const int left_drawer_item = 2131362645;
			
			public const int left_drawer_item_icon = 2131362646;
			
			public const int light = 2131362647;
			
			public const int line1 = 2131362648;
			
			public const int line3 = 2131362649;
			
			public const int listMode = 2131362650;
			
			public const int list_item = 2131362651;
			
			public const int LoadingProgBar = 2131361812;
			
			public const int LoadingScreen = 2131361813;
			
			public const int LoadingView = 2131361814;
			
			public const int loginBottomLine = 2131362652;
			
			public const int loginBottomLine2 = 2131362653;
			
			public const int loginFingerprint = 2131362654;
			
			public const int loginGL20 = 2131362655;
			
			public const int loginGL80 = 2131362656;
			
			public const int loginLayout = 2131362657;
			
			public const int loginLoadingIndicator = 2131362658;
			
			public const int loginLoginButton = 2131362659;
			
			public const int loginLogo = 2131362660;
			
			public const int loginPassword = 2131362661;
			
			public const int loginPasswordIcon = 2131362662;
			
			public const int loginRegisterButton = 2131362663;
			
			public const int loginRememberUsername = 2131362664;
			
			public const int loginShowPasswordBtn = 2131362665;
			
			public const int loginSpinner = 2131362666;
			
			public const int loginTxtFgt1 = 2131362667;
			
			public const int loginTxtFgt2 = 2131362668;
			
			public const int loginTxtFgtPassword = 2131362669;
			
			public const int loginTxtFgtUsername = 2131362670;
			
			public const int loginTxtRememberUsername = 2131362671;
			
			public const int loginUserIcon = 2131362672;
			
			public const int loginUsername = 2131362673;
			
			public const int main_content = 2131362674;
			
			public const int manage_autopay_actions_container = 2131362675;
			
			public const int manage_autopay_active_method = 2131362676;
			
			public const int manage_autopay_balance = 2131362677;
			
			public const int manage_autopay_balance_container = 2131362678;
			
			public const int manage_autopay_cancel_button = 2131362679;
			
			public const int manage_autopay_enrollment_desc = 2131362682;
			
			public const int manage_autopay_enroll_button = 2131362680;
			
			public const int manage_autopay_enroll_container = 2131362681;
			
			public const int manage_autopay_gl50 = 2131362683;
			
			public const int manage_autopay_ic_minus = 2131362684;
			
			public const int manage_autopay_make_payment_button = 2131362685;
			
			public const int manage_autopay_manage_button = 2131362686;
			
			public const int manage_autopay_method_container = 2131362687;
			
			public const int manage_autopay_no_enroll_container = 2131362688;
			
			public const int manage_autopay_payment_remove_text = 2131362689;
			
			public const int manage_autopay_remove_button = 2131362690;
			
			public const int manage_autopay_remove_container = 2131362691;
			
			public const int manage_autopay_select_label = 2131362692;
			
			public const int manage_autopay_select_value = 2131362693;
			
			public const int manage_autopay_summary_enroll = 2131362694;
			
			public const int manage_autopay_summary_enroll_msg = 2131362695;
			
			public const int manage_autopay_summary_no_enroll = 2131362696;
			
			public const int manage_mop_blue_head = 2131362697;
			
			public const int manage_mop_btn_add_mop = 2131362698;
			
			public const int manage_mop_exp_view = 2131362699;
			
			public const int manage_mop_gray_foot = 2131362700;
			
			public const int manage_mop_ic_minus = 2131362701;
			
			public const int manage_mop_list_mop = 2131362702;
			
			public const int manage_mop_payment_autopay_text = 2131362703;
			
			public const int manage_mop_payment_exp_label = 2131362704;
			
			public const int manage_mop_payment_exp_month = 2131362705;
			
			public const int manage_mop_payment_exp_year = 2131362706;
			
			public const int manage_mop_payment_method_label = 2131362707;
			
			public const int manage_mop_payment_method_value = 2131362708;
			
			public const int manage_mop_payment_method_view = 2131362709;
			
			public const int manage_mop_payment_remove_text = 2131362710;
			
			public const int manage_mop_remove_button = 2131362711;
			
			public const int manage_mop_remove_view = 2131362712;
			
			public const int manage_textalerts_actions_container = 2131362713;
			
			public const int manage_textalerts_alerts_container = 2131362714;
			
			public const int manage_textalerts_alerts_heading = 2131362715;
			
			public const int manage_textalerts_alerts_recycler = 2131362716;
			
			public const int manage_textalerts_cancel_button = 2131362717;
			
			public const int manage_textalerts_gl50 = 2131362718;
			
			public const int manage_textalerts_phone_container = 2131362719;
			
			public const int manage_textalerts_phone_hint = 2131362720;
			
			public const int manage_textalerts_phone_label = 2131362721;
			
			public const int manage_textalerts_phone_value = 2131362722;
			
			public const int manage_textalerts_update_button = 2131362723;
			
			public const int masked = 2131362724;
			
			public const int media_actions = 2131362725;
			
			public const int message = 2131362726;
			
			public const int messenger_send_button = 2131362727;
			
			public const int META = 2131361815;
			
			public const int middle = 2131362728;
			
			public const int mini = 2131362729;
			
			public const int mtrl_child_content_container = 2131362730;
			
			public const int mtrl_internal_children_alpha_tag = 2131362731;
			
			public const int multiply = 2131362732;
			
			public const int myaccount_edit_button = 2131362733;
			
			public const int myaccount_edit_desc = 2131362734;
			
			public const int myaccount_footer = 2131362735;
			
			public const int myaccount_header = 2131362736;
			
			public const int myaccount_name = 2131362737;
			
			public const int myaccount_navigation_recycler = 2131362738;
			
			public const int myaccount_parent_edit_container = 2131362739;
			
			public const int myaccount_subaccounts_recycler = 2131362744;
			
			public const int myaccount_subaccount_container = 2131362740;
			
			public const int myaccount_subaccount_footer = 2131362741;
			
			public const int myaccount_subaccount_header = 2131362742;
			
			public const int myaccount_subaccount_title = 2131362743;
			
			public const int myaccount_title = 2131362745;
			
			public const int MyEQBottomBar = 2131361816;
			
			public const int MyEQContainer = 2131361817;
			
			public const int MyEQInputWrapper = 2131361818;
			
			public const int MyEQTopBar = 2131361819;
			
			public const int MyEquipmentLayout = 2131361820;
			
			public const int navigation_header_container = 2131362746;
			
			public const int never = 2131362747;
			
			public const int never_display = 2131362748;
			
			public const int none = 2131362749;
			
			public const int normal = 2131362750;
			
			public const int notification_background = 2131362751;
			
			public const int notification_main_column = 2131362752;
			
			public const int notification_main_column_container = 2131362753;
			
			public const int off = 2131362754;
			
			public const int on = 2131362755;
			
			public const int open_graph = 2131362756;
			
			public const int outline = 2131362757;
			
			public const int packed = 2131362758;
			
			public const int page = 2131362759;
			
			public const int PaperBillNoticeMsg = 2131361849;
			
			public const int PaperBtnAddEmail = 2131361850;
			
			public const int PaperBtnCancel = 2131361851;
			
			public const int PaperBtnEnroll = 2131361852;
			
			public const int PaperBtnTOSCancel = 2131361853;
			
			public const int PaperBtnTOSEnroll = 2131361854;
			
			public const int PaperEmBtnRemove = 2131361856;
			
			public const int PaperEmContainer = 2131361857;
			
			public const int PaperEmRVLbl = 2131361858;
			
			public const int PaperEmRVPending = 2131361859;
			
			public const int PaperEmRVRemoveIcon = 2131361860;
			
			public const int PaperEmRVTxtEmail = 2131361861;
			
			public const int PaperETAddEmail = 2131361855;
			
			public const int PaperGL50 = 2131361862;
			
			public const int PaperRVEmails = 2131361863;
			
			public const int PaperRVEmailsTopBar = 2131361864;
			
			public const int PaperTxtAddEmailWarning = 2131361865;
			
			public const int PaperTxtAddLbl = 2131361866;
			
			public const int PaperTxtAddMsg = 2131361867;
			
			public const int PaperTxtEnrollMsg = 2131361868;
			
			public const int PaperTxtEnrollMsgAddy = 2131361869;
			
			public const int PaperTxtEnrollMsgPhone = 2131361870;
			
			public const int PaperTxtSuccessBox = 2131361871;
			
			public const int PaperTxtTOS = 2131361872;
			
			public const int PaperTxtWarning = 2131361873;
			
			public const int PaperTxtYouAreEnrolled = 2131361874;
			
			public const int parallax = 2131362760;
			
			public const int parent = 2131362761;
			
			public const int parent_matrix = 2131362763;
			
			public const int parentPanel = 2131362762;
			
			public const int parentalcontrols_allownsfw_container = 2131362764;
			
			public const int parentalcontrols_allownsfw_label = 2131362765;
			
			public const int parentalcontrols_allownsfw_switch = 2131362766;
			
			public const int parentalcontrols_allowunrated_container = 2131362767;
			
			public const int parentalcontrols_allowunrated_label = 2131362768;
			
			public const int parentalcontrols_allowunrated_switch = 2131362769;
			
			public const int parentalcontrols_movieratings_container = 2131362770;
			
			public const int parentalcontrols_movieratings_label = 2131362771;
			
			public const int parentalcontrols_movieratings_spinner = 2131362772;
			
			public const int parentalcontrols_title = 2131362773;
			
			public const int parentalcontrols_tvratings_container = 2131362774;
			
			public const int parentalcontrols_tvratings_label = 2131362775;
			
			public const int parentalcontrols_tvratings_spinner = 2131362776;
			
			public const int payment_confirm_dashboard_button = 2131362777;
			
			public const int payment_confirm_main_container = 2131362778;
			
			public const int payment_confirm_refcode = 2131362779;
			
			public const int payment_confirm_summary = 2131362780;
			
			public const int payment_confirm_title = 2131362781;
			
			public const int payment_entry_acct_bar = 2131362782;
			
			public const int payment_entry_actions = 2131362783;
			
			public const int payment_entry_amount_label = 2131362784;
			
			public const int payment_entry_amount_value = 2131362785;
			
			public const int payment_entry_autopay_bullet = 2131362786;
			
			public const int payment_entry_autopay_button = 2131362787;
			
			public const int payment_entry_autopay_container = 2131362788;
			
			public const int payment_entry_autopay_desc = 2131362789;
			
			public const int payment_entry_autopay_title = 2131362790;
			
			public const int payment_entry_bullet_current_balance = 2131362791;
			
			public const int payment_entry_bullet_pending_payment_bullet = 2131362792;
			
			public const int payment_entry_cancel_button = 2131362793;
			
			public const int payment_entry_current_balance_container = 2131362794;
			
			public const int payment_entry_current_balance_desc = 2131362795;
			
			public const int payment_entry_current_balance_title = 2131362796;
			
			public const int payment_entry_date_label = 2131362797;
			
			public const int payment_entry_date_value = 2131362798;
			
			public const int payment_entry_eyebrow_label = 2131362799;
			
			public const int payment_entry_gl25 = 2131362800;
			
			public const int payment_entry_gl50 = 2131362801;
			
			public const int payment_entry_gl75 = 2131362802;
			
			public const int payment_entry_header = 2131362803;
			
			public const int payment_entry_manage_button = 2131362804;
			
			public const int payment_entry_method_label = 2131362805;
			
			public const int payment_entry_method_value = 2131362806;
			
			public const int payment_entry_next_button = 2131362807;
			
			public const int payment_entry_past_due_bullet = 2131362808;
			
			public const int payment_entry_past_due_container = 2131362809;
			
			public const int payment_entry_past_due_desc = 2131362810;
			
			public const int payment_entry_past_due_title = 2131362811;
			
			public const int payment_entry_pending_payment_container = 2131362812;
			
			public const int payment_entry_pending_payment_desc = 2131362813;
			
			public const int payment_entry_pending_payment_title = 2131362814;
			
			public const int payment_entry_total_balance_value = 2131362815;
			
			public const int payment_review_actions = 2131362816;
			
			public const int payment_review_amount_label = 2131362817;
			
			public const int payment_review_amount_value = 2131362818;
			
			public const int payment_review_cancel_button = 2131362819;
			
			public const int payment_review_date_label = 2131362820;
			
			public const int payment_review_date_value = 2131362821;
			
			public const int payment_review_footer = 2131362822;
			
			public const int payment_review_gl50 = 2131362823;
			
			public const int payment_review_header = 2131362824;
			
			public const int payment_review_main_container = 2131362825;
			
			public const int payment_review_method_label = 2131362826;
			
			public const int payment_review_method_value = 2131362827;
			
			public const int payment_review_submit_button = 2131362828;
			
			public const int payment_review_title = 2131362829;
			
			public const int payment_review_tos = 2131362830;
			
			public const int PDBorder = 2131361821;
			
			public const int PDBottomBar = 2131361822;
			
			public const int PDguideline = 2131361824;
			
			public const int PDTopBar = 2131361823;
			
			public const int percent = 2131362831;
			
			public const int PerLoginBar = 2131361875;
			
			public const int personalizedLoginAcctNum = 2131362832;
			
			public const int personalizedLoginWelcomeText = 2131362833;
			
			public const int personalizedToolbarCenter = 2131362834;
			
			public const int pin = 2131362835;
			
			public const int PPVDetBtnOrder = 2131361825;
			
			public const int PPVDetBtnOrderText = 2131361826;
			
			public const int PPVDetEventImage = 2131361827;
			
			public const int PPVDetEventPicker = 2131361828;
			
			public const int PPVDetHeadline = 2131361829;
			
			public const int PPVDetTxtChannelDetails = 2131361830;
			
			public const int PPVDetTxtEventDetails = 2131361831;
			
			public const int PPVDetTxtEventTitle = 2131361832;
			
			public const int PPVIndexLayout = 2131361840;
			
			public const int PPVIndexMainScrollView = 2131361841;
			
			public const int PPVIndLblAvailablePPVHeader = 2131361833;
			
			public const int PPVIndLblAvailablePPVHeaderline = 2131361834;
			
			public const int PPVIndLblNoEvents = 2131361835;
			
			public const int PPVIndLblUpcomingPPVHeader = 2131361836;
			
			public const int PPVIndLblUpcomingPPVHeaderline = 2131361837;
			
			public const int PPVIndRVAvailable = 2131361838;
			
			public const int PPVIndRVUpcoming = 2131361839;
			
			public const int PPVUpChannel = 2131361842;
			
			public const int PPVUpDate = 2131361843;
			
			public const int PPVUpDetails = 2131361844;
			
			public const int PPVUpImg = 2131361845;
			
			public const int PPVUpOrderNowButton = 2131361846;
			
			public const int PPVUpOrderNowText = 2131361847;
			
			public const int PPVUpTitle = 2131361848;
			
			public const int progress_bar = 2131362836;
			
			public const int progress_circular = 2131362837;
			
			public const int progress_horizontal = 2131362838;
			
			public const int radio = 2131362839;
			
			public const int right = 2131362840;
			
			public const int right_icon = 2131362841;
			
			public const int right_side = 2131362842;
			
			public const int RVInProgPayment = 2131361876;
			
			public const int RVManageScheduledPayments = 2131361877;
			
			public const int RVMyEquipment = 2131361878;
			
			public const int RVPaymentDetails = 2131361879;
			
			public const int RVPaymentHistory = 2131361880;
			
			public const int RVSchedPayment = 2131361881;
			
			public const int RVTrans = 2131361882;
			
			public const int save_non_transition_alpha = 2131362843;
			
			public const int save_overlay_view = 2131362844;
			
			public const int ScheduledPaymentCL2 = 2131361890;
			
			public const int ScheduledPaymentsCL = 2131361891;
			
			public const int scheduled_payments_payment_remove_image = 2131362845;
			
			public const int scheduled_payments_payment_remove_text = 2131362846;
			
			public const int screen = 2131362847;
			
			public const int scroll = 2131362848;
			
			public const int scrollable = 2131362852;
			
			public const int scrollIndicatorDown = 2131362849;
			
			public const int scrollIndicatorUp = 2131362850;
			
			public const int scrollView = 2131362851;
			
			public const int search_badge = 2131362853;
			
			public const int search_bar = 2131362854;
			
			public const int search_button = 2131362855;
			
			public const int search_close_btn = 2131362856;
			
			public const int search_edit_frame = 2131362857;
			
			public const int search_go_btn = 2131362858;
			
			public const int search_mag_icon = 2131362859;
			
			public const int search_plate = 2131362860;
			
			public const int search_src_text = 2131362861;
			
			public const int search_voice_btn = 2131362862;
			
			public const int selected = 2131362864;
			
			public const int select_dialog_listview = 2131362863;
			
			public const int service_location_details_address = 2131362865;
			
			public const int service_location_details_hours_label = 2131362866;
			
			public const int service_location_details_hours_value = 2131362867;
			
			public const int service_location_details_map_button = 2131362868;
			
			public const int service_location_details_map_text = 2131362869;
			
			public const int service_location_details_name = 2131362870;
			
			public const int service_location_details_phone = 2131362871;
			
			public const int service_locations_content = 2131362872;
			
			public const int service_locations_heading = 2131362873;
			
			public const int service_locations_heading_intro = 2131362874;
			
			public const int service_locations_intro = 2131362875;
			
			public const int service_locations_recycler = 2131362876;
			
			public const int service_locations_recycler_top = 2131362877;
			
			public const int SHIFT = 2131361883;
			
			public const int shortcut = 2131362878;
			
			public const int showCustom = 2131362879;
			
			public const int showHome = 2131362880;
			
			public const int showTitle = 2131362881;
			
			public const int small = 2131362882;
			
			public const int smallLabel = 2131362883;
			
			public const int snackbar_action = 2131362884;
			
			public const int snackbar_text = 2131362885;
			
			public const int snap = 2131362886;
			
			public const int snapMargins = 2131362887;
			
			public const int spacer = 2131362888;
			
			public const int SPBottomBar = 2131361884;
			
			public const int SPContainer = 2131361885;
			
			public const int spinner_item_dropdown_value = 2131362889;
			
			public const int spinner_textfield_value = 2131362890;
			
			public const int split_action_bar = 2131362891;
			
			public const int spread = 2131362892;
			
			public const int spread_inside = 2131362893;
			
			public const int SPTopBar = 2131361886;
			
			public const int src_atop = 2131362894;
			
			public const int src_in = 2131362895;
			
			public const int src_over = 2131362896;
			
			public const int standard = 2131362897;
			
			public const int start = 2131362898;
			
			public const int status_bar_latest_event_content = 2131362899;
			
			public const int stretch = 2131362900;
			
			public const int submenuarrow = 2131362901;
			
			public const int submit_area = 2131362902;
			
			public const int SupportCenterBtn = 2131361892;
			
			public const int SupportCenterDesc = 2131361893;
			
			public const int SupportCenterDivider = 2131361894;
			
			public const int SupportCenterImage = 2131361895;
			
			public const int SupportCenterText = 2131361896;
			
			public const int SupportChatBtn = 2131361897;
			
			public const int SupportChatDesc = 2131361898;
			
			public const int SupportChatDivider = 2131361899;
			
			public const int SupportChatImage = 2131361900;
			
			public const int SupportChatIntroText = 2131361901;
			
			public const int SupportChatText = 2131361902;
			
			public const int SupportChatTopText = 2131361903;
			
			public const int SupportChatWebview = 2131361904;
			
			public const int SupportPhoneBtn = 2131361905;
			
			public const int SupportPhoneDesc = 2131361906;
			
			public const int SupportPhoneDivider = 2131361907;
			
			public const int SupportPhoneImage = 2131361908;
			
			public const int SupportPhoneText = 2131361909;
			
			public const int SupportTicketBtn = 2131361910;
			
			public const int SupportTicketDesc = 2131361911;
			
			public const int SupportTicketDivider = 2131361912;
			
			public const int SupportTicketImage = 2131361913;
			
			public const int SupportTicketText = 2131361914;
			
			public const int SVCurrentBill = 2131361887;
			
			public const int SVManageScheduledPayments = 2131361888;
			
			public const int SYM = 2131361889;
			
			public const int tabMode = 2131362903;
			
			public const int tabs_top_navigation = 2131362904;
			
			public const int tabs_top_navigation_border = 2131362905;
			
			public const int tabs_top_navigation_filler = 2131362906;
			
			public const int tag_accessibility_actions = 2131362907;
			
			public const int tag_accessibility_clickable_spans = 2131362908;
			
			public const int tag_accessibility_heading = 2131362909;
			
			public const int tag_accessibility_pane_title = 2131362910;
			
			public const int tag_screen_reader_focusable = 2131362911;
			
			public const int tag_transition_group = 2131362912;
			
			public const int tag_unhandled_key_event_manager = 2131362913;
			
			public const int tag_unhandled_key_listeners = 2131362914;
			
			public const int text = 2131362915;
			
			public const int text2 = 2131362916;
			
			public const int textinput_counter = 2131362921;
			
			public const int textinput_error = 2131362922;
			
			public const int textinput_helper_text = 2131362923;
			
			public const int textSpacerNoButtons = 2131362917;
			
			public const int textSpacerNoTitle = 2131362918;
			
			public const int textStart = 2131362919;
			
			public const int text_input_password_toggle = 2131362920;
			
			public const int time = 2131362924;
			
			public const int title = 2131362925;
			
			public const int titleDividerNoCustom = 2131362926;
			
			public const int title_template = 2131362927;
			
			public const int toolbar_back = 2131362928;
			
			public const int toolbar_dashboard = 2131362929;
			
			public const int toolbar_logo = 2131362930;
			
			public const int toolbar_title = 2131362931;
			
			public const int top = 2131362932;
			
			public const int topPanel = 2131362933;
			
			public const int touch_outside = 2131362934;
			
			public const int transition_current_scene = 2131362935;
			
			public const int transition_layout_save = 2131362936;
			
			public const int transition_position = 2131362937;
			
			public const int transition_scene_layoutid_cache = 2131362938;
			
			public const int transition_transform = 2131362939;
			
			public const int txtMyEQLocationEditText = 2131362940;
			
			public const int @unchecked = 2131362941;
			
			public const int uniform = 2131362942;
			
			public const int unknown = 2131362943;
			
			public const int unlabeled = 2131362944;
			
			public const int up = 2131362945;
			
			public const int useLogo = 2131362946;
			
			public const int view = 2131362947;
			
			public const int ViewCurrentBillWrap = 2131361986;
			
			public const int view_offset_helper = 2131362948;
			
			public const int visible = 2131362949;
			
			public const int visible_removing_fragment_view_tag = 2131362950;
			
			public const int VMBoxChevron = 2131361915;
			
			public const int VMBoxContainer = 2131361916;
			
			public const int VMBoxLblPhone = 2131361917;
			
			public const int VMIndexLblVBoxTitle = 2131361918;
			
			public const int VMIndexRVMailboxes = 2131361919;
			
			public const int VMMessageBtnDelete = 2131361920;
			
			public const int VMMessageBtnLoadMsg = 2131361921;
			
			public const int VMMessageGL2 = 2131361922;
			
			public const int VMMessageLblDate = 2131361923;
			
			public const int VMMessageLblLength = 2131361924;
			
			public const int VMMessageLblNumber = 2131361925;
			
			public const int VMMessagesBtnFastForward = 2131361928;
			
			public const int VMMessagesBtnPlay = 2131361929;
			
			public const int VMMessagesBtnRewind = 2131361930;
			
			public const int VMMessagesBtnSettings = 2131361931;
			
			public const int VMMessagesImgDelete = 2131361932;
			
			public const int VMMessagesImgFastForward = 2131361933;
			
			public const int VMMessagesImgPlay = 2131361934;
			
			public const int VMMessagesImgRewind = 2131361935;
			
			public const int VMMessagesLblCurrentTime = 2131361936;
			
			public const int VMMessagesLblNoVMs = 2131361937;
			
			public const int VMMessagesLblPhonebox = 2131361938;
			
			public const int VMMessagesLblPhoneboxTitle = 2131361939;
			
			public const int VMMessagesLblTotalTime = 2131361940;
			
			public const int VMMessagesMediaPlayerView = 2131361941;
			
			public const int VMMessagesRVMessages = 2131361942;
			
			public const int VMMessagesScrollView = 2131361943;
			
			public const int VMMessagesSeekBar = 2131361944;
			
			public const int VMMessagesTimeDivider = 2131361945;
			
			public const int VMMessagesTopContainer = 2131361946;
			
			public const int VMMessageViewActiveBar = 2131361926;
			
			public const int VMMessageViewBG = 2131361927;
			
			public const int VMSettingsBtnSettings = 2131361947;
			
			public const int VMSettingsGuideline1 = 2131361948;
			
			public const int VMSettingsLblAllOtherCallers = 2131361949;
			
			public const int VMSettingsLblAllOtherCallersValue = 2131361950;
			
			public const int VMSettingsLblAnonymousCaller = 2131361951;
			
			public const int VMSettingsLblAnonymousCallerValue = 2131361952;
			
			public const int VMSettingsLblBusy = 2131361953;
			
			public const int VMSettingsLblBusyValue = 2131361954;
			
			public const int VMSettingsLblCallerID = 2131361959;
			
			public const int VMSettingsLblCallerIDTitle = 2131361960;
			
			public const int VMSettingsLblCallerIDValue = 2131361961;
			
			public const int VMSettingsLblCallHandlingTitle = 2131361955;
			
			public const int VMSettingsLblCallScreening = 2131361956;
			
			public const int VMSettingsLblCallWaiting = 2131361957;
			
			public const int VMSettingsLblCallWaitingValue = 2131361958;
			
			public const int VMSettingsLblDoNotDisturb = 2131361962;
			
			public const int VMSettingsLblDoNotDisturbValue = 2131361963;
			
			public const int VMSettingsLblForwardVMs = 2131361964;
			
			public const int VMSettingsLblForwardVMsValue = 2131361965;
			
			public const int VMSettingsLblKeepCopyVM = 2131361966;
			
			public const int VMSettingsLblKeepCopyVMValue = 2131361967;
			
			public const int VMSettingsLblLanguage = 2131361968;
			
			public const int VMSettingsLblLanguageValue = 2131361969;
			
			public const int VMSettingsLblNoAnswer = 2131361970;
			
			public const int VMSettingsLblNoAnswerValue = 2131361971;
			
			public const int VMSettingsLblOption = 2131361972;
			
			public const int VMSettingsLblOptionValue = 2131361973;
			
			public const int VMSettingsLblOutofService = 2131361974;
			
			public const int VMSettingsLblOutofServiceValue = 2131361975;
			
			public const int VMSettingsLblPhonebox = 2131361976;
			
			public const int VMSettingsLblPhoneboxTitle = 2131361977;
			
			public const int VMSettingsLblScreeningForwardNumber = 2131361978;
			
			public const int VMSettingsLblScreeningForwardNumberValue = 2131361979;
			
			public const int VMSettingsLblTimeZone = 2131361980;
			
			public const int VMSettingsLblTimeZoneValue = 2131361981;
			
			public const int VMSettingsLblTollfreeCaller = 2131361982;
			
			public const int VMSettingsLblTollfreeCallerValue = 2131361983;
			
			public const int VMSettingsLblUserSettingsTitle = 2131361984;
			
			public const int VMSettingsLblVMBoxSettingsTitle = 2131361985;
			
			public const int welcome1_actions = 2131362951;
			
			public const int welcome1_bullet1 = 2131362952;
			
			public const int welcome1_bullet2 = 2131362953;
			
			public const int welcome1_bullet3 = 2131362954;
			
			public const int welcome1_bullet4 = 2131362955;
			
			public const int welcome1_center_content = 2131362956;
			
			public const int welcome1_focus = 2131362957;
			
			public const int welcome1_intro = 2131362958;
			
			public const int welcome1_logo = 2131362959;
			
			public const int welcome1_next = 2131362960;
			
			public const int welcome1_skip = 2131362961;
			
			public const int welcome1_title = 2131362962;
			
			public const int welcome2_actions = 2131362963;
			
			public const int welcome2_bullet1 = 2131362964;
			
			public const int welcome2_bullet2 = 2131362965;
			
			public const int welcome2_bullet3 = 2131362966;
			
			public const int welcome2_bullet4 = 2131362967;
			
			public const int welcome2_center_content = 2131362968;
			
			public const int welcome2_focus = 2131362969;
			
			public const int welcome2_intro = 2131362970;
			
			public const int welcome2_logo = 2131362971;
			
			public const int welcome2_next = 2131362972;
			
			public const int welcome2_skip = 2131362973;
			
			public const int welcome2_title = 2131362974;
			
			public const int welcome3_actions = 2131362975;
			
			public const int welcome3_bullet1 = 2131362976;
			
			public const int welcome3_bullet2 = 2131362977;
			
			public const int welcome3_bullet3 = 2131362978;
			
			public const int welcome3_bullet4 = 2131362979;
			
			public const int welcome3_center_content = 2131362980;
			
			public const int welcome3_focus = 2131362981;
			
			public const int welcome3_intro = 2131362982;
			
			public const int welcome3_logo = 2131362983;
			
			public const int welcome3_next = 2131362984;
			
			public const int welcome3_skip = 2131362985;
			
			public const int welcome3_title = 2131362986;
			
			public const int welcome4_actions = 2131362987;
			
			public const int welcome4_bullet1 = 2131362988;
			
			public const int welcome4_bullet2 = 2131362989;
			
			public const int welcome4_bullet3 = 2131362990;
			
			public const int welcome4_bullet4 = 2131362991;
			
			public const int welcome4_center_content = 2131362992;
			
			public const int welcome4_focus = 2131362993;
			
			public const int welcome4_intro = 2131362994;
			
			public const int welcome4_logo = 2131362995;
			
			public const int welcome4_next = 2131362996;
			
			public const int welcome4_skip = 2131362997;
			
			public const int welcome4_title = 2131362998;
			
			public const int wide = 2131362999;
			
			public const int withText = 2131363000;
			
			public const int wrap = 2131363001;
			
			public const int wrap_content = 2131363002;
			
			public const int account_edit_container = 2131363100;
			
			public const int AccountLabel = 2131363101;
			
			public const int accountName = 2131363102;
			
			public const int AccountNumber = 2131363103;
			
			public const int AccountNumberConfirm = 2131363104;
			
			public const int AccountTypeSpinner = 2131363105;
			
			public const int action_home = 2131363107;
			
			public const int action_myaccount = 2131363108;
			
			public const int action_overview = 2131363109;
			
			public const int action_support = 2131363110;
			
			public const int ActionView = 2131363111;
			
			public const int activityAccountNumber = 2131363112;
			
			public const int agree_checkbox = 2131363113;
			
			public const int already_active_relativelayout = 2131363114;
			
			public const int alt_back_relativelayout = 2131363115;
			
			public const int autoPayInputContainer = 2131363116;
			
			public const int autoPayMessage = 2131363117;
			
			public const int autoPayPaymentDate = 2131363118;
			
			public const int back_relativelayout = 2131363119;
			
			public const int BalanceChange = 2131363120;
			
			public const int BillOverview_ViewPager = 2131363121;
			
			public const int bottom_navigation = 2131363122;
			
			public const int btn_appointment_cancel = 2131363124;
			
			public const int btn_appointment_reschedule = 2131363125;
			
			public const int btn_service_location_map_it = 2131363126;
			
			public const int btn_sign_out = 2131363127;
			
			public const int btn_subaccount_edit = 2131363128;
			
			public const int btn_subaccount_remove = 2131363129;
			
			public const int btn_support_center = 2131363130;
			
			public const int btn_support_chat = 2131363131;
			
			public const int btn_support_email = 2131363132;
			
			public const int btn_support_phone = 2131363133;
			
			public const int BtnAdd = 2131363134;
			
			public const int btnAdd = 2131363135;
			
			public const int btnAddEmail = 2131363136;
			
			public const int BtnCancel = 2131363137;
			
			public const int btnCancel = 2131363138;
			
			public const int btnCancelChanges = 2131363139;
			
			public const int btnChangePassword_Cancel = 2131363140;
			
			public const int btnChangePassword_Submit = 2131363141;
			
			public const int BtnContinue = 2131363142;
			
			public const int BtnContinue2 = 2131363143;
			
			public const int BtnCreditCardScan = 2131363144;
			
			public const int btnDelete = 2131363145;
			
			public const int BtnDownloadBill = 2131363146;
			
			public const int BtnEditSettings = 2131363147;
			
			public const int btnEnroll = 2131363148;
			
			public const int btnFowards = 2131363149;
			
			public const int BtnGetStarted = 2131363150;
			
			public const int btnGetStarted = 2131363151;
			
			public const int btnGoToSettings = 2131363152;
			
			public const int btnLoad = 2131363153;
			
			public const int btnLogIn = 2131363154;
			
			public const int BtnMakeAPayment = 2131363155;
			
			public const int btnNext = 2131363156;
			
			public const int BtnOrder = 2131363157;
			
			public const int btnOrderNow = 2131363158;
			
			public const int BtnOrderNow = 2131363159;
			
			public const int btnPlay = 2131363160;
			
			public const int btnReactivateBox = 2131363161;
			
			public const int btnRewind = 2131363162;
			
			public const int btnSaveChanges = 2131363163;
			
			public const int btnSchedeuleAPayment = 2131363164;
			
			public const int BtnSkip = 2131363165;
			
			public const int BtnSkip2 = 2131363166;
			
			public const int BtnSkip3 = 2131363167;
			
			public const int btnTOSCancel = 2131363168;
			
			public const int btnTOSEnroll = 2131363169;
			
			public const int BtnUpdate = 2131363170;
			
			public const int buttonConfirm = 2131363171;
			
			public const int CCView = 2131363172;
			
			public const int cmdContainer = 2131363173;
			
			public const int cmdRemove = 2131363174;
			
			public const int col1 = 2131363175;
			
			public const int col2 = 2131363176;
			
			public const int col3 = 2131363177;
			
			public const int constraintLayout11 = 2131363178;
			
			public const int ConstraintLayout11 = 2131363179;
			
			public const int control_relativelayout = 2131363180;
			
			public const int cost_textview = 2131363181;
			
			public const int create_sub_account_allow_nsfw_switch = 2131363182;
			
			public const int create_sub_account_allow_unrated_switch = 2131363183;
			
			public const int create_sub_account_email = 2131363184;
			
			public const int create_sub_account_first_name = 2131363185;
			
			public const int create_sub_account_last_name = 2131363186;
			
			public const int create_sub_account_movie_ratings_spinner = 2131363187;
			
			public const int create_sub_account_tv_ratings_spinner = 2131363188;
			
			public const int create_sub_account_username = 2131363189;
			
			public const int CreditCardNumber = 2131363190;
			
			public const int CurrentBalanceContainer = 2131363191;
			
			public const int currentBalanceInputContainer = 2131363192;
			
			public const int CurrentPlanDescription = 2131363193;
			
			public const int CurrentPlanPrice = 2131363194;
			
			public const int dashboard_menu_toolbar_notification = 2131363195;
			
			public const int dashboard_tabs = 2131363196;
			
			public const int DDView = 2131363197;
			
			public const int description_textview = 2131363198;
			
			public const int editAccount = 2131363199;
			
			public const int editTextDate = 2131363200;
			
			public const int enrollAutoPayCTA = 2131363201;
			
			public const int etAddEmail = 2131363202;
			
			public const int expMonth = 2131363203;
			
			public const int ExpMonthSpinner = 2131363204;
			
			public const int expYear = 2131363205;
			
			public const int ExpYearSpinner = 2131363206;
			
			public const int features_relativelayout = 2131363207;
			
			public const int getting_started_relativelayout = 2131363208;
			
			public const int guideline_vertical_50 = 2131363209;
			
			public const int Home_BtnBiometrics = 2131363210;
			
			public const int Home_BtnInternet = 2131363211;
			
			public const int Home_BtnMakeAPayment = 2131363212;
			
			public const int Home_BtnPhone = 2131363213;
			
			public const int Home_BtnTV = 2131363214;
			
			public const int Home_BtnViewBillDetails = 2131363215;
			
			public const int Home_DueDateContainer = 2131363216;
			
			public const int Home_ExpiringCardContainer = 2131363217;
			
			public const int Home_InProgContainer = 2131363218;
			
			public const int Home_InternetContainer = 2131363219;
			
			public const int Home_LblDueDate = 2131363220;
			
			public const int Home_LblExpiringCard = 2131363221;
			
			public const int Home_LblHomeBalanceDue = 2131363222;
			
			public const int Home_LblInProgPayment = 2131363223;
			
			public const int Home_PastDueBalance = 2131363224;
			
			public const int Home_PastDueContainer = 2131363225;
			
			public const int Home_PersonalizedLoginAccountNum = 2131363226;
			
			public const int Home_PersonalizedLoginWelcomeText = 2131363227;
			
			public const int Home_PhoneContainer = 2131363228;
			
			public const int Home_TVContainer = 2131363229;
			
			public const int homefi_drawer = 2131363230;
			
			public const int homefi_fragment_container = 2131363231;
			
			public const int homefi_side_menu = 2131363232;
			
			public const int homefi_side_menu_items = 2131363233;
			
			public const int imagePlay = 2131363234;
			
			public const int ImgEventImage = 2131363235;
			
			public const int includePhoneIcon = 2131363236;
			
			public const int includePhoneTitle = 2131363237;
			
			public const int info_relativelayout = 2131363238;
			
			public const int InProgPaymentContainer = 2131363239;
			
			public const int internet_rates_recycler = 2131363240;
			
			public const int internet_service_available_title_layout = 2131363241;
			
			public const int internet_service_balance_layout = 2131363242;
			
			public const int internet_service_contact_message = 2131363243;
			
			public const int internet_service_current_plan_text = 2131363244;
			
			public const int internet_service_data_usage_button = 2131363245;
			
			public const int internet_service_data_usage_button_text = 2131363246;
			
			public const int internet_service_fsecure_layout = 2131363247;
			
			public const int internet_service_fsecure_license_text = 2131363248;
			
			public const int internet_service_monthly_balance_text = 2131363249;
			
			public const int internet_service_order_message = 2131363250;
			
			public const int internet_service_rates_layout = 2131363251;
			
			public const int internet_service_recycler = 2131363252;
			
			public const int internet_service_service_error_layout = 2131363253;
			
			public const int internet_service_service_error_message = 2131363254;
			
			public const int internet_service_upgrade_layout = 2131363255;
			
			public const int intro_relativelayout = 2131363256;
			
			public const int LastPaymentContainer = 2131363257;
			
			public const int layout_appointment_actions = 2131363258;
			
			public const int layout_subaccount_container = 2131363259;
			
			public const int layoutOrderNow = 2131363260;
			
			public const int LblBillPeriod = 2131363261;
			
			public const int LblBillTotal = 2131363262;
			
			public const int LblChannelDetails = 2131363263;
			
			public const int LblCurrentBalanceDue = 2131363264;
			
			public const int lblCurrentTime = 2131363265;
			
			public const int LblEventDesc = 2131363266;
			
			public const int LblEventTitle = 2131363267;
			
			public const int LblLastPaymentApplied = 2131363268;
			
			public const int lblNoMsgs = 2131363269;
			
			public const int lblOrderNow = 2131363270;
			
			public const int LblPastDueBalance = 2131363271;
			
			public const int lblPhoneNumber = 2131363272;
			
			public const int lblPhoneNumberTitle = 2131363273;
			
			public const int lblRemoveAutoPay = 2131363274;
			
			public const int lblScheduledPayments = 2131363275;
			
			public const int lblTimerDivier = 2131363276;
			
			public const int LblTopPPVMessage = 2131363277;
			
			public const int LblTotalBalance = 2131363278;
			
			public const int lblTotalTime = 2131363279;
			
			public const int listItemContent = 2131363280;
			
			public const int manage_method_active_card_label = 2131363281;
			
			public const int manage_method_cancel_button = 2131363282;
			
			public const int manage_method_enroll_button = 2131363283;
			
			public const int manage_method_layout_actions = 2131363284;
			
			public const int manage_method_layout_enrolled = 2131363285;
			
			public const int manage_method_layout_notenrolled = 2131363286;
			
			public const int manage_method_layout_paybalance = 2131363287;
			
			public const int manage_method_layout_selectmethod = 2131363288;
			
			public const int manage_method_makepayment_button = 2131363289;
			
			public const int manage_method_managemethods_button = 2131363290;
			
			public const int manage_method_pay_balance_label = 2131363291;
			
			public const int manage_method_payment_method_label = 2131363292;
			
			public const int manage_method_remove_button = 2131363293;
			
			public const int manage_method_selectmethod_spinner = 2131363294;
			
			public const int MobilePhone = 2131363295;
			
			public const int navigationMenu = 2131363297;
			
			public const int NewPlanDescription = 2131363298;
			
			public const int NewPlanPrice = 2131363299;
			
			public const int order_button = 2131363300;
			
			public const int PastDueBalanceContainer = 2131363301;
			
			public const int pastDueDate = 2131363302;
			
			public const int pastDueInputContainer = 2131363303;
			
			public const int payment_method_nickname = 2131363304;
			
			public const int payment_review_authorization_terms_textview = 2131363305;
			
			public const int paymentAmount = 2131363306;
			
			public const int paymentDate = 2131363307;
			
			public const int paymentEntry_eyebrow = 2131363308;
			
			public const int paymentMethods = 2131363309;
			
			public const int PaymentMethodSpinner = 2131363310;
			
			public const int pendingPaymentDate = 2131363311;
			
			public const int pendingPaymentInputContainer = 2131363312;
			
			public const int personalized_login_account_num = 2131363313;
			
			public const int personalized_login_acct_num = 2131363314;
			
			public const int ppv_up_channel = 2131363315;
			
			public const int ppv_up_date = 2131363316;
			
			public const int ppv_up_img = 2131363317;
			
			public const int ppv_up_title = 2131363318;
			
			public const int price_relativelayout = 2131363319;
			
			public const int price_textview = 2131363320;
			
			public const int review_amount = 2131363321;
			
			public const int review_date = 2131363322;
			
			public const int rlExpDateView = 2131363323;
			
			public const int RoutingNumber = 2131363324;
			
			public const int RoutingNumberConfirm = 2131363325;
			
			public const int rowForDataPoints = 2131363326;
			
			public const int RVAvailablePPV = 2131363327;
			
			public const int RVAvailablePPVUnderline = 2131363328;
			
			public const int rvEmail = 2131363329;
			
			public const int rvMyEquipment = 2131363330;
			
			public const int RVScheduledPayments = 2131363331;
			
			public const int RVUpcomingPPV = 2131363332;
			
			public const int RVUpcomingPPVUnderline = 2131363333;
			
			public const int RVVmIndex = 2131363334;
			
			public const int RVVmMessages = 2131363335;
			
			public const int SchedPaymentContainer = 2131363336;
			
			public const int selectBar = 2131363337;
			
			public const int service_secure_plus_active_layout = 2131363338;
			
			public const int service_secure_plus_cta_button = 2131363339;
			
			public const int service_secure_plus_cta_label = 2131363340;
			
			public const int service_secure_plus_layout = 2131363341;
			
			public const int service_secure_plus_price_text = 2131363342;
			
			public const int setupAutoPayCTA = 2131363343;
			
			public const int spinnerMonth = 2131363344;
			
			public const int spinnerTime = 2131363345;
			
			public const int spnMovieRatingOptions = 2131363346;
			
			public const int spnSecurityQuestion1Options = 2131363347;
			
			public const int spnSecurityQuestion2Options = 2131363348;
			
			public const int spnTVRatingOptions = 2131363349;
			
			public const int subaccount_container = 2131363350;
			
			public const int subAccounts = 2131363351;
			
			public const int support_relativelayout = 2131363352;
			
			public const int swchAllowNsfw = 2131363353;
			
			public const int swchAllowUnrated = 2131363354;
			
			public const int switch_text_option = 2131363355;
			
			public const int Terms = 2131363356;
			
			public const int terms_webview = 2131363357;
			
			public const int text_appointment_date = 2131363358;
			
			public const int text_appointment_reason = 2131363359;
			
			public const int text_appointment_window = 2131363360;
			
			public const int text_service_location_address = 2131363361;
			
			public const int text_service_location_area = 2131363362;
			
			public const int text_setting_desc = 2131363363;
			
			public const int text_subaccount_name = 2131363364;
			
			public const int TextAlertsRecycler = 2131363365;
			
			public const int textViewCurrentDate = 2131363366;
			
			public const int textViewCurrentTimeValue = 2131363367;
			
			public const int textViewLimitData = 2131363368;
			
			public const int textViewMac = 2131363369;
			
			public const int textViewNoAppointments = 2131363370;
			
			public const int textViewRemainingData = 2131363371;
			
			public const int textViewUsedData = 2131363372;
			
			public const int thank_relativelayout = 2131363373;
			
			public const int thankmessage_textview = 2131363374;
			
			public const int toolbar = 2131363375;
			
			public const int toolbar_noicon = 2131363376;
			
			public const int totalBalanceText = 2131363377;
			
			public const int TransContainer = 2131363378;
			
			public const int tvBalanceChange = 2131363379;
			
			public const int tvChangePassword_ConfirmPassword = 2131363380;
			
			public const int tvChangePassword_NewPassword = 2131363381;
			
			public const int tvChangePassword_use_finger_print = 2131363382;
			
			public const int tvDownloadDescription = 2131363383;
			
			public const int tvDownloadSpeedValue = 2131363384;
			
			public const int tvMessage = 2131363385;
			
			public const int tvPaymentMethod = 2131363386;
			
			public const int tvServiceDescription = 2131363387;
			
			public const int tvStandAlone = 2131363388;
			
			public const int tvUploadDescription = 2131363389;
			
			public const int tvWithBasicPlus = 2131363390;
			
			public const int tvWithBroadcastBasic = 2131363391;
			
			public const int txtAccountBillingAddress = 2131363392;
			
			public const int txtAccountEmail = 2131363393;
			
			public const int txtAccountHomePhone = 2131363394;
			
			public const int txtAccountMobilePhone = 2131363395;
			
			public const int txtAccountNumber = 2131363396;
			
			public const int txtAccountOwnerName = 2131363397;
			
			public const int txtAccountServiceAddress = 2131363398;
			
			public const int txtAddEmailWarning = 2131363399;
			
			public const int txtAddLbl = 2131363400;
			
			public const int txtAddMsg = 2131363401;
			
			public const int TxtAvailablePPVEvents = 2131363402;
			
			public const int txtBillNoticeMsg = 2131363403;
			
			public const int txtBillsOverview = 2131363404;
			
			public const int txtDateTime = 2131363405;
			
			public const int txtEnrollMsg = 2131363406;
			
			public const int txtEnrollMsgAddy = 2131363407;
			
			public const int txtEnrollMsgPhone = 2131363408;
			
			public const int txtMsgLength = 2131363409;
			
			public const int txtNewEmailSuccessfulBox = 2131363410;
			
			public const int txtPaymentAmount = 2131363411;
			
			public const int txtPaymentMethod = 2131363412;
			
			public const int txtPhoneNumber = 2131363413;
			
			public const int txtReferenceNumber = 2131363414;
			
			public const int txtScheduledDate = 2131363415;
			
			public const int txtSecurityQuestion1Answer = 2131363416;
			
			public const int txtSecurityQuestion2Answer = 2131363417;
			
			public const int txtTOS = 2131363418;
			
			public const int TxtUpcomingPPVEvents = 2131363419;
			
			public const int txtWarning = 2131363420;
			
			public const int txtYouAreEnrolled = 2131363421;
			
			public const int view79 = 2131363422;
			
			public const int viewConfirm = 2131363423;
			
			public const int viewDataUsage = 2131363424;
			
			public const int viewLimitData = 2131363425;
			
			public const int viewMac = 2131363426;
			
			public const int viewMonthly = 2131363427;
			
			public const int viewplot = 2131363428;
			
			public const int viewRemainingData = 2131363429;
			
			public const int vmPlayerView = 2131363430;
			
			public const int vmSeekbar = 2131363431;
			
			public const int vwRVEmailsTopBar = 2131363432;
			
			public const int wbvSupportChat = 2131363433;
		}
	}
}
#pragma warning restore 1591
