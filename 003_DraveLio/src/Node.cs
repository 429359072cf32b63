using System.Collections.Generic;

public class Node
{
}
