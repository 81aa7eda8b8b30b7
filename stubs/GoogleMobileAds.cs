// Stand-in for the ads plug-in's types that src/GoogleMobileAds names. There is no ad service here
// and no game code calls them, so they are empty.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
