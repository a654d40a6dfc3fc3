/*
 * Lazily created singleton that reaches a Java ad class through Unity's Android JNI helpers.
 * InitAdunionInsCs must run first: it loads the Java class, fetches the current Activity from
 * UnityPlayer and hands it to the Java init. Every other method calls one static Java method on
 * the stored class, so any of them called before init would dereference a null mAdUnionCls.
 */
using UnityEngine;

public class AdunionIns
{
    AndroidJavaClass mAdUnionCls;

    private static AdunionIns mInstance = null;

    public static AdunionIns Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdunionIns();
            }
            return mInstance;
        }
    }

    public void InitAdunionInsCs()
    {
        mAdUnionCls = new AndroidJavaClass("com.letang.adunion.JoyAd4Unity");

        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mAdUnionCls.CallStatic("InitAdunionUnity", obj_Activity);
            }
        }
    }

    public void ShowFullScreenAdCs(string adpoint)
    {
        mAdUnionCls.CallStatic("ShowAd", adpoint);
    }

    public void ShowBannerAdCs(int position)
    {
        mAdUnionCls.CallStatic("ShowBannerAd", position);
    }

    public void CloseBannerAdCs()
    {
        mAdUnionCls.CallStatic("CloseBannerAd");
    }

    public void DestroyAdsCs()
    {
        mAdUnionCls.CallStatic("DestroyAds");
    }
}
