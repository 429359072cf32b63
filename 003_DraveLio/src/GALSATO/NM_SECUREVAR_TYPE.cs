using UnityEngine;
using System.Security.Cryptography;


namespace GALSATO
{
    /// <summary>암호화된 변수 클래스 타입</summary>
    public enum NM_SECUREVAR_TYPE
    {
        //! byte 형
        S_BYTE = 1,

        //! short 형
        S_SHORT,

        //! int 형
        S_INT,

        //! long long 형
        S_LONG,

        //! 64비트 변수
        S_INT64,

        //! float 형
        S_FLOAT,

        //! double 형
        S_DOUBLE,

        //! ushort 형
        S_USHORT,

        //! uint 형
        S_UINT,

        //! ulong 형
        S_ULONG,

        /// <summary>
        /// Implicitly 11, since numbering starts at 1 and counts up; adding a member above this one
        /// shifts every later value.
        /// </summary>
        S_UINT64
    }

}
