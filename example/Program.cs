// The host program: does the engine's part (loads the levels, runs frames) and is the device (input
// lines on standard input, the screen and the rider printed on standard output).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture is set for this thread and for new ones, so the game's own number
        // parsing and formatting use a dot whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Levels.Register();
        // The optional first argument is the level to start in, 0 (the splash) by default; an
        // argument that is not a number throws.
        Host.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Reads until end of input or until the game asks to quit. Each line runs to completion,
        // frames included, before the next is read, and only non-null answers are printed.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string result = Device.Run(line);
            if (result != null)
                Console.WriteLine(result);
        }
    }
}

/// <summary>
/// The phone: turns one input line into touches, tilt, keys or frames, and answers what is seen.
/// </summary>
public static class Device
{
    public static string Run(string line)
    {
        // A blank line, or one starting with #, does nothing. Words after the command that do not
        // parse become 0, and a command given fewer numbers than it reads fails on the array
        // index.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return null;
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f).ToArray();
        switch (w[0])
        {
            case "frames": Frames((int)n[0]); return null;
            // wait takes seconds at 60 frames a second: wait 0.5 runs 30 frames, and any fraction
            // of a frame is dropped.
            case "wait": Frames((int)(n[0] * 60)); return null;
            case "tap": return Tap(w[1]);
            case "touch": Touch(n[0], n[1], (int)n[2]); return null;
            case "drag": Drag(n[0], n[1], n[2], n[3], (int)n[4]); return null;
            // The tilt's z is 0 when only two numbers are given.
            case "tilt": Input.acceleration = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0); return null;
            // The key-up is set first, then one frame runs so the game can see it.
            case "back": Input.SetKeyUp(KeyCode.Escape); Frames(1); return null;
            case "background": Host.SendApplicationPause(true); Frames(1); return null;
            case "foreground": Host.SendApplicationPause(false); Frames(1); return null;
            case "mouse": Mouse((int)n[0], n[1], n[2], (int)n[3]); return null;
            case "screen": return Screen();
            case "rider": return Rider();
            default: return "unknown line: " + line;
        }
    }

    static void Frames(int count)
    {
        // Stops early once the game has asked to quit.
        for (int i = 0; i < count && !Host.QuitRequested; i++)
            Host.Frame();
    }

    static void Hold(Vector2 from, Vector2 to, int count)
    {
        // Runs count+1 frames with finger 0: Began at from, Ended at to, Moved or Stationary in
        // between, then clears the touches. For example, drag 0 0 100 0 4 gives x = 0, 25, 50, 75,
        // 100 with phases Began, Moved, Moved, Moved, Ended. With count 0 it is a single frame at
        // to, marked Began.
        Vector2 last = from;
        for (int i = 0; i <= count; i++)
        {
            Vector2 at = count == 0 ? to : Vector2.Lerp(from, to, (float)i / count);
            TouchPhase phase = i == 0 ? TouchPhase.Began : i == count ? TouchPhase.Ended : at == last ? TouchPhase.Stationary : TouchPhase.Moved;
            Input.touches = new UnityEngine.Touch[] { new UnityEngine.Touch { fingerId = 0, position = at, deltaPosition = at - last, phase = phase } };
            last = at;
            Host.Frame();
        }
        Input.touches = new UnityEngine.Touch[0];
    }

    /// <summary>
    /// Taps the middle of the on-screen part of the touchable sprite showing the image, the one most
    /// on screen and front-most, and runs the frame after it.
    /// </summary>
    public static string Tap(string image)
    {
        // Among touchable, non-text sprites with that name, those whose centre lies inside the 480
        // x 800 layout come first, then the lowest z. Reverse comes before the stable sorts, so of
        // two tied items the later one wins.
        UIScreenItem item = UIToolkit.ScreenItems().Where(i => i.touchable && !i.isText && i.name == image).Reverse()
            .OrderByDescending(i => Mathf.Abs(i.rect.x + i.rect.width / 2 - 240) < 240 && Mathf.Abs(i.rect.y + i.rect.height / 2 - 400) < 400)
            .ThenBy(i => i.z).FirstOrDefault();
        if (item == null)
            return "no " + image + " on screen";
        // Takes the centre of the part of the rect that lies inside the layout. For example, a
        // rect with x 100 to 200 and y 700 to 900 is clipped to y 700 to 800, giving a centre of
        // (150, 750).
        Vector2 centre = new Vector2((Mathf.Max(item.rect.xMin, 0) + Mathf.Min(item.rect.xMax, 480)) / 2,
            (Mathf.Max(item.rect.yMin, 0) + Mathf.Min(item.rect.yMax, 800)) / 2);
        // Layout y runs down from the top and touch y runs up from the bottom, so the y is flipped
        // while scaling: (150, 750) becomes a touch at (150, 50) on a 480 x 800 screen.
        // UnityEngine.Screen is written out in full because Screen inside this class means the
        // method below.
        Vector2 at = new Vector2(centre.x * UnityEngine.Screen.width / 480f, (800 - centre.y) * UnityEngine.Screen.height / 800f);
        // A tap is two frames: Began, then Ended at the same point.
        Hold(at, at, 1);
        // One more frame, so what the tap changed is drawn.
        Frames(1);
        return null;
    }

    public static void Touch(float x, float y, int count)
    {
        Hold(new Vector2(x, y), new Vector2(x, y), count);
    }

    public static void Drag(float x1, float y1, float x2, float y2, int count)
    {
        Hold(new Vector2(x1, y1), new Vector2(x2, y2), count);
    }

    public static void Mouse(int button, float x, float y, int count)
    {
        // The button is held down for count frames and released afterwards, so the game sees the
        // release only on a later frame.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(button, true);
        Frames(count);
        Input.SetMouseButton(button, false);
    }

    public static string Screen()
    {
        // Lists sprite names, quoting text sprites, followed by every non-empty TextMesh text.
        return "screen: " + string.Join(" | ", UIToolkit.ScreenItems().Select(i => i.isText ? Quote(i.name) : i.name)
            .Concat(UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Where(t => t.text != "").Select(t => Quote(t.text))));
    }

    static string Quote(string text)
    {
        return "\"" + text.Replace("\n", " ") + "\"";
    }

    public static string Rider()
    {
        // There is no rider to report until the game level has built its SuperManager.
        if (SuperManager.sp == null)
            return "rider: none";
        PlayerScript p = SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex];
        Vector3 pos = p.myTransform.position;
        PlayerInfo info = p.playerInfo;
        return string.Format(CultureInfo.InvariantCulture,
            "rider {0}: x={1:0.00} y={2:0.00} z={3:0.0} speed={4:0.0} lean={5:0} rockets={6} ghost={7} magnet={8} trample={9} dead={10} camera={11}",
            GameConst.activePlayerIndex + 1, pos.x, pos.y, pos.z, p.velocityZ, p.myTransform.rotation.eulerAngles.z, info.noOfRockets,
            info.isGhost, info.isMagnet, info.isRock, p.isPlayerKilledByCar, Camera.main.transform.position);
    }
}
