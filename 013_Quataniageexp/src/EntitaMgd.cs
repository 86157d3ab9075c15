/*
 * Holds ten integer counts and ten pointer-sized handles as one value type for native interop; the
 * constructor gives every count one value and clears every handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Quatania.ge_exp {
	/// <summary>
	/// C# structs default to sequential layout, so reordering or adding fields changes the
	/// marshaled shape.
	/// </summary>
	public struct EntitaMgd 
	{
		public int nPuntiPunti;
		public int nPuntiLinee;
		public int nPuntiPoli2d;
		public int nPuntiPoliLw;
		public int nPuntiPoli3d;
		public int nPuntiFacce;
		public int nPuntiText;
		public int nPuntiMText;
		public int nPuntiBlockRef;
		public int nPuntiHatch;
        /// <summary>
        /// SysUInt marshals each handle as a pointer-sized unsigned integer, so the struct's size
        /// follows process bitness.
        /// </summary>
        [MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiPunto;
		[MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiLinee;
		[MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiPolilinee2d;
		[MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiPolilineeLw;
		[MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiPolilinee3d;
        [MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiFacce;
        [MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiText;
        [MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiMText;
        [MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiBlockRef;
        [MarshalAs(UnmanagedType.SysUInt)]public IntPtr puntiHatch;


        /// <summary>
        /// With num 0, every count is 0 and every handle IntPtr.Zero.
        /// </summary>
        public EntitaMgd(int num) {
			nPuntiHatch = nPuntiPunti = nPuntiLinee = nPuntiPoli2d = nPuntiPoliLw = nPuntiPoli3d = nPuntiFacce = nPuntiText = nPuntiMText = nPuntiBlockRef= num;
			puntiHatch = puntiPunto = puntiLinee = puntiPolilinee2d = puntiPolilineeLw = puntiPolilinee3d = puntiFacce = puntiText = puntiMText = puntiBlockRef = IntPtr.Zero;

        }
	}
}
