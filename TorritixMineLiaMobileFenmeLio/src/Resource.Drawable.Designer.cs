#pragma warning disable 1591

namespace Torritix.MineLia.Mobile.FenmeLio {
	
	
	public partial class Resource {
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f070000
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			// aapt resource value: 0x7f070001
			public const int abc_action_bar_item_background_material = 2130837505;
			
			// aapt resource value: 0x7f070002
			public const int abc_btn_borderless_material = 2130837506;
			
			// aapt resource value: 0x7f070003
			public const int abc_btn_check_material = 2130837507;
			
			// aapt resource value: 0x7f070004
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
			
			// aapt resource value: 0x7f070005
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
			
			// aapt resource value: 0x7f070006
			public const int abc_btn_colored_material = 2130837510;
			
			// aapt resource value: 0x7f070007
			public const int abc_btn_default_mtrl_shape = 2130837511;
			
			// aapt resource value: 0x7f070008
			public const int abc_btn_radio_material = 2130837512;
			
			// aapt resource value: 0x7f070009
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
			
			// aapt resource value: 0x7f07000a
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
			
			// aapt resource value: 0x7f07000b
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;
			
			// aapt resource value: 0x7f07000c
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;
			
			// aapt resource value: 0x7f07000d
			public const int abc_cab_background_internal_bg = 2130837517;
			
			// aapt resource value: 0x7f07000e
			public const int abc_cab_background_top_material = 2130837518;
			
			// aapt resource value: 0x7f07000f
			public const int abc_cab_background_top_mtrl_alpha = 2130837519;
			
			// aapt resource value: 0x7f070010
			public const int abc_control_background_material = 2130837520;
			
			// aapt resource value: 0x7f070011
			public const int abc_dialog_material_background = 2130837521;
			
			// aapt resource value: 0x7f070012
			public const int abc_edit_text_material = 2130837522;
			
			// aapt resource value: 0x7f070013
			public const int abc_ic_ab_back_material = 2130837523;
			
			// aapt resource value: 0x7f070014
			public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;
			
			// aapt resource value: 0x7f070015
			public const int abc_ic_clear_material = 2130837525;
			
			// aapt resource value: 0x7f070016
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;
			
			// aapt resource value: 0x7f070017
			public const int abc_ic_go_search_api_material = 2130837527;
			
			// aapt resource value: 0x7f070018
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;
			
			// aapt resource value: 0x7f070019
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;
			
			// aapt resource value: 0x7f07001a
			public const int abc_ic_menu_overflow_material = 2130837530;
			
			// aapt resource value: 0x7f07001b
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;
			
			// aapt resource value: 0x7f07001c
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;
			
			// aapt resource value: 0x7f07001d
			public const int abc_ic_menu_share_mtrl_alpha = 2130837533;
			
			// aapt resource value: 0x7f07001e
			public const int abc_ic_search_api_material = 2130837534;
			
			// aapt resource value: 0x7f07001f
			public const int abc_ic_star_black_16dp = 2130837535;
			
			// aapt resource value: 0x7f070020
			public const int abc_ic_star_black_36dp = 2130837536;
			
			// aapt resource value: 0x7f070021
			public const int abc_ic_star_black_48dp = 2130837537;
			
			// aapt resource value: 0x7f070022
			public const int abc_ic_star_half_black_16dp = 2130837538;
			
			// aapt resource value: 0x7f070023
			public const int abc_ic_star_half_black_36dp = 2130837539;
			
			// aapt resource value: 0x7f070024
			public const int abc_ic_star_half_black_48dp = 2130837540;
			
			// aapt resource value: 0x7f070025
			public const int abc_ic_voice_search_api_material = 2130837541;
			
			// aapt resource value: 0x7f070026
			public const int abc_item_background_holo_dark = 2130837542;
			
			// aapt resource value: 0x7f070027
			public const int abc_item_background_holo_light = 2130837543;
			
			// aapt resource value: 0x7f070028
			public const int abc_list_divider_mtrl_alpha = 2130837544;
			
			// aapt resource value: 0x7f070029
			public const int abc_list_focused_holo = 2130837545;
			
			// aapt resource value: 0x7f07002a
			public const int abc_list_longpressed_holo = 2130837546;
			
			// aapt resource value: 0x7f07002b
			public const int abc_list_pressed_holo_dark = 2130837547;
			
			// aapt resource value: 0x7f07002c
			public const int abc_list_pressed_holo_light = 2130837548;
			
			// aapt resource value: 0x7f07002d
			public const int abc_list_selector_background_transition_holo_dark = 2130837549;
			
			// aapt resource value: 0x7f07002e
			public const int abc_list_selector_background_transition_holo_light = 2130837550;
			
			// aapt resource value: 0x7f07002f
			public const int abc_list_selector_disabled_holo_dark = 2130837551;
			
			// aapt resource value: 0x7f070030
			public const int abc_list_selector_disabled_holo_light = 2130837552;
			
			// aapt resource value: 0x7f070031
			public const int abc_list_selector_holo_dark = 2130837553;
			
			// aapt resource value: 0x7f070032
			public const int abc_list_selector_holo_light = 2130837554;
			
			// aapt resource value: 0x7f070033
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
			
			// aapt resource value: 0x7f070034
			public const int abc_popup_background_mtrl_mult = 2130837556;
			
			// aapt resource value: 0x7f070035
			public const int abc_ratingbar_indicator_material = 2130837557;
			
			// aapt resource value: 0x7f070036
			public const int abc_ratingbar_material = 2130837558;
			
			// aapt resource value: 0x7f070037
			public const int abc_ratingbar_small_material = 2130837559;
			
