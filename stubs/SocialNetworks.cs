// Stand-in for the native share sheet, which can't be had here: prints the title and address.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => Console.WriteLine("share: " + title + " " + url);
}
