/// <summary>
/// Holds a failed OTP input count and a retry date-time string, both settable after construction;
/// the string is stored as given and never parsed here.
/// </summary>
public class NMRestrictOTPInput
{
    private int failCount;
    private string retryDateTime;

    public NMRestrictOTPInput(int failCount, string retryDateTime)
    {
        this.failCount = failCount;
        this.retryDateTime = retryDateTime;
    }

    public override string ToString()
    {
        return "[OTPInput Data, failCount:" + this.failCount + ", retryDateTime:" + this.retryDateTime + "]";
    }

    public int FailCount
    {
        get { return this.failCount; }
        set { this.failCount = value; }
    }

    public string RetryDateTime
    {
        get { return this.retryDateTime; }
        set { this.retryDateTime = value; }
    }
}