			// aapt resource value: 0x7f070038
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
			
			// aapt resource value: 0x7f070039
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
			
			// aapt resource value: 0x7f07003a
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
			
			// aapt resource value: 0x7f07003b
			public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
			
			// aapt resource value: 0x7f07003c
			public const int abc_scrubber_track_mtrl_alpha = 2130837564;
			
			// aapt resource value: 0x7f07003d
			public const int abc_seekbar_thumb_material = 2130837565;
			
			// aapt resource value: 0x7f07003e
			public const int abc_seekbar_tick_mark_material = 2130837566;
			
			// aapt resource value: 0x7f07003f
			public const int abc_seekbar_track_material = 2130837567;
			
			// aapt resource value: 0x7f070040
			public const int abc_spinner_mtrl_am_alpha = 2130837568;
			
			// aapt resource value: 0x7f070041
			public const int abc_spinner_textfield_background_material = 2130837569;
			
			// aapt resource value: 0x7f070042
			public const int abc_switch_thumb_material = 2130837570;
			
			// aapt resource value: 0x7f070043
			public const int abc_switch_track_mtrl_alpha = 2130837571;
			
			// aapt resource value: 0x7f070044
			public const int abc_tab_indicator_material = 2130837572;
			
			// aapt resource value: 0x7f070045
			public const int abc_tab_indicator_mtrl_alpha = 2130837573;
			
			// aapt resource value: 0x7f070046
			public const int abc_text_cursor_material = 2130837574;
			
			// aapt resource value: 0x7f070047
			public const int abc_text_select_handle_left_mtrl_dark = 2130837575;
			
			// aapt resource value: 0x7f070048
			public const int abc_text_select_handle_left_mtrl_light = 2130837576;
			
			// aapt resource value: 0x7f070049
			public const int abc_text_select_handle_middle_mtrl_dark = 2130837577;
			
			// aapt resource value: 0x7f07004a
			public const int abc_text_select_handle_middle_mtrl_light = 2130837578;
			
			// aapt resource value: 0x7f07004b
			public const int abc_text_select_handle_right_mtrl_dark = 2130837579;
			
			// aapt resource value: 0x7f07004c
			public const int abc_text_select_handle_right_mtrl_light = 2130837580;
			
			// aapt resource value: 0x7f07004d
			public const int abc_textfield_activated_mtrl_alpha = 2130837581;
			
			// aapt resource value: 0x7f07004e
			public const int abc_textfield_default_mtrl_alpha = 2130837582;
			
			// aapt resource value: 0x7f07004f
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837583;
			
			// aapt resource value: 0x7f070050
			public const int abc_textfield_search_default_mtrl_alpha = 2130837584;
			
			// aapt resource value: 0x7f070051
			public const int abc_textfield_search_material = 2130837585;
			
			// aapt resource value: 0x7f070052
			public const int abc_vector_test = 2130837586;
			
			// aapt resource value: 0x7f070053
			public const int annotation_arrow = 2130837587;
			
			// aapt resource value: 0x7f070054
			public const int annotation_arrow_i = 2130837588;
			
			// aapt resource value: 0x7f070055
			public const int annotation_arrow_w = 2130837589;
			
			// aapt resource value: 0x7f070056
			public const int annotation_caret = 2130837590;
			
			// aapt resource value: 0x7f070057
			public const int annotation_caret_i = 2130837591;
			
			// aapt resource value: 0x7f070058
			public const int annotation_caret_w = 2130837592;
			
			// aapt resource value: 0x7f070059
			public const int annotation_circle = 2130837593;
			
			// aapt resource value: 0x7f07005a
			public const int annotation_circle_i = 2130837594;
			
			// aapt resource value: 0x7f07005b
			public const int annotation_circle_w = 2130837595;
			
			// aapt resource value: 0x7f07005c
			public const int annotation_eraser = 2130837596;
			
			// aapt resource value: 0x7f07005d
			public const int annotation_eraser_i = 2130837597;
			
			// aapt resource value: 0x7f07005e
			public const int annotation_free_hand = 2130837598;
			
			// aapt resource value: 0x7f07005f
			public const int annotation_free_hand_i = 2130837599;
			
			// aapt resource value: 0x7f070060
			public const int annotation_free_hand_w = 2130837600;
			
			// aapt resource value: 0x7f070061
			public const int annotation_free_text = 2130837601;
			
			// aapt resource value: 0x7f070062
			public const int annotation_free_text_i = 2130837602;
			
			// aapt resource value: 0x7f070063
			public const int annotation_free_text_toggle_button_bgd = 2130837603;
			
			// aapt resource value: 0x7f070064
			public const int annotation_free_text_toggle_button_transparent_bgd = 2130837604;
			
			// aapt resource value: 0x7f070065
			public const int annotation_free_text_w = 2130837605;
			
			// aapt resource value: 0x7f070066
			public const int annotation_highlight = 2130837606;
			
			// aapt resource value: 0x7f070067
			public const int annotation_highlight_i = 2130837607;
			
			// aapt resource value: 0x7f070068
			public const int annotation_highlight_w = 2130837608;
			
			// aapt resource value: 0x7f070069
			public const int annotation_line = 2130837609;
			
			// aapt resource value: 0x7f07006a
			public const int annotation_line_i = 2130837610;
			
			// aapt resource value: 0x7f07006b
			public const int annotation_line_w = 2130837611;
			
			// aapt resource value: 0x7f07006c
			public const int annotation_note_icon_checkmark_fill = 2130837612;
			
