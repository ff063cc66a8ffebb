#pragma warning disable 1591

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>Resource designer</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		/// <summary>Gui resources.</summary>
		public partial class Layout
		{
			// aapt resource value: 0x7F030000
			public const int abc_action_bar_title_item = 2130903040;

			// aapt resource value: 0x7F030001
			public const int abc_action_bar_up_container = 2130903041;

			// aapt resource value: 0x7F030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;

			// aapt resource value: 0x7F030003
			public const int abc_action_menu_item_layout = 2130903043;

			// aapt resource value: 0x7F030004
			public const int abc_action_menu_layout = 2130903044;

			// aapt resource value: 0x7F030005
			public const int abc_action_mode_bar = 2130903045;

			// aapt resource value: 0x7F030006
			public const int abc_action_mode_close_item_material = 2130903046;

			// aapt resource value: 0x7F030007
			public const int abc_activity_chooser_view = 2130903047;

			// aapt resource value: 0x7F030008
			public const int abc_activity_chooser_view_list_item = 2130903048;

			// aapt resource value: 0x7F030009
			public const int abc_alert_dialog_button_bar_material = 2130903049;

			// aapt resource value: 0x7F03000A
			public const int abc_alert_dialog_material = 2130903050;

			// aapt resource value: 0x7F03000B
			public const int abc_dialog_title_material = 2130903051;

			// aapt resource value: 0x7F03000C
			public const int abc_expanded_menu_layout = 2130903052;

			// aapt resource value: 0x7F03000D
			public const int abc_list_menu_item_checkbox = 2130903053;

			// aapt resource value: 0x7F03000E
			public const int abc_list_menu_item_icon = 2130903054;

			// aapt resource value: 0x7F03000F
			public const int abc_list_menu_item_layout = 2130903055;

			// aapt resource value: 0x7F030010
			public const int abc_list_menu_item_radio = 2130903056;

			// aapt resource value: 0x7F030011
			public const int abc_popup_menu_header_item_layout = 2130903057;

			// aapt resource value: 0x7F030012
			public const int abc_popup_menu_item_layout = 2130903058;

			// aapt resource value: 0x7F030013
			public const int abc_screen_content_include = 2130903059;

			// aapt resource value: 0x7F030014
			public const int abc_screen_simple = 2130903060;

			// aapt resource value: 0x7F030015
			public const int abc_screen_simple_overlay_action_mode = 2130903061;

			// aapt resource value: 0x7F030016
			public const int abc_screen_toolbar = 2130903062;

			// aapt resource value: 0x7F030017
			public const int abc_search_dropdown_item_icons_2line = 2130903063;

			// aapt resource value: 0x7F030018
			public const int abc_search_view = 2130903064;

			// aapt resource value: 0x7F030019
			public const int abc_select_dialog_material = 2130903065;

			// aapt resource value: 0x7F03001A
			public const int action_bar_default = 2130903066;

			// aapt resource value: 0x7F03001B
			public const int action_bar_pdf_view = 2130903067;

			// aapt resource value: 0x7F03001C
			public const int age_range_item = 2130903068;

			// aapt resource value: 0x7F03001D
			public const int alert_dialog = 2130903069;

			// aapt resource value: 0x7F03001E
			public const int alert_dialog_fragment = 2130903070;

			// aapt resource value: 0x7F03001F
			public const int article_view = 2130903071;

			// aapt resource value: 0x7F030020
			public const int bookmarks = 2130903072;

			// aapt resource value: 0x7F030021
			public const int bookmarks_grid_item = 2130903073;

			// aapt resource value: 0x7F030022
			public const int bottom_bar = 2130903074;

			// aapt resource value: 0x7F030023
			public const int change_language = 2130903075;

			// aapt resource value: 0x7F030024
			public const int com_mixpanel_android_activity_notification_full = 2130903076;

			// aapt resource value: 0x7F030025
			public const int com_mixpanel_android_activity_notification_mini = 2130903077;

			// aapt resource value: 0x7F030026
			public const int com_mixpanel_android_activity_survey = 2130903078;

			// aapt resource value: 0x7F030027
			public const int com_mixpanel_android_first_choice_answer = 2130903079;

			// aapt resource value: 0x7F030028
			public const int com_mixpanel_android_last_choice_answer = 2130903080;

			// aapt resource value: 0x7F030029
			public const int com_mixpanel_android_middle_choice_answer = 2130903081;

			// aapt resource value: 0x7F03002A
			public const int com_mixpanel_android_question_card = 2130903082;

			// aapt resource value: 0x7F03002B
			public const int confirm_dialog = 2130903083;

			// aapt resource value: 0x7F03002C
			public const int confirm_remove_dialog = 2130903084;

			// aapt resource value: 0x7F03002D
			public const int controls_annotation_toolbar_layout = 2130903085;

			// aapt resource value: 0x7F03002E
			public const int controls_fragment_annotation_dialog = 2130903086;

			// aapt resource value: 0x7F03002F
			public const int controls_fragment_annotation_listview_item = 2130903087;

			// aapt resource value: 0x7F030030
			public const int controls_fragment_bookmark_dialog = 2130903088;

			// aapt resource value: 0x7F030031
			public const int controls_fragment_bookmark_listview_item = 2130903089;

			// aapt resource value: 0x7F030032
			public const int controls_fragment_optimize_dialog = 2130903090;

			// aapt resource value: 0x7F030033
			public const int controls_fragment_outline_dialog = 2130903091;

			// aapt resource value: 0x7F030034
			public const int controls_fragment_outline_listview_item = 2130903092;

			// aapt resource value: 0x7F030035
			public const int controls_fragment_tabbed_pdfviewctrl = 2130903093;

			// aapt resource value: 0x7F030036
			public const int controls_fragment_tabbed_pdfviewctrl_tab = 2130903094;

			// aapt resource value: 0x7F030037
			public const int controls_fragment_tabbed_pdfviewctrl_tab_content = 2130903095;

			// aapt resource value: 0x7F030038
			public const int controls_fragment_thumbnails_view = 2130903096;

			// aapt resource value: 0x7F030039
			public const int controls_search_results_popup = 2130903097;

			// aapt resource value: 0x7F03003A
			public const int controls_search_results_popup_list_item = 2130903098;

			// aapt resource value: 0x7F03003B
			public const int controls_simple_color_picker_dialog_fill = 2130903099;

			// aapt resource value: 0x7F03003C
			public const int controls_simple_color_picker_dialog_freetext = 2130903100;

			// aapt resource value: 0x7F03003D
			public const int controls_simple_color_picker_dialog_highlight = 2130903101;

			// aapt resource value: 0x7F03003E
			public const int controls_simple_color_picker_dialog_simpleshape = 2130903102;

			// aapt resource value: 0x7F03003F
			public const int controls_simple_color_picker_dialog_textmarkup = 2130903103;

			// aapt resource value: 0x7F030040
			public const int controls_thumbnail_slider = 2130903104;

			// aapt resource value: 0x7F030041
			public const int controls_thumbnails_view_grid_item = 2130903105;

			// aapt resource value: 0x7F030042
			public const int design_bottom_sheet_dialog = 2130903106;

			// aapt resource value: 0x7F030043
			public const int design_layout_snackbar = 2130903107;

			// aapt resource value: 0x7F030044
			public const int design_layout_snackbar_include = 2130903108;

			// aapt resource value: 0x7F030045
			public const int design_layout_tab_icon = 2130903109;

			// aapt resource value: 0x7F030046
			public const int design_layout_tab_text = 2130903110;

			// aapt resource value: 0x7F030047
			public const int design_menu_item_action_area = 2130903111;

			// aapt resource value: 0x7F030048
			public const int design_navigation_item = 2130903112;

			// aapt resource value: 0x7F030049
			public const int design_navigation_item_header = 2130903113;

			// aapt resource value: 0x7F03004A
			public const int design_navigation_item_separator = 2130903114;

			// aapt resource value: 0x7F03004B
			public const int design_navigation_item_subheader = 2130903115;

			// aapt resource value: 0x7F03004C
			public const int design_navigation_menu = 2130903116;

			// aapt resource value: 0x7F03004D
			public const int design_navigation_menu_item = 2130903117;

			// aapt resource value: 0x7F03004E
			public const int design_text_input_password_icon = 2130903118;

			// aapt resource value: 0x7F03004F
			public const int dialog_print_annotations_summary = 2130903119;

			// aapt resource value: 0x7F030050
			public const int dialog_undo_redo = 2130903120;

			// aapt resource value: 0x7F030051
			public const int dialog_with_checkbox = 2130903121;

			// aapt resource value: 0x7F030052
			public const int empty_grid_item = 2130903122;

			// aapt resource value: 0x7F030053
			public const int fonts_row_item = 2130903123;

			// aapt resource value: 0x7F030054
			public const int fragment_add_page_dialog = 2130903124;

			// aapt resource value: 0x7F030055
			public const int fragment_password_dialog = 2130903125;

			// aapt resource value: 0x7F030056
			public const int fragment_user_crop_auto_crop_dialog = 2130903126;

			// aapt resource value: 0x7F030057
			public const int fragment_user_crop_crop_region = 2130903127;

			// aapt resource value: 0x7F030058
			public const int fragment_user_crop_dialog = 2130903128;

			// aapt resource value: 0x7F030059
			public const int fragment_user_crop_selection_dialog = 2130903129;

			// aapt resource value: 0x7F03005A
			public const int image_view_fragment = 2130903130;

			// aapt resource value: 0x7F03005B
			public const int issue_detail_list_item = 2130903131;

			// aapt resource value: 0x7F03005C
			public const int issue_view = 2130903132;

			// aapt resource value: 0x7F03005D
			public const int issues_grid_item = 2130903133;

			// aapt resource value: 0x7F03005E
			public const int issues_grid_item_new = 2130903134;

			// aapt resource value: 0x7F03005F
			public const int issues_list = 2130903135;

			// aapt resource value: 0x7F030060
			public const int isues_list_new = 2130903136;

			// aapt resource value: 0x7F030061
			public const int listview_item_view_mode_picker_list = 2130903137;

			// aapt resource value: 0x7F030062
			public const int login_dialog = 2130903138;

			// aapt resource value: 0x7F030063
			public const int my_library = 2130903139;

			// aapt resource value: 0x7F030064
			public const int navigationbar_button = 2130903140;

			// aapt resource value: 0x7F030065
			public const int Notification = 2130903141;

			// aapt resource value: 0x7F030066
			public const int notification_media_action = 2130903142;

			// aapt resource value: 0x7F030067
			public const int notification_media_cancel_action = 2130903143;

			// aapt resource value: 0x7F030068
			public const int notification_template_big_media = 2130903144;

			// aapt resource value: 0x7F030069
			public const int notification_template_big_media_narrow = 2130903145;

			// aapt resource value: 0x7F03006A
			public const int notification_template_lines = 2130903146;

			// aapt resource value: 0x7F03006B
			public const int notification_template_media = 2130903147;

			// aapt resource value: 0x7F03006C
			public const int notification_template_part_chronometer = 2130903148;

			// aapt resource value: 0x7F03006D
			public const int notification_template_part_time = 2130903149;

			// aapt resource value: 0x7F03006E
			public const int payment_list_item = 2130903150;

			// aapt resource value: 0x7F03006F
			public const int pdf_viewer = 2130903151;

			// aapt resource value: 0x7F030070
			public const int preference_activity = 2130903152;

			// aapt resource value: 0x7F030071
			public const int preview_issue_fragment_dialog = 2130903153;

			// aapt resource value: 0x7F030072
			public const int publication_item = 2130903154;

			// aapt resource value: 0x7F030073
			public const int publications = 2130903155;

			// aapt resource value: 0x7F030074
			public const int register_dialog = 2130903156;

			// aapt resource value: 0x7F030075
			public const int select_dialog_item_material = 2130903157;

			// aapt resource value: 0x7F030076
			public const int select_dialog_multichoice_material = 2130903158;

			// aapt resource value: 0x7F030077
			public const int select_dialog_singlechoice_material = 2130903159;

			// aapt resource value: 0x7F030078
			public const int settings = 2130903160;

			// aapt resource value: 0x7F030079
			public const int settings_main = 2130903161;

			// aapt resource value: 0x7F03007A
			public const int show_issue = 2130903162;

			// aapt resource value: 0x7F03007B
			public const int simple_image_spinner_dropdown_item = 2130903163;

			// aapt resource value: 0x7F03007C
			public const int simple_image_spinner_item = 2130903164;

			// aapt resource value: 0x7F03007D
			public const int splash = 2130903165;

			// aapt resource value: 0x7F03007E
			public const int splash_screen = 2130903166;

			// aapt resource value: 0x7F03007F
			public const int stylable_text_item = 2130903167;

			// aapt resource value: 0x7F030080
			public const int support_simple_spinner_dropdown_item = 2130903168;

			// aapt resource value: 0x7F030081
			public const int text_veiw_root_fragment = 2130903169;

			// aapt resource value: 0x7F030082
			public const int text_view = 2130903170;

			// aapt resource value: 0x7F030083
			public const int thumbnail_item = 2130903171;

			// aapt resource value: 0x7F030084
			public const int thumbnails_slider = 2130903172;

			// aapt resource value: 0x7F030085
			public const int titles_list = 2130903173;

			// aapt resource value: 0x7F030086
			public const int titles_list_issues_item = 2130903174;

			// aapt resource value: 0x7F030087
			public const int titles_list_item_big = 2130903175;

			// aapt resource value: 0x7F030088
			public const int titles_list_item_small = 2130903176;

			// aapt resource value: 0x7F030089
			public const int toc_fragment = 2130903177;

			// aapt resource value: 0x7F03008A
			public const int toc_fragment_dialog = 2130903178;

			// aapt resource value: 0x7F03008B
			public const int toc_item = 2130903179;

			// aapt resource value: 0x7F03008C
			public const int toc_item_dialog = 2130903180;

			// aapt resource value: 0x7F03008D
			public const int toc_item_selected = 2130903181;

			// aapt resource value: 0x7F03008E
			public const int tools_annotation_property_advanced_view = 2130903182;

			// aapt resource value: 0x7F03008F
			public const int tools_annotation_property_presets_view = 2130903183;

			// aapt resource value: 0x7F030090
			public const int tools_annotation_property_view = 2130903184;

			// aapt resource value: 0x7F030091
			public const int tools_annotation_toolbar_state_popup = 2130903185;

			// aapt resource value: 0x7F030092
			public const int tools_dialog_annotation_popup_text_input = 2130903186;

			// aapt resource value: 0x7F030093
			public const int tools_dialog_author_name = 2130903187;

			// aapt resource value: 0x7F030094
			public const int tools_dialog_floating_signature = 2130903188;

			// aapt resource value: 0x7F030095
			public const int tools_dialog_formfillchoice = 2130903189;

			// aapt resource value: 0x7F030096
			public const int tools_dialog_formfilltext = 2130903190;

			// aapt resource value: 0x7F030097
			public const int tools_dialog_imagefilepicker = 2130903191;

			// aapt resource value: 0x7F030098
			public const int tools_dialog_imagefilepicker_imagefileadapter_row = 2130903192;

			// aapt resource value: 0x7F030099
			public const int tools_dialog_numberpicker = 2130903193;

			// aapt resource value: 0x7F03009A
			public const int tools_dialog_rotate = 2130903194;

			// aapt resource value: 0x7F03009B
			public const int tools_dialog_signatureappearancepicker = 2130903195;

			// aapt resource value: 0x7F03009C
			public const int tools_dialog_signatureinfo = 2130903196;

			// aapt resource value: 0x7F03009D
			public const int tools_dialog_textsearch = 2130903197;

			// aapt resource value: 0x7F03009E
			public const int tools_form_field_edit_multiline = 2130903198;

			// aapt resource value: 0x7F03009F
			public const int tools_form_field_edit_singleline = 2130903199;

			// aapt resource value: 0x7F0300A0
			public const int tools_free_text_inline_edittext = 2130903200;

			// aapt resource value: 0x7F0300A1
			public const int tools_free_text_inline_toggle_button = 2130903201;

			// aapt resource value: 0x7F0300A2
			public const int tools_gridview_color_picker = 2130903202;

			// aapt resource value: 0x7F0300A3
			public const int tools_gridview_icon_picker = 2130903203;

			// aapt resource value: 0x7F0300A4
			public const int tools_linearlayout_seekbar_with_label = 2130903204;

			// aapt resource value: 0x7F0300A5
			public const int webview_activity = 2130903205;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		/// <summary>Menus.</summary>
		public partial class Menu
		{
			// aapt resource value: 0x7F0F0000
			public const int cab_controls_fragment_thumbnails_view = 2131689472;

			// aapt resource value: 0x7F0F0001
			public const int controls_fragment_thumbnails_view = 2131689473;

			// aapt resource value: 0x7F0F0002
			public const int default_menu = 2131689474;

			// aapt resource value: 0x7F0F0003
			public const int my_library_delete_menu = 2131689475;

			// aapt resource value: 0x7F0F0004
			public const int text_vew_settings = 2131689476;

			// aapt resource value: 0x7F0F0005
			public const int web_view_menu = 2131689477;

			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}

		/// <summary>Miscellaneous resources.</summary>
		public partial class Raw
		{
			// aapt resource value: 0x7F060000
			public const int pdfnet = 2131099648;

			// aapt resource value: 0x7F060001
			public const int pdftron = 2131099649;

			// aapt resource value: 0x7F060002
			public const int stickynote_icons = 2131099650;

			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
