// Stand-in for the Vibration plug-in (the phone's vibrator, a device): it prints.
using System;

public static class Vibration
{
    public static void Vibrate(long milliseconds) { Console.WriteLine("vibrate: " + milliseconds + " ms"); }
}
