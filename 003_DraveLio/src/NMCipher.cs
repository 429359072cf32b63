// Part of the platform SDK's C# layer that the project ships in this folder (beside NMCon, NMSession, NMPush):
// missing from it, written from its callers here. It lives with the rest of that layer, whose types it uses.
/// <summary>
/// Cipher data of the session: its type, the secret key and the AES initial vector (hex strings).
/// </summary>
public class NMCipher
{
	public NMCipherType CipherType;
	public string SecretKey;
	public string AESInitialVector;

	public NMCipher(NMCipherType _eType, string _strSecretKey, string _strInitialVector)
	{
		CipherType = _eType;
		SecretKey = _strSecretKey;
		AESInitialVector = _strInitialVector;
	}
}
