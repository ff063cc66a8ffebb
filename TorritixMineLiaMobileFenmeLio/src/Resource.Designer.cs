#pragma warning disable 1591

namespace Torritix.MineLia.Mobile.FenmeLio {
	
	
	public partial class Resource {
		
		public partial class Color {
			
			public const int abc_background_cache_hint_selector_material_dark = 2131361974;
			
			public const int abc_background_cache_hint_selector_material_light = 2131361975;
			
			public const int abc_btn_colored_borderless_text_material = 2131361976;
			
			public const int abc_color_highlight_material = 2131361977;
			
			public const int abc_input_method_navigation_guard = 2131361810;
			
			public const int abc_primary_text_disable_only_material_dark = 2131361978;
			
			public const int abc_primary_text_disable_only_material_light = 2131361979;
			
			public const int abc_primary_text_material_dark = 2131361980;
			
			public const int abc_primary_text_material_light = 2131361981;
			
			public const int abc_search_url_text = 2131361982;
			
			public const int abc_search_url_text_normal = 2131361811;
			
			public const int abc_search_url_text_pressed = 2131361812;
			
			public const int abc_search_url_text_selected = 2131361813;
			
			public const int abc_secondary_text_material_dark = 2131361983;
			
			public const int abc_secondary_text_material_light = 2131361984;
			
			public const int abc_tint_btn_checkable = 2131361985;
			
			public const int abc_tint_default = 2131361986;
			
			public const int abc_tint_edittext = 2131361987;
			
			public const int abc_tint_seek_thumb = 2131361988;
			
			public const int abc_tint_spinner = 2131361989;
			
			public const int abc_tint_switch_thumb = 2131361990;
			
			public const int abc_tint_switch_track = 2131361991;
			
			public const int accent_material_dark = 2131361814;
			
			public const int accent_material_light = 2131361815;
			
			public const int annotation_flashing_box = 2131361869;
			
			public const int background_floating_material_dark = 2131361816;
			
			public const int background_floating_material_light = 2131361817;
			
			public const int background_material_dark = 2131361818;
			
			public const int background_material_light = 2131361819;
			
			public const int black = 2131361870;
			
			public const int blue = 2131361871;
			
			public const int bright_foreground_disabled_material_dark = 2131361820;
			
			public const int bright_foreground_disabled_material_light = 2131361821;
			
			public const int bright_foreground_inverse_material_dark = 2131361822;
			
			public const int bright_foreground_inverse_material_light = 2131361823;
			
			public const int bright_foreground_material_dark = 2131361824;
			
			public const int bright_foreground_material_light = 2131361825;
			
			public const int brown = 2131361872;
			
			public const int button_dialog_annotation_note_color = 2131361992;
			
			public const int button_material_dark = 2131361826;
			
			public const int button_material_light = 2131361827;
			
			public const int button_text_color = 2131361993;
			
			public const int com_mixpanel_android_selected = 2131361868;
			
			public const int common_google_signin_btn_text_dark = 2131361994;
			
			public const int common_google_signin_btn_text_dark_default = 2131361802;
			
			public const int common_google_signin_btn_text_dark_disabled = 2131361803;
			
			public const int common_google_signin_btn_text_dark_focused = 2131361804;
			
			public const int common_google_signin_btn_text_dark_pressed = 2131361805;
			
			public const int common_google_signin_btn_text_light = 2131361995;
			
			public const int common_google_signin_btn_text_light_default = 2131361806;
			
			public const int common_google_signin_btn_text_light_disabled = 2131361807;
			
			public const int common_google_signin_btn_text_light_focused = 2131361808;
			
			public const int common_google_signin_btn_text_light_pressed = 2131361809;
			
			public const int controls_annotation_ink_toolbar_background = 2131361873;
			
			public const int controls_annotation_ink_toolbar_background_transparency = 2131361874;
			
			public const int controls_annotation_toolbar_background = 2131361875;
			
			public const int controls_annotation_toolbar_background_transparency = 2131361876;
			
			public const int controls_annotation_toolbar_btn_save_disabled = 2131361877;
			
			public const int controls_outline_fragment_navigation_background = 2131361878;
			
			public const int controls_search_results_popup_highlight = 2131361879;
			
			public const int controls_search_results_popup_page_number = 2131361880;
			
			public const int controls_search_results_popup_shadow = 2131361881;
			
			public const int controls_tab_close_button_bg_highlight = 2131361882;
			
