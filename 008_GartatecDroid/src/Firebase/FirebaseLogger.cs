/*
 * Defines four enums whose members each carry a Description attribute holding a lowercase
 * snake_case string, so code that reads the attribute gets that text instead of the C# member
 * name. FirebaseEvent's strings read as event names, FirebaseParam's as parameter keys, and
 * FirebaseMethod's and FirebaseContent's as values. Members are numbered implicitly from zero in
 * declaration order, so inserting one mid-list renumbers the members after it but leaves every
 * string unchanged.
 */
using System.Collections.Generic;
using Android.OS;

namespace Gartatec.Droid.Firebase
{
	/// <summary>
	/// Covers sign-in choices (email, google, facebook), the ways something is created or imported,
	/// and the UI source of an action, such as tool_bar or menu_button.
	/// </summary>
	public enum FirebaseMethod
	{
		[System.ComponentModel.Description("email")]
		Email,
		[System.ComponentModel.Description("google")]
		Google,
		[System.ComponentModel.Description("facebook")]
		Facebook,
		[System.ComponentModel.Description("free_draw")]
		FreeDraw,
		[System.ComponentModel.Description("room_by_size")]
		RoomBySize,
		[System.ComponentModel.Description("rect_by_drag")]
		RectByDrag,
		[System.ComponentModel.Description("template")]
		Template,
		[System.ComponentModel.Description("new")]
		New,
		[System.ComponentModel.Description("copy")]
		Copy,
		[System.ComponentModel.Description("import_from_fez")]
		ImportFromFez,
		[System.ComponentModel.Description("import_from_pdf")]
		ImportFromPdf,
		[System.ComponentModel.Description("import_from_image")]
		ImportFromImage,
		[System.ComponentModel.Description("drag")]
		Drag,
		[System.ComponentModel.Description("catalog")]
		Catalog,
		[System.ComponentModel.Description("shape_assignment")]
		ShapeAssignment,
		[System.ComponentModel.Description("delete")]
		Delete,
		[System.ComponentModel.Description("tool")]
		Tool,
		/// <summary>
		/// tool_bar is a separate string from Tool's tool, so the two sources stay distinguishable.
		/// </summary>
		[System.ComponentModel.Description("tool_bar")]
		ToolBar,
		[System.ComponentModel.Description("menu_button")]
		MenuButton,
		[System.ComponentModel.Description("screen")]
		Screen
	}

	/// <summary>
	/// Covers sort keys (alphabet, create_time, last_modified), view modes (grid, list), and
	/// drawing objects, seams and product kinds.
	/// </summary>
	public enum FirebaseContent
	{
		[System.ComponentModel.Description("alphabet")]
		Alphabet,
		[System.ComponentModel.Description("create_time")]
		CreateTime,
		[System.ComponentModel.Description("last_modified")]
		LastModified,
		[System.ComponentModel.Description("grid")]
		Grid,
		[System.ComponentModel.Description("list")]
		List,
		[System.ComponentModel.Description("layer")]
		Layer,
		[System.ComponentModel.Description("elevation")]
		Elevation,
		[System.ComponentModel.Description("top_elevation")]
		TopElevation,
		[System.ComponentModel.Description("door")]
		Door,
		[System.ComponentModel.Description("window")]
		Window,
		[System.ComponentModel.Description("stair")]
		Stair,
		[System.ComponentModel.Description("note")]
		Note,
		/// <summary>
		/// The string is the single word handwriting, although the member name splits it in two.
		/// </summary>
		[System.ComponentModel.Description("handwriting")]
		HandWriting,
		[System.ComponentModel.Description("legend")]
		Legend,
		[System.ComponentModel.Description("dimension_line")]
		DimensionLine,
		[System.ComponentModel.Description("draw_image")]
		DrawImage,
		/// <summary>
		/// A single-letter prefix becomes its own segment: TSeam gives t_seam and EvenTSeam gives
		/// even_t_seam.
		/// </summary>
		[System.ComponentModel.Description("t_seam")]
		TSeam,
		[System.ComponentModel.Description("even_t_seam")]
		EvenTSeam,
		[System.ComponentModel.Description("b_seam")]
		BSeam,
		[System.ComponentModel.Description("linear_product")]
		LinearProduct,
		[System.ComponentModel.Description("count_product")]
		CountProduct,
		[System.ComponentModel.Description("area_product")]
		AreaProduct,
		[System.ComponentModel.Description("trim_product")]
		TrimProduct,
		[System.ComponentModel.Description("adhesive")]
		Adhesive,
		[System.ComponentModel.Description("product")]
		Product
	}

