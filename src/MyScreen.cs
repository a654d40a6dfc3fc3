using UnityEngine;

/// <summary>
/// The 480 x 800 layout size that the screens are drawn for.
/// </summary>
public class MyScreen {
    public const int width = 480;
    public const int height = 800;
}