			// aapt resource value: 0x7f07006d
			public const int annotation_note_icon_checkmark_outline = 2130837613;
			
			// aapt resource value: 0x7f07006e
			public const int annotation_note_icon_comment_fill = 2130837614;
			
			// aapt resource value: 0x7f07006f
			public const int annotation_note_icon_comment_outline = 2130837615;
			
			// aapt resource value: 0x7f070070
			public const int annotation_note_icon_crossmark_fill = 2130837616;
			
			// aapt resource value: 0x7f070071
			public const int annotation_note_icon_crossmark_outline = 2130837617;
			
			// aapt resource value: 0x7f070072
			public const int annotation_note_icon_help_fill = 2130837618;
			
			// aapt resource value: 0x7f070073
			public const int annotation_note_icon_help_outline = 2130837619;
			
			// aapt resource value: 0x7f070074
			public const int annotation_note_icon_insertcaret_fill = 2130837620;
			
			// aapt resource value: 0x7f070075
			public const int annotation_note_icon_insertcaret_outline = 2130837621;
			
			// aapt resource value: 0x7f070076
			public const int annotation_note_icon_lightbulb_fill = 2130837622;
			
			// aapt resource value: 0x7f070077
			public const int annotation_note_icon_lightbulb_outline = 2130837623;
			
			// aapt resource value: 0x7f070078
			public const int annotation_note_icon_locationpin_fill = 2130837624;
			
			// aapt resource value: 0x7f070079
			public const int annotation_note_icon_locationpin_outline = 2130837625;
			
			// aapt resource value: 0x7f07007a
			public const int annotation_note_icon_newparagraph_fill = 2130837626;
			
			// aapt resource value: 0x7f07007b
			public const int annotation_note_icon_newparagraph_outline = 2130837627;
			
			// aapt resource value: 0x7f07007c
			public const int annotation_note_icon_star_fill = 2130837628;
			
			// aapt resource value: 0x7f07007d
			public const int annotation_note_icon_star_outline = 2130837629;
			
			// aapt resource value: 0x7f07007e
			public const int annotation_note_icon_thumbsup_fill = 2130837630;
			
			// aapt resource value: 0x7f07007f
			public const int annotation_note_icon_thumbsup_outline = 2130837631;
			
			// aapt resource value: 0x7f070080
			public const int annotation_polygon = 2130837632;
			
			// aapt resource value: 0x7f070081
			public const int annotation_polygon_i = 2130837633;
			
			// aapt resource value: 0x7f070082
			public const int annotation_polygon_w = 2130837634;
			
			// aapt resource value: 0x7f070083
			public const int annotation_polyline = 2130837635;
			
			// aapt resource value: 0x7f070084
			public const int annotation_polyline_i = 2130837636;
			
			// aapt resource value: 0x7f070085
			public const int annotation_polyline_w = 2130837637;
			
			// aapt resource value: 0x7f070086
			public const int annotation_redaction = 2130837638;
			
			// aapt resource value: 0x7f070087
			public const int annotation_redaction_i = 2130837639;
			
			// aapt resource value: 0x7f070088
			public const int annotation_redaction_w = 2130837640;
			
			// aapt resource value: 0x7f070089
			public const int annotation_rubber_stamp = 2130837641;
			
			// aapt resource value: 0x7f07008a
			public const int annotation_rubber_stamp_i = 2130837642;
			
			// aapt resource value: 0x7f07008b
			public const int annotation_rubber_stamp_w = 2130837643;
			
			// aapt resource value: 0x7f07008c
			public const int annotation_signature = 2130837644;
			
			// aapt resource value: 0x7f07008d
			public const int annotation_signature_i = 2130837645;
			
			// aapt resource value: 0x7f07008e
			public const int annotation_signature_w = 2130837646;
			
			// aapt resource value: 0x7f07008f
			public const int annotation_square = 2130837647;
			
			// aapt resource value: 0x7f070090
			public const int annotation_square_i = 2130837648;
			
			// aapt resource value: 0x7f070091
			public const int annotation_square_w = 2130837649;
			
			// aapt resource value: 0x7f070092
			public const int annotation_squiggly = 2130837650;
			
			// aapt resource value: 0x7f070093
			public const int annotation_squiggly_i = 2130837651;
			
			// aapt resource value: 0x7f070094
			public const int annotation_squiggly_w = 2130837652;
			
			// aapt resource value: 0x7f070095
			public const int annotation_stamper = 2130837653;
			
			// aapt resource value: 0x7f070096
			public const int annotation_sticky_note = 2130837654;
			
			// aapt resource value: 0x7f070097
			public const int annotation_sticky_note_i = 2130837655;
			
			// aapt resource value: 0x7f070098
			public const int annotation_sticky_note_w = 2130837656;
			
			// aapt resource value: 0x7f070099
			public const int annotation_strikeout = 2130837657;
			
			// aapt resource value: 0x7f07009a
			public const int annotation_strikeout_i = 2130837658;
			
			// aapt resource value: 0x7f07009b
			public const int annotation_strikeout_w = 2130837659;
			
			// aapt resource value: 0x7f07009c
			public const int annotation_underline = 2130837660;
			
			// aapt resource value: 0x7f07009d
			public const int annotation_underline_i = 2130837661;
			
			// aapt resource value: 0x7f07009e
			public const int annotation_underline_w = 2130837662;
			
			// aapt resource value: 0x7f07009f
			public const int arrow_next = 2130837663;
			
			// aapt resource value: 0x7f0700a0
			public const int arrow_next_i = 2130837664;
			
			// aapt resource value: 0x7f0700a1
			public const int arrow_next_w = 2130837665;
			
