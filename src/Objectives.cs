/*
 * Static tables of thresholds for four groups of goals, plus the display strings built from them.
 * Static field initializers run in textual order, so the arrays exist before objectives reads
 * them. The strings are fixed at type initialization and do not follow later changes to the
 * arrays.
 */
using UnityEngine;


public class Objectives {

    public static int[] run = new int[] { 500, 1000, 2500, 5000, 10000, 15000 };
    public static int[] collectCoins = new int[] { 100, 500, 1000, 2000, 4000, 8000 };
    public static int[] score = new int[] { 25000, 100000, 250000, 500000, 1500000, 2000000 };
    public static int[] powerUpLevel = new int[] { 1, 2, 3, 4 };

    /// <summary>
    /// Twenty-two entries in fixed order: indexes 0 to 5 distance, 6 to 11 coins, 12 to 17 score,
    /// and 18 to 21 power-up levels.
    /// </summary>
    public static string[] objectives = new string[] { 
        "Cover " + run[0] + "m in single run",
        "Cover " + run[1] + "m in single run",
        "Cover " + run[2] + "m in single run",
        "Cover " + run[3] + "m in single run",
        "Cover " + run[4] + "m in single run",
        "Cover " + run[5] + "m in single run",

        "Collect " + collectCoins[0] + " coins",
        "Collect " + collectCoins[1] + " coins",
        "Collect " + collectCoins[2] + " coins",
        "Collect " + collectCoins[3] + " coins",
        "Collect " + collectCoins[4] + " coins",
        "Collect " + collectCoins[5] + " coins",

        "Scored " + score[0] + " points",
        "Scored " + score[1] + " points",
        "Scored " + score[2] + " points",
        "Scored " + score[3] + " points",
        "Scored " + score[4] + " points",
        "Scored " + score[5] + " points",

        "All Level " + powerUpLevel[0] + " powerUps",
        "All Level " + powerUpLevel[1] + " powerUps",
        "All Level " + powerUpLevel[2] + " powerUps",
        "All Level " + powerUpLevel[3] + " powerUps"

    };

}
