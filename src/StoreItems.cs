/*
 * Static shop data: prices, names and description texts for the bikes and five power-up upgrades,
 * kept as parallel arrays.
 */
using UnityEngine;

public class StoreItems{
    /// <summary>
    /// The three bike arrays share an index, so an entry added to one must go at the same position
    /// in all three.
    /// </summary>
    public static readonly int[] _BikePrices = { 0, 5000, 10000 };
    public static readonly string[] _BikeNames = { "Jonny", "Britney ", "Comming Soon" };
    public static readonly string[] _BikeDescription = { "      Jonny \n  the HotRod", " Britney loves\n  Sport Bikes", "   Stephanie" };
    
    public static readonly string _MagnetName = "Magnet";
    public static readonly string _GhostName = "Ghost";
    public static readonly string _RockName = "Trample";
    public static readonly string _RocketName = "Rocket";
    public static readonly string _Coin2Name = "Coin Multiplier";
    /// <summary>
    /// All five price tables hold three entries, one per purchasable step.
    /// </summary>
    public static readonly int[] _MagnetPrice   = {  500 , 1000 , 2000 };
    public static readonly int[] _GhostPrice    = { 500 , 1000 , 2000 };
    public static readonly int[] _RockPrice     = { 500 , 1000 , 2000 };
    public static readonly int[] _RocketPrice   = { 500 , 1000 , 2000 };
    public static readonly int[] _Coin2Price    = { 500 , 1000 , 2000 };

    /// <summary>
    /// Each description table has one more entry than its price table. The fourth entry is the text
    /// for when no upgrade is left to buy.
    /// </summary>
    public static readonly string[] _MagnetDiscription = { "Increase duration \n by 3 seconds" ,"Increase duration \n by 3 seconds" ,"Increase duration \n by 3 seconds" ,"No Upgrade \nAvailable"};
    public static readonly string[] _GhostDiscription = { "Increase duration \n by 3 seconds" ,"Increase duration \n by 3 seconds" ,"Increase duration \n by 3 seconds" ,"No Upgrade \nAvailable"};
    public static readonly string[] _RockDiscription = { "Increase duration \n by 3 seconds" ,"Increase duration \n by 3 seconds" ,"Increase duration \n by 3 seconds" ,"No Upgrade \nAvailable"};
    public static readonly string[] _RocketDiscription = { "  Increase \n Rockets by 3" ,"  Increase \n Rockets by 3" ,"  Increase \n Rockets by 3" ,"No Upgrade \nAvailable"};
    public static readonly string[] _Coin2Discription = { "Increase duration\n by 3 seconds" ,"Increase duration\n by 3 seconds" ,"Increase duration\n by 3 seconds" ,"No Upgrade \nAvailable"};
}
