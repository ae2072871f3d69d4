// Stand-in for the NatShare plug-in, the phone's share sheet (a device service): it prints what
// would be shared.
using System;
using UnityEngine;

namespace NatShareU
{
    public static class NatShare
    {
        public static void ShareImage(Texture2D image, string message)
        {
            Console.WriteLine("share: " + image.width + "x" + image.height + " image, \"" + message + "\"");
        }
    }
}
