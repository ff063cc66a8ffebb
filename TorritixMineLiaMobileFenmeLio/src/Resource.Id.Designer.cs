#pragma warning disable 1591

namespace Torritix.MineLia.Mobile.FenmeLio {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int PDF_doc = 2131427564;
			
			public const int action0 = 2131427704;
			
			public const int actionLayout = 2131427448;
			
			public const int action_bar = 2131427433;
			
			public const int action_bar_activity_content = 2131427329;
			
			public const int action_bar_container = 2131427432;
			
			public const int action_bar_root = 2131427428;
			
			public const int action_bar_spinner = 2131427330;
			
			public const int action_bar_subtitle = 2131427401;
			
			public const int action_bar_title = 2131427400;
			
			public const int action_context_bar = 2131427434;
			
			public const int action_divider = 2131427708;
			
			public const int action_menu_divider = 2131427331;
			
			public const int action_menu_presenter = 2131427332;
			
			public const int action_mode_bar = 2131427430;
			
			public const int action_mode_bar_stub = 2131427429;
			
			public const int action_mode_close_button = 2131427402;
			
			public const int activity_chooser_view_content = 2131427403;
			
			public const int add = 2131427389;
			
			public const int add_page_document_title_input = 2131427625;
			
			public const int addpagedialog_doctitle_label = 2131427624;
			
			public const int addpagedialog_numpages_edit = 2131427629;
			
			public const int addpagedialog_title = 2131427621;
			
			public const int adjust_height = 2131427379;
			
			public const int adjust_width = 2131427380;
			
			public const int advanced_free_text_font_spinner = 2131427797;
			
			public const int advanced_free_text_font_tab3 = 2131427791;
			
			public const int advanced_layout = 2131427535;
			
			public const int alertTitle = 2131427415;
			
			public const int all = 2131427364;
			
			public const int always = 2131427393;
			
			public const int annotations_content_view = 2131427609;
			
			public const int arItem = 2131427451;
			
			public const int auto = 2131427346;
			
			public const int basic_layout = 2131427530;
			
			public const int beginning = 2131427391;
			
			public const int blank_page_placeholder = 2131427637;
			
			public const int blank_page_progress_bar_host = 2131427638;
			
			public const int bottom = 2131427347;
			
			public const int bt_bookmark = 2131427753;
			
			public const int bt_cancel = 2131427487;
			
			public const int bt_ok = 2131427454;
			
			public const int bt_pdfview = 2131427769;
			
			public const int bt_textview = 2131427721;
			
			public const int bt_theme_dark = 2131427927;
			
			public const int bt_theme_light = 2131427925;
			
			public const int bt_theme_sepia = 2131427926;
			
			public const int bt_zoom_in = 2131427924;
			
			public const int bt_zoom_out = 2131427923;
			
			public const int btnBack = 2131427735;
			
			public const int btnBookmarks = 2131427919;
			
			public const int btnCancelDelete = 2131427463;
			
			public const int btnCancelDownload = 2131427674;
			
			public const int btnCleanUp = 2131427745;
			
			public const int btnClose = 2131427694;
			
			public const int btnConfirmDelete = 2131427464;
			
			public const int btnExit = 2131427728;
			
			public const int btnFemale = 2131427741;
			
			public const int btnForgotPassword = 2131427693;
			
			public const int btnMale = 2131427688;
			
			public const int btnMore = 2131427675;
			
			public const int btnPaymentOption = 2131427717;
			
			public const int btnPreview = 2131427667;
			
			public const int btnRegister = 2131427691;
			
			public const int btnSelectItem = 2131427458;
			
			public const int btnShare = 2131427918;
			
			public const int btnSubmit = 2131427692;
			
			public const int btnToc = 2131427668;
			
			public const int btnTocSeparator = 2131427669;
			
			public const int btnViewLastItem = 2131427698;
			
			public const int btnWifiOnly = 2131427743;
			
			public const int btn_cancel = 2131427832;
			
			public const int btn_custom = 2131427835;
			
			public const int btn_dismiss = 2131427836;
			
			public const int btn_opacity1 = 2131427822;
			
			public const int btn_opacity2 = 2131427823;
			
			public const int btn_opacity3 = 2131427824;
			
			public const int btn_opacity4 = 2131427825;
			
			public const int btn_presets = 2131427834;
			
			public const int btn_thickness1 = 2131427815;
			
			public const int btn_thickness2 = 2131427816;
			
			public const int btn_thickness3 = 2131427817;
			
