using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Seeded random numbers.
/// </summary>
public class RandomGenerator
{
}
