/*
 * Three message encodings, numbered implicitly from 0: MARSHALING, PROTO_BUF and EMPTY.
 */
using UnityEngine;

namespace packet
{
    public enum eMESSEGETYPE
    {
        MARSHALING = 0,
        PROTO_BUF,
        EMPTY,
    }
}
