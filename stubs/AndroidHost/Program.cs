// Stand-in for the phone (console program): starts the app and reads the user's touches as text commands from
// standard input; prints the visible page after each one.
using System;
using System.IO;
using System.Linq;

namespace AndroidHost
{
    public static class Program
    {
        const string Hilfe = "tap <text> | type <entry number> <text> | row <n> | answer <choice> | back | snap | quit";

        public static int Main(string[] args)
        {
            string data = null;
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--data")
                    data = args[i + 1];
            var phone = new Phone(data);
            Console.WriteLine("data folder: " + phone.DataFolder);
            Console.WriteLine(Hilfe);
            phone.Start();
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                var cmd = line.Split(' ', 2);
                var arg = cmd.Length > 1 ? cmd[1] : "";
                bool ok = true;
                try
                {
                    switch (cmd[0])
                    {
                        case "tap": ok = phone.Tap(arg); break;
                        case "type":
                            var parts = arg.Split(' ', 2);
                            ok = int.TryParse(parts[0], out int n) && phone.Type(n, parts.Length > 1 ? parts[1] : "");
                            break;
                        case "row": ok = int.TryParse(arg, out int r) && phone.Row(r); break;
                        case "answer": ok = phone.Answer(arg); break;
                        case "back": phone.Back(); break;
                        case "snap":
                            foreach (var f in phone.Snap())
                                Console.WriteLine("wrote " + f);
                            break;
                        case "quit":
                            phone.Stop();
                            return 0;
                        default:
                            Console.WriteLine(Hilfe);
                            continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
                }
                if (!ok)
                    Console.WriteLine("? " + line);
                if (phone.Activity == null || phone.Activity.IsFinishing)
                {
                    Console.WriteLine("(app closed)");
                    return 0;
                }
                Console.Write(phone.Screen());
            }
            phone.Stop();
            return 0;
        }
    }
}
