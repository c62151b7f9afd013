/*
 * Builds an AdMob banner view with a given size and ad unit id, and an extension method starts
 * loading a default ad request into it.
 */
using Android.Gms.Ads;
using Android.Content;

#nullable enable
namespace TotKArmor
{
    public static class AdWrapper
    {
        public static AdView ConstructStandardBanner(Context con, AdSize adsize, string UnitID)
        {
            AdView AV = new AdView(con);
            AV.AdSize = adsize;
            AV.AdUnitId = UnitID;
            return AV;
        }
        public static AdView CustomBuild(this AdView ad)
        {
            ad.LoadAd(new AdRequest.Builder().Build());
            return ad;
        }
    }
}