			public const int controls_thumbnail_slider_scrubber_state_normal = 2131361883;
			
			public const int controls_thumbnail_slider_scrubber_state_pressed = 2131361884;
			
			public const int controls_thumbnails_view_bg = 2131361885;
			
			public const int controls_thumbnails_view_bg_dark = 2131361886;
			
			public const int controls_thumbnails_view_current_indicator = 2131361887;
			
			public const int controls_thumbnails_view_image_foreground = 2131361888;
			
			public const int controls_thumbnails_view_page_label_background = 2131361889;
			
			public const int controls_thumbnails_view_toolbar_bg = 2131361890;
			
			public const int crop_dark_blue = 2131361891;
			
			public const int design_error = 2131361996;
			
			public const int design_fab_shadow_end_color = 2131361792;
			
			public const int design_fab_shadow_mid_color = 2131361793;
			
			public const int design_fab_shadow_start_color = 2131361794;
			
			public const int design_fab_stroke_end_inner_color = 2131361795;
			
			public const int design_fab_stroke_end_outer_color = 2131361796;
			
			public const int design_fab_stroke_top_inner_color = 2131361797;
			
			public const int design_fab_stroke_top_outer_color = 2131361798;
			
			public const int design_snackbar_background_color = 2131361799;
			
			public const int design_textinput_error_color_dark = 2131361800;
			
			public const int design_textinput_error_color_light = 2131361801;
			
			public const int design_tint_password_toggle = 2131361997;
			
			public const int dim_foreground_disabled_material_dark = 2131361828;
			
			public const int dim_foreground_disabled_material_light = 2131361829;
			
			public const int dim_foreground_material_dark = 2131361830;
			
			public const int dim_foreground_material_light = 2131361831;
			
			public const int error_message = 2131361947;
			
			public const int fab_dark_blue = 2131361892;
			
			public const int fab_light_blue = 2131361893;
			
			public const int fab_menu_background = 2131361894;
			
			public const int fab_menu_label_background = 2131361895;
			
			public const int foreground_material_dark = 2131361832;
			
			public const int foreground_material_light = 2131361833;
			
			public const int gray = 2131361896;
			
			public const int gray600 = 2131361897;
			
			public const int green = 2131361898;
			
			public const int highlighted_text_material_dark = 2131361834;
			
			public const int highlighted_text_material_light = 2131361835;
			
			public const int hint_foreground_material_dark = 2131361836;
			
			public const int hint_foreground_material_light = 2131361837;
			
			public const int material_blue_grey_800 = 2131361838;
			
			public const int material_blue_grey_900 = 2131361839;
			
			public const int material_blue_grey_950 = 2131361840;
			
			public const int material_deep_teal_200 = 2131361841;
			
			public const int material_deep_teal_500 = 2131361842;
			
			public const int material_grey_100 = 2131361843;
			
			public const int material_grey_300 = 2131361844;
			
			public const int material_grey_50 = 2131361845;
			
			public const int material_grey_600 = 2131361846;
			
			public const int material_grey_800 = 2131361847;
			
			public const int material_grey_850 = 2131361848;
			
			public const int material_grey_900 = 2131361849;
			
			public const int orange = 2131361899;
			
			public const int primary_dark_material_dark = 2131361850;
			
			public const int primary_dark_material_light = 2131361851;
			
			public const int primary_material_dark = 2131361852;
			
			public const int primary_material_light = 2131361853;
			
			public const int primary_text_default_material_dark = 2131361854;
			
			public const int primary_text_default_material_light = 2131361855;
			
			public const int primary_text_disabled_material_dark = 2131361856;
			
			public const int primary_text_disabled_material_light = 2131361857;
			
			public const int purple = 2131361900;
			
			public const int red = 2131361901;
			
			public const int ripple_material_dark = 2131361858;
			
			public const int ripple_material_light = 2131361859;
			
			public const int secondary_text_default_material_dark = 2131361860;
			
			public const int secondary_text_default_material_light = 2131361861;
			
			public const int secondary_text_disabled_material_dark = 2131361862;
			
			public const int secondary_text_disabled_material_light = 2131361863;
			
			public const int switch_thumb_disabled_material_dark = 2131361864;
			
			public const int switch_thumb_disabled_material_light = 2131361865;
			
			public const int switch_thumb_material_dark = 2131361998;
			
			public const int switch_thumb_material_light = 2131361999;
			
			public const int switch_thumb_normal_material_dark = 2131361866;
			
			public const int switch_thumb_normal_material_light = 2131361867;
			