			// aapt resource value: 0x7f0700a2
			public const int arrow_prev = 2130837666;
			
			// aapt resource value: 0x7f0700a3
			public const int arrow_prev_i = 2130837667;
			
			// aapt resource value: 0x7f0700a4
			public const int arrow_prev_w = 2130837668;
			
			// aapt resource value: 0x7f0700a5
			public const int black_square = 2130837669;
			
			// aapt resource value: 0x7f0700a6
			public const int blankpage_135dp = 2130837670;
			
			// aapt resource value: 0x7f0700a7
			public const int blankpage_regular = 2130837671;
			
			// aapt resource value: 0x7f0700a8
			public const int blankpage_selected = 2130837672;
			
			// aapt resource value: 0x7f0700a9
			public const int bookmark = 2130837673;
			
			// aapt resource value: 0x7f0700aa
			public const int bookmark_i = 2130837674;
			
			// aapt resource value: 0x7f0700ab
			public const int bookmark_w = 2130837675;
			
			// aapt resource value: 0x7f0700ac
			public const int border = 2130837676;
			
			// aapt resource value: 0x7f0700ad
			public const int border_bottom = 2130837677;
			
			// aapt resource value: 0x7f0700ae
			public const int border_dashed = 2130837678;
			
			// aapt resource value: 0x7f0700af
			public const int border_selected = 2130837679;
			
			// aapt resource value: 0x7f0700b0
			public const int border_tab = 2130837680;
			
			// aapt resource value: 0x7f0700b1
			public const int border_tab_selected = 2130837681;
			
			// aapt resource value: 0x7f0700b2
			public const int bottom_shadow = 2130837682;
			
			// aapt resource value: 0x7f0700b3
			public const int button_text_color_selector = 2130837683;
			
			// aapt resource value: 0x7f0700b4
			public const int cancel = 2130837684;
			
			// aapt resource value: 0x7f0700b5
			public const int check_mark_black = 2130837685;
			
			// aapt resource value: 0x7f0700b6
			public const int check_mark_gray = 2130837686;
			
			// aapt resource value: 0x7f0700b7
			public const int checker_pattern = 2130837687;
			
			// aapt resource value: 0x7f0700b8
			public const int circle_dark = 2130837688;
			
			// aapt resource value: 0x7f0700b9
			public const int circle_light = 2130837689;
			
			// aapt resource value: 0x7f0700ba
			public const int circle_red = 2130837690;
			
			// aapt resource value: 0x7f0700bb
			public const int circle_sepia = 2130837691;
			
			// aapt resource value: 0x7f0700bc
			public const int color_grid_selector = 2130837692;
			
			// aapt resource value: 0x7f0700bd
			public const int com_mixpanel_android_arrowleft = 2130837693;
			
			// aapt resource value: 0x7f0700be
			public const int com_mixpanel_android_arrowleft_faded = 2130837694;
			
			// aapt resource value: 0x7f0700bf
			public const int com_mixpanel_android_arrowleft_insets = 2130837695;
			
			// aapt resource value: 0x7f0700c0
			public const int com_mixpanel_android_arrowleft_states = 2130837696;
			
			// aapt resource value: 0x7f0700c1
			public const int com_mixpanel_android_arrowright = 2130837697;
			
			// aapt resource value: 0x7f0700c2
			public const int com_mixpanel_android_arrowright_faded = 2130837698;
			
			// aapt resource value: 0x7f0700c3
			public const int com_mixpanel_android_arrowright_insets = 2130837699;
			
			// aapt resource value: 0x7f0700c4
			public const int com_mixpanel_android_arrowright_states = 2130837700;
			
			// aapt resource value: 0x7f0700c5
			public const int com_mixpanel_android_checkmark = 2130837701;
			
			// aapt resource value: 0x7f0700c6
			public const int com_mixpanel_android_checkmark_states = 2130837702;
			
			// aapt resource value: 0x7f0700c7
			public const int com_mixpanel_android_choice_first_states = 2130837703;
			
			// aapt resource value: 0x7f0700c8
			public const int com_mixpanel_android_choice_last_states = 2130837704;
			
			// aapt resource value: 0x7f0700c9
			public const int com_mixpanel_android_choice_middle_states = 2130837705;
			
			// aapt resource value: 0x7f0700ca
			public const int com_mixpanel_android_close = 2130837706;
			
			// aapt resource value: 0x7f0700cb
			public const int com_mixpanel_android_cta_button = 2130837707;
			
			// aapt resource value: 0x7f0700cc
			public const int com_mixpanel_android_cta_button_highlight = 2130837708;
			
			// aapt resource value: 0x7f0700cd
			public const int com_mixpanel_android_logo = 2130837709;
			
			// aapt resource value: 0x7f0700ce
			public const int com_mixpanel_android_nocolor_list = 2130837710;
			
			// aapt resource value: 0x7f0700cf
			public const int com_mixpanel_android_rounded_bottom = 2130837711;
			
			// aapt resource value: 0x7f0700d0
			public const int com_mixpanel_android_rounded_bottom_selected = 2130837712;
			
			// aapt resource value: 0x7f0700d1
			public const int com_mixpanel_android_rounded_top = 2130837713;
			
			// aapt resource value: 0x7f0700d2
			public const int com_mixpanel_android_rounded_top_selected = 2130837714;
			
			// aapt resource value: 0x7f0700d3
			public const int com_mixpanel_android_square = 2130837715;
			
			// aapt resource value: 0x7f0700d4
			public const int com_mixpanel_android_square_dropshadow = 2130837716;
			
