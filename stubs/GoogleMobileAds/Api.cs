// Stand-in for the mobile ads SDK's types that the interfaces in src/GoogleMobileAds/Common name:
// empty classes.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize { }

    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
