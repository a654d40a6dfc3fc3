using UnityEngine;

/// <summary>
/// Keeps the last awoken instance in a static; asks the Java ad adapter to show the free-coins offers,
/// and adds the coins the Java side calls back with to the saved balance. The other methods are
/// empty and getTapCoinPref always returns 0.
/// </summary>
public class MyTapjoyCall : MonoBehaviour
{
    public static MyTapjoyCall instance;
    public AndroidJavaClass myAdAdapter;

	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
    public static void setInstance()
    {

    }

	void Start () {
        myAdAdapter = new AndroidJavaClass("com.cave.run.a3d.running.game.MyADAdapter");
	}

    public void Init()
    {
        
    }

    public void TapjoyGetFreeCoins()
    {
        myAdAdapter.CallStatic("showOffers");
    }
    public int getTapCoinPref()
    {
        return 0;
    }
    float amtToAdd;
    public void resetTapCoinPref()
    {
    }
    public void coinsRecivedFromTapjoy(string amount)
    {
        GameConst.pref.BalanceCoins = GameConst.pref.BalanceCoins + int.Parse(amount);
        GameConst.pref.savePrefs();
    }
}
