#pragma warning disable 1591

namespace CYLATRO.WMS.MobileApp.Xamarin.Android {
	
	
	/// <summary>
	///  Class containing all references to resources in Resources folder.
	/// </summary>
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f0c0015
			public const int abc_action_bar_home_description = 2131492885;
			
			// aapt resource value: 0x7f0c0016
			public const int abc_action_bar_up_description = 2131492886;
			
			// aapt resource value: 0x7f0c0017
			public const int abc_action_menu_overflow_description = 2131492887;
			
			// aapt resource value: 0x7f0c0018
			public const int abc_action_mode_done = 2131492888;
			
			// aapt resource value: 0x7f0c0019
			public const int abc_activity_chooser_view_see_all = 2131492889;
			
			// aapt resource value: 0x7f0c001a
			public const int abc_activitychooserview_choose_application = 2131492890;
			
			// aapt resource value: 0x7f0c001b
			public const int abc_capital_off = 2131492891;
			
			// aapt resource value: 0x7f0c001c
			public const int abc_capital_on = 2131492892;
			
			// aapt resource value: 0x7f0c0027
			public const int abc_font_family_body_1_material = 2131492903;
			
			// aapt resource value: 0x7f0c0028
			public const int abc_font_family_body_2_material = 2131492904;
			
			// aapt resource value: 0x7f0c0029
			public const int abc_font_family_button_material = 2131492905;
			
			// aapt resource value: 0x7f0c002a
			public const int abc_font_family_caption_material = 2131492906;
			
			// aapt resource value: 0x7f0c002b
			public const int abc_font_family_display_1_material = 2131492907;
			
			// aapt resource value: 0x7f0c002c
			public const int abc_font_family_display_2_material = 2131492908;
			
			// aapt resource value: 0x7f0c002d
			public const int abc_font_family_display_3_material = 2131492909;
			
			// aapt resource value: 0x7f0c002e
			public const int abc_font_family_display_4_material = 2131492910;
			
			// aapt resource value: 0x7f0c002f
			public const int abc_font_family_headline_material = 2131492911;
			
			// aapt resource value: 0x7f0c0030
			public const int abc_font_family_menu_material = 2131492912;
			
			// aapt resource value: 0x7f0c0031
			public const int abc_font_family_subhead_material = 2131492913;
			
			// aapt resource value: 0x7f0c0032
			public const int abc_font_family_title_material = 2131492914;
			
			// aapt resource value: 0x7f0c001d
			public const int abc_search_hint = 2131492893;
			
			// aapt resource value: 0x7f0c001e
			public const int abc_searchview_description_clear = 2131492894;
			
			// aapt resource value: 0x7f0c001f
			public const int abc_searchview_description_query = 2131492895;
			
			// aapt resource value: 0x7f0c0020
			public const int abc_searchview_description_search = 2131492896;
			
			// aapt resource value: 0x7f0c0021
			public const int abc_searchview_description_submit = 2131492897;
			
			// aapt resource value: 0x7f0c0022
			public const int abc_searchview_description_voice = 2131492898;
			
			// aapt resource value: 0x7f0c0023
			public const int abc_shareactionprovider_share_with = 2131492899;
			
			// aapt resource value: 0x7f0c0024
			public const int abc_shareactionprovider_share_with_application = 2131492900;
			
			// aapt resource value: 0x7f0c0025
			public const int abc_toolbar_collapse_description = 2131492901;
			
			// aapt resource value: 0x7f0c0033
			public const int appbar_scrolling_view_behavior = 2131492915;
			
			// aapt resource value: 0x7f0c0034
			public const int bottom_sheet_behavior = 2131492916;
			
			// aapt resource value: 0x7f0c0035
			public const int character_counter_pattern = 2131492917;
			
			// aapt resource value: 0x7f0c0044
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131492932;
			
			// aapt resource value: 0x7f0c0045
			public const int hockeyapp_crash_dialog_message = 2131492933;
			
			// aapt resource value: 0x7f0c0046
			public const int hockeyapp_crash_dialog_negative_button = 2131492934;
			
			// aapt resource value: 0x7f0c0047
			public const int hockeyapp_crash_dialog_neutral_button = 2131492935;
			
			// aapt resource value: 0x7f0c0048
			public const int hockeyapp_crash_dialog_positive_button = 2131492936;
			
