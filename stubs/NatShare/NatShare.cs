// Stand-in for the NatShare sharing plug-in: prints the message and the image size.
using System;
using UnityEngine;

namespace NatShareU
{
    public static class NatShare
    {
        public static bool Share(Texture2D inImage, string inMessage)
        {
            Console.WriteLine("NatShare: \"" + inMessage + "\" with a " + inImage.width + "x" + inImage.height + " image");
            return true;
        }
    }
}
