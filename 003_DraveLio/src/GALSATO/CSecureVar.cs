using System;
using System.Runtime.InteropServices;

namespace GALSATO {
	/// <summary>
	/// P/Invoke bindings to the native "galsato" library, using the cdecl calling convention.
	/// Values live behind integer handles.
	/// </summary>
	public static class CSecureVar {
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern int ctsvar(int type);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean setnvl(int hHandle, Int64 value);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Int64 getnvl(int hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean nvlad(int hHandle, Int64 value);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean nvlsu(int hHandle, Int64 value);

	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean setfvl(int hHandle, Single value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Single getfvl(int hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean fvlad(int hHandle, Single value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean fvlsu(int hHandle, Single value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean setdvl(int hHandle, Double value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Double getdvl(int hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean dvlad(int hHandle, Double value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern Boolean dvlsu(int hHandle, Double value);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern void rlsvar(int hHandle);
	  
	  [DllImport("galsato", CallingConvention = CallingConvention.Cdecl)]
	  public static extern void rlsvarall();
	}
}
