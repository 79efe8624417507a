#pragma warning disable 1591

namespace SolraFen.Droid
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
			
			public const int cardio_number = 2131378000;
			
			public const int cardio_expiry = 2131378001;
			
			public const int cardio_scan = 2131378002;
		}
		
		public class Integer
		{
			
			public const int abc_config_activityDefaultDur = 2131427328;
			
			public const int abc_config_activityShortDur = 2131427329;
			
			public const int app_bar_elevation_anim_duration = 2131427330;
			
			public const int bottom_sheet_slide_duration = 2131427331;
			
			public const int cancel_button_image_alpha = 2131427332;
			
			public const int config_tooltipAnimTime = 2131427333;
			
			public const int design_snackbar_text_max_lines = 2131427334;
			
			public const int design_tab_indicator_anim_duration_ms = 2131427335;
			
			public const int google_play_services_version = 2131427336;
			
			public const int hide_password_duration = 2131427337;
			
			public const int mtrl_btn_anim_delay_ms = 2131427338;
			
			public const int mtrl_btn_anim_duration_ms = 2131427339;
			
			public const int mtrl_chip_anim_duration = 2131427340;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427341;
			
			public const int show_password_duration = 2131427342;
			
			public const int status_bar_notification_info_maxnum = 2131427343;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Interpolator
		{
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;
			
			public const int fast_out_slow_in = 2131492870;
			
			public const int mtrl_fast_out_linear_in = 2131492871;
			
			public const int mtrl_fast_out_slow_in = 2131492872;
			
			public const int mtrl_linear = 2131492873;
			
			public const int mtrl_linear_out_slow_in = 2131492874;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public class Layout
		{
			
			public const int abc_action_bar_title_item = 2131558400;
			
			public const int abc_action_bar_up_container = 2131558401;
			
			public const int abc_action_menu_item_layout = 2131558402;
			
			public const int abc_action_menu_layout = 2131558403;
			
			public const int abc_action_mode_bar = 2131558404;
			
			public const int abc_action_mode_close_item_material = 2131558405;
			
			public const int abc_activity_chooser_view = 2131558406;
			
			public const int abc_activity_chooser_view_list_item = 2131558407;
			
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			
			public const int abc_alert_dialog_material = 2131558409;
			
			public const int abc_alert_dialog_title_material = 2131558410;
			
			public const int abc_cascading_menu_item_layout = 2131558411;
			
			public const int abc_dialog_title_material = 2131558412;
			
			public const int abc_expanded_menu_layout = 2131558413;
			
			public const int abc_list_menu_item_checkbox = 2131558414;
			
			public const int abc_list_menu_item_icon = 2131558415;
			
			public const int abc_list_menu_item_layout = 2131558416;
			
			public const int abc_list_menu_item_radio = 2131558417;
			
			public const int abc_popup_menu_header_item_layout = 2131558418;
			
			public const int abc_popup_menu_item_layout = 2131558419;
			
			public const int abc_screen_content_include = 2131558420;
			
			public const int abc_screen_simple = 2131558421;
			
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			
			public const int abc_screen_toolbar = 2131558423;
			
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			
			public const int abc_search_view = 2131558425;
			
			public const int abc_select_dialog_material = 2131558426;
			
			public const int abc_tooltip = 2131558427;
			
			public const int activity_appointment_reschedule = 2131558428;
			
			public const int activity_appointment_reschedule_confirm = 2131558429;
			
			public const int activity_appointments_list = 2131558430;
			
			public const int activity_change_password = 2131558431;
			
			public const int activity_create_mop = 2131558432;
			
			public const int activity_create_subaccount = 2131558433;
			
			public const int activity_dashboard = 2131558434;
			
			public const int activity_dialog = 2131558435;
			
			public const int activity_edit_account = 2131558436;
			
			public const int activity_edit_subaccount = 2131558437;
			
			public const int activity_internet_data_usage = 2131558438;
			
			public const int activity_internet_secureplus = 2131558439;
			
			public const int activity_internet_service = 2131558440;
			
			public const int activity_internet_upgrade = 2131558441;
			
			public const int activity_main = 2131558442;
			
			public const int activity_manage_autopay = 2131558443;
			
			public const int activity_manage_mop = 2131558444;
			
			public const int activity_manage_textalerts = 2131558445;
			
			public const int activity_myequipment = 2131558446;
			
			public const int activity_paperless_billing = 2131558447;
			
			public const int activity_payment_confirm = 2131558448;
			
			public const int activity_payment_details = 2131558449;
			
			public const int activity_payment_entry = 2131558450;
			
			public const int activity_payment_review = 2131558451;
			
			public const int activity_ppv_details = 2131558452;
			
			public const int activity_ppv_index = 2131558453;
			
			public const int activity_scheduled_payments = 2131558454;
			
			public const int activity_service_location_details = 2131558455;
			
			public const int activity_service_locations = 2131558456;
			
			public const int activity_vm_index = 2131558457;
			
			public const int activity_vm_messages = 2131558458;
			
			public const int activity_vm_settings = 2131558459;
			
			public const int activity_welcomescreen1 = 2131558460;
			
			public const int activity_welcomescreen2 = 2131558461;
			
			public const int activity_welcomescreen3 = 2131558462;
			
			public const int activity_welcomescreen4 = 2131558463;
			
			public const int browser_actions_context_menu_page = 2131558464;
			
			public const int browser_actions_context_menu_row = 2131558465;
			
			public const int cell_bill_history = 2131558466;
			
			public const int cell_bill_payment_details = 2131558467;
			
			public const int cell_myequipment = 2131558468;
			
			public const int cell_paperless_email = 2131558469;
			
			public const int cell_ppv_available = 2131558470;
			
			public const int cell_ppv_upcoming = 2131558471;
			
			public const int cell_scheduled_payments = 2131558472;
			
			public const int cell_three_col_payment = 2131558473;
			
			public const int cell_vm_box = 2131558474;
			
			public const int cell_vm_message = 2131558475;
			
			public const int com_facebook_activity_layout = 2131558476;
			
			public const int com_facebook_device_auth_dialog_fragment = 2131558477;
			
			public const int com_facebook_login_fragment = 2131558478;
			
			public const int com_facebook_smart_device_dialog_fragment = 2131558479;
			
			public const int com_facebook_tooltip_bubble = 2131558480;
			
			public const int custom_dialog = 2131558481;
			
			public const int design_bottom_navigation_item = 2131558482;
			
			public const int design_bottom_sheet_dialog = 2131558483;
			
			public const int design_layout_snackbar = 2131558484;
			
			public const int design_layout_snackbar_include = 2131558485;
			
			public const int design_layout_tab_icon = 2131558486;
			
			public const int design_layout_tab_text = 2131558487;
			
			public const int design_menu_item_action_area = 2131558488;
			
			public const int design_navigation_item = 2131558489;
			
			public const int design_navigation_item_header = 2131558490;
			
			public const int design_navigation_item_separator = 2131558491;
			
			public const int design_navigation_item_subheader = 2131558492;
			
			public const int design_navigation_menu = 2131558493;
			
			public const int design_navigation_menu_item = 2131558494;
			
			public const int design_text_input_password_icon = 2131558495;
			
			public const int dialog_scanning_for_fingerprint = 2131558496;
			
			public const int fragment_bill_current = 2131558497;
			
			public const int fragment_bill_dashboard = 2131558498;
			
			public const int fragment_bill_history = 2131558499;
			
			public const int fragment_home = 2131558500;
			
			public const int fragment_myaccount = 2131558501;
			
			public const int fragment_support = 2131558502;
			
			public const int include_parental_controls_input = 2131558503;
			
			public const int item_appointment_details = 2131558504;
			
			public const int item_internet_service_rates = 2131558505;
			
			public const int item_internet_service_upgrade = 2131558506;
			
			public const int item_manage_mop = 2131558507;
			
			public const int item_manage_textalerts_input = 2131558508;
			
			public const int item_myaccount_navigation = 2131558509;
			
			public const int item_myaccount_subaccount = 2131558510;
			
			public const int item_navigation_drawer = 2131558511;
			
			public const int item_service_location = 2131558512;
			
			public const int loading = 2131558513;
			
			public const int login = 2131558514;
			
			public const int messenger_button_send_blue_large = 2131558515;
			
			public const int messenger_button_send_blue_round = 2131558516;
			
			public const int messenger_button_send_blue_small = 2131558517;
			
			public const int messenger_button_send_white_large = 2131558518;
			
			public const int messenger_button_send_white_round = 2131558519;
			
			public const int messenger_button_send_white_small = 2131558520;
			
			public const int mtrl_layout_snackbar = 2131558521;
			
			public const int mtrl_layout_snackbar_include = 2131558522;
			
			public const int notification_action = 2131558523;
			
			public const int notification_action_tombstone = 2131558524;
			
			public const int notification_media_action = 2131558525;
			
			public const int notification_media_cancel_action = 2131558526;
			
			public const int notification_template_big_media = 2131558527;
			
			public const int notification_template_big_media_custom = 2131558528;
			
			public const int notification_template_big_media_narrow = 2131558529;
			
			public const int notification_template_big_media_narrow_custom = 2131558530;
			
			public const int notification_template_custom_big = 2131558531;
			
			public const int notification_template_icon_group = 2131558532;
			
			public const int notification_template_lines_media = 2131558533;
			
			public const int notification_template_media = 2131558534;
			
			public const int notification_template_media_custom = 2131558535;
			
			public const int notification_template_part_chronometer = 2131558536;
			
			public const int notification_template_part_time = 2131558537;
			
			public const int notifications = 2131558538;
			
			public const int select_dialog_item_material = 2131558539;
			
			public const int select_dialog_multichoice_material = 2131558540;
			
			public const int select_dialog_singlechoice_material = 2131558541;
			
			public const int spinner_item_dropdown = 2131558542;
			
			public const int spinner_item_hint = 2131558543;
			
			public const int spinner_textfield = 2131558544;
			
			public const int support_chat = 2131558545;
			
			public const int support_simple_spinner_dropdown_item = 2131558546;
			
			public const int tabs_top_navigation = 2131558547;
			
			public const int toolbar_back = 2131558548;
			
			public const int toolbar_dashboard = 2131558549;
			
			public const int toolbar_personalized_login = 2131558550;
			
			public const int activity_addpayment = 2131558700;
			
			public const int activity_appointmentreschedule = 2131558701;
			
			public const int activity_create_sub_account = 2131558702;
			
			public const int activity_internetdatausage = 2131558703;
			
			public const int activity_my_equipment = 2131558704;
			
			public const int activity_payment_manage_autopay = 2131558705;
			
			public const int activity_scheduledpayments = 2131558706;
			
			public const int activity_supportchat = 2131558707;
			
			public const int activity_vmsettings = 2131558708;
			
			public const int activity_voicemailindex = 2131558709;
			
			public const int activity_voicemailmessages = 2131558710;
			
			public const int activitydashboard = 2131558711;
			
			public const int activitynotification = 2131558712;
			
			public const int adapter_appointments_details = 2131558713;
			
			public const int adapter_managetextalerts = 2131558714;
			
			public const int adapter_servicelocation = 2131558715;
			
			public const int adapter_subaccount = 2131558716;
			
			public const int bill_fragment_bill_overview = 2131558717;
			
			public const int BillCurrentFragment = 2131558718;
			
			public const int dashboard_home = 2131558719;
			
			public const int defaultspinner_item = 2131558720;
			
			public const int fragment_manage_text_alerts = 2131558721;
			
			public const int fragment_my_account = 2131558722;
			
			public const int internet_rates_item = 2131558723;
			
			public const int internet_up_down_upgrade_item = 2131558724;
			
			public const int InternetSecurePlus = 2131558725;
			
			public const int manage_mop_layout = 2131558726;
			
			public const int PaymentEntry = 2131558727;
			
			public const int profile_navigation_item = 2131558728;
			
			public const int ScheduledPaymentsTableRow = 2131558729;
			
			public const int SideMenu_row = 2131558730;
			
			public const int simple_spinner_default_item = 2131558731;
			
			public const int spinner_custom_layout = 2131558732;
			
			public const int spinner_dropdown_item = 2131558733;
			
			public const int spinner_item = 2131558734;
			
			public const int spinner_item_layout = 2131558735;
			
			public const int SpinnerItem = 2131558736;
			
			public const int SpinnerItemDropdown = 2131558737;
			
			public const int ThreeColRVAdapterViewHolder = 2131558738;
			
			public const int UpcomingPPVEventRowView = 2131558739;
			
			public const int view_sorting_spinner_item = 2131558740;
			
			public const int VoiceMailIndexItem = 2131558741;
			
			public const int VoiceMailMessageItem = 2131558742;
			
			public const int welcome_screen = 2131558743;
			
			public const int welcome_screen_1 = 2131558744;
			
			public const int welcome_screen_2 = 2131558745;
			
			public const int welcome_screen_3 = 2131558746;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			public const int dashboard_bottom_menu = 2131623936;
			
			public const int dashboard_top_menu = 2131623937;
			
			public const int dashboardmenu = 2131623950;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Mipmap
		{
			
			public const int ic_launcher = 2131689472;
			
			public const int ic_launcher_circle = 2131689473;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class String
		{
			
			public const int mop_add = 2131756800;
			
			public const int mop_remove = 2131756801;
			
			public const int mop_autopay = 2131756802;
			
			public const int mop_card_hint = 2131756803;
			
			public const int mop_nickname_hint = 2131756804;
			
			public const int mop_routing_hint = 2131756805;
			
			public const int mop_routing_confirm_hint = 2131756806;
			
			public const int mop_account_hint = 2131756807;
			
			public const int mop_account_confirm_hint = 2131756808;
			
			public const int mop_cancel = 2131756809;
			
			public const int paperless_unenroll = 2131756810;
			
			public const int paperless_new_email = 2131756811;
			
			public const int paperless_enroll = 2131756812;
			
			public const int paperless_phone = 2131756813;
			
			public const int paperless_add_msg = 2131756814;
			
			public const int paperless_add_lbl = 2131756815;
			
			public const int paperless_add_email = 2131756816;
			
			public const int paperless_notice = 2131756817;
			
			public const int paperless_tos = 2131756818;
			
			public const int paperless_tos_enroll = 2131756819;
			
			public const int paperless_pending = 2131756820;
			
			public const int abc_action_bar_home_description = 2131755008;
			
			public const int abc_action_bar_up_description = 2131755009;
			
			public const int abc_action_menu_overflow_description = 2131755010;
			
			public const int abc_action_mode_done = 2131755011;
			
			public const int abc_activity_chooser_view_see_all = 2131755012;
			
			public const int abc_activitychooserview_choose_application = 2131755013;
			
			public const int abc_capital_off = 2131755014;
			
			public const int abc_capital_on = 2131755015;
			
			public const int abc_menu_alt_shortcut_label = 2131755016;
			
			public const int abc_menu_ctrl_shortcut_label = 2131755017;
			
			public const int abc_menu_delete_shortcut_label = 2131755018;
			
			public const int abc_menu_enter_shortcut_label = 2131755019;
			
			public const int abc_menu_function_shortcut_label = 2131755020;
			
			public const int abc_menu_meta_shortcut_label = 2131755021;
			
			public const int abc_menu_shift_shortcut_label = 2131755022;
			
			public const int abc_menu_space_shortcut_label = 2131755023;
			
			public const int abc_menu_sym_shortcut_label = 2131755024;
			
			public const int abc_prepend_shortcut_label = 2131755025;
			
			public const int abc_search_hint = 2131755026;
			
			public const int abc_searchview_description_clear = 2131755027;
			
			public const int abc_searchview_description_query = 2131755028;
			
			public const int abc_searchview_description_search = 2131755029;
			
			public const int abc_searchview_description_submit = 2131755030;
			
			public const int abc_searchview_description_voice = 2131755031;
			
			public const int abc_shareactionprovider_share_with = 2131755032;
			
			public const int abc_shareactionprovider_share_with_application = 2131755033;
			
			public const int abc_toolbar_collapse_description = 2131755034;
			
			public const int app_description = 2131755035;
			
			public const int app_name = 2131755036;
			
			public const int appbar_scrolling_view_behavior = 2131755037;
			
			public const int appt_notice = 2131755038;
			
			public const int authentication_failed_message = 2131755039;
			
			public const int bottom_sheet_behavior = 2131755040;
			
			public const int change_password_requirements = 2131755041;
			
			public const int account_cancel = 2131756400;
			
			public const int account_update = 2131756401;
			
			public const int account_add = 2131756402;
			
			public const int account_allow_unrated = 2131756403;
			
			public const int account_allow_nsfw = 2131756404;
			
			public const int account_use_fingerprint = 2131756405;
			
			public const int my_equipment_restart = 2131756406;
			
			public const int character_counter_content_description = 2131755042;
			
			public const int character_counter_pattern = 2131755043;
			
			public const int com_crashlytics_android_build_id = 2131755044;
			
			public const int com_facebook_device_auth_instructions = 2131755045;
			
			public const int com_facebook_image_download_unknown_error = 2131755046;
			
			public const int com_facebook_internet_permission_error_message = 2131755047;
			
			public const int com_facebook_internet_permission_error_title = 2131755048;
			
			public const int com_facebook_like_button_liked = 2131755049;
			
			public const int com_facebook_like_button_not_liked = 2131755050;
			
			public const int com_facebook_loading = 2131755051;
			
			public const int com_facebook_loginview_cancel_action = 2131755052;
			
			public const int com_facebook_loginview_log_in_button = 2131755053;
			
			public const int com_facebook_loginview_log_in_button_continue = 2131755054;
			
			public const int com_facebook_loginview_log_in_button_long = 2131755055;
			
			public const int com_facebook_loginview_log_out_action = 2131755056;
			
			public const int com_facebook_loginview_log_out_button = 2131755057;
			
			public const int com_facebook_loginview_logged_in_as = 2131755058;
			
			public const int com_facebook_loginview_logged_in_using_facebook = 2131755059;
			
			public const int com_facebook_send_button_text = 2131755060;
			
			public const int com_facebook_share_button_text = 2131755061;
			
			public const int com_facebook_smart_device_instructions = 2131755062;
			
			public const int com_facebook_smart_device_instructions_or = 2131755063;
			
			public const int com_facebook_smart_login_confirmation_cancel = 2131755064;
			
			public const int com_facebook_smart_login_confirmation_continue_as = 2131755065;
			
			public const int com_facebook_smart_login_confirmation_title = 2131755066;
			
			public const int com_facebook_tooltip_default = 2131755067;
			
			public const int common_google_play_services_enable_button = 2131755068;
			
			public const int common_google_play_services_enable_text = 2131755069;
			
			public const int common_google_play_services_enable_title = 2131755070;
			
			public const int common_google_play_services_install_button = 2131755071;
			
			public const int common_google_play_services_install_text = 2131755072;
			
			public const int common_google_play_services_install_title = 2131755073;
			
			public const int common_google_play_services_notification_channel_name = 2131755074;
			
			public const int common_google_play_services_notification_ticker = 2131755075;
			
			public const int common_google_play_services_unknown_issue = 2131755076;
			
			public const int common_google_play_services_unsupported_text = 2131755077;
			
			public const int common_google_play_services_update_button = 2131755078;
			
			public const int common_google_play_services_update_text = 2131755079;
			
			public const int common_google_play_services_update_title = 2131755080;
			
			public const int common_google_play_services_updating_text = 2131755081;
			
			public const int common_google_play_services_wear_update_text = 2131755082;
			
			public const int common_open_on_phone = 2131755083;
			
			public const int common_signin_button_text = 2131755084;
			
			public const int common_signin_button_text_long = 2131755085;
			
			public const int company_name = 2131755086;
			
			public const int copy_toast_msg = 2131755087;
			
			public const int create_subaccount_intro = 2131755088;
			
			public const int data_usage_notice = 2131755089;
			
			public const int default_web_client_id = 2131755090;
			
			public const int drawer_close = 2131755091;
			
			public const int drawer_open = 2131755092;
			
			public const int fab_transformation_scrim_behavior = 2131755093;
			
			public const int fab_transformation_sheet_behavior = 2131755094;
			
			public const int facebook_app_id = 2131755095;
			
			public const int fallback_menu_item_copy_link = 2131755096;
			
			public const int fallback_menu_item_open_in_browser = 2131755097;
			
			public const int fallback_menu_item_share_link = 2131755098;
			
			public const int fb_login_protocol_scheme = 2131755099;
			
			public const int fcm_fallback_notification_channel_label = 2131755100;
			
			public const int fingerprint_description = 2131755101;
			
			public const int fingerprint_hint = 2131755102;
			
			public const int fingerprint_not_recognized = 2131755103;
			
			public const int fingerprint_success = 2131755104;
			
			public const int firebase_database_url = 2131755105;
			
			public const int forgot_password = 2131755106;
			
			public const int forgot_username = 2131755107;
			
			public const int gcm_defaultSenderId = 2131755108;
			
			public const int google_api_key = 2131755109;
			
			public const int google_app_id = 2131755110;
			
			public const int google_crash_reporting_api_key = 2131755111;
			
			public const int google_storage_bucket = 2131755112;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131755113;
			
			public const int hint_description = 2131755114;
			
			public const int internet_service_contact_error = 2131755115;
			
			public const int internet_service_order_contact = 2131755116;
			
			public const int internet_upgrade_bill_msg = 2131755117;
			
			public const int keyguard_disabled = 2131755118;
			
			public const int manage_autopay_not_enrolled = 2131755119;
			
			public const int bill_make_payment = 2131756000;
			
			public const int bill_download = 2131756001;
			
			public const int bill_details = 2131756002;
			
			public const int payment_eyebrow = 2131756003;
			
			public const int payment_autopay_on = 2131756004;
			
			public const int payment_setup_autopay = 2131756005;
			
			public const int payment_amount_hint = 2131756006;
			
			public const int payment_next = 2131756007;
			
			public const int payment_cancel = 2131756008;
			
			public const int payment_terms = 2131756009;
			
			public const int payment_submit = 2131756010;
			
			public const int payment_dashboard = 2131756011;
			
			public const int scheduled_new = 2131756012;
			
			public const int scheduled_remove = 2131756013;
			
			public const int autopay_make_payment = 2131756014;
			
			public const int autopay_remove = 2131756015;
			
			public const int messenger_send_button_text = 2131755120;
			
			public const int missing_fingerprint_permissions = 2131755121;
			
			public const int missing_fingerprint_scanner = 2131755122;
			
			public const int mtnBg = 2131755123;
			
			public const int mtrl_chip_close_icon_content_description = 2131755124;
			
			public const int new_fingerprint_enrolled_description = 2131755125;
			
			public const int paperless_enroll_msg = 2131755126;
			
			public const int paperless_warning = 2131755127;
			
			public const int password_description = 2131755128;
			
			public const int password_toggle_content_description = 2131755129;
			
			public const int path_password_eye = 2131755130;
			
			public const int path_password_eye_mask_strike_through = 2131755131;
			
			public const int path_password_eye_mask_visible = 2131755132;
			
			public const int path_password_strike_through = 2131755133;
			
			public const int project_id = 2131755134;
			
			public const int register_fingerprint = 2131755135;
			
			public const int scan_cancelled_by_user = 2131755136;
			
			public const int scan_fingerprint_in_progress = 2131755137;
			
			public const int scan_fingerprint_not_available = 2131755138;
			
			public const int scan_fingerprint_ready = 2131755139;
			
			public const int scan_fingerprint_start = 2131755140;
			
			public const int scan_fingerprint_stop = 2131755141;
			
			public const int scan_fingerprint_try_again = 2131755142;
			
			public const int search_menu_title = 2131755143;
			
			public const int secure_lock_not_setup = 2131755144;
			
			public const int service_location_intro = 2131755145;
			
			public const int sign_in_text = 2131755146;
			
			public const int skip = 2131755147;
			
			public const int skip2 = 2131755148;
			
			public const int status_bar_notification_info_overflow = 2131755149;
			
			public const int submit_agreement = 2131755150;
			
			public const int support_center = 2131755151;
			
			public const int support_chat = 2131755152;
			
			public const int support_intro = 2131755153;
			
			public const int support_phone = 2131755154;
			
			public const int support_ticket = 2131755155;
			
			public const int tagmanager_preview_dialog_button = 2131755156;
			
			public const int tagmanager_preview_dialog_message = 2131755157;
			
			public const int tagmanager_preview_dialog_title = 2131755158;
			
			public const int txtRegisterLink = 2131755159;
			
			public const int version_number = 2131755160;
			
			public const int welcomebody1 = 2131755161;
			
			public const int welcomebody2 = 2131755162;
			
			public const int welcomebody3 = 2131755163;
			
			public const int welcomebody4 = 2131755164;
			
			public const int welcometitle1 = 2131755165;
			
			public const int welcometitle2 = 2131755166;
			
			public const int welcometitle3 = 2131755167;
			
			public const int welcometitle4 = 2131755168;
			
			public const int close_drawer = 2131755300;
			
			public const int open_drawer = 2131755301;
			
			public const int welcome_continue = 2131755302;
			
			public const int welcome_get_started = 2131755303;
			
			public const int login_username_hint = 2131755304;
			
			public const int login_password_hint = 2131755305;
			
			public const int login_remember_username = 2131755306;
			
			public const int login_fingerprint = 2131755307;
			public const int appt_list_empty = 2131756501;
			public const int appt_cancel = 2131756502;
			public const int appt_reschedule = 2131756503;
			public const int appt_date_hint = 2131756504;
			public const int appt_no_times = 2131756505;
			public const int appt_continue = 2131756506;
			public const int appt_confirm = 2131756507;
			public const int appt_pick_other = 2131756508;
			public const int appt_cancel_reschedule = 2131756509;
			public const int map_it = 2131756510;
			
			public const int vm_settings = 2131756308;
			
			public const int vm_no_messages = 2131756309;
			
			public const int vm_load = 2131756310;
			
			public const int vm_delete = 2131756311;
			
			public const int vm_rewind = 2131756312;
			
			public const int vm_forward = 2131756313;
			
			public const int vm_timer_divider = 2131756314;
			
			public const int vm_manage_features = 2131756315;
			
			public const int ppv_upcoming = 2131756316;
			
			public const int ppv_available = 2131756317;
			
			public const int ppv_none = 2131756318;
			
			public const int ppv_order_now = 2131756319;
			
			public const int ppv_order = 2131756320;
			
			public const int sign_out = 2131755900;
			
			public const int tab_home = 2131755901;
			
			public const int tab_bills = 2131755902;
			
			public const int tab_my_account = 2131755903;
			
			public const int tab_support = 2131755904;
			
			public const int notifications_title = 2131755905;
			
			public const int home_view_bill = 2131755906;
			
			public const int home_make_payment = 2131755907;
			
			public const int home_biometrics = 2131755908;
			
			public const int home_internet = 2131755909;
			
			public const int home_phone = 2131755910;
			
			public const int home_tv = 2131755911;
			
			public const int fingerprint_cancel = 2131755912;
			
			public const int internet_data_usage = 2131756208;
			
			public const int internet_order_now = 2131756209;
			
			public const int internet_cancel = 2131756210;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Animation
		{
			
			public const int slide_in = 2130771968;
			
			public const int slide_out = 2130771969;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public partial class Array
		{
			
			public const int accountTypes = 2130903040;
			
			public const int BillTabs = 2130903041;
			
			public const int cCMonths = 2130903042;
			
			public const int expMonths = 2130903043;
			
			public const int paymentMethods = 2130903044;
			
			public const int side_menu_items = 2130903045;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public partial class Color
		{
			
			public const int brcolor_grayBackground = 2131034112;
			
			public const int homefiblue = 2131034113;
			
			public const int pagebackgroundfill = 2131034114;
			
			public const int white_background_color = 2131034115;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			public const int margin_left_and_right = 2131099648;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			public const int bureau_table_row_even = 2131230720;
			
			public const int bureau_table_row_odd = 2131230721;
			
			public const int createaccount_card_security_code = 2131230722;
			
			public const int HamburgerMenu = 2131230723;
			
			public const int HamburgerMenuDark = 2131230724;
			
			public const int HomeFiLogoMobile = 2131230725;
			
			public const int HomeFiLogoMobile_PageBackground = 2131230726;
			
			public const int icon_my_account_account = 2131230727;
			
			public const int icon_my_account_change_password = 2131230728;
			
			public const int icon_my_account_text_alert = 2131230729;
			
			public const int Notification = 2131230730;
			
			public const int NotificationDark = 2131230731;
			
			public const int NotificationDarkFilled = 2131230732;
			
			public const int NotificationFilled = 2131230733;
			
			public const int pause = 2131230734;
			
			public const int play = 2131230735;
			
			public const int round_bottom_border = 2131230736;
			
			public const int voicemailitem_active = 2131230737;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Font
		{
			
			public const int bacondogs = 2131296256;
			
			public const int bacondogs_bold = 2131296257;
			
			static Font()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Font()
			{
			}
		}
		
		public partial class Style
		{
			
			public const int DialogTheme = 2131886080;
			
			public const int MasterDetailTheme = 2131886081;
			
			public const int SplashTheme = 2131886082;
			
			public const int WelcomeScreenTheme = 2131886083;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