			public const int btn_thickness4 = 2131427818;
			
			public const int button0 = 2131427861;
			
			public const int button1 = 2131427862;
			
			public const int buttonPanel = 2131427410;
			
			public const int buttonRegister = 2131427702;
			
			public const int cancel_action = 2131427705;
			
			public const int cancel_button = 2131427648;
			
			public const int cbWifiOnly = 2131427744;
			
			public const int ccbIsSelected = 2131427466;
			
			public const int cell_layout = 2131427899;
			
			public const int center = 2131427348;
			
			public const int center_horizontal = 2131427349;
			
			public const int center_vertical = 2131427350;
			
			public const int checkBoxAnnots = 2131427611;
			
			public const int checkBoxDocument = 2131427608;
			
			public const int checkBoxSummary = 2131427613;
			
			public const int checkBoxTemp = 2131427610;
			
			public const int checkbox = 2131427424;
			
			public const int checkbox_match_case = 2131427567;
			
			public const int checkbox_whole_word = 2131427568;
			
			public const int chronometer = 2131427711;
			
			public const int clip_horizontal = 2131427360;
			
			public const int clip_vertical = 2131427361;
			
			public const int collapseActionView = 2131427394;
			
			public const int color_buttons = 2131427903;
			
			public const int color_fill_grid = 2131427807;
			
			public const int color_grid = 2131427809;
			
			public const int color_image_view = 2131427900;
			
			public const int color_remove = 2131427902;
			
			public const int color_selected = 2131427901;
			
			public const int color_stroke_grid = 2131427805;
			
			public const int color_tab1 = 2131427804;
			
			public const int color_tab2 = 2131427806;
			
			public const int com_mixpanel_android_activity_survey_id = 2131427480;
			
			public const int com_mixpanel_android_button_exit = 2131427485;
			
			public const int com_mixpanel_android_button_exit_wrapper = 2131427474;
			
			public const int com_mixpanel_android_button_next = 2131427483;
			
			public const int com_mixpanel_android_button_previous = 2131427481;
			
			public const int com_mixpanel_android_multiple_choice_answer_text = 2131427486;
			
			public const int com_mixpanel_android_notification_bottom_wrapper = 2131427475;
			
			public const int com_mixpanel_android_notification_button = 2131427478;
			
			public const int com_mixpanel_android_notification_gradient = 2131427473;
			
			public const int com_mixpanel_android_notification_image = 2131427479;
			
			public const int com_mixpanel_android_notification_subtext = 2131427477;
			
			public const int com_mixpanel_android_notification_title = 2131427476;
			
			public const int com_mixpanel_android_progress_text = 2131427482;
			
			public const int com_mixpanel_android_question_card_holder = 2131427484;
			
			public const int compression_color_mode_spinner = 2131427538;
			
			public const int compression_mono_mode_spinner = 2131427539;
			
			public const int compression_quality_spinner = 2131427541;
			
			public const int contentPanel = 2131427416;
			
			public const int content_frame = 2131427719;
			
			public const int control_annotation_listview = 2131427518;
			
			public const int control_annotation_listview_item_imageview = 2131427522;
			
			public const int control_annotation_listview_item_separator = 2131427521;
			
			public const int control_annotation_listview_item_textview1 = 2131427523;
			
			public const int control_annotation_textview_empty = 2131427519;
			
			public const int control_bookmark_add = 2131427526;
			
			public const int control_bookmark_listview_item_context_button = 2131427529;
			
			public const int control_bookmark_listview_item_edittext = 2131427528;
			
			public const int control_bookmark_listview_item_textview = 2131427527;
			
			public const int control_bookmark_textview_empty = 2131427525;
			
			public const int control_outline_layout_navigation = 2131427543;
			
			public const int control_outline_layout_navigation_back = 2131427544;
			
			public const int control_outline_layout_navigation_title = 2131427545;
			
			public const int control_outline_listview = 2131427546;
			
			public const int control_outline_listview_item_imageview = 2131427549;
			
			public const int control_outline_listview_item_textview = 2131427548;
			
			public const int control_outline_textview_empty = 2131427547;
			
			public const int controls_annotation_graybar_aboveButtons = 2131427831;
			
			public const int controls_annotation_toolbar = 2131427489;
			
			public const int controls_annotation_toolbar_btn_clear = 2131427517;
			
			public const int controls_annotation_toolbar_btn_close = 2131427505;
			
			public const int controls_annotation_toolbar_btn_ink_close = 2131427508;
			
