/// <summary>
/// NMQQProfile 클래스 (실험적인 기능의 API 포함)
/// </summary>
public class NMQQProfile
{
    /// <summary>
    /// Each field is set once by the constructor and exposed only through a get-only property, so
    /// an instance cannot be changed after it is built.
    /// </summary>
    private string playerID;
    private string qqID;
    private string nickname;
    private string profileImageURL;
    private string profileThumbnailImageURL;
    private string province;
    private string gender;
    private string city;
    private string gpsCity;
    /// <summary>
    /// The distance value is stored exactly as passed, with no range check or unit conversion in
    /// this class.
    /// </summary>
    private float distance;
    private bool isFriend;
    private long timestamp;
    private string lang;
    private string country;

    /// <summary>
    /// Stores every argument unchanged, with no null or empty checks, so a missing value from the
    /// caller stays null in the profile.
    /// </summary>
    public NMQQProfile(string playerID, string qqID, string nickname, string profileImageURL,
                       string profileThumbnailImageURL, string province, string gender, string city, string gpsCity,
                       float distance, bool isFriend, long timestamp, string lang, string country)
    {
        this.playerID = playerID;
        this.qqID = qqID;
        this.nickname = nickname;
        this.profileImageURL = profileImageURL;
        this.profileThumbnailImageURL = profileThumbnailImageURL;
        this.province = province;
        this.gender = gender;
        this.city = city;
        this.gpsCity = gpsCity;
        this.distance = distance;
        this.isFriend = isFriend;
        this.timestamp = timestamp;
        this.lang = lang;
        this.country = country;
    }

    public override string ToString()
    {
        // Lists all fourteen fields in declaration order. C# string concatenation prints a null
        // field as nothing, so the call does not throw on missing data.
        return "[QQ Profile Data, playerID:" + playerID + ", qqID:" + qqID + ", nickname:" +
               nickname + ", profileImageURL" + profileImageURL + ", profileThumbnailImageURL" +
               profileThumbnailImageURL + ", province:" + province + ",gender:" + gender + ",city:" + city + ",gpsCity:" + gpsCity + ",distance:" + distance +
               ",isFriend:" + isFriend + ",timestamp:" + timestamp + ",lang:" + lang + ",country:" + country + "]";
    }

    public string PlayerID
    {
        get { return playerID; }
    }

    public string QQID
    {
        get { return qqID; }
    }

    public string Nickname
    {
        get { return nickname; }
    }

    public string ProfileImageURL
    {
        get { return profileImageURL; }
    }

    public string ProfileThumbnailImageURL
    {
        get { return profileThumbnailImageURL; }
    }

    public string Province
    {
        get { return province; }
    }

    public string Gender
    {
        get { return gender; }
    }

    public string City
    {
        get { return city; }
    }

    public string GpsCity
    {
        get { return gpsCity; }
    }

    public float Distance
    {
        get { return distance; }
    }

    public bool IsFriend
    {
        get { return isFriend; }
    }

    public long Timestamp
    {
        get { return timestamp; }
    }

    public string Lang
    {
        get { return lang; }
    }

    /// <summary>
    /// Counrty is the accessor for the country field set in the constructor; callers must use this
    /// exact spelling.
    /// </summary>
    public string Counrty
    {
        get { return country; }
    }
}