			// aapt resource value: 0x7f0c0049
			public const int hockeyapp_crash_dialog_title = 2131492937;
			
			// aapt resource value: 0x7f0c004a
			public const int hockeyapp_dialog_error_message = 2131492938;
			
			// aapt resource value: 0x7f0c004b
			public const int hockeyapp_dialog_error_title = 2131492939;
			
			// aapt resource value: 0x7f0c004c
			public const int hockeyapp_dialog_positive_button = 2131492940;
			
			// aapt resource value: 0x7f0c004d
			public const int hockeyapp_download_failed_dialog_message = 2131492941;
			
			// aapt resource value: 0x7f0c004e
			public const int hockeyapp_download_failed_dialog_negative_button = 2131492942;
			
			// aapt resource value: 0x7f0c004f
			public const int hockeyapp_download_failed_dialog_positive_button = 2131492943;
			
			// aapt resource value: 0x7f0c0050
			public const int hockeyapp_download_failed_dialog_title = 2131492944;
			
			// aapt resource value: 0x7f0c0051
			public const int hockeyapp_error_install_form_unknown_sources_disabled = 2131492945;
			
			// aapt resource value: 0x7f0c0052
			public const int hockeyapp_error_no_external_storage_permission = 2131492946;
			
			// aapt resource value: 0x7f0c0053
			public const int hockeyapp_error_no_network_message = 2131492947;
			
			// aapt resource value: 0x7f0c0054
			public const int hockeyapp_expiry_info_text = 2131492948;
			
			// aapt resource value: 0x7f0c0055
			public const int hockeyapp_expiry_info_title = 2131492949;
			
			// aapt resource value: 0x7f0c0056
			public const int hockeyapp_feedback_attach_file = 2131492950;
			
			// aapt resource value: 0x7f0c0057
			public const int hockeyapp_feedback_attach_picture = 2131492951;
			
			// aapt resource value: 0x7f0c0058
			public const int hockeyapp_feedback_attachment_added = 2131492952;
			
			// aapt resource value: 0x7f0c0059
			public const int hockeyapp_feedback_attachment_button_text = 2131492953;
			
			// aapt resource value: 0x7f0c005a
			public const int hockeyapp_feedback_attachment_error = 2131492954;
			
			// aapt resource value: 0x7f0c005b
			public const int hockeyapp_feedback_attachment_loading = 2131492955;
			
			// aapt resource value: 0x7f0c005c
			public const int hockeyapp_feedback_attachment_remove_description = 2131492956;
			
			// aapt resource value: 0x7f0c005d
			public const int hockeyapp_feedback_attachment_removed = 2131492957;
			
			// aapt resource value: 0x7f0c005e
			public const int hockeyapp_feedback_email_hint = 2131492958;
			
			// aapt resource value: 0x7f0c005f
			public const int hockeyapp_feedback_email_hint_required = 2131492959;
			
			// aapt resource value: 0x7f0c0060
			public const int hockeyapp_feedback_fetching_feedback_text = 2131492960;
			
			// aapt resource value: 0x7f0c0061
			public const int hockeyapp_feedback_last_updated_text = 2131492961;
			
			// aapt resource value: 0x7f0c0062
			public const int hockeyapp_feedback_max_attachments_allowed = 2131492962;
			
			// aapt resource value: 0x7f0c0063
			public const int hockeyapp_feedback_message_hint = 2131492963;
			
			// aapt resource value: 0x7f0c0064
			public const int hockeyapp_feedback_message_hint_required = 2131492964;
			
			// aapt resource value: 0x7f0c0065
			public const int hockeyapp_feedback_name_hint = 2131492965;
			
			// aapt resource value: 0x7f0c0066
			public const int hockeyapp_feedback_name_hint_required = 2131492966;
			
			// aapt resource value: 0x7f0c0067
			public const int hockeyapp_feedback_new_answer_notification_message = 2131492967;
			
			// aapt resource value: 0x7f0c0098
			public const int hockeyapp_feedback_notification_channel = 2131493016;
			
			// aapt resource value: 0x7f0c0068
			public const int hockeyapp_feedback_notification_title = 2131492968;
			
			// aapt resource value: 0x7f0c0069
			public const int hockeyapp_feedback_refresh_button_text = 2131492969;
			
			// aapt resource value: 0x7f0c006a
			public const int hockeyapp_feedback_response_button_text = 2131492970;
			