			public const int controls_annotation_toolbar_btn_more = 2131427506;
			
			public const int controls_annotation_toolbar_btn_redo = 2131427514;
			
			public const int controls_annotation_toolbar_btn_undo = 2131427515;
			
			public const int controls_annotation_toolbar_state_freehand = 2131427507;
			
			public const int controls_annotation_toolbar_state_normal = 2131427490;
			
			public const int controls_annotation_toolbar_tool_arrow = 2131427500;
			
			public const int controls_annotation_toolbar_tool_eraser = 2131427498;
			
			public const int controls_annotation_toolbar_tool_freehand = 2131427497;
			
			public const int controls_annotation_toolbar_tool_freehand1 = 2131427509;
			
			public const int controls_annotation_toolbar_tool_freehand2 = 2131427510;
			
			public const int controls_annotation_toolbar_tool_freehand3 = 2131427511;
			
			public const int controls_annotation_toolbar_tool_freehand4 = 2131427512;
			
			public const int controls_annotation_toolbar_tool_freehand5 = 2131427513;
			
			public const int controls_annotation_toolbar_tool_freetext = 2131427499;
			
			public const int controls_annotation_toolbar_tool_ink_eraser = 2131427516;
			
			public const int controls_annotation_toolbar_tool_line = 2131427501;
			
			public const int controls_annotation_toolbar_tool_oval = 2131427503;
			
			public const int controls_annotation_toolbar_tool_pan = 2131427504;
			
			public const int controls_annotation_toolbar_tool_rectangle = 2131427502;
			
			public const int controls_annotation_toolbar_tool_signature = 2131427496;
			
			public const int controls_annotation_toolbar_tool_stickynote = 2131427491;
			
			public const int controls_annotation_toolbar_tool_text_highlight = 2131427492;
			
			public const int controls_annotation_toolbar_tool_text_squiggly = 2131427495;
			
			public const int controls_annotation_toolbar_tool_text_strikeout = 2131427493;
			
			public const int controls_annotation_toolbar_tool_text_underline = 2131427494;
			
			public const int controls_bookmark_recycler_view = 2131427524;
			
			public const int controls_simple_color_picker_dialog_btn_black = 2131427583;
			
			public const int controls_simple_color_picker_dialog_btn_blue = 2131427581;
			
			public const int controls_simple_color_picker_dialog_btn_brown = 2131427585;
			
			public const int controls_simple_color_picker_dialog_btn_gray = 2131427587;
			
			public const int controls_simple_color_picker_dialog_btn_green = 2131427580;
			
			public const int controls_simple_color_picker_dialog_btn_nocolor = 2131427584;
			
			public const int controls_simple_color_picker_dialog_btn_orange = 2131427578;
			
			public const int controls_simple_color_picker_dialog_btn_red = 2131427577;
			
			public const int controls_simple_color_picker_dialog_btn_teal = 2131427586;
			
			public const int controls_simple_color_picker_dialog_btn_violet = 2131427582;
			
			public const int controls_simple_color_picker_dialog_btn_yellow = 2131427579;
			
			public const int controls_thumbnail_slider_scrubberview = 2131427591;
			
			public const int controls_thumbnail_slider_scrubberview_seekbar = 2131427592;
			
			public const int controls_thumbnail_slider_thumbview = 2131427588;
			
			public const int controls_thumbnail_slider_thumbview_pagenumber = 2131427589;
			
			public const int controls_thumbnail_slider_thumbview_thumb = 2131427590;
			
			public const int controls_thumbnails_view_action_delete = 2131427913;
			
			public const int controls_thumbnails_view_action_duplicate = 2131427914;
			
			public const int controls_thumbnails_view_action_edit = 2131427916;
			
			public const int controls_thumbnails_view_action_export = 2131427915;
			
			public const int controls_thumbnails_view_action_redo = 2131427911;
			
			public const int controls_thumbnails_view_action_rotate = 2131427912;
			
			public const int controls_thumbnails_view_action_undo = 2131427910;
			
			public const int controls_thumbnails_view_cab = 2131427559;
			
			public const int controls_thumbnails_view_recycler_view = 2131427560;
			
			public const int controls_thumbnails_view_toolbar = 2131427558;
			
			public const int controls_thumbnails_view_toolbar_layout = 2131427557;
			
			public const int crbIssueRating = 2131427672;
			
			public const int crop_all_button = 2131427645;
			
			public const int crop_evenodd_button = 2131427646;
			
			public const int custom = 2131427422;
			
