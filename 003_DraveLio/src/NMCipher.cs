using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Encrypts and decrypts the SDK's packets.
/// </summary>
public class NMCipher
{
}
