using System.Collections.Generic;

public class stGuildSlotInfo_Large
{
}
