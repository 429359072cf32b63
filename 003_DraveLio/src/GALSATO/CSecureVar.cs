/*
 * Exposes exports of the native galsato library as static C# methods with matching names; no
 * managed logic runs around the calls. ctsvar takes an int type and returns an int. Every other
 * call except rlsvarall takes a handle. For each of Int64, Single and Double there is a setter, a
 * getter and two more Boolean-returning calls that take a value. rlsvar takes one handle, and
 * rlsvarall takes none.
 */
using System;
using System.Runtime.InteropServices;

namespace GALSATO {
	/// <summary>
	/// P/Invoke bindings to the native "galsato" library, using the cdecl calling convention.
	/// Values live behind integer handles.
	/// </summary>
	public static class CSecureVar {
	  /// <summary>
	  /// ctsvar returns a plain int; the calls below take Int64, so an int passed to them widens
	  /// implicitly.
	  /// </summary>
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern int ctsvar(int type);

	  /// <summary>
	  /// A Boolean with no MarshalAs is marshalled as a four-byte Win32 BOOL, so any nonzero native
	  /// return reads as true. This holds for every Boolean-returning call here.
	  /// </summary>
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean setnvl(Int64 hHandle, Int64 value);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Int64 getnvl(Int64 hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean nvlad(Int64 hHandle, Int64 value);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean nvlsu(Int64 hHandle, Int64 value);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean setfvl(Int64 hHandle, Single value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Single getfvl(Int64 hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean fvlad(Int64 hHandle, Single value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean fvlsu(Int64 hHandle, Single value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean setdvl(Int64 hHandle, Double value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Double getdvl(Int64 hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean dvlad(Int64 hHandle, Double value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean dvlsu(Int64 hHandle, Double value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern void rlsvar(Int64 hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern void rlsvarall();
	}
}
