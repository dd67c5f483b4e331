#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary> Represents the banner position. </summary>
    public enum AdPosition
    {
        Top,
        Bottom
    }
/// <summary>
/// Members take default values Unknown 0, Male 1, Female 2.
/// </summary>
public enum Gender
    {
        /// <summary> The gender is not known. </summary>
        Unknown,

        /// <summary> The user is male. </summary>
        Male,

        /// <summary> The user is female. </summary>
        Female
    }
}
