/*
 * Seven placements that CreateBannerView and CreateNativeExpressAdView accept instead of x and y
 * coordinates.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