			public const int teal = 2131361902;
			
			public const int text_view_settigs_button_clicked = 2131361945;
			
			public const int theme_light_c1 = 2131361948;
			
			public const int theme_light_c10 = 2131361961;
			
			public const int theme_light_c11 = 2131361962;
			
			public const int theme_light_c12 = 2131361963;
			
			public const int theme_light_c13 = 2131361964;
			
			public const int theme_light_c14 = 2131361965;
			
			public const int theme_light_c15 = 2131361966;
			
			public const int theme_light_c16 = 2131361967;
			
			public const int theme_light_c17 = 2131361968;
			
			public const int theme_light_c18 = 2131361969;
			
			public const int theme_light_c19 = 2131361970;
			
			public const int theme_light_c2 = 2131361949;
			
			public const int theme_light_c20 = 2131361971;
			
			public const int theme_light_c21 = 2131361972;
			
			public const int theme_light_c22 = 2131361973;
			
			public const int theme_light_c2_transparent = 2131361950;
			
			public const int theme_light_c3 = 2131361951;
			
			public const int theme_light_c4 = 2131361952;
			
			public const int theme_light_c5 = 2131361953;
			
			public const int theme_light_c6 = 2131361954;
			
			public const int theme_light_c7 = 2131361955;
			
			public const int theme_light_c7_transparent = 2131361958;
			
			public const int theme_light_c7_transparent_50 = 2131361956;
			
			public const int theme_light_c7_transparent_75 = 2131361957;
			
			public const int theme_light_c8 = 2131361959;
			
			public const int theme_light_c9 = 2131361960;
			
			public const int toc_container_background = 2131361946;
			
			public const int tools_annot_edit_line_shadow = 2131361903;
			
			public const int tools_annot_edit_line_shadow_no_permission = 2131361904;
			
			public const int tools_annotation_button_select = 2131361905;
			
			public const int tools_colors_transparent = 2131361906;
			
			public const int tools_colors_white = 2131361907;
			
			public const int tools_dark_gray = 2131361908;
			
			public const int tools_dialog_annotation_popup_background = 2131361909;
			
			public const int tools_dialog_annotation_popup_button_text = 2131361910;
			
			public const int tools_dialog_annotation_popup_textbox_background = 2131361911;
			
			public const int tools_dialog_floating_sig_dialog_bg = 2131361912;
			
			public const int tools_dialog_floating_sig_signature_view = 2131361913;
			
			public const int tools_dialog_floating_sig_signhere_color = 2131361914;
			
			public const int tools_dialog_sticky_note_style_options_background = 2131361915;
			
			public const int tools_dialog_sticky_note_textbox_background = 2131361916;
			
			public const int tools_eraser_gray = 2131361917;
			
			public const int tools_free_text_toggle_button_bgd = 2131361918;
			
			public const int tools_free_text_toggle_button_transparent_bgd = 2131361919;
			
			public const int tools_gray = 2131361920;
			
			public const int tools_light_gray = 2131361921;
			
			public const int tools_link = 2131361922;
			
			public const int tools_pageindicator_background = 2131361923;
			
			public const int tools_pageindicator_text = 2131361924;
			
			public const int tools_popup_signature_state = 2131361925;
			
			public const int tools_quickmenu_background = 2131361926;
			
			public const int tools_quickmenu_button_pressed = 2131361927;
			
			public const int tools_quickmenu_separator = 2131361928;
			
			public const int tools_quickmenu_text = 2131361929;
			
			public const int tools_radio_button_selected_color = 2131361930;
			
			public const int tools_radio_button_unselected_color = 2131361931;
			
			public const int tools_selection_background = 2131361932;
			
			public const int tools_selection_control_point = 2131361933;
			
			public const int tools_selection_control_point_border = 2131361934;
			
			public const int tools_text_highlighter_highlight_color = 2131361935;
			
			public const int tools_text_highlighter_highlight_color_inverse = 2131361936;
			
			public const int tools_text_highlighter_selection_color = 2131361937;
			
			public const int tools_text_highlighter_selection_color_inverse = 2131361938;
			
			public const int tools_text_select_color = 2131361939;
			
			public const int transparent = 2131361940;
			
			public const int undo_redo_flashing_box = 2131361941;
			
			public const int violet = 2131361942;
			
			public const int white = 2131361943;
			
			public const int yellow = 2131361944;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			public const int abc_action_bar_content_inset_material = 2131230767;
			
