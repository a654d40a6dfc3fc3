/*
 * Nine banner position codes, 0 to 8, laid out by name as a three-by-three grid from top-left to
 * bottom-right, for passing as the int position of the banner calls.
 */
using UnityEngine;

public class AdUnionBannerPos
{
    public const int POS_LEFT_TOP = 0;
    public const int POS_MID_TOP = 1;
    public const int POS_RIGHT_TOP = 2;
    public const int POS_LEFT_MID = 3;
    public const int POS_MID_MID = 4;
    public const int POS_MID_RIGHT = 5;
    public const int POS_LEFT_BOTTOM = 6;
    public const int POS_MID_BOTTOM = 7;
    public const int POS_RIGHT_BOTTOM = 8;
}
