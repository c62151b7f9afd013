// Stand-in for Google Play services' ads (Android.Gms.Ads). The ad service is not rebuilt: a banner
// keeps its size, unit id and the request it was asked to load, and no ad is ever served.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdView : View
    {
        AdRequest request;

        public AdView(Context context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        /// <summary>A loaded request stays pending, since no ad is ever served here.</summary>
        public bool IsLoading => request != null;

        public void LoadAd(AdRequest adRequest)
        {
            request = adRequest;
        }
    }
}