			// aapt resource value: 0x7f0c006b
			public const int hockeyapp_feedback_screenshot_fail = 2131492971;
			
			// aapt resource value: 0x7f0c006c
			public const int hockeyapp_feedback_screenshot_notification_message = 2131492972;
			
			// aapt resource value: 0x7f0c006d
			public const int hockeyapp_feedback_select_file = 2131492973;
			
			// aapt resource value: 0x7f0c006e
			public const int hockeyapp_feedback_select_picture = 2131492974;
			
			// aapt resource value: 0x7f0c006f
			public const int hockeyapp_feedback_send_button_text = 2131492975;
			
			// aapt resource value: 0x7f0c0070
			public const int hockeyapp_feedback_send_generic_error = 2131492976;
			
			// aapt resource value: 0x7f0c0071
			public const int hockeyapp_feedback_send_network_error = 2131492977;
			
			// aapt resource value: 0x7f0c0072
			public const int hockeyapp_feedback_sending_feedback_text = 2131492978;
			
			// aapt resource value: 0x7f0c0073
			public const int hockeyapp_feedback_sent_toast = 2131492979;
			
			// aapt resource value: 0x7f0c0074
			public const int hockeyapp_feedback_subject_hint = 2131492980;
			
			// aapt resource value: 0x7f0c0075
			public const int hockeyapp_feedback_subject_hint_required = 2131492981;
			
			// aapt resource value: 0x7f0c0076
			public const int hockeyapp_feedback_title = 2131492982;
			
			// aapt resource value: 0x7f0c0077
			public const int hockeyapp_feedback_validate_email_empty = 2131492983;
			
			// aapt resource value: 0x7f0c0078
			public const int hockeyapp_feedback_validate_email_error = 2131492984;
			
			// aapt resource value: 0x7f0c0079
			public const int hockeyapp_feedback_validate_name_error = 2131492985;
			
			// aapt resource value: 0x7f0c007a
			public const int hockeyapp_feedback_validate_subject_error = 2131492986;
			
			// aapt resource value: 0x7f0c007b
			public const int hockeyapp_feedback_validate_text_error = 2131492987;
			
			// aapt resource value: 0x7f0c007c
			public const int hockeyapp_login_email_hint_required = 2131492988;
			
			// aapt resource value: 0x7f0c007d
			public const int hockeyapp_login_headline_text = 2131492989;
			
			// aapt resource value: 0x7f0c007e
			public const int hockeyapp_login_headline_text_email_only = 2131492990;
			
			// aapt resource value: 0x7f0c007f
			public const int hockeyapp_login_login_button_text = 2131492991;
			
			// aapt resource value: 0x7f0c0080
			public const int hockeyapp_login_missing_credentials_toast = 2131492992;
			
			// aapt resource value: 0x7f0c0081
			public const int hockeyapp_login_password_hint_required = 2131492993;
			
			// aapt resource value: 0x7f0c0082
			public const int hockeyapp_paint_dialog_message = 2131492994;
			
			// aapt resource value: 0x7f0c0083
			public const int hockeyapp_paint_dialog_negative_button = 2131492995;
			
			// aapt resource value: 0x7f0c0084
			public const int hockeyapp_paint_dialog_neutral_button = 2131492996;
			
			// aapt resource value: 0x7f0c0085
			public const int hockeyapp_paint_dialog_positive_button = 2131492997;
			
			// aapt resource value: 0x7f0c0086
			public const int hockeyapp_paint_indicator_toast = 2131492998;
			
			// aapt resource value: 0x7f0c0087
			public const int hockeyapp_paint_menu_clear = 2131492999;
			
			// aapt resource value: 0x7f0c0088
			public const int hockeyapp_paint_menu_save = 2131493000;
			
			// aapt resource value: 0x7f0c0089
			public const int hockeyapp_paint_menu_undo = 2131493001;
			
			// aapt resource value: 0x7f0c008a
			public const int hockeyapp_update_already_installed = 2131493002;
			
			// aapt resource value: 0x7f0c008b
			public const int hockeyapp_update_button = 2131493003;
			
			// aapt resource value: 0x7f0c008c
			public const int hockeyapp_update_dialog_message = 2131493004;
			
			// aapt resource value: 0x7f0c008d
			public const int hockeyapp_update_dialog_negative_button = 2131493005;
			
