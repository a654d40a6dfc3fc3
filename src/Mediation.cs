using UnityEngine;

/// <summary>
/// Singleton whose ad methods have empty bodies, so every call through it currently does nothing on
/// any platform.
/// </summary>
public class Mediation
{
    AndroidJavaClass mMyADAdapterMediation;

    private static Mediation mInstrance = null;

    public static Mediation Instance
    {
        get
        {
            if (mInstrance == null)
            {
                mInstrance = new Mediation();
            }
            return mInstrance;
        }
    }

    public void InitMediationCs()
    {
    }

    public void ShowFullScreenAdCs(string adpoint)
    {
    }

    public void ShowBannerAdTopCs(int position)
    {
    }

    public void ShowBannerAdBottomCs(int position)
    {
    }

    public void CloseBannerAdCs()
    {
    }

    public void DestroyAdsCs()
    {
    }
}
