#pragma warning disable 1591

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public partial class Resource
	{
		
		public partial class String
		{
			
			public const int abc_action_bar_home_description = 2131492887;
			
			public const int abc_action_bar_home_description_format = 2131492888;
			
			public const int abc_action_bar_home_subtitle_description_format = 2131492889;
			
			public const int abc_action_bar_up_description = 2131492890;
			
			public const int abc_action_menu_overflow_description = 2131492891;
			
			public const int abc_action_mode_done = 2131492892;
			
			public const int abc_activity_chooser_view_see_all = 2131492893;
			
			public const int abc_activitychooserview_choose_application = 2131492894;
			
			public const int abc_capital_off = 2131492895;
			
			public const int abc_capital_on = 2131492896;
			
			public const int abc_font_family_body_1_material = 2131492908;
			
			public const int abc_font_family_body_2_material = 2131492909;
			
			public const int abc_font_family_button_material = 2131492910;
			
			public const int abc_font_family_caption_material = 2131492911;
			
			public const int abc_font_family_display_1_material = 2131492912;
			
			public const int abc_font_family_display_2_material = 2131492913;
			
			public const int abc_font_family_display_3_material = 2131492914;
			
			public const int abc_font_family_display_4_material = 2131492915;
			
			public const int abc_font_family_headline_material = 2131492916;
			
			public const int abc_font_family_menu_material = 2131492917;
			
			public const int abc_font_family_subhead_material = 2131492918;
			
			public const int abc_font_family_title_material = 2131492919;
			
			public const int abc_search_hint = 2131492897;
			
			public const int abc_searchview_description_clear = 2131492898;
			
			public const int abc_searchview_description_query = 2131492899;
			
			public const int abc_searchview_description_search = 2131492900;
			
			public const int abc_searchview_description_submit = 2131492901;
			
			public const int abc_searchview_description_voice = 2131492902;
			
			public const int abc_shareactionprovider_share_with = 2131492903;
			
			public const int abc_shareactionprovider_share_with_application = 2131492904;
			
			public const int abc_toolbar_collapse_description = 2131492905;
			
			public const int action_match_case = 2131492932;
			
			public const int action_whole_word = 2131492933;
			
			public const int @add = 2131492934;
			
			public const int add_image_wait = 2131492935;
			
			public const int add_pdf_wait = 2131492936;
			
			public const int all_pages = 2131493523;
			
			public const int android_test_canceled = 2131493428;
			
			public const int android_test_item_unavailable = 2131493430;
			
			public const int android_test_purchased = 2131493429;
			
			public const int android_test_refunded = 2131493431;
			
			public const int annot_caret = 2131492937;
			
			public const int annot_circle = 2131492938;
			
			public const int annot_free_text = 2131492939;
			
			public const int annot_highlight = 2131492940;
			
			public const int annot_ink = 2131492941;
			
			public const int annot_line = 2131492942;
			
			public const int annot_link = 2131492943;
			
			public const int annot_misc = 2131492944;
			
			public const int annot_polygon = 2131492945;
			
			public const int annot_polyline = 2131492946;
			
			public const int annot_square = 2131492947;
			
			public const int annot_squiggly = 2131492948;
			
			public const int annot_stamp = 2131492949;
			
			public const int annot_strikeout = 2131492950;
			
			public const int annot_text = 2131492951;
			
			public const int annot_underline = 2131492952;
			
			public const int app_name = 2131492928;
			
			public const int app_successfully_updated = 2131493450;
			
			public const int appbar_scrolling_view_behavior = 2131492864;
			
			public const int are_you_sure_to_delete = 2131493508;
			
			public const int back = 2131493517;
			
			public const int billing_not_supported_message = 2131493407;
			
			public const int billing_not_supported_title = 2131493406;
			
			public const int bookmarks = 2131493473;
			
			public const int bookmarks_confirm_delete = 2131493477;
			
			public const int bottom_sheet_behavior = 2131492865;
			
			public const int button_buy = 2131493351;
			
			public const int button_buy_issue = 2131493341;
			
			public const int button_cancel = 2131493338;
			
			public const int button_change_language = 2131493391;
			
			public const int button_continue_guest = 2131493299;
			
			public const int button_delete = 2131493340;
			
			public const int button_description = 2131493337;
			
			public const int button_download = 2131493339;
			
			public const int button_edit_note = 2131493392;
			
			public const int button_forgot_password = 2131493306;
			
			public const int button_help_popup = 2131493388;
			
			public const int button_login = 2131493296;
			
			public const int button_login_facebook = 2131493297;
			
			public const int button_login_popup = 2131493389;
			
			public const int button_logout_popup = 2131493390;
			
			public const int button_next = 2131493320;
			
			public const int button_open = 2131493350;
			
			public const int button_preview = 2131493443;
			
			public const int button_register = 2131493298;
			
			public const int button_restore_purchases = 2131493387;
			
			public const int button_settings = 2131493386;
			
			public const int button_subscribe_for_free = 2131493346;
			
			public const int button_subscribe_for_months = 2131493347;
			
			public const int button_text_view = 2131493385;
			
			public const int button_toc = 2131493445;
			
			public const int button_yes = 2131493352;
			
			public const int buy = 2131493415;
			
			public const int buy_for = 2131493448;
			
			public const int cancel = 2131492953;
			
			public const int cannot_connect_message = 2131493411;
			
			public const int cannot_connect_title = 2131493410;
			
			public const int change_theme = 2131493510;
			
			public const int character_counter_pattern = 2131492866;
			
			public const int cleanup_application = 2131493513;
			
			public const int clear = 2131492954;
			
			public const int click_here_to_enable_clipping_tool = 2131493516;
			
			public const int com_mixpanel_android_close = 2131492920;
			
			public const int com_mixpanel_android_done = 2131492921;
			
			public const int com_mixpanel_android_exit = 2131492922;
			
			public const int com_mixpanel_android_logo = 2131492923;
			
			public const int com_mixpanel_android_next = 2131492924;
			
			public const int com_mixpanel_android_notification_image = 2131492925;
			
			public const int com_mixpanel_android_previous = 2131492926;
			
			public const int common_google_play_services_enable_button = 2131492867;
			
			public const int common_google_play_services_enable_text = 2131492868;
			
			public const int common_google_play_services_enable_title = 2131492869;
			
			public const int common_google_play_services_install_button = 2131492870;
			
			public const int common_google_play_services_install_text_phone = 2131492871;
			
			public const int common_google_play_services_install_text_tablet = 2131492872;
			
			public const int common_google_play_services_install_title = 2131492873;
			
			public const int common_google_play_services_notification_ticker = 2131492874;
			
			public const int common_google_play_services_unknown_issue = 2131492886;
			
			public const int common_google_play_services_unsupported_text = 2131492875;
			
			public const int common_google_play_services_unsupported_title = 2131492876;
			
			public const int common_google_play_services_update_button = 2131492877;
			
			public const int common_google_play_services_update_text = 2131492878;
			
			public const int common_google_play_services_update_title = 2131492879;
			
			public const int common_google_play_services_updating_text = 2131492880;
			
			public const int common_google_play_services_updating_title = 2131492881;
			
			public const int common_google_play_services_wear_update_text = 2131492882;
			
			public const int common_open_on_phone = 2131492883;
			
			public const int common_signin_button_text = 2131492884;
			
			public const int common_signin_button_text_long = 2131492885;
			
			public const int controls_annotation_dialog_author = 2131492955;
			
			public const int controls_annotation_dialog_empty = 2131492956;
			
			public const int controls_annotation_dialog_listview_imageview_icon_description = 2131492957;
			
			public const int controls_annotation_dialog_loading = 2131492958;
			
			public const int controls_annotation_dialog_page = 2131492959;
			
			public const int controls_annotation_toolbar_btn_description_close = 2131492960;
			
			public const int controls_annotation_toolbar_btn_description_more = 2131492961;
			
			public const int controls_annotation_toolbar_btn_description_redo = 2131492962;
			
			public const int controls_annotation_toolbar_btn_description_undo = 2131492963;
			
			public const int controls_annotation_toolbar_tool_description_arrow = 2131492964;
			
			public const int controls_annotation_toolbar_tool_description_eraser = 2131492965;
			
			public const int controls_annotation_toolbar_tool_description_freehand = 2131492966;
			
			public const int controls_annotation_toolbar_tool_description_freetext = 2131492967;
			
			public const int controls_annotation_toolbar_tool_description_line = 2131492968;
			
			public const int controls_annotation_toolbar_tool_description_oval = 2131492969;
			
			public const int controls_annotation_toolbar_tool_description_pan = 2131492970;
			
			public const int controls_annotation_toolbar_tool_description_rectangle = 2131492971;
			
			public const int controls_annotation_toolbar_tool_description_signature = 2131492972;
			
			public const int controls_annotation_toolbar_tool_description_stickynote = 2131492973;
			
			public const int controls_annotation_toolbar_tool_description_text_highlight = 2131492974;
			
			public const int controls_annotation_toolbar_tool_description_text_squiggly = 2131492975;
			
			public const int controls_annotation_toolbar_tool_description_text_strikeout = 2131492976;
			
			public const int controls_annotation_toolbar_tool_description_text_underline = 2131492977;
			
			public const int controls_bookmark_dialog_default_empty_title = 2131492978;
			
			public const int controls_bookmark_dialog_default_title = 2131492979;
			
			public const int controls_bookmark_dialog_delete_all_message = 2131492980;
			
			public const int controls_bookmark_dialog_empty = 2131492981;
			
			public const int controls_misc_delete = 2131492982;
			
			public const int controls_misc_delete_all = 2131492983;
			
			public const int controls_misc_delete_all_annotations = 2131493248;
			
			public const int controls_misc_delete_all_bookmarks = 2131493249;
			
			public const int controls_misc_delete_annotation = 2131493250;
			
			public const int controls_misc_delete_annotation_on_page = 2131493251;
			
			public const int controls_misc_delete_bookmark = 2131493252;
			
			public const int controls_misc_delete_on_page = 2131492984;
			
			public const int controls_misc_duplicate = 2131492985;
			
			public const int controls_misc_export = 2131492986;
			
			public const int controls_misc_rename = 2131492987;
			
			public const int controls_misc_rename_bookmark = 2131493253;
			
			public const int controls_outline_dialog_empty = 2131492988;
			
			public const int controls_outline_dialog_imageview_back_description = 2131492989;
			
			public const int controls_outline_dialog_imageview_forward_description = 2131492990;
			
			public const int controls_simplecolorpicker_dialog_title = 2131492991;
			
			public const int controls_thumbnail_slider_thumbview_thumb_description = 2131492992;
			
			public const int controls_thumbnails_view_confirm_delete_hint = 2131492993;
			
			public const int controls_thumbnails_view_confirm_delete_msg = 2131493246;
			
			public const int controls_thumbnails_view_delete_msg_all_pages = 2131492994;
			
			public const int controls_thumbnails_view_description = 2131492995;
			
			public const int controls_thumbnails_view_option_rotate = 2131492996;
			
			public const int controls_thumbnails_view_selected = 2131492997;
			
			public const int controls_thumbnails_view_selected_count = 2131493247;
			
			public const int controls_thumbnails_view_selected_hint = 2131492998;
			
			public const int convert = 2131492999;
			
			public const int copyright = 2131493521;
			
			public const int create_account = 2131493467;
			
			public const int create_password = 2131493314;
			
			public const int currently_upadating_app = 2131493449;
			
			public const int date = 2131493463;
			
			public const int delete = 2131493457;
			
			public const int dialog_add_new_blank_pdf_title = 2131493000;
			
			public const int dialog_add_new_page_pdf_title = 2131493001;
			
			public const int dialog_add_new_photo_pdf_title = 2131493002;
			
			public const int dialog_add_page_blank = 2131493003;
			
			public const int dialog_add_page_color = 2131493004;
			
			public const int dialog_add_page_color_blueprint = 2131493005;
			
			public const int dialog_add_page_color_white = 2131493006;
			
			public const int dialog_add_page_color_yellow = 2131493007;
			
			public const int dialog_add_page_document_title = 2131493008;
			
			public const int dialog_add_page_graph = 2131493009;
			
			public const int dialog_add_page_grid = 2131493010;
			
			public const int dialog_add_page_lined = 2131493011;
			
			public const int dialog_add_page_music = 2131493012;
			
			public const int dialog_add_page_num_pages = 2131493013;
			
			public const int dialog_add_page_num_pages_hint = 2131493014;
			
			public const int dialog_add_page_orientation = 2131493015;
			
			public const int dialog_add_page_orientation_landscape = 2131493016;
			
			public const int dialog_add_page_orientation_portrait = 2131493017;
			
			public const int dialog_add_page_page_size = 2131493018;
			
			public const int dialog_add_page_page_size_a3 = 2131493019;
			
			public const int dialog_add_page_page_size_a4 = 2131493020;
			
			public const int dialog_add_page_page_size_ledger = 2131493021;
			
			public const int dialog_add_page_page_size_legal = 2131493022;
			
			public const int dialog_add_page_page_size_letter = 2131493023;
			
			public const int dialog_add_page_page_size_same = 2131493024;
			
			public const int dialog_add_page_title = 2131493025;
			
			public const int dialog_add_page_title_newdoc = 2131493026;
			
			public const int dialog_add_pdf_doc_title = 2131493027;
			
			public const int dialog_add_pdf_document_error_message = 2131493028;
			
			public const int dialog_add_photo_document_filename_error_message = 2131493029;
			
			public const int dialog_add_photo_document_filename_file_error = 2131493030;
			
			public const int dialog_password_incorrect_message = 2131493031;
			
			public const int dialog_password_message = 2131493032;
			
			public const int dialog_password_title = 2131493033;
			
			public const int dialog_print_annotations_summary_text_annotations = 2131493034;
			
			public const int dialog_print_annotations_summary_text_document = 2131493035;
			
			public const int dialog_print_annotations_summary_text_summary = 2131493036;
			
			public const int dialog_print_annotations_summary_title = 2131493037;
			
			public const int dialog_rotate_all_pages = 2131493038;
			
			public const int dialog_rotate_clockwise = 2131493039;
			
			public const int dialog_rotate_counter_clockwise = 2131493040;
			
			public const int dialog_rotate_current_page = 2131493041;
			
			public const int dialog_rotate_even_pages = 2131493042;
			
			public const int dialog_rotate_odd_pages = 2131493043;
			
			public const int dialog_rotate_preview = 2131493044;
			
			public const int dialog_rotate_title = 2131493045;
			
			public const int do_not_show_again = 2131493254;
			
			public const int download_media = 2131493496;
			
			public const int download_media_extra_info = 2131493497;
			
			public const int edit_payload = 2131493417;
			
			public const int edit_payload_accept = 2131493419;
			
			public const int edit_payload_clear = 2131493420;
			
			public const int edit_payload_title = 2131493418;
			
			public const int edit_subscriptions = 2131493432;
			
			public const int email = 2131493466;
			
			public const int error_has_portfolio_message = 2131493046;
			
			public const int error_has_xfa_forms_message = 2131493047;
			
			public const int error_text_to_speech = 2131493048;
			
			public const int error_thrown_text_to_speech = 2131493049;
			
			public const int first_name = 2131493312;
			
			public const int forgot_password = 2131493470;
			
			public const int free_text_fonts_prompt = 2131493050;
			
			public const int got_it = 2131493484;
			
			public const int hello_world = 2131492929;
			
			public const int help_url = 2131493414;
			
			public const int hint_create_password = 2131493318;
			
			public const int hint_email = 2131493304;
			
			public const int hint_first_name = 2131493316;
			
			public const int hint_last_name = 2131493317;
			
			public const int hint_password = 2131493305;
			
			public const int hint_verify_password = 2131493319;
			
			public const int home = 2131493460;
			
			public const int image_stamper_error = 2131493051;
			
			public const int image_stamper_file_not_found_error = 2131493052;
			
			public const int image_stamper_intent_title = 2131493053;
			
			public const int image_stamper_wrong_file_type_error = 2131493054;
			
			public const int invalid_username_or_password = 2131493498;
			
			public const int issue = 2131493512;
			
			public const int issue_content_updated = 2131493501;
			
			public const int issue_description = 2131493504;
			
			public const int issue_download_size = 2131493442;
			
			public const int issue_name = 2131493440;
			
			public const int issue_page_count = 2131493441;
			
			public const int item_already_purchased = 2131493485;
			
			public const int item_consume_error = 2131493488;
			
			public const int items_for_sale = 2131493421;
			
			public const int items_you_own = 2131493422;
			
			public const int last_name = 2131493313;
			
			public const int last_published = 2131493503;
			
			public const int learn_more = 2131493413;
			
			public const int length_role_message = 2131493478;
			
			public const int library_name = 2131492927;
			
			public const int loading_cover_images = 2131493489;
			
			public const int logged_in = 2131493371;
			
			public const int login_password = 2131493469;
			
			public const int login_username = 2131493468;
			
			public const int logout_error = 2131493500;
			
			public const int logout_successfully = 2131493499;
			
			public const int maybe_later = 2131493471;
			
			public const int media = 2131493452;
			
			public const int menu_app_settings = 2131493372;
			
			public const int menu_change_language = 2131493377;
			
			public const int menu_help = 2131493374;
			
			public const int menu_login = 2131493375;
			
			public const int menu_logout = 2131493376;
			
			public const int menu_publication_info = 2131493380;
			
			public const int menu_refresh_issues = 2131493381;
			
			public const int menu_refresh_toast_message = 2131493382;
			
			public const int menu_refresh_toast_message_exception = 2131493384;
			
			public const int menu_refresh_toast_message_wait = 2131493383;
			
			public const int menu_register = 2131493378;
			
			public const int menu_restore_purchases = 2131493373;
			
			public const int menu_settings = 2131492930;
			
			public const int menu_terms = 2131493379;
			
			public const int merge = 2131493055;
			
			public const int more = 2131493444;
			
			public const int my_library = 2131493461;
			
			public const int next = 2131493518;
			
			public const int no = 2131493354;
			
			public const int no_bookmarks_get_one = 2131493476;
			
			public const int no_bookmarks_info = 2131493475;
			
			public const int no_issue_to_read = 2131493481;
			
			public const int not_empty_role_message = 2131493479;
			
			public const int not_valid_role_message = 2131493480;
			
			public const int note = 2131493464;
			
			public const int number_of_publications = 2131493502;
			
			public const int ok = 2131493056;
			
			public const int once_publication_is_downloaded = 2131493509;
			
			public const int optimize_advanced = 2131493057;
			
			public const int optimize_advanced_compression_color_mode = 2131493058;
			
			public const int optimize_advanced_compression_mono_mode = 2131493059;
			
			public const int optimize_advanced_compression_quality = 2131493060;
			
			public const int optimize_advanced_downsample_message1 = 2131493061;
			
			public const int optimize_advanced_downsample_message2 = 2131493062;
			
			public const int optimize_advanced_title1 = 2131493063;
			
			public const int optimize_advanced_title2 = 2131493064;
			
			public const int optimize_basic = 2131493065;
			
			public const int optimize_basic_one = 2131493066;
			
			public const int optimize_basic_second = 2131493067;
			
			public const int optimize_basic_third = 2131493068;
			
			public const int optimize_basic_title = 2131493069;
			
			public const int optimize_compression_color_mode_jpeg = 2131493255;
			
			public const int optimize_compression_color_mode_jpeg2000 = 2131493256;
			
			public const int optimize_compression_color_mode_no_compression = 2131493070;
			
			public const int optimize_compression_color_mode_png = 2131493257;
			
			public const int optimize_downsampling_max_options_1 = 2131493258;
			
			public const int optimize_downsampling_max_options_2 = 2131493259;
			
			public const int optimize_downsampling_max_options_3 = 2131493260;
			
			public const int optimize_downsampling_max_options_4 = 2131493261;
			
			public const int optimize_downsampling_max_options_5 = 2131493262;
			
			public const int optimize_downsampling_max_options_6 = 2131493263;
			
			public const int optimize_downsampling_max_options_7 = 2131493264;
			
			public const int optimize_downsampling_max_options_8 = 2131493265;
			
			public const int optimize_downsampling_resample_options_1 = 2131493266;
			
			public const int optimize_downsampling_resample_options_2 = 2131493267;
			
			public const int optimize_downsampling_resample_options_3 = 2131493268;
			
			public const int optimize_downsampling_resample_options_4 = 2131493269;
			
			public const int optimize_downsampling_resample_options_5 = 2131493270;
			
			public const int optimize_quality_options_high = 2131493071;
			
			public const int optimize_quality_options_low = 2131493072;
			
			public const int optimize_quality_options_max = 2131493073;
			
			public const int optimize_quality_options_medium = 2131493074;
			
			public const int page = 2131493462;
			
			public const int pages_range = 2131493524;
			
			public const int password = 2131493289;
			
			public const int password_input_hint = 2131493075;
			
			public const int password_min_characters = 2131493472;
			
			public const int potions = 2131493425;
			
			public const int print = 2131493525;
			
			public const int print_pages = 2131493522;
			
			public const int privacy_policy = 2131493514;
			
			public const int product_retrive_error = 2131493486;
			
			public const int publication = 2131493459;
			
			public const int published_on = 2131493447;
			
			public const int publisher = 2131493453;
			
			public const int publisher_info = 2131493482;
			
			public const int purchase_error = 2131493487;
			
			public const int read = 2131493474;
			
			public const int recent_transactions = 2131493423;
			
			public const int recently_downloaded = 2131493456;
			
			public const int redo = 2131493076;
			
			public const int regex_email = 2131493287;
			
			public const int restoring_transactions = 2131493412;
			
			public const int search_hint = 2131493077;
			
			public const int search_in_progress = 2131493078;
			
			public const int search_menu_title = 2131492906;
			
			public const int search_progress_text = 2131493079;
			
			public const int search_results_canceled = 2131493080;
			
			public const int search_results_invalid = 2131493081;
			
			public const int search_results_no_section = 2131493082;
			
			public const int search_results_none = 2131493083;
			
			public const int search_results_num = 2131493084;
			
			public const int search_results_page = 2131493085;
			
			public const int search_results_text = 2131493086;
			
			public const int select = 2131493087;
			
			public const int select_item = 2131493416;
			
			public const int show_password_option = 2131493088;
			
			public const int sign_up_soon = 2131493491;
			
			public const int snack_bar_file_info_message = 2131493089;
			
			public const int status_bar_notification_info_overflow = 2131492907;
			
			public const int submit = 2131493465;
			
			public const int subscribe = 2131493342;
			
			public const int subscribe_for = 2131493345;
			
			public const int subscribe_for_free = 2131493344;
			
			public const int subscribed = 2131493455;
			
			public const int subscribed_period = 2131493343;
			
			public const int subscription_last_issue = 2131493490;
			
			public const int subscription_monthly = 2131493426;
			
			public const int subscription_yearly = 2131493427;
			
			public const int subscriptions_not_supported_message = 2131493409;
			
			public const int subscriptions_not_supported_title = 2131493408;
			
			public const int terms_and_conditions = 2131493515;
			
			public const int test_description = 2131493520;
			
			public const int text_all = 2131493399;
			
			public const int text_all_fields_required = 2131493327;
			
			public const int text_application_error = 2131493291;
			
			public const int text_application_outdated = 2131493292;
			
			public const int text_are_you_sure_you_want_to_delete_this_issue = 2131493355;
			
			public const int text_bookmarks = 2131493397;
			
			public const int text_cannot_got_to_bookmark = 2131493396;
			
			public const int text_cannot_load_issues = 2131493349;
			
			public const int text_cannot_purchase_in_the_moment = 2131493356;
			
			public const int text_cannot_view_bookmarks = 2131493394;
			
			public const int text_check_out = 2131493368;
			
			public const int text_color_theme = 2131493369;
			
			public const int text_connectivity_problem = 2131493295;
			
			public const int text_download_is_already_in_progress = 2131493361;
			
			public const int text_downloaded = 2131493492;
			
			public const int text_edit_email_password = 2131493307;
			
			public const int text_edit_password = 2131493309;
			
			public const int text_edit_valid_email = 2131493308;
			
			public const int text_female = 2131493322;
			
			public const int text_has_a_new_issue = 2131493367;
			
			public const int text_in_order_to_download_within_the_application = 2131493359;
			
			public const int text_insert_valid_email = 2131493328;
			
			public const int text_issue_is_not_downloaded = 2131493395;
			
			public const int text_issue_is_published = 2131493362;
			
			public const int text_issue_is_unpublished = 2131493363;
			
			public const int text_issue_with_the_server = 2131493310;
			
			public const int text_male = 2131493321;
			
			public const int text_medium = 2131493333;
			
			public const int text_min_characters = 2131493330;
			
			public const int text_no_connection = 2131493294;
			
			public const int text_not_downloaded = 2131493493;
			
			public const int text_note = 2131493401;
			
			public const int text_now = 2131493370;
			
			public const int text_offline_mode = 2131493404;
			
			public const int text_offline_mode_summary = 2131493405;
			
			public const int text_or = 2131493495;
			
			public const int text_over_75 = 2131493324;
			
			public const int text_page = 2131493393;
			
			public const int text_password_not_match = 2131493329;
			
			public const int text_password_strength = 2131493336;
			
			public const int text_please_login = 2131493303;
			
			public const int text_please_register = 2131493311;
			
			public const int text_problem_connecting_to_applications_service = 2131493290;
			
			public const int text_product_not_found = 2131493348;
			
			public const int text_restore_completed = 2131493365;
			
			public const int text_restore_error = 2131493366;
			
			public const int text_restore_failed = 2131493364;
			
			public const int text_restoring_purchases = 2131493357;
			
			public const int text_restoring_purchases_completed = 2131493358;
			
			public const int text_search = 2131493398;
			
			public const int text_select_age_range = 2131493326;
			
			public const int text_select_gender = 2131493325;
			
			public const int text_size = 2131493519;
			
			public const int text_strong = 2131493334;
			
			public const int text_themes = 2131493494;
			
			public const int text_title = 2131493400;
			
			public const int text_to_speech_mute_volume = 2131493090;
			
			public const int text_under_18 = 2131493323;
			
			public const int text_update_required = 2131493293;
			
			public const int text_very_strong = 2131493335;
			
			public const int text_very_weak = 2131493331;
			
			public const int text_weak = 2131493332;
			
			public const int text_wifi_only = 2131493402;
			
			public const int text_wifi_only_summary = 2131493403;
			
			public const int text_your_device_does_not_have_internet_connection = 2131493360;
			
			public const int textview_dark_theme = 2131493437;
			
			public const int textview_error_message = 2131493435;
			
			public const int textview_error_title = 2131493434;
			
			public const int textview_light_theme = 2131493436;
			
			public const int textview_page = 2131493433;
			
			public const int textview_sepia_theme = 2131493438;
			
			public const int textview_settings_button_text = 2131493439;
			
			public const int these_issues_will_always = 2131493506;
			
			public const int title = 2131493458;
			
			public const int title_activity_main = 2131492931;
			
			public const int toast_file_info_message = 2131493091;
			
			public const int toc_title = 2131493446;
			
			public const int tools_annotation_property_font1 = 2131493271;
			
			public const int tools_annotation_property_font2 = 2131493272;
			
			public const int tools_annotation_property_font3 = 2131493273;
			
			public const int tools_annotation_property_font4 = 2131493274;
			
			public const int tools_annotation_property_opacity1 = 2131493275;
			
			public const int tools_annotation_property_opacity2 = 2131493276;
			
			public const int tools_annotation_property_opacity3 = 2131493277;
			
			public const int tools_annotation_property_opacity4 = 2131493278;
			
			public const int tools_annotation_property_restore_warning_message = 2131493092;
			
			public const int tools_annotation_property_restore_warning_title = 2131493093;
			
			public const int tools_annotation_property_tab_custom = 2131493094;
			
			public const int tools_annotation_property_tab_fill = 2131493095;
			
			public const int tools_annotation_property_tab_presets = 2131493096;
			
			public const int tools_annotation_property_tab_stroke = 2131493097;
			
			public const int tools_annotation_property_thickness1 = 2131493279;
			
			public const int tools_annotation_property_thickness2 = 2131493280;
			
			public const int tools_annotation_property_thickness3 = 2131493281;
			
			public const int tools_annotation_property_thickness4 = 2131493282;
			
			public const int tools_copy_annot_confirmation = 2131493098;
			
			public const int tools_copy_annot_waiting = 2131493099;
			
			public const int tools_copy_confirmation = 2131493100;
			
			public const int tools_dialog_annotation_popup_note_hint = 2131493101;
			
			public const int tools_dialog_annotation_popup_text_hint = 2131493102;
			
			public const int tools_dialog_annotation_popup_view_mode_hint = 2131493103;
			
			public const int tools_dialog_author_name_message = 2131493104;
			
			public const int tools_dialog_author_name_title = 2131493105;
			
			public const int tools_dialog_colorpicker_title = 2131493106;
			
			public const int tools_dialog_flatten_dialog_positive_btn = 2131493107;
			
			public const int tools_dialog_floating_sig_button_add = 2131493108;
			
			public const int tools_dialog_floating_sig_button_clear = 2131493109;
			
			public const int tools_dialog_floating_sig_checkbox_default = 2131493110;
			
			public const int tools_dialog_floating_sig_flatten_dialog_msg = 2131493111;
			
			public const int tools_dialog_floating_sig_flatten_dialog_title = 2131493112;
			
			public const int tools_dialog_floating_sig_msg_delete_signature = 2131493113;
			
			public const int tools_dialog_floating_sig_msg_overwrite_signature = 2131493114;
			
			public const int tools_dialog_floating_sig_sign_here = 2131493115;
			
			public const int tools_dialog_formfilltext_title = 2131493116;
			
			public const int tools_dialog_open_web_page_message = 2131493117;
			
			public const int tools_dialog_open_web_page_title = 2131493118;
			
			public const int tools_dialog_simple_color_picker_btn_description_black = 2131493119;
			
			public const int tools_dialog_simple_color_picker_btn_description_blue = 2131493120;
			
			public const int tools_dialog_simple_color_picker_btn_description_gray = 2131493121;
			
			public const int tools_dialog_simple_color_picker_btn_description_green = 2131493122;
			
			public const int tools_dialog_simple_color_picker_btn_description_orange = 2131493123;
			
			public const int tools_dialog_simple_color_picker_btn_description_red = 2131493124;
			
			public const int tools_dialog_simple_color_picker_btn_description_teal = 2131493125;
			
			public const int tools_dialog_simple_color_picker_btn_description_transparent = 2131493126;
			
			public const int tools_dialog_simple_color_picker_btn_description_violet = 2131493127;
			
			public const int tools_dialog_simple_color_picker_btn_description_yellow = 2131493128;
			
			public const int tools_dialog_stamper_flatten_dialog_msg = 2131493129;
			
			public const int tools_dialog_stamper_flatten_dialog_title = 2131493130;
			
			public const int tools_dialog_textsearch_case_sensitive = 2131493131;
			
			public const int tools_dialog_textsearch_invalid_string = 2131493132;
			
			public const int tools_dialog_textsearch_nothing_found = 2131493133;
			
			public const int tools_dialog_textsearch_regexp = 2131493134;
			
			public const int tools_dialog_textsearch_search_canceled = 2131493135;
			
			public const int tools_dialog_textsearch_title = 2131493136;
			
			public const int tools_dialog_textsearch_wholeword = 2131493137;
			
			public const int tools_digitalsignature_adding_signature = 2131493138;
			
			public const int tools_digitalsignature_choose_image = 2131493139;
			
			public const int tools_digitalsignature_erase = 2131493140;
			
			public const int tools_digitalsignature_error_appearance = 2131493141;
			
			public const int tools_digitalsignature_error_invalid_image_path = 2131493142;
			
			public const int tools_digitalsignature_field_already_signed = 2131493143;
			
			public const int tools_digitalsignature_location = 2131493144;
			
			public const int tools_digitalsignature_msg_failed_to_save = 2131493145;
			
			public const int tools_digitalsignature_msg_file_locked = 2131493146;
			
			public const int tools_digitalsignature_msg_saved = 2131493147;
			
			public const int tools_digitalsignature_name = 2131493148;
			
			public const int tools_digitalsignature_pick_image = 2131493149;
			
			public const int tools_digitalsignature_reason = 2131493150;
			
			public const int tools_digitalsignature_signature_info = 2131493151;
			
			public const int tools_digitalsignature_text_1 = 2131493152;
			
			public const int tools_digitalsignature_text_2 = 2131493153;
			
			public const int tools_digitalsignature_use_appearance = 2131493154;
			
			public const int tools_grid_color_btn_description = 2131493155;
			
			public const int tools_grid_icon_btn_description = 2131493156;
			
			public const int tools_misc_close = 2131493157;
			
			public const int tools_misc_longpressforoptions = 2131493158;
			
			public const int tools_misc_no = 2131493159;
			
			public const int tools_misc_nofilename = 2131493160;
			
			public const int tools_misc_open = 2131493161;
			
			public const int tools_misc_openwith = 2131493162;
			
			public const int tools_misc_pagerange = 2131493163;
			
			public const int tools_misc_please_wait = 2131493164;
			
			public const int tools_misc_save = 2131493165;
			
			public const int tools_misc_sendemail = 2131493166;
			
			public const int tools_misc_skip = 2131493167;
			
			public const int tools_misc_thickness = 2131493168;
			
			public const int tools_misc_yes = 2131493169;
			
			public const int tools_paste_annot_waiting = 2131493170;
			
			public const int tools_qm_add_note = 2131493171;
			
			public const int tools_qm_appearance = 2131493172;
			
			public const int tools_qm_arrow = 2131493173;
			
			public const int tools_qm_color = 2131493174;
			
			public const int tools_qm_copy = 2131493175;
			
			public const int tools_qm_copy_text = 2131493176;
			
			public const int tools_qm_copy_to_clipboard = 2131493177;
			
			public const int tools_qm_define = 2131493178;
			
			public const int tools_qm_delete = 2131493179;
			
			public const int tools_qm_edit = 2131493180;
			
			public const int tools_qm_ellipse = 2131493181;
			
			public const int tools_qm_eraser = 2131493182;
			
			public const int tools_qm_field_signed = 2131493183;
			
			public const int tools_qm_fill_color = 2131493184;
			
			public const int tools_qm_flatten = 2131493185;
			
			public const int tools_qm_free_text = 2131493186;
			
			public const int tools_qm_freehand = 2131493187;
			
			public const int tools_qm_highlight = 2131493188;
			
			public const int tools_qm_line = 2131493189;
			
			public const int tools_qm_new_signature = 2131493190;
			
			public const int tools_qm_note = 2131493191;
			
			public const int tools_qm_opacity = 2131493192;
			
			public const int tools_qm_open_attachment = 2131493193;
			
			public const int tools_qm_paste = 2131493194;
			
			public const int tools_qm_rectangle = 2131493195;
			
			public const int tools_qm_reply = 2131493196;
			
			public const int tools_qm_rotate = 2131493197;
			
			public const int tools_qm_search = 2131493198;
			
			public const int tools_qm_share = 2131493199;
			
			public const int tools_qm_sign_and_save = 2131493200;
			
			public const int tools_qm_signature = 2131493201;
			
			public const int tools_qm_squiggly = 2131493202;
			
			public const int tools_qm_stamper = 2131493203;
			
			public const int tools_qm_sticky_note = 2131493204;
			
			public const int tools_qm_strikeout = 2131493205;
			
			public const int tools_qm_stroke_color = 2131493206;
			
			public const int tools_qm_text = 2131493207;
			
			public const int tools_qm_text_color = 2131493208;
			
			public const int tools_qm_text_size = 2131493209;
			
			public const int tools_qm_text_to_speech = 2131493210;
			
			public const int tools_qm_textmarkup_type = 2131493211;
			
			public const int tools_qm_thickness = 2131493212;
			
			public const int tools_qm_translate = 2131493213;
			
			public const int tools_qm_underline = 2131493214;
			
			public const int tools_qm_use_saved_sig = 2131493215;
			
			public const int tools_qm_view_note = 2131493216;
			
			public const int tools_richmedia_error_extracting_media = 2131493217;
			
			public const int tools_richmedia_playback_end = 2131493218;
			
			public const int tools_richmedia_please_wait_loading = 2131493219;
			
			public const int tools_richmedia_unsupported_format = 2131493220;
			
			public const int tools_share_subject = 2131493221;
			
			public const int tools_share_subject_fallback = 2131493222;
			
			public const int tools_share_title = 2131493223;
			
			public const int two_handed_sword = 2131493424;
			
			public const int undo = 2131493224;
			
			public const int undo_redo_annot_action = 2131493283;
			
			public const int undo_redo_annot_add = 2131493225;
			
			public const int undo_redo_annot_modify = 2131493226;
			
			public const int undo_redo_annot_remove = 2131493227;
			
			public const int undo_redo_annots_remove = 2131493284;
			
			public const int undo_redo_bookmark_modify = 2131493285;
			
			public const int undo_redo_crop_pages = 2131493286;
			
			public const int undo_redo_page_add = 2131493228;
			
			public const int undo_redo_page_delete = 2131493229;
			
			public const int undo_redo_page_move = 2131493230;
			
			public const int undo_redo_page_rotate = 2131493231;
			
			public const int updated = 2131493451;
			
			public const int user_crop_auto_crop_progress = 2131493232;
			
			public const int user_crop_auto_crop_title = 2131493233;
			
			public const int user_crop_manual_crop_all_pages = 2131493234;
			
			public const int user_crop_manual_crop_crop_all_toast = 2131493235;
			
			public const int user_crop_manual_crop_crop_even_toast = 2131493236;
			
			public const int user_crop_manual_crop_crop_odd_toast = 2131493237;
			
			public const int user_crop_manual_crop_done = 2131493238;
			
			public const int user_crop_manual_crop_even_pages = 2131493239;
			
			public const int user_crop_manual_crop_odd_pages = 2131493240;
			
			public const int user_crop_manual_crop_page_label = 2131493241;
			
			public const int user_crop_selection_auto_crop = 2131493242;
			
			public const int user_crop_selection_description = 2131493243;
			
			public const int user_crop_selection_manual_crop = 2131493244;
			
			public const int user_crop_selection_remove_crop = 2131493245;
			
			public const int username = 2131493288;
			
			public const int verify_password = 2131493315;
			
			public const int version = 2131493483;
			
			public const int website = 2131493454;
			
			public const int when_you_download = 2131493505;
			
			public const int why_register = 2131493300;
			
			public const int why_register_explain = 2131493301;
			
			public const int why_register_explain_two = 2131493302;
			
			public const int yes = 2131493353;
			
			public const int you_currently_have_none = 2131493507;
			
			public const int your_purchases_are_successfully_restored = 2131493511;
		}
	}
}
#pragma warning restore 1591
