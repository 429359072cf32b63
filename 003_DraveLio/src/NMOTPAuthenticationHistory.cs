/// <summary>
/// NMOTPAuthenticationHistory is OTP authentication information to return the server.
/// </summary>
public class NMOTPAuthenticationHistory
{
	/// <summary>
	/// All three values are kept as plain strings, and neither the constructor nor the setters
	/// check them, so null or empty values are stored as given.
	/// </summary>
	private string gameCode;
	private string playerId;
	private string creationDate;

	public NMOTPAuthenticationHistory (string gameCode, string playerId, string creationDate)
	{
		this.gameCode = gameCode;
		this.playerId = playerId;
		this.creationDate = creationDate;
	}

	public override string ToString ()
	{
		// Yields one line such as OTPAuthenticationHistory:{ gameCode[g], playerId[p],
		// creationDate[d]}}, with each value in brackets.
		return "OTPAuthenticationHistory:{ " + "gameCode[" + gameCode + "]"
			+ ", playerId[" + playerId + "]"
			+ ", creationDate[" + creationDate + "]"
			+ "}}";
	}

	#region properties

	public string GameCode {
		get {
			return this.gameCode;
		}
		set {
			gameCode = value;
		}
	}

	public string PlayerId {
		get {
			return this.playerId;
		}
		set {
			playerId = value;
		}
	}

	/// <summary>
	/// CreationData reads and writes the creationDate field that the constructor sets.
	/// </summary>
	public string CreationData {
		get {
			return this.creationDate;
		}
		set {
			creationDate = value;
		}
	}

	#endregion
}
