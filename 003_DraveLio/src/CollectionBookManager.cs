using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The collection book data.
/// </summary>
public class CollectionBookManager
{
}