			public const int abc_action_bar_content_inset_with_nav = 2131230768;
			
			public const int abc_action_bar_default_height_material = 2131230756;
			
			public const int abc_action_bar_default_padding_end_material = 2131230769;
			
			public const int abc_action_bar_default_padding_start_material = 2131230770;
			
			public const int abc_action_bar_elevation_material = 2131230772;
			
			public const int abc_action_bar_icon_vertical_padding_material = 2131230773;
			
			public const int abc_action_bar_overflow_padding_end_material = 2131230774;
			
			public const int abc_action_bar_overflow_padding_start_material = 2131230775;
			
			public const int abc_action_bar_progress_bar_size = 2131230757;
			
			public const int abc_action_bar_stacked_max_height = 2131230776;
			
			public const int abc_action_bar_stacked_tab_max_width = 2131230777;
			
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131230778;
			
			public const int abc_action_bar_subtitle_top_margin_material = 2131230779;
			
			public const int abc_action_button_min_height_material = 2131230780;
			
			public const int abc_action_button_min_width_material = 2131230781;
			
			public const int abc_action_button_min_width_overflow_material = 2131230782;
			
			public const int abc_alert_dialog_button_bar_height = 2131230755;
			
			public const int abc_button_inset_horizontal_material = 2131230783;
			
			public const int abc_button_inset_vertical_material = 2131230784;
			
			public const int abc_button_padding_horizontal_material = 2131230785;
			
			public const int abc_button_padding_vertical_material = 2131230786;
			
			public const int abc_cascading_menus_min_smallest_width = 2131230787;
			
			public const int abc_config_prefDialogWidth = 2131230760;
			
			public const int abc_control_corner_material = 2131230788;
			
			public const int abc_control_inset_material = 2131230789;
			
			public const int abc_control_padding_material = 2131230790;
			
			public const int abc_dialog_fixed_height_major = 2131230761;
			
			public const int abc_dialog_fixed_height_minor = 2131230762;
			
			public const int abc_dialog_fixed_width_major = 2131230763;
			
			public const int abc_dialog_fixed_width_minor = 2131230764;
			
			public const int abc_dialog_list_padding_vertical_material = 2131230791;
			
			public const int abc_dialog_min_width_major = 2131230765;
			
			public const int abc_dialog_min_width_minor = 2131230766;
			
			public const int abc_dialog_padding_material = 2131230792;
			
			public const int abc_dialog_padding_top_material = 2131230793;
			
			public const int abc_disabled_alpha_material_dark = 2131230794;
			
			public const int abc_disabled_alpha_material_light = 2131230795;
			
			public const int abc_dropdownitem_icon_width = 2131230796;
			
			public const int abc_dropdownitem_text_padding_left = 2131230797;
			
			public const int abc_dropdownitem_text_padding_right = 2131230798;
			
			public const int abc_edit_text_inset_bottom_material = 2131230799;
			
			public const int abc_edit_text_inset_horizontal_material = 2131230800;
			
			public const int abc_edit_text_inset_top_material = 2131230801;
			
			public const int abc_floating_window_z = 2131230802;
			
			public const int abc_list_item_padding_horizontal_material = 2131230803;
			
			public const int abc_panel_menu_list_width = 2131230804;
			
			public const int abc_progress_bar_height_material = 2131230805;
			
			public const int abc_search_view_preferred_height = 2131230806;
			
			public const int abc_search_view_preferred_width = 2131230807;
			
			public const int abc_seekbar_track_background_height_material = 2131230808;
			
			public const int abc_seekbar_track_progress_height_material = 2131230809;
			
			public const int abc_select_dialog_padding_start_material = 2131230810;
			
			public const int abc_switch_padding = 2131230771;
			
			public const int abc_text_size_body_1_material = 2131230811;
			
			public const int abc_text_size_body_2_material = 2131230812;
			
			public const int abc_text_size_button_material = 2131230813;
			
			public const int abc_text_size_caption_material = 2131230814;
			
			public const int abc_text_size_display_1_material = 2131230815;
			
			public const int abc_text_size_display_2_material = 2131230816;
			
			public const int abc_text_size_display_3_material = 2131230817;
			
			public const int abc_text_size_display_4_material = 2131230818;
			
			public const int abc_text_size_headline_material = 2131230819;
			
			public const int abc_text_size_large_material = 2131230820;
			
			public const int abc_text_size_medium_material = 2131230821;
			
			public const int abc_text_size_menu_header_material = 2131230822;
			
