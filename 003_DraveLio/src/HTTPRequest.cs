/// <summary>
/// HTTP request constants shared with HTTPResponse.
/// </summary>
public class HTTPRequest
{
	/// <summary>The line end of HTTP headers: CR LF.</summary>
	public static readonly byte[] END_OF_LINE = new byte[] { (byte)'\r', (byte)'\n' };
}
