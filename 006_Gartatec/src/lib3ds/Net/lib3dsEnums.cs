/*
 * Declares the lib3ds enumerations and the logging and Stream I/O delegate types. Flag enums give
 * each member one bit so members combine with |, and some bit positions are skipped. Plain enums
 * count up from 0 unless a value is set explicitly.
 */
using System;

namespace lib3ds.Net
{
	#region Enums

	/// <summary>
	/// Bit 1 is skipped, so the values are 1, 4 and 8; USE | FLAT_MIRROR is 9.
	/// </summary>
	[Flags]
	public enum Lib3dsAutoReflMapFlags
	{
		LIB3DS_AUTOREFL_USE = ( 1 << 0 ),
		LIB3DS_AUTOREFL_READ_FIRST_FRAME_ONLY = ( 1 << 2 ),
		LIB3DS_AUTOREFL_FLAT_MIRROR = ( 1 << 3 )
	}
	/// <summary>
	/// Bits 0–4 (1 to 16) hold visibility and wrap flags, and bits 13–15 (8192, 16384, 32768) hold
	/// selection flags; bits 5–12 are unused.
	/// </summary>
	[Flags]
	public enum Lib3dsFaceFlags
	{
		LIB3DS_FACE_VIS_AC = ( 1 << 0 ),
		LIB3DS_FACE_VIS_BC = ( 1 << 1 ),
		LIB3DS_FACE_VIS_AB = ( 1 << 2 ),
		LIB3DS_FACE_WRAP_U = ( 1 << 3 ),
		LIB3DS_FACE_WRAP_V = ( 1 << 4 ),
		LIB3DS_FACE_SELECT_3 = ( 1 << 13 ),
		LIB3DS_FACE_SELECT_2 = ( 1 << 14 ),
		LIB3DS_FACE_SELECT_1 = ( 1 << 15 )
	}
	/// <summary>
	/// Origins for seek_func, valued 0, 1 and 2.
	/// </summary>
	public enum Lib3dsIoSeek
	{
		LIB3DS_SEEK_SET,
		LIB3DS_SEEK_CUR,
		LIB3DS_SEEK_END
	}
	/// <summary>
	/// Bits 0–4, values 1 to 16; TENS | BIAS is 5.
	/// </summary>
	[Flags]
	public enum Lib3dsKeyFlags
	{
		LIB3DS_KEY_USE_TENS = ( 1 << 0 ),
		LIB3DS_KEY_USE_CONT = ( 1 << 1 ),
		LIB3DS_KEY_USE_BIAS = ( 1 << 2 ),
		LIB3DS_KEY_USE_EASE_TO = ( 1 << 3 ),
		LIB3DS_KEY_USE_EASE_FROM = ( 1 << 4 )
	}
	/// <summary>
	/// Implicit values run from 0 for SINGLE to 11 for FOUR_PANE_RIGHT_SPLIT.
	/// </summary>
	public enum Lib3dsLayoutStyle
	{
		LIB3DS_LAYOUT_SINGLE,
		LIB3DS_LAYOUT_TWO_PANE_VERT_SPLIT,
		LIB3DS_LAYOUT_TWO_PANE_HORIZ_SPLIT,
		LIB3DS_LAYOUT_FOUR_PANE,
		LIB3DS_LAYOUT_THREE_PANE_LEFT_SPLIT,
		LIB3DS_LAYOUT_THREE_PANE_BOTTOM_SPLIT,
		LIB3DS_LAYOUT_THREE_PANE_RIGHT_SPLIT,
		LIB3DS_LAYOUT_THREE_PANE_TOP_SPLIT,
		LIB3DS_LAYOUT_THREE_PANE_VERT_SPLIT,
		LIB3DS_LAYOUT_THREE_PANE_HORIZ_SPLIT,
		LIB3DS_LAYOUT_FOUR_PANE_LEFT_SPLIT,
		LIB3DS_LAYOUT_FOUR_PANE_RIGHT_SPLIT
	}
	/// <summary>
	/// Values rise from ERROR at 0 to DEBUG at 3.
	/// </summary>
	public enum Lib3dsLogLevel
	{
		LIB3DS_LOG_ERROR,
		LIB3DS_LOG_WARN,
		LIB3DS_LOG_INFO,
		LIB3DS_LOG_DEBUG
	}

	/// <summary>
	/// log_func receives the sender, a level, an indent depth and the text; the four I/O delegates
	/// take a Stream, returning an int for byte transfers and a long for positions.
	/// </summary>
	public delegate void log_func( object self, Lib3dsLogLevel level, int indent, string msg );
	public delegate int write_func( System.IO.Stream file, byte[] buffer, int size );
	public delegate int read_func( System.IO.Stream file, byte[] buffer, int size );
	public delegate long tell_func( System.IO.Stream file );
	public delegate long seek_func( System.IO.Stream file, long offset, Lib3dsIoSeek origin );

