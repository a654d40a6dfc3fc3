/*
 * Lazily created singleton facade: each public method passes its argument unchanged to the
 * AdunionIns singleton, so InitMediationCs must be called before any show, close or destroy call.
 * The top and bottom banner methods forward the same way, so the banner's placement depends only
 * on the position number given, such as an AdUnionBannerPos code.
 */
using UnityEngine;

/// <summary>
/// Singleton whose ad methods hand each call on to the AdunionIns ad bridge.
/// </summary>
public class Mediation
{
    AndroidJavaClass mMyADAdapterMediation;

    private static Mediation mInstance = null;

    public static Mediation Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Mediation();
            }
            return mInstance;
        }
    }

    public void InitMediationCs()
    {
        AdunionIns.Instance.InitAdunionInsCs();
    }

    public void ShowFullScreenAdCs(string adpoint)
    {
        AdunionIns.Instance.ShowFullScreenAdCs(adpoint);
    }

    public void ShowBannerAdTopCs(int position)
    {
        AdunionIns.Instance.ShowBannerAdCs(position);
    }

    public void ShowBannerAdBottomCs(int position)
    {
        AdunionIns.Instance.ShowBannerAdCs(position);
    }

    public void CloseBannerAdCs()
    {
        AdunionIns.Instance.CloseBannerAdCs();
    }

    public void DestroyAdsCs()
    {
        AdunionIns.Instance.DestroyAdsCs();
    }
}
