// Stand-in for Google mobile ads' ad request and its builder: nothing to carry here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }
}
