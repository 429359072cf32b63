using System.Collections.Generic;

public class Grid
{
}
