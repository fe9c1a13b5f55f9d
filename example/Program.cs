using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset();
        Host.Frame();
        Console.WriteLine("frames: " + Host.FrameCount);
    }
}