			// aapt resource value: 0x7f0700d5
			public const int com_mixpanel_android_square_nodropshadow = 2130837717;
			
			// aapt resource value: 0x7f0700d6
			public const int com_mixpanel_android_square_selected = 2130837718;
			
			// aapt resource value: 0x7f0700d7
			public const int com_mixpanel_android_text_answer_border = 2130837719;
			
			// aapt resource value: 0x7f0700d8
			public const int common_full_open_on_phone = 2130837720;
			
			// aapt resource value: 0x7f0700d9
			public const int common_google_signin_btn_icon_dark = 2130837721;
			
			// aapt resource value: 0x7f0700da
			public const int common_google_signin_btn_icon_dark_disabled = 2130837722;
			
			// aapt resource value: 0x7f0700db
			public const int common_google_signin_btn_icon_dark_focused = 2130837723;
			
			// aapt resource value: 0x7f0700dc
			public const int common_google_signin_btn_icon_dark_normal = 2130837724;
			
			// aapt resource value: 0x7f0700dd
			public const int common_google_signin_btn_icon_dark_pressed = 2130837725;
			
			// aapt resource value: 0x7f0700de
			public const int common_google_signin_btn_icon_light = 2130837726;
			
			// aapt resource value: 0x7f0700df
			public const int common_google_signin_btn_icon_light_disabled = 2130837727;
			
			// aapt resource value: 0x7f0700e0
			public const int common_google_signin_btn_icon_light_focused = 2130837728;
			
			// aapt resource value: 0x7f0700e1
			public const int common_google_signin_btn_icon_light_normal = 2130837729;
			
			// aapt resource value: 0x7f0700e2
			public const int common_google_signin_btn_icon_light_pressed = 2130837730;
			
			// aapt resource value: 0x7f0700e3
			public const int common_google_signin_btn_text_dark = 2130837731;
			
			// aapt resource value: 0x7f0700e4
			public const int common_google_signin_btn_text_dark_disabled = 2130837732;
			
			// aapt resource value: 0x7f0700e5
			public const int common_google_signin_btn_text_dark_focused = 2130837733;
			
			// aapt resource value: 0x7f0700e6
			public const int common_google_signin_btn_text_dark_normal = 2130837734;
			
			// aapt resource value: 0x7f0700e7
			public const int common_google_signin_btn_text_dark_pressed = 2130837735;
			
			// aapt resource value: 0x7f0700e8
			public const int common_google_signin_btn_text_light = 2130837736;
			
			// aapt resource value: 0x7f0700e9
			public const int common_google_signin_btn_text_light_disabled = 2130837737;
			
			// aapt resource value: 0x7f0700ea
			public const int common_google_signin_btn_text_light_focused = 2130837738;
			
			// aapt resource value: 0x7f0700eb
			public const int common_google_signin_btn_text_light_normal = 2130837739;
			
			// aapt resource value: 0x7f0700ec
			public const int common_google_signin_btn_text_light_pressed = 2130837740;
			
			// aapt resource value: 0x7f0700ed
			public const int common_ic_googleplayservices = 2130837741;
			
			// aapt resource value: 0x7f0700ee
			public const int controls_annotation_dialog_listview_separator_selected_state = 2130837742;
			
			// aapt resource value: 0x7f0700ef
			public const int controls_annotation_dialog_listview_separator_selector = 2130837743;
			
			// aapt resource value: 0x7f0700f0
			public const int controls_annotation_toolbar_bg = 2130837744;
			
			// aapt resource value: 0x7f0700f1
			public const int controls_annotation_toolbar_bg_blue = 2130837745;
			
			// aapt resource value: 0x7f0700f2
			public const int controls_annotation_toolbar_bg_gray = 2130837746;
			
			// aapt resource value: 0x7f0700f3
			public const int controls_annotation_toolbar_bg_selected = 2130837747;
			
			// aapt resource value: 0x7f0700f4
			public const int controls_annotation_toolbar_bg_selected_blue = 2130837748;
			
			// aapt resource value: 0x7f0700f5
			public const int controls_annotation_toolbar_bg_selected_dark = 2130837749;
			
			// aapt resource value: 0x7f0700f6
			public const int controls_annotation_toolbar_bg_selected_gray = 2130837750;
			
			// aapt resource value: 0x7f0700f7
			public const int controls_annotation_toolbar_btn_clear_disabled = 2130837751;
			
			// aapt resource value: 0x7f0700f8
			public const int controls_annotation_toolbar_btn_clear_src = 2130837752;
			
			// aapt resource value: 0x7f0700f9
			public const int controls_annotation_toolbar_btn_ink_eraser_disabled = 2130837753;
			
			// aapt resource value: 0x7f0700fa
			public const int controls_annotation_toolbar_btn_ink_eraser_src = 2130837754;
			
			// aapt resource value: 0x7f0700fb
			public const int controls_annotation_toolbar_btn_light_bg = 2130837755;
			
			// aapt resource value: 0x7f0700fc
			public const int controls_annotation_toolbar_btn_redo_disabled = 2130837756;
			
			// aapt resource value: 0x7f0700fd
			public const int controls_annotation_toolbar_btn_redo_src = 2130837757;
			
			// aapt resource value: 0x7f0700fe
			public const int controls_annotation_toolbar_btn_save_color = 2130837758;
			
			// aapt resource value: 0x7f0700ff
			public const int controls_annotation_toolbar_btn_undo_disabled = 2130837759;
			
			// aapt resource value: 0x7f070100
			public const int controls_annotation_toolbar_btn_undo_src = 2130837760;
			
