namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Constants specifying ad position in used in banner views.
    /// Banner Ad position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// <para>The ad is displayed at the top of the screen.</para>
        /// </summary>
        Top,
        /// <summary>
        /// <para>The ad is displayed at the bottom of the screen.</para>
        /// </summary>
        Bottom
    }

    /// <summary>
    /// Constants specifying gender used in AdRequest.
    /// User gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// <para>Gender is unknown.</para>
        /// </summary>
        Unknown,
        /// <summary>
        /// <para>Male gender.</para>
        /// </summary>
        Male,
        /// <summary>
        /// <para>Female gender.</para>
        /// </summary>
        Female
    }
}
