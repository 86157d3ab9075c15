/*
 * Declares the export representation choices, the numbered kinds of macro element, and a settings
 * struct whose field order and marshalling attributes fix the layout that native code receives.
 */
using System;
using System.Runtime.InteropServices;

namespace CDIFCApp
{
    public enum IFCREPRESENTATION_TYPE
    {
        BREP = 0,
        TESSELLATION = 1
    };

    /// <summary>
    /// enum used to store the macro element types
    /// </summary>
    public enum MACRO_ELEMENT
    {
        OBJ3D = 0,
        /// <summary>
        /// Members after OBJ3D take the next integer in order, so SEWER is 1, DTM is 3 and NET is
        /// 8; inserting or reordering members changes these numbers.
        /// </summary>
        SEWER,
        CULVERT,
        DTM,
        POLYLINE2D,
        POLYLINE3D,
        POINT,
        ALIGNMENT,
        NET
    };

    /// <summary>
    /// struct containing the general export settings
    /// </summary>
    public struct Settings
    {
        /// <summary>
        /// The struct uses sequential layout, so moving fields or changing these MarshalAs types
        /// changes what native code reads.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Int32 representationType;
        /// <summary>
        /// Each bool is marshalled as one byte rather than the default four-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool isFull;
        [MarshalAs(UnmanagedType.I1)]
        public bool isCDPunto;
        [MarshalAs(UnmanagedType.R8)]
        public double pointThick;
        [MarshalAs(UnmanagedType.R8)]
        public double polyThick;
        [MarshalAs(UnmanagedType.I1)]
        public bool isPolyPntSolid;
        /// <summary>
        /// Each string is marshalled as a pointer to a null-terminated UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string givenName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string familyName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string organization;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ifcVer;
        [MarshalAs(UnmanagedType.I1)]
        public bool importExistProp;
        [MarshalAs(UnmanagedType.I1)]
        public bool importExistGeom;
        [MarshalAs(UnmanagedType.I1)]
        public bool importNew;
        [MarshalAs(UnmanagedType.I1)]
        public bool alignment_offset;
        [MarshalAs(UnmanagedType.I1)]
        public bool isTraslazione;
        [MarshalAs(UnmanagedType.R8)]
        public double X_vect;
        [MarshalAs(UnmanagedType.R8)]
        public double Y_vect;
        [MarshalAs(UnmanagedType.R8)]
        public double Z_vect;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 import3DRepresentionType;
    }
}