			public const int customPanel = 2131427421;
			
			public const int custom_color_fill_grid = 2131427790;
			
			public const int custom_color_grid = 2131427792;
			
			public const int custom_color_stroke_grid = 2131427788;
			
			public const int custom_color_tab1 = 2131427787;
			
			public const int custom_color_tab2 = 2131427789;
			
			public const int custom_icon_grid = 2131427801;
			
			public const int custom_tab_host = 2131427786;
			
			public const int dark = 2131427377;
			
			public const int decor_content_parent = 2131427431;
			
			public const int default_activity_button = 2131427406;
			
			public const int design_bottom_sheet = 2131427597;
			
			public const int design_menu_item_action_area = 2131427604;
			
			public const int design_menu_item_action_area_stub = 2131427603;
			
			public const int design_menu_item_text = 2131427602;
			
			public const int design_navigation_view = 2131427601;
			
			public const int dialog_download_warn_message = 2131427616;
			
			public const int dialog_print_annotations_summary_root_view = 2131427606;
			
			public const int dialog_search_results_progress_bar = 2131427572;
			
			public const int disableHome = 2131427383;
			
			public const int disabling_overlay = 2131427649;
			
			public const int document_content_view = 2131427607;
			
			public const int done_button = 2131427647;
			
			public const int dontShow_checkBox = 2131427617;
			
			public const int dot_layout = 2131427623;
			
			public const int down = 2131427399;
			
			public const int downloadProgress = 2131427659;
			
			public const int drawer_layout = 2131427718;
			
			public const int edit_query = 2131427435;
			
			public const int end = 2131427351;
			
			public const int end_padder = 2131427716;
			
			public const int enterAlways = 2131427341;
			
			public const int enterAlwaysCollapsed = 2131427342;
			
			public const int etEmail = 2131427738;
			
			public const int etFirstName = 2131427736;
			
			public const int etLastName = 2131427737;
			
			public const int etPassword = 2131427690;
			
			public const int etUsername = 2131427689;
			
			public const int etVerifyPassword = 2131427739;
			
			public const int exitUntilCollapsed = 2131427343;
			
			public const int expand_activities_button = 2131427404;
			
			public const int expanded_menu = 2131427423;
			
			public const int export_annotations_button = 2131427520;
			
			public const int fab_btn0 = 2131427339;
			
			public const int fab_label = 2131427340;
			
			public const int fab_menu = 2131427561;
			
			public const int fill = 2131427362;
			
			public const int fill_horizontal = 2131427363;
			
			public const int fill_vertical = 2131427352;
			
			public const int @fixed = 2131427367;
			
			public const int fonts_row_item_text = 2131427618;
			
			public const int fragment_password_dialog_password = 2131427630;
			
			public const int fragment_user_crop_auto_crop_cancel_button = 2131427634;
			
			public const int fragment_user_crop_auto_crop_progress_bar = 2131427632;
			
			public const int fragment_user_crop_auto_crop_progress_text = 2131427633;
			
			public const int fragment_user_crop_slection_dialog_disabling_overlay = 2131427656;
			
			public const int fragment_user_crop_slection_dialog_listview = 2131427655;
			
			public const int fragment_user_crop_slection_dialog_progress_bar_host = 2131427657;
			
			public const int gl_thumbnails = 2131427755;
			
			public const int gvAgeRange = 2131427740;
			
			public const int gvIssues = 2131427460;
			
			public const int home = 2131427333;
			
			public const int homeAsUp = 2131427384;
			
			public const int homeButton = 2131427449;
			
			public const int ib_settings = 2131427754;
			
			public const int ib_textview_settings = 2131427768;
			
			public const int icon = 2131427408;
			
			public const int icon_grid = 2131427828;
			
			public const int icon_image_view = 2131427904;
			
			public const int icon_only = 2131427374;
			
			public const int ifRoom = 2131427395;
			
			public const int image = 2131427405;
			
			public const int imageView = 2131427658;
			
			public const int image_PDF = 2131427563;
			
			public const int image_crop_border = 2131427636;
			
			public const int image_crop_view = 2131427639;
			
			public const int image_view_preview = 2131427796;
			
			public const int image_view_preview_preset = 2131427812;
			
			public const int imagesViewPager = 2131427729;
			
			public const int info = 2131427715;
			
			public const int isDownloaded = 2131427673;
			
			public const int issueCoverImage = 2131427465;
			
			public const int it_border_bottom = 2131427909;
			