			// aapt resource value: 0x7f070101
			public const int controls_annotation_toolbar_spinner_bg = 2130837761;
			
			// aapt resource value: 0x7f070102
			public const int controls_annotation_toolbar_spinner_bg2 = 2130837762;
			
			// aapt resource value: 0x7f070103
			public const int controls_annotation_toolbar_spinner_bg_blue = 2130837763;
			
			// aapt resource value: 0x7f070104
			public const int controls_fab_oval_ripple = 2130837764;
			
			// aapt resource value: 0x7f070105
			public const int controls_fab_shape = 2130837765;
			
			// aapt resource value: 0x7f070106
			public const int controls_search_results_popup_bottom_bg = 2130837766;
			
			// aapt resource value: 0x7f070107
			public const int controls_search_results_popup_left_bg = 2130837767;
			
			// aapt resource value: 0x7f070108
			public const int controls_simple_color_picker_btn_bg = 2130837768;
			
			// aapt resource value: 0x7f070109
			public const int controls_simple_color_picker_btn_checker_bg = 2130837769;
			
			// aapt resource value: 0x7f07010a
			public const int controls_tab_close_button_bg = 2130837770;
			
			// aapt resource value: 0x7f07010b
			public const int controls_thumbnail_slider_scrubberview_bg = 2130837771;
			
			// aapt resource value: 0x7f07010c
			public const int controls_thumbnail_slider_scrubberview_seekbar_progress = 2130837772;
			
			// aapt resource value: 0x7f07010d
			public const int controls_thumbnail_slider_scrubberview_seekbar_thumb_n = 2130837773;
			
			// aapt resource value: 0x7f07010e
			public const int controls_thumbnail_slider_scrubberview_seekbar_thumb_s = 2130837774;
			
			// aapt resource value: 0x7f07010f
			public const int controls_thumbnail_slider_scrubberview_seekbar_thumb_selector = 2130837775;
			
			// aapt resource value: 0x7f070110
			public const int controls_thumbnail_slider_thumbview_bg = 2130837776;
			
			// aapt resource value: 0x7f070111
			public const int controls_thumbnail_slider_thumbview_thumb_bg = 2130837777;
			
			// aapt resource value: 0x7f070112
			public const int controls_thumbnails_view_button = 2130837778;
			
			// aapt resource value: 0x7f070113
			public const int controls_thumbnails_view_image_selector = 2130837779;
			
			// aapt resource value: 0x7f070114
			public const int controls_thumbnails_view_rounded_edges = 2130837780;
			
			// aapt resource value: 0x7f070115
			public const int controls_thumbnails_view_rounded_edges_current = 2130837781;
			
			// aapt resource value: 0x7f070116
			public const int controls_thumbnails_view_scrollbar_bg = 2130837782;
			
			// aapt resource value: 0x7f070117
			public const int controls_toolbar_dropshadow = 2130837783;
			
			// aapt resource value: 0x7f070118
			public const int controls_toolbar_spinner_default = 2130837784;
			
			// aapt resource value: 0x7f070119
			public const int controls_toolbar_spinner_selected = 2130837785;
			
			// aapt resource value: 0x7f07011a
			public const int controls_toolbar_spinner_selected_blue = 2130837786;
			
			// aapt resource value: 0x7f07011b
			public const int controls_toolbar_spinner_selected_dark = 2130837787;
			
			// aapt resource value: 0x7f07011c
			public const int cross_mark_black = 2130837788;
			
			// aapt resource value: 0x7f07011d
			public const int design_fab_background = 2130837789;
			
			// aapt resource value: 0x7f07011e
			public const int design_ic_visibility = 2130837790;
			
			// aapt resource value: 0x7f07011f
			public const int design_snackbar_background = 2130837791;
			
			// aapt resource value: 0x7f070120
			public const int dismiss = 2130837792;
			
			// aapt resource value: 0x7f070121
			public const int dismiss_i = 2130837793;
			
			// aapt resource value: 0x7f070122
			public const int dismiss_w = 2130837794;
			
			// aapt resource value: 0x7f070123
			public const int edit_redo = 2130837795;
			
			// aapt resource value: 0x7f070124
			public const int edit_redo_i = 2130837796;
			
			// aapt resource value: 0x7f070125
			public const int edit_redo_w = 2130837797;
			
			// aapt resource value: 0x7f070126
			public const int edit_undo = 2130837798;
			
			// aapt resource value: 0x7f070127
			public const int edit_undo_i = 2130837799;
			
			// aapt resource value: 0x7f070128
			public const int edit_undo_w = 2130837800;
			
			// aapt resource value: 0x7f070129
			public const int fab_add = 2130837801;
			
			// aapt resource value: 0x7f07012a
			public const int fab_menu_label_background = 2130837802;
			
			// aapt resource value: 0x7f07012b
			public const int file_generic = 2130837803;
			
			// aapt resource value: 0x7f07012c
			public const int file_generic_i = 2130837804;
			
			// aapt resource value: 0x7f07012d
			public const int file_generic_w = 2130837805;
			
			// aapt resource value: 0x7f07012e
			public const int folder = 2130837806;
			
			// aapt resource value: 0x7f07012f
			public const int folder_i = 2130837807;
			
			// aapt resource value: 0x7f070130
			public const int folder_up = 2130837808;
			
			// aapt resource value: 0x7f070131
			public const int folder_up_i = 2130837809;
			
			// aapt resource value: 0x7f070132
			public const int folder_up_w = 2130837810;
			
			// aapt resource value: 0x7f070133
			public const int folder_w = 2130837811;
			
			// aapt resource value: 0x7f070134
			public const int graphpage2_135dp = 2130837812;
			
