/// <summary>Logger safe for AOT builds. ObjectChangeFacial names it as its Debug but logs nothing.</summary>
public static class AOTLogMan
{
}
