// Stand-in for Windows' command processor (cmd.exe), which can't be had here. It runs only the
// command lines QuickSnapshot gives it: after /C, commands joined by "&", run in order.
// "ping ... -w N" only waits N milliseconds and sends nothing; "> Nul" discards output, and none
// is written; Del "file" deletes the file.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace CmdStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            string commandLine = String.Join(" ", args.SkipWhile(arg => !arg.Equals("/C", StringComparison.OrdinalIgnoreCase)).Skip(1));
            foreach (string command in commandLine.Split('&'))
            {
                string[] words = command.Split('>')[0].Trim().Split(' ');
                if (words[0].Equals("ping", StringComparison.OrdinalIgnoreCase))
                {
                    int wait = Array.IndexOf(words, "-w");
                    Thread.Sleep(Int32.Parse(words[wait + 1]));
                }
                else if (words[0].Equals("Del", StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(String.Join(" ", words.Skip(1)).Trim('"'));
                }
            }
        }
    }
}