			public const int abc_text_size_menu_material = 2131230823;
			
			public const int abc_text_size_small_material = 2131230824;
			
			public const int abc_text_size_subhead_material = 2131230825;
			
			public const int abc_text_size_subtitle_material_toolbar = 2131230758;
			
			public const int abc_text_size_title_material = 2131230826;
			
			public const int abc_text_size_title_material_toolbar = 2131230759;
			
			public const int action_button_min_icon_spacing = 2131230844;
			
			public const int action_button_min_padding = 2131230845;
			
			public const int action_button_min_width = 2131230846;
			
			public const int actionbar_elevation = 2131230847;
			
			public const int bottom_bar_height = 2131230917;
			
			public const int controls_annotation_toolbar_ink_padding_large = 2131230848;
			
			public const int controls_annotation_toolbar_ink_padding_small = 2131230849;
			
			public const int controls_dialog_simple_color_picker_btn_margin = 2131230850;
			
			public const int controls_dialog_simple_color_picker_btn_max_height = 2131230851;
			
			public const int controls_dialog_simple_color_picker_btn_max_width = 2131230852;
			
			public const int controls_dialog_simple_color_picker_btn_min_height = 2131230853;
			
			public const int controls_dialog_simple_color_picker_btn_min_width = 2131230854;
			
			public const int controls_outline_image_view_padding = 2131230855;
			
			public const int controls_thumbnail_slider_scrubber_height = 2131230856;
			
			public const int controls_thumbnail_slider_scrubber_width = 2131230857;
			
			public const int controls_thumbnails_view_button_text_size = 2131230838;
			
			public const int controls_thumbnails_view_grid_spacing = 2131230858;
			
			public const int controls_thumbnails_view_image_width = 2131230839;
			
			public const int controls_thumbnails_view_page_indicator_bottom_padding = 2131230840;
			
			public const int controls_thumbnails_view_page_indicator_height_padding = 2131230841;
			
			public const int controls_thumbnails_view_page_indicator_width_padding = 2131230842;
			
			public const int controls_thumbnails_view_scrollbar_width = 2131230859;
			
			public const int controls_thumbnails_view_toolbar_height = 2131230860;
			
			public const int design_appbar_elevation = 2131230728;
			
			public const int design_bottom_navigation_active_item_max_width = 2131230729;
			
			public const int design_bottom_navigation_active_text_size = 2131230730;
			
			public const int design_bottom_navigation_height = 2131230731;
			
			public const int design_bottom_navigation_item_max_width = 2131230732;
			
			public const int design_bottom_navigation_margin = 2131230733;
			
			public const int design_bottom_navigation_text_size = 2131230734;
			
			public const int design_bottom_sheet_modal_elevation = 2131230735;
			
			public const int design_bottom_sheet_peek_height_min = 2131230736;
			
			public const int design_fab_border_width = 2131230737;
			
			public const int design_fab_elevation = 2131230738;
			
			public const int design_fab_image_size = 2131230739;
			
			public const int design_fab_size_mini = 2131230740;
			
			public const int design_fab_size_normal = 2131230741;
			
			public const int design_fab_translation_z_pressed = 2131230742;
			
			public const int design_navigation_elevation = 2131230743;
			
			public const int design_navigation_icon_padding = 2131230744;
			
			public const int design_navigation_icon_size = 2131230745;
			
			public const int design_navigation_max_width = 2131230720;
			
			public const int design_navigation_padding_bottom = 2131230746;
			
			public const int design_navigation_separator_vertical_padding = 2131230747;
			
			public const int design_snackbar_action_inline_max_width = 2131230721;
			
			public const int design_snackbar_background_corner_radius = 2131230722;
			
			public const int design_snackbar_elevation = 2131230748;
			
			public const int design_snackbar_extra_spacing_horizontal = 2131230723;
			
			public const int design_snackbar_max_width = 2131230724;
			
			public const int design_snackbar_min_width = 2131230725;
			
			public const int design_snackbar_padding_horizontal = 2131230749;
			
			public const int design_snackbar_padding_vertical = 2131230750;
			
			public const int design_snackbar_padding_vertical_2lines = 2131230726;
			
			public const int design_snackbar_text_size = 2131230751;
			
			public const int design_tab_max_width = 2131230752;
			
			public const int design_tab_scrollable_min_width = 2131230727;
			
			public const int design_tab_text_size = 2131230753;
			
			public const int design_tab_text_size_2line = 2131230754;
			
