// Stand-in for WinUpdate.exe, the separate updater program that EyesBaby starts from the folder
// above its own. The real one fetches updates from a server that is not here; this one only says
// that it was started, and from which folder, and exits.
using System;

namespace WinUpdate
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("WinUpdate stand-in started from " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