			public const int item_delete = 2131427921;
			
			public const int item_image = 2131427594;
			
			public const int item_image_layout = 2131427593;
			
			public const int item_text = 2131427595;
			
			public const int item_touch_helper_previous_elevation = 2131427338;
			
			public const int item_view_mode_picker_list_dec = 2131427685;
			
			public const int item_view_mode_picker_list_icon = 2131427680;
			
			public const int item_view_mode_picker_list_inc = 2131427687;
			
			public const int item_view_mode_picker_list_radiobutton = 2131427682;
			
			public const int item_view_mode_picker_list_switch = 2131427683;
			
			public const int item_view_mode_picker_list_text = 2131427681;
			
			public const int item_view_mode_picker_list_size_layout = 2131427684;
			
			public const int item_view_mode_picker_list_size_text = 2131427686;
			
			public const int ivLastIssueCoverImage = 2131427661;
			
			public const int ivPageThumb = 2131427783;
			
			public const int ivRemove = 2131427457;
			
			public const int iv_splash_logo = 2131427763;
			
			public const int iv_thumbnail = 2131427771;
			
			public const int layout_custom = 2131427785;
			
			public const int layout_custom_sliders = 2131427793;
			
			public const int layout_group = 2131427833;
			
			public const int layout_opacity_group = 2131427820;
			
			public const int layout_options_tab = 2131427830;
			
			public const int layout_presets = 2131427802;
			
			public const int layout_progress_label = 2131427906;
			
			public const int layout_root = 2131427640;
			
			public const int layout_show_issue = 2131427720;
			
			public const int layout_thickness_group = 2131427813;
			
			public const int left = 2131427353;
			
			public const int light = 2131427378;
			
			public const int line1 = 2131427709;
			
			public const int line3 = 2131427713;
			
			public const int linearLayout = 2131427654;
			
			public const int linearLayout1 = 2131427731;
			
			public const int listMode = 2131427381;
			
			public const int list_item = 2131427407;
			
			public const int llBottomContainer = 2131427697;
			
			public const int llConfirmDelete = 2131427462;
			
			public const int llFragmentHolder = 2131427781;
			
			public const int llIssueView = 2131427660;
			
			public const int llItemContainer = 2131427782;
			
			public const int llItemsContainer = 2131427695;
			
			public const int llNoItems = 2131427461;
			
			public const int llPaymentOption = 2131427670;
			
			public const int llSubmitButtonContainer = 2131427742;
			
			public const int llTopContainer = 2131427696;
			
			public const int llTopLayout = 2131427727;
			
			public const int ll_background = 2131427762;
			
			public const int ll_overlay = 2131427747;
			
			public const int ll_tocContainer = 2131427725;
			
			public const int ll_top_menu = 2131427922;
			
			public const int llgalyerSlider = 2131427772;
			
			public const int loaderView = 2131427456;
			
			public const int lvFragmentLayout = 2131427779;
			
			public const int lvIssuesList = 2131427775;
			
			public const int lvPublicationList = 2131427734;
			
			public const int lvTitlesList = 2131427773;
			
			public const int lvTocList = 2131427780;
			
			public const int lv_change_language = 2131427472;
			
			public const int mPreview = 2131427770;
			
			public const int manual_crop_root_layout = 2131427641;
			
			public const int marquee = 2131427398;
			
			public const int max_dpi_spinner = 2131427536;
			
			public const int media_actions = 2131427707;
			
			public const int miExternalLink = 2131427928;
			
			public const int mi_settings = 2131427920;
			
			public const int middle = 2131427392;
			
			public const int mini = 2131427365;
			
			public const int multiply = 2131427369;
			
			public const int navBarControl = 2131427471;
			
			public const int navigation_header_container = 2131427600;
			
			public const int never = 2131427396;
			
			public const int next_button = 2131427644;
			
			public const int none = 2131427357;
			
			public const int normal = 2131427366;
			
			public const int opacity_group = 2131427821;
			
			public const int opacity_group_label = 2131427826;
			
			public const int optimize_advanced = 2131427542;
			
			public const int pageColor_spinner = 2131427627;
			
			public const int pageOrientation_spinner = 2131427628;
			
			public const int pageSize_spinner = 2131427626;
			
			public const int page_PDF = 2131427562;
			
			public const int page_buttons_host = 2131427653;
			
			public const int page_crop_host = 2131427635;
			
			public const int page_linear_layout = 2131427652;
			
			public const int page_num_text_view = 2131427643;
			