	/// <summary>
	/// Action names, ranging from sign-in and screen views through project, product, room and
	/// diagram edits to laser meter use.
	/// </summary>
	public enum FirebaseEvent
	{
		[System.ComponentModel.Description("click_action")]
		ClickAction,
		[System.ComponentModel.Description("login")]
		Login,
		[System.ComponentModel.Description("sign_up")]
		SignUp,
		[System.ComponentModel.Description("screen_view")]
		ScreenView,
		[System.ComponentModel.Description("load_project_list")]
		LoadProjectList,
		[System.ComponentModel.Description("search_project_list")]
		SearchProjectList,
		[System.ComponentModel.Description("sort_project_list")]
		SortProjectList,
		[System.ComponentModel.Description("add_project")]
		AddProject,
		[System.ComponentModel.Description("delete_project")]
		DeleteProject,
		[System.ComponentModel.Description("update_project")]
		UpdateProject,
		[System.ComponentModel.Description("duplicate_project")]
		DuplicateProject,
		/// <summary>
		/// The string is spelled archieve_project, unlike the member name, so anything matching on
		/// the text sees that spelling.
		/// </summary>
		[System.ComponentModel.Description("archieve_project")]
		ArchiveProject,
		[System.ComponentModel.Description("share_project")]
		ShareProject,
		[System.ComponentModel.Description("export_dxf")]
		ExportDxf,
		[System.ComponentModel.Description("add_project_order")]
		AddProjectOrder,
		[System.ComponentModel.Description("drawer_opened")]
		DrawerOpened,
		[System.ComponentModel.Description("pull_to_sync_project")]
		PullToSyncProject,
		[System.ComponentModel.Description("add_product")]
		AddProduct,
		[System.ComponentModel.Description("update_product")]
		UpdateProduct,
		[System.ComponentModel.Description("delete_product")]
		DeleteProduct,
		[System.ComponentModel.Description("assign_product")]
		AssignProduct,
		[System.ComponentModel.Description("add_room")]
		AddRoom,
		[System.ComponentModel.Description("update_room")]
		UpdateRoom,
		[System.ComponentModel.Description("delete_room")]
		DeleteRoom,
		[System.ComponentModel.Description("activate_room")]
		ActivateRoom,
		[System.ComponentModel.Description("reset_layout_direction")]
		ResetLayoutDirection,
		[System.ComponentModel.Description("set_layout_direction")]
		SetLayoutDirection,
		[System.ComponentModel.Description("set_pattern_position")]
		SetPatternPosition,
		[System.ComponentModel.Description("add_diagram_object")]
		AddDiagramObject,
		[System.ComponentModel.Description("delete_diagram_object")]
		DeleteDiagramObject,
		[System.ComponentModel.Description("set_scale")]
		SetScale,
		[System.ComponentModel.Description("laser_meter_measure")]
		LaserMeterMeasure,
		[System.ComponentModel.Description("laser_meter_connect")]
		LaserMeterConnect,
		[System.ComponentModel.Description("set_estimate_layout_direction")]
		SetEstimateLayoutDirection,
		/// <summary>
		/// Maps to debug, while FirebaseParam.DebugInfo uses the separate key debug_info.
		/// </summary>
		[System.ComponentModel.Description("debug")]
		Debug
	}

	/// <summary>
	/// Key strings, several echoing the other enums (method, content_type, content), alongside
	/// screen, device, style, exception, trade and debug entries.
	/// </summary>
	public enum FirebaseParam
	{
		[System.ComponentModel.Description("screen_class")]
		ScreenClass,
		[System.ComponentModel.Description("method")]
		Method,
		[System.ComponentModel.Description("content_type")]
		ContentType,
		[System.ComponentModel.Description("content")]
		Content,
		[System.ComponentModel.Description("name")]
		Name,
		[System.ComponentModel.Description("device_type")]
		DeviceType,
		[System.ComponentModel.Description("style")]
		Style,
		/// <summary>
		/// Exception name and message have separate keys, each with its own string.
		/// </summary>
		[System.ComponentModel.Description("exception_name")]
		ExceptionName,
		[System.ComponentModel.Description("exception_message")]
		ExceptionMessage,
		[System.ComponentModel.Description("trade_type")]
		TradeType,
		[System.ComponentModel.Description("debug_info")]
		DebugInfo
	}
}