			public const int dialog_button_default_margin_padding = 2131230861;
			
			public const int dialog_button_height = 2131230862;
			
			public const int dialog_button_min_width = 2131230863;
			
			public const int disabled_alpha_material_dark = 2131230827;
			
			public const int disabled_alpha_material_light = 2131230828;
			
			public const int elevation_high = 2131230864;
			
			public const int elevation_low = 2131230865;
			
			public const int fab_button_diameter = 2131230866;
			
			public const int fab_button_margin = 2131230843;
			
			public const int fab_size_mini = 2131230913;
			
			public const int fab_size_normal = 2131230914;
			
			public const int free_text_font_spinner_text_size = 2131230867;
			
			public const int free_text_font_spinner_width = 2131230868;
			
			public const int free_text_inline_min_textbox_width = 2131230869;
			
			public const int free_text_inline_toggle_button_width = 2131230870;
			
			public const int highlight_alpha_material_colored = 2131230829;
			
			public const int highlight_alpha_material_dark = 2131230830;
			
			public const int highlight_alpha_material_light = 2131230831;
			
			public const int icon_min_padding = 2131230871;
			
			public const int issues_grid_item_width = 2131230916;
			
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131230835;
			
			public const int item_touch_helper_swipe_escape_max_velocity = 2131230836;
			
			public const int item_touch_helper_swipe_escape_velocity = 2131230837;
			
			public const int labels_text_size = 2131230915;
			
			public const int list_padding_footer = 2131230872;
			
			public const int notification_large_icon_height = 2131230832;
			
			public const int notification_large_icon_width = 2131230833;
			
			public const int notification_subtext_size = 2131230834;
			
			public const int padding_large = 2131230873;
			
			public const int padding_medium = 2131230874;
			
			public const int padding_small = 2131230875;
			
			public const int padding_xlarge = 2131230876;
			
			public const int padding_xsmall = 2131230877;
			
			public const int padding_xxlarge = 2131230878;
			
			public const int padding_xxsmall = 2131230879;
			
			public const int primary_text_size = 2131230880;
			
			public const int print_annotations_summary_dist_annotations_summary = 2131230881;
			
			public const int print_annotations_summary_dist_document_annotations = 2131230882;
			
			public const int quick_menu_font_size = 2131230883;
			
			public const int radio_button_conner_radius = 2131230884;
			
			public const int search_results_separator_thickness = 2131230885;
			
			public const int tools_annotation_dialog_popup_edit_text_padding = 2131230886;
			
			public const int tools_annotation_property_large_width = 2131230887;
			
			public const int tools_annotation_property_preview_presets_size = 2131230888;
			
			public const int tools_annotation_property_preview_size = 2131230889;
			
			public const int tools_annotation_property_slider_textview_size = 2131230890;
			
			public const int tools_annotation_property_stroke_fill_color_width = 2131230891;
			
			public const int tools_annotation_property_tab_height = 2131230892;
			
			public const int tools_annotation_property_width = 2131230893;
			
			public const int tools_dialog_author_name_margin = 2131230894;
			
			public const int tools_dialog_floating_sig_signature_view_margin = 2131230895;
			
			public const int tools_dialog_floating_sig_signature_view_margin_bottom = 2131230896;
			
			public const int tools_dialog_floating_sig_signhere_margin = 2131230897;
			
			public const int tools_dialog_floating_sig_signhere_margin_bottom = 2131230898;
			
			public const int tools_dialog_floating_sig_signhere_shape_padding_top = 2131230899;
			
			public const int tools_grid_color_picker_add_button_height = 2131230900;
			
			public const int tools_grid_color_picker_button_height = 2131230901;
			
			public const int tools_grid_color_picker_dash_gap = 2131230902;
			
			public const int tools_grid_color_picker_dash_width = 2131230903;
			
			public const int tools_grid_color_picker_icon_height = 2131230904;
			
			public const int tools_grid_color_picker_round_corners = 2131230905;
			
			public const int tools_grid_color_picker_selection_star_size = 2131230906;
			
			public const int tools_grid_custom_color_picker_button_height = 2131230907;
			
			public const int tools_grid_icon_picker_button_height = 2131230908;
			
			public const int tools_thickness_opacity_group_button_width = 2131230909;
			
			public const int tools_thickness_opacity_group_indicator_size = 2131230910;
			
			public const int tools_thickness_opacity_group_text_min_width = 2131230911;
			
			public const int user_crop_page_view_margin = 2131230912;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