			public const int page_number = 2131427574;
			
			public const int page_type_view_pager = 2131427622;
			
			public const int pagerIndicator = 2131427730;
			
			public const int parallax = 2131427358;
			
			public const int parentPanel = 2131427412;
			
			public const int pbIssueDownload = 2131427671;
			
			public const int pcbChecked = 2131427765;
			
			public const int pdfviewctrl = 2131427556;
			
			public const int pin = 2131427359;
			
			public const int preset_tab_host = 2131427803;
			
			public const int presets_free_text_font_tab3 = 2131427808;
			
			public const int prev_button = 2131427642;
			
			public const int progressBar = 2131427873;
			
			public const int progressBar1 = 2131427761;
			
			public const int progress_bar = 2131427905;
			
			public const int progress_bar_host = 2131427650;
			
			public const int progress_circular = 2131427334;
			
			public const int progress_horizontal = 2131427335;
			
			public const int progress_label = 2131427907;
			
			public const int progress_layout = 2131427570;
			
			public const int progress_separator = 2131427571;
			
			public const int progress_text = 2131427573;
			
			public const int property_custom_bottom_view = 2131427795;
			
			public const int property_custom_gray_line_above_icon_grid = 2131427800;
			
			public const int property_presets_bottom_view = 2131427811;
			
			public const int property_presets_gray_line_above_icon_grid = 2131427827;
			
			public const int quality_layout = 2131427540;
			
			public const int radio = 2131427426;
			
			public const int radio_basic_group = 2131427531;
			
			public const int radio_first = 2131427532;
			
			public const int radio_second = 2131427533;
			
			public const int radio_third = 2131427534;
			
			public const int realtabcontent = 2131427550;
			
			public const int redo_title = 2131427615;
			
			public const int relativeLayout = 2131427651;
			
			public const int resample_dpi_spinner = 2131427537;
			
			public const int right = 2131427354;
			
			public const int rl_bottom_bar_buttons = 2131427758;
			
			public const int rl_preview_items = 2131427726;
			
			public const int rotate_mode_spinner = 2131427877;
			
			public const int rotate_thumbnail = 2131427872;
			
			public const int rotate_thumbnail_parent = 2131427871;
			
			public const int rotate_thumbnail_vert = 2131427870;
			
			public const int rotate_thumbnail_vert_parent = 2131427869;
			
			public const int rotation_delta_text_view = 2131427875;
			
			public const int sb_page_seek = 2131427757;
			
			public const int sb_page_seek_bottom = 2131427759;
			
			public const int screen = 2131427370;
			
			public const int scroll = 2131427344;
			
			public const int scrollIndicatorDown = 2131427420;
			
			public const int scrollIndicatorUp = 2131427417;
			
			public const int scrollView = 2131427418;
			
			public const int scroll_layout = 2131427620;
			
			public const int scrollable = 2131427368;
			
			public const int searchItem = 2131427917;
			
			public const int search_badge = 2131427437;
			
			public const int search_bar = 2131427436;
			
			public const int search_button = 2131427438;
			
			public const int search_close_btn = 2131427443;
			
			public const int search_edit_frame = 2131427439;
			
			public const int search_go_btn = 2131427445;
			
			public const int search_layout = 2131427565;
			
			public const int search_mag_icon = 2131427440;
			
			public const int search_plate = 2131427441;
			
			public const int search_separator = 2131427569;
			
			public const int search_src_text = 2131427442;
			
			public const int search_text = 2131427576;
			
			public const int search_view = 2131427566;
			
			public const int search_voice_btn = 2131427446;
			
			public const int section_title = 2131427575;
			
			public const int select_dialog_listview = 2131427447;
			
			public const int shortcut = 2131427425;
			
			public const int showCustom = 2131427385;
			
			public const int showHome = 2131427386;
			
			public const int showTitle = 2131427387;
			
			public const int show_password = 2131427631;
			
			public const int snackbar_action = 2131427599;
			
			public const int snackbar_coordinatorlayout = 2131427552;
			
			public const int snackbar_text = 2131427598;
			
			public const int snap = 2131427345;
			
			public const int spacer = 2131427411;
			
			public const int spinner_image = 2131427760;
			
			public const int split_action_bar = 2131427336;
			
			public const int src_atop = 2131427371;
			
			public const int src_in = 2131427372;
			
			public const int src_over = 2131427373;
			
			public const int standard = 2131427375;
			
			public const int start = 2131427355;
			
			public const int status_bar_latest_event_content = 2131427706;
			