			// aapt resource value: 0x7f0c008e
			public const int hockeyapp_update_dialog_positive_button = 2131493006;
			
			// aapt resource value: 0x7f0c008f
			public const int hockeyapp_update_dialog_title = 2131493007;
			
			// aapt resource value: 0x7f0c0090
			public const int hockeyapp_update_loading = 2131493008;
			
			// aapt resource value: 0x7f0c0091
			public const int hockeyapp_update_mandatory_toast = 2131493009;
			
			// aapt resource value: 0x7f0c0092
			public const int hockeyapp_update_newest_version = 2131493010;
			
			// aapt resource value: 0x7f0c0093
			public const int hockeyapp_update_no_info = 2131493011;
			
			// aapt resource value: 0x7f0c0094
			public const int hockeyapp_update_restore = 2131493012;
			
			// aapt resource value: 0x7f0c0095
			public const int hockeyapp_update_title = 2131493013;
			
			// aapt resource value: 0x7f0c0096
			public const int hockeyapp_update_unknown_size = 2131493014;
			
			// aapt resource value: 0x7f0c0097
			public const int hockeyapp_update_version = 2131493015;
			
			// aapt resource value: 0x7f0c0099
			public const int hockeyapp_update_version_details_label = 2131493017;
			
			// aapt resource value: 0x7f0c0043
			public const int library_name = 2131492931;
			
			// aapt resource value: 0x7f0c003e
			public const int list_view_default_empty_content = 2131492926;
			
			// aapt resource value: 0x7f0c0000
			public const int mr_button_content_description = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int mr_cast_button_connected = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int mr_cast_button_connecting = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int mr_cast_button_disconnected = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int mr_chooser_searching = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int mr_chooser_title = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int mr_controller_album_art = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int mr_controller_casting_screen = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int mr_controller_close_description = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int mr_controller_collapse_group = 2131492873;
			
			// aapt resource value: 0x7f0c000a
			public const int mr_controller_disconnect = 2131492874;
			
			// aapt resource value: 0x7f0c000b
			public const int mr_controller_expand_group = 2131492875;
			
			// aapt resource value: 0x7f0c000c
			public const int mr_controller_no_info_available = 2131492876;
			
			// aapt resource value: 0x7f0c000d
			public const int mr_controller_no_media_selected = 2131492877;
			
			// aapt resource value: 0x7f0c000e
			public const int mr_controller_pause = 2131492878;
			
			// aapt resource value: 0x7f0c000f
			public const int mr_controller_play = 2131492879;
			
			// aapt resource value: 0x7f0c0010
			public const int mr_controller_stop = 2131492880;
			
			// aapt resource value: 0x7f0c0011
			public const int mr_controller_stop_casting = 2131492881;
			
			// aapt resource value: 0x7f0c0012
			public const int mr_controller_volume_slider = 2131492882;
			
			// aapt resource value: 0x7f0c0013
			public const int mr_system_route_name = 2131492883;
			
			// aapt resource value: 0x7f0c0014
			public const int mr_user_route_category_name = 2131492884;
			
			// aapt resource value: 0x7f0c003f
			public const int on_demand_manual_button_busy = 2131492927;
			
			// aapt resource value: 0x7f0c0040
			public const int on_demand_manual_button_idle = 2131492928;
			
			// aapt resource value: 0x7f0c0036
			public const int password_toggle_content_description = 2131492918;
			
			// aapt resource value: 0x7f0c0037
			public const int path_password_eye = 2131492919;
			
			// aapt resource value: 0x7f0c0038
			public const int path_password_eye_mask_strike_through = 2131492920;
			
			// aapt resource value: 0x7f0c0039
			public const int path_password_eye_mask_visible = 2131492921;
			
			// aapt resource value: 0x7f0c003a
			public const int path_password_strike_through = 2131492922;
			
			// aapt resource value: 0x7f0c0026
			public const int search_menu_title = 2131492902;
			
			// aapt resource value: 0x7f0c003b
			public const int status_bar_notification_info_overflow = 2131492923;

			// aapt resource value: 0x7f0c003d
			public const int ApplicationName = 2131492925;
			
			// aapt resource value: 0x7f0c003c
			public const int Hello = 2131492924;

            // aapt resource value: 0x7f0c0041
            public const int trial_message = 2131492929;

            // aapt resource value: 0x7f0c0042
            public const int trial_message_caption = 2131492930;
            
            static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
