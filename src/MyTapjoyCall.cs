using UnityEngine;

/// <summary>
/// Keeps the last awoken instance in a static; the coin methods are empty and getTapCoinPref always
/// returns 0.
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

        
	}

    public void Init()
    {
        
    }

    public void TapjoyGetFreeCoins()
    {
        
    }
    public int getTapCoinPref()
    {
        int temp = 0;
        
        return temp;
    }
    float amtToAdd;
    public void resetTapCoinPref()
    {
    }
    public void coinsRecivedFromTapjoy(string amount)
    {
    }
}
