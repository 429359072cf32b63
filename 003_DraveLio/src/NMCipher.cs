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