			public const int submenuarrow = 2131427427;
			
			public const int submit_area = 2131427444;
			
			public const int summary_content_view = 2131427612;
			
			public const int svIssuesList = 2131427459;
			
			public const int tabMode = 2131427382;
			
			public const int tab_pdfviewctrl_close_button = 2131427553;
			
			public const int tab_pdfviewctrl_content = 2131427555;
			
			public const int tab_pdfviewctrl_text = 2131427554;
			
			public const int tb_toc = 2131427751;
			
			public const int text = 2131427714;
			
			public const int text2 = 2131427712;
			
			public const int textHints = 2131427703;
			
			public const int textLastMessage = 2131427701;
			
			public const int textRegistrationId = 2131427700;
			
			public const int textRegistrationStatus = 2131427699;
			
			public const int textSpacerNoButtons = 2131427419;
			
			public const int textView = 2131427455;
			
			public const int textViewPager = 2131427766;
			
			public const int text_input_password_toggle = 2131427605;
			
			public const int thickness_group = 2131427814;
			
			public const int thickness_group_label = 2131427819;
			
			public const int thumbsSlider = 2131427722;
			
			public const int time = 2131427710;
			
			public const int title = 2131427409;
			
			public const int title_template = 2131427414;
			
			public const int titles_fragment = 2131427746;
			
			public const int toolbar_bottom = 2131427748;
			
			public const int toolbar_shadow = 2131427551;
			
			public const int toolbar_top = 2131427749;
			
			public const int tools_annotation_property_graybar_belowColorGrid_advanced = 2131427794;
			
			public const int tools_annotation_property_graybar_belowColorGrid_presets = 2131427810;
			
			public const int tools_annotation_property_mainView = 2131427829;
			
			public const int tools_annotation_toolbar_state_image_button = 2131427837;
			
			public const int tools_dialog_annotation_popup_button_bar = 2131427839;
			
			public const int tools_dialog_annotation_popup_button_negative = 2131427842;
			
			public const int tools_dialog_annotation_popup_button_positive = 2131427841;
			
			public const int tools_dialog_annotation_popup_button_style = 2131427840;
			
			public const int tools_dialog_annotation_popup_edittext = 2131427844;
			
			public const int tools_dialog_annotation_popup_root_view = 2131427838;
			
			public const int tools_dialog_annotation_popup_style_view = 2131427845;
			
			public const int tools_dialog_annotation_popup_viewpager = 2131427843;
			
			public const int tools_dialog_author_name_edittext = 2131427846;
			
			public const int tools_dialog_floating_sig_button_add = 2131427849;
			
			public const int tools_dialog_floating_sig_button_cancel = 2131427848;
			
			public const int tools_dialog_floating_sig_button_clear = 2131427853;
			
			public const int tools_dialog_floating_sig_button_style = 2131427852;
			
			public const int tools_dialog_floating_sig_checkbox_default = 2131427850;
			
			public const int tools_dialog_floating_sig_controls_view = 2131427847;
			
			public const int tools_dialog_floating_sig_signature_view = 2131427851;
			
			public const int tools_dialog_floating_sig_signhere_line = 2131427854;
			
			public const int tools_dialog_floating_sig_text = 2131427855;
			
			public const int tools_dialog_formfillchoice_edit_text = 2131427858;
			
			public const int tools_dialog_formfillchoice_edit_text_layout = 2131427856;
			
			public const int tools_dialog_formfillchoice_edit_text_ratio_button = 2131427857;
			
			public const int tools_dialog_formfillchoice_layout = 2131427860;
			
			public const int tools_formfillchoice_scrollview = 2131427859;
			
			public const int tools_dialog_formfilltext_edit_text = 2131427863;
			
			public const int tools_dialog_imagefilepicker_listview = 2131427864;
			
			public const int tools_dialog_imagefilepicker_row_filename = 2131427865;
			
			public const int tools_dialog_imagefilepicker_row_filesize = 2131427866;
			
			public const int tools_dialog_numberpicker_decimal = 2131427868;
			
			public const int tools_dialog_numberpicker_integer = 2131427867;
			
			public const int tools_dialog_rotate_clockwise_btn = 2131427876;
			
			public const int tools_dialog_rotate_counter_clockwise_btn = 2131427874;
			
			public const int tools_dialog_signatureappearance_picker_headerinfo = 2131427878;
			
			public const int tools_dialog_signatureappearancepicker_btn_container = 2131427879;
			
