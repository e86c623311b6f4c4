// Stand-in for the phone (console program): starts the app and reads the user's touches as text commands from
// standard input; prints the visible page after each one.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AndroidHost
{
    public static class Program
    {
        const string Hilfe = "tap <text> | nth <n> <text> | type <entry number> <text> | row <n> | hold <row n> <action>"
            + " | touch <canvas n> <x> <y> | answer <choice> | back | snap | quit";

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
            // a page that still loads ("Bitte warten...") is shown once it has loaded
            void Zeige()
            {
                phone.WaitFor(() => !phone.Screen(false).Contains("Bitte warten..."), 30);
                Console.Write(phone.Screen());
            }
            Zeige();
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
                        case "nth":
                            var nth = arg.Split(' ', 2);
                            ok = nth.Length > 1 && int.TryParse(nth[0], out int k) && phone.Tap(nth[1], k);
                            break;
                        case "type":
                            var parts = arg.Split(' ', 2);
                            ok = int.TryParse(parts[0], out int n) && phone.Type(n, parts.Length > 1 ? parts[1] : "");
                            break;
                        case "row": ok = int.TryParse(arg, out int r) && phone.Row(r); break;
                        case "hold":
                            var hold = arg.Split(' ', 2);
                            ok = hold.Length > 1 && int.TryParse(hold[0], out int h) && phone.RowAction(h, hold[1]);
                            break;
                        case "touch":
                            var at = arg.Split(' ');
                            ok = at.Length == 3 && int.TryParse(at[0], out int c)
                                && phone.Touch(c, double.Parse(at[1], CultureInfo.InvariantCulture), double.Parse(at[2], CultureInfo.InvariantCulture));
                            break;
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
                Zeige();
            }
            phone.Stop();
            return 0;
        }
    }
}
