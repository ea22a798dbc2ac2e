using System;

/// <summary>
/// Starts the game and runs it until the main menu has loaded, printing the engine's log.
/// </summary>
public static class Program
{
    public static int Main()
    {
        bool menuLoaded = false;
        Messenger.AddListener("LoadOver", () => menuLoaded = true);
        Host.Start();
        int frames = Host.RunUntil(() => menuLoaded, 30 * 60);
        if (!menuLoaded)
        {
            Console.WriteLine("The main menu did not load.");
            return 1;
        }
        Console.WriteLine("The main menu has loaded after " + frames + " frames.");
        return 0;
    }
}