			public const int tools_dialog_signatureappearancepicker_btn_erase = 2131427881;
			
			public const int tools_dialog_signatureappearancepicker_btn_pick = 2131427880;
			
			public const int tools_dialog_signatureappearancepicker_drawcontainer = 2131427883;
			
			public const int tools_dialog_signatureappearancepicker_footerinfo = 2131427882;
			
			public const int tools_dialog_signatureinfo_infotext = 2131427884;
			
			public const int tools_dialog_signatureinfo_label_location = 2131427886;
			
			public const int tools_dialog_signatureinfo_label_name = 2131427888;
			
			public const int tools_dialog_signatureinfo_label_reason = 2131427887;
			
			public const int tools_dialog_signatureinfo_labels = 2131427885;
			
			public const int tools_dialog_signatureinfo_location = 2131427889;
			
			public const int tools_dialog_signatureinfo_name = 2131427891;
			
			public const int tools_dialog_signatureinfo_reason = 2131427890;
			
			public const int tools_dialog_textsearch_case_sensitive = 2131427892;
			
			public const int tools_dialog_textsearch_regex = 2131427894;
			
			public const int tools_dialog_textsearch_wholeword = 2131427893;
			
			public const int tools_form_edittext_multi_line = 2131427895;
			
			public const int tools_form_edittext_single_line = 2131427896;
			
			public const int tools_free_text_edittext = 2131427897;
			
			public const int tools_free_text_inline_toggle_button = 2131427898;
			
			public const int top = 2131427356;
			
			public const int topItemsLayout = 2131427750;
			
			public const int topPanel = 2131427413;
			
			public const int touch_outside = 2131427596;
			
			public const int tvDate = 2131427470;
			
			public const int tvDatePublished = 2131427676;
			
			public const int tvDescription = 2131427778;
			
			public const int tvIssueName = 2131427467;
			
			public const int tvIssueTitle = 2131427679;
			
			public const int tvLastIssueDescription = 2131427663;
			
			public const int tvLastIssueDownloadSize = 2131427665;
			
			public const int tvLastIssueHasMedia = 2131427666;
			
			public const int tvLastIssueName = 2131427662;
			
			public const int tvLastIssuePageCount = 2131427664;
			
			public const int tvLastPublished = 2131427777;
			
			public const int tvPage = 2131427469;
			
			public const int tvPageNumber = 2131427784;
			
			public const int tvPublisher = 2131427677;
			
			public const int tvText = 2131427764;
			
			public const int tvTitle = 2131427450;
			
			public const int tvTitleDescription = 2131427774;
			
			public const int tvTitleName = 2131427468;
			
			public const int tvTotalItems = 2131427776;
			
			public const int tvWebsite = 2131427678;
			
			public const int tv_footer_text = 2131427488;
			
			public const int tv_issue_details = 2131427752;
			
			public const int tv_message_text = 2131427453;
			
			public const int tv_page_number = 2131427756;
			
			public const int tv_pagenumber = 2131427767;
			
			public const int tv_title = 2131427452;
			
			public const int txtPublicationDescription = 2131427733;
			
			public const int txtPublicationTitle = 2131427732;
			
			public const int undo_title = 2131427614;
			
			public const int up = 2131427337;
			
			public const int useLogo = 2131427388;
			
			public const int video_view = 2131427724;
			
			public const int video_view_layout = 2131427723;
			
			public const int viewMode_scrollView = 2131427619;
			
			public const int view_offset_helper = 2131427328;
			
			public const int view_opacity = 2131427799;
			
			public const int view_thickness = 2131427798;
			
			public const int wide = 2131427376;
			
			public const int withText = 2131427397;
			
			public const int wrap_content = 2131427390;
			
			public const int wvContent = 2131427908;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer {
			
			public const int abc_config_activityDefaultDur = 2131296260;
			
			public const int abc_config_activityShortDur = 2131296261;
			
			public const int app_bar_elevation_anim_duration = 2131296257;
			
			public const int bookmarks_grid_item_count_lan = 2131296266;
			
			public const int bookmarks_grid_item_count_port = 2131296265;
			
			public const int bottom_sheet_slide_duration = 2131296258;
			
			public const int cancel_button_image_alpha = 2131296262;
			
			public const int design_snackbar_text_max_lines = 2131296256;
			
			public const int device_version = 2131296264;
			
			public const int google_play_services_version = 2131296259;
			
			public const int status_bar_notification_info_maxnum = 2131296263;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
	}
}
#pragma warning restore 1591
