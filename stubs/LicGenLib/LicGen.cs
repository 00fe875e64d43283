// Stand-in for the maker's licence-key library, which cannot be had here.
// It refuses every key: Genenrate yields no key at all, so no licence string
// can match it and every run takes the trial path.
namespace LicGenLib
{
    public class LicGen
    {
        public static string Genenrate(int _noofRTUs, bool _advancedApp, string _clientID, string _productModel)
        {
            return null;
        }
    }
}