			// aapt resource value: 0x7f070135
			public const int graphpage2_regular = 2130837813;
			
			// aapt resource value: 0x7f070136
			public const int graphpage2_selected = 2130837814;
			
			// aapt resource value: 0x7f070137
			public const int graphpage_135dp = 2130837815;
			
			// aapt resource value: 0x7f070138
			public const int graphpage_regular = 2130837816;
			
			// aapt resource value: 0x7f070139
			public const int graphpage_selected = 2130837817;
			
			// aapt resource value: 0x7f07013a
			public const int home = 2130837818;
			
			// aapt resource value: 0x7f07013b
			public const int home_i = 2130837819;
			
			// aapt resource value: 0x7f07013c
			public const int home_w = 2130837820;
			
			// aapt resource value: 0x7f07013d
			public const int ic_add_blank_page_white = 2130837821;
			
			// aapt resource value: 0x7f07013e
			public const int ic_add_image_white = 2130837822;
			
			// aapt resource value: 0x7f07013f
			public const int ic_add_white_24dp = 2130837823;
			
			// aapt resource value: 0x7f070140
			public const int ic_addpage_colorpreview = 2130837824;
			
			// aapt resource value: 0x7f070141
			public const int ic_arrow_back_grey600_24dp = 2130837825;
			
			// aapt resource value: 0x7f070142
			public const int ic_arrow_back_white_24px = 2130837826;
			
			// aapt resource value: 0x7f070143
			public const int ic_arrow_down_white_24dp = 2130837827;
			
			// aapt resource value: 0x7f070144
			public const int ic_arrow_forward_grey600_24dp = 2130837828;
			
			// aapt resource value: 0x7f070145
			public const int ic_arrow_up_white_24dp = 2130837829;
			
			// aapt resource value: 0x7f070146
			public const int ic_call_made_black_24dp = 2130837830;
			
			// aapt resource value: 0x7f070147
			public const int ic_call_received_black_24dp = 2130837831;
			
			// aapt resource value: 0x7f070148
			public const int ic_chevron_left_black_32dp = 2130837832;
			
			// aapt resource value: 0x7f070149
			public const int ic_chevron_right_black_32dp = 2130837833;
			
			// aapt resource value: 0x7f07014a
			public const int ic_close_grey600_18dp = 2130837834;
			
			// aapt resource value: 0x7f07014b
			public const int ic_close_white_18dp = 2130837835;
			
			// aapt resource value: 0x7f07014c
			public const int ic_delete_black_24dp = 2130837836;
			
			// aapt resource value: 0x7f07014d
			public const int ic_delete_white = 2130837837;
			
			// aapt resource value: 0x7f07014e
			public const int ic_format_color_fill_black = 2130837838;
			
			// aapt resource value: 0x7f07014f
			public const int ic_format_color_fill_transparent_underline = 2130837839;
			
			// aapt resource value: 0x7f070150
			public const int ic_format_color_fill_white_underline = 2130837840;
			
			// aapt resource value: 0x7f070151
			public const int ic_format_color_pen_black = 2130837841;
			
			// aapt resource value: 0x7f070152
			public const int ic_format_color_text_black = 2130837842;
			
			// aapt resource value: 0x7f070153
			public const int ic_format_color_white_underline = 2130837843;
			
			// aapt resource value: 0x7f070154
			public const int ic_format_font_black = 2130837844;
			
			// aapt resource value: 0x7f070155
			public const int ic_more_vert_grey600_24dp = 2130837845;
			
			// aapt resource value: 0x7f070156
			public const int ic_more_vert_white_24dp = 2130837846;
			
			// aapt resource value: 0x7f070157
			public const int ic_redo_white_24dp = 2130837847;
			
			// aapt resource value: 0x7f070158
			public const int ic_rotate_left_black_36dp = 2130837848;
			
			// aapt resource value: 0x7f070159
			public const int ic_rotate_right_black_36dp = 2130837849;
			
			// aapt resource value: 0x7f07015a
			public const int ic_rotate_right_white_24dp = 2130837850;
			
			// aapt resource value: 0x7f07015b
			public const int ic_text_format_black_24dp = 2130837851;
			
			// aapt resource value: 0x7f07015c
			public const int ic_undo_white_24dp = 2130837852;
			
			// aapt resource value: 0x7f07015d
			public const int ic_vertical_align_bottom_white_24dp = 2130837853;
			
			// aapt resource value: 0x7f07015e
			public const int Icon = 2130837854;
			
			// aapt resource value: 0x7f07015f
			public const int info = 2130837855;
			
			// aapt resource value: 0x7f070160
			public const int info_i = 2130837856;
			
			// aapt resource value: 0x7f070161
			public const int info_w = 2130837857;
			
			// aapt resource value: 0x7f070162
			public const int item_text_color = 2130837858;
			
			// aapt resource value: 0x7f070163
			public const int layout_border = 2130837859;
			
			// aapt resource value: 0x7f070164
			public const int linedpage_135dp = 2130837860;
			
			// aapt resource value: 0x7f070165
			public const int linedpage_regular = 2130837861;
			
			// aapt resource value: 0x7f070166
			public const int linedpage_selected = 2130837862;
			
			// aapt resource value: 0x7f070167
			public const int listview_divider_gray = 2130837863;
			
			// aapt resource value: 0x7f070168
			public const int minus_sign = 2130837864;
			
			// aapt resource value: 0x7f070169
			public const int musicpage_135dp = 2130837865;
			
			// aapt resource value: 0x7f07016a
			public const int musicpage_regular = 2130837866;
			
