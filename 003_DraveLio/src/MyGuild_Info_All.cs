using System.Collections.Generic;

public class MyGuild_Info_All
{
}