	/// <summary>
	/// NONE is -1, so PLANAR is 0, CYLINDRICAL 1 and SPHERICAL 2.
	/// </summary>
	public enum Lib3dsMapType
	{
		LIB3DS_MAP_NONE = -1,
		LIB3DS_MAP_PLANAR,
		LIB3DS_MAP_CYLINDRICAL,
		LIB3DS_MAP_SPHERICAL
	}
	/// <summary>
	/// Sparse high bits: 2048, 65536, 131072, 1048576 and 4194304.
	/// </summary>
	[Flags]
	public enum Lib3dsNodeFlags
	{
		LIB3DS_NODE_HIDDEN = ( 1 << 11 ),
		LIB3DS_NODE_SHOW_PATH = ( 1 << 16 ),
		LIB3DS_NODE_SMOOTHING = ( 1 << 17 ),
		LIB3DS_NODE_MOTION_BLUR = ( 1 << 20 ),
		LIB3DS_NODE_MORPH_MATERIALS = ( 1 << 22 )
	}
	/// <summary>
	/// Implicit values 0 to 6.
	/// </summary>
	public enum Lib3dsNodeType
	{
		LIB3DS_NODE_AMBIENT_COLOR,
		LIB3DS_NODE_MESH_INSTANCE,
		LIB3DS_NODE_CAMERA,
		LIB3DS_NODE_CAMERA_TARGET,
		LIB3DS_NODE_OMNILIGHT,
		LIB3DS_NODE_SPOTLIGHT,
		LIB3DS_NODE_SPOTLIGHT_TARGET
	}
	/// <summary>
	/// Bits 0–6, values 1 to 64.
	/// </summary>
	[Flags]
	public enum Lib3dsObjectFlags
	{
		LIB3DS_OBJECT_HIDDEN = ( 1 << 0 ),
		LIB3DS_OBJECT_VIS_LOFTER = ( 1 << 1 ),
		LIB3DS_OBJECT_DOESNT_CAST = ( 1 << 2 ),
		LIB3DS_OBJECT_MATTE = ( 1 << 3 ),
		LIB3DS_OBJECT_DONT_RCVSHADOW = ( 1 << 4 ),
		LIB3DS_OBJECT_FAST = ( 1 << 5 ),
		LIB3DS_OBJECT_FROZEN = ( 1 << 6 )
	}
	/// <summary>
	/// Implicit values 0 for WIRE_FRAME to 4 for METAL.
	/// </summary>
	public enum Lib3dsShading
	{
		LIB3DS_SHADING_WIRE_FRAME,
		LIB3DS_SHADING_FLAT,
		LIB3DS_SHADING_GOURAUD,
		LIB3DS_SHADING_PHONG,
		LIB3DS_SHADING_METAL
	}
	/// <summary>
	/// Bit 2 is skipped, so NEGATE is 8 and RGB_TINT is 512.
	/// </summary>
	[Flags]
	public enum Lib3dsTextureMapFlags
	{
		LIB3DS_TEXTURE_DECALE = ( 1 << 0 ),
		LIB3DS_TEXTURE_MIRROR = ( 1 << 1 ),
		LIB3DS_TEXTURE_NEGATE = ( 1 << 3 ),
		LIB3DS_TEXTURE_NO_TILE = ( 1 << 4 ),
		LIB3DS_TEXTURE_SUMMED_AREA = ( 1 << 5 ),
		LIB3DS_TEXTURE_ALPHA_SOURCE = ( 1 << 6 ),
		LIB3DS_TEXTURE_TINT = ( 1 << 7 ),
		LIB3DS_TEXTURE_IGNORE_ALPHA = ( 1 << 8 ),
		LIB3DS_TEXTURE_RGB_TINT = ( 1 << 9 )
	}
	/// <summary>
	/// Bits 2, 6 and 7 are skipped: LOCK_X is 8 and UNLINK_X is 256.
	/// </summary>
	[Flags]
	public enum Lib3dsTrackFlags
	{
		LIB3DS_TRACK_REPEAT = ( 1 << 0 ),
		LIB3DS_TRACK_SMOOTH = ( 1 << 1 ),
		LIB3DS_TRACK_LOCK_X = ( 1 << 3 ),
		LIB3DS_TRACK_LOCK_Y = ( 1 << 4 ),
		LIB3DS_TRACK_LOCK_Z = ( 1 << 5 ),
		LIB3DS_TRACK_UNLINK_X = ( 1 << 8 ),
		LIB3DS_TRACK_UNLINK_Y = ( 1 << 9 ),
		LIB3DS_TRACK_UNLINK_Z = ( 1 << 10 )
	}
	/// <summary>
	/// Values are explicit and 2 is skipped: BOOL 0, FLOAT 1, VECTOR 3, QUAT 4.
	/// </summary>
	public enum Lib3dsTrackType
	{
		LIB3DS_TRACK_BOOL = 0,
		LIB3DS_TRACK_FLOAT = 1,
		LIB3DS_TRACK_VECTOR = 3,
		LIB3DS_TRACK_QUAT = 4
	}
	/// <summary>
	/// Values 0 to 7 are consecutive, then SPOTLIGHT is 18 and CAMERA is 65535; casting any other
	/// int yields an unnamed value.
	/// </summary>
	public enum Lib3dsViewType
	{
		LIB3DS_VIEW_NOT_USED = 0,
		LIB3DS_VIEW_TOP = 1,
		LIB3DS_VIEW_BOTTOM = 2,
		LIB3DS_VIEW_LEFT = 3,
		LIB3DS_VIEW_RIGHT = 4,
		LIB3DS_VIEW_FRONT = 5,
		LIB3DS_VIEW_BACK = 6,
		LIB3DS_VIEW_USER = 7,
		LIB3DS_VIEW_SPOTLIGHT = 18,
		LIB3DS_VIEW_CAMERA = 65535
	}

	#endregion
}