			// aapt resource value: 0x7f07016b
			public const int musicpage_selected = 2130837867;
			
			// aapt resource value: 0x7f07016c
			public const int navigation_empty_icon = 2130837868;
			
			// aapt resource value: 0x7f07016d
			public const int navigationbar_item_color = 2130837869;
			
			// aapt resource value: 0x7f0701a4
			public const int notification_template_icon_bg = 2130837924;
			
			// aapt resource value: 0x7f07016e
			public const int open = 2130837870;
			
			// aapt resource value: 0x7f07016f
			public const int open_i = 2130837871;
			
			// aapt resource value: 0x7f070170
			public const int open_w = 2130837872;
			
			// aapt resource value: 0x7f070171
			public const int pan = 2130837873;
			
			// aapt resource value: 0x7f070172
			public const int pan_i = 2130837874;
			
			// aapt resource value: 0x7f070173
			public const int pan_w = 2130837875;
			
			// aapt resource value: 0x7f070174
			public const int paragraph_sign = 2130837876;
			
			// aapt resource value: 0x7f070175
			public const int plus_sign = 2130837877;
			
			// aapt resource value: 0x7f070176
			public const int Powered_By_TorriTix = 2130837878;
			
			// aapt resource value: 0x7f070177
			public const int progress_drawable = 2130837879;
			
			// aapt resource value: 0x7f070178
			public const int radio_checked_default = 2130837880;
			
			// aapt resource value: 0x7f070179
			public const int radio_checked_left = 2130837881;
			
			// aapt resource value: 0x7f07017a
			public const int radio_checked_middle = 2130837882;
			
			// aapt resource value: 0x7f07017b
			public const int radio_checked_right = 2130837883;
			
			// aapt resource value: 0x7f07017c
			public const int radio_unchecked_default = 2130837884;
			
			// aapt resource value: 0x7f07017d
			public const int radio_unchecked_left = 2130837885;
			
			// aapt resource value: 0x7f07017e
			public const int radio_unchecked_middle = 2130837886;
			
			// aapt resource value: 0x7f07017f
			public const int radio_unchecked_right = 2130837887;
			
			// aapt resource value: 0x7f070180
			public const int remove = 2130837888;
			
			// aapt resource value: 0x7f070181
			public const int remove_item_text_color_light = 2130837889;
			
			// aapt resource value: 0x7f070182
			public const int restore = 2130837890;
			
			// aapt resource value: 0x7f070183
			public const int round_bottom_corners = 2130837891;
			
			// aapt resource value: 0x7f070184
			public const int rounded_corners = 2130837892;
			
			// aapt resource value: 0x7f070185
			public const int save = 2130837893;
			
			// aapt resource value: 0x7f070186
			public const int save_as = 2130837894;
			
			// aapt resource value: 0x7f070187
			public const int save_as_i = 2130837895;
			
			// aapt resource value: 0x7f070188
			public const int save_as_w = 2130837896;
			
			// aapt resource value: 0x7f070189
			public const int save_i = 2130837897;
			
			// aapt resource value: 0x7f07018a
			public const int save_w = 2130837898;
			
			// aapt resource value: 0x7f07018b
			public const int search = 2130837899;
			
			// aapt resource value: 0x7f07018c
			public const int search_i = 2130837900;
			
			// aapt resource value: 0x7f07018d
			public const int search_w = 2130837901;
			
			// aapt resource value: 0x7f07018e
			public const int seekbar_circle_light = 2130837902;
			
			// aapt resource value: 0x7f07018f
			public const int seekbar_progress_light = 2130837903;
			
			// aapt resource value: 0x7f070190
			public const int select = 2130837904;
			
			// aapt resource value: 0x7f070191
			public const int settings = 2130837905;
			
			// aapt resource value: 0x7f070192
			public const int settings_i = 2130837906;
			
			// aapt resource value: 0x7f070193
			public const int settings_w = 2130837907;
			
			// aapt resource value: 0x7f070194
			public const int share_item_background_light = 2130837908;
			
			// aapt resource value: 0x7f070195
			public const int share_item_background_light_select = 2130837909;
			
			// aapt resource value: 0x7f070196
			public const int splash18 = 2130837910;
			
			// aapt resource value: 0x7f070197
			public const int splash_background_shape = 2130837911;
			
			// aapt resource value: 0x7f070198
			public const int thumb_default_XL_andr = 2130837912;
			
			// aapt resource value: 0x7f070199
			public const int thumbnails = 2130837913;
			
			// aapt resource value: 0x7f07019a
			public const int tools_annotation_property_no_fill = 2130837914;
			
			// aapt resource value: 0x7f07019b
			public const int tools_annotation_property_opacity = 2130837915;
			
			// aapt resource value: 0x7f07019c
			public const int tools_annotation_property_thickness = 2130837916;
			
			// aapt resource value: 0x7f07019d
			public const int tools_signature_picker_dialog_button = 2130837917;
			
			// aapt resource value: 0x7f07019e
			public const int transparent_checker_pattern = 2130837918;
			
			// aapt resource value: 0x7f07019f
			public const int transparent_checker_pattern_round = 2130837919;
			
			// aapt resource value: 0x7f0701a0
			public const int viewpager_point = 2130837920;
			
			// aapt resource value: 0x7f0701a1
			public const int viewpager_point_normal = 2130837921;
			
			// aapt resource value: 0x7f0701a2
			public const int viewpager_point_selected = 2130837922;
			
			// aapt resource value: 0x7f0701a3
			public const int white_square = 2130837923;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
	}
}
#pragma warning restore 1591
