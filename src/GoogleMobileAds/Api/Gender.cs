namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The user's gender.
    /// </summary>
    public enum Gender { Unknown = 0, Male, Female };
}
