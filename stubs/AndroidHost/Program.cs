// Stands in for Android starting the app from the launcher: starts it through the host, shows the screen as text
// and passes one command a line on (tap <text>, type <field> <text>, scan <code>, scroll, slide <n>,
// pair <address> <name>, back, longback, menu, quit).
// The data folder is --data DIR, else ANDROID_DATA, else a folder under the user's home.
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int data = Array.IndexOf(args, "--data");
            var host = new Host(Console.Out);
            host.Start(data >= 0 && data + 1 < args.Length ? args[data + 1] : null);
            Console.WriteLine("Commands: tap <text>, type <field> <text>, scan <code> (newland <status> <code>, bluetooth <code>), scroll, slide <n>, pair <address> <name>, back, longback, menu, quit");
            Console.WriteLine(host.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string reply = host.Execute(line);
                if (reply == null)
                {
                    return;
                }

                Console.WriteLine(reply);
                if (host.Finished)
                {
                    break;
                }
            }

            host.Stop();
        }
    }
}
