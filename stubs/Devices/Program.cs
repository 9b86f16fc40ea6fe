// Stand-in for the devices on the network: terminals of the second and third generation, a Loong
// controller and a face device, each on its own 127.0.0.x address, configured by the arguments.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Devices
{
    public class Program
    {
        internal static void InBackground(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Main(string[] args)
        {
            const string broadcast = "127.0.0.1";
            List<Terminal> terminals = new List<Terminal>();
            List<Action> starts = new List<Action>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--terminal":
                        terminals.Add(new Terminal(int.Parse(args[i + 1]), args[i + 2], args[i + 3], true));
                        i += 3;
                        break;
                    case "--loong":
                        string mac = args[++i];
                        starts.Add(() => new LoongController(broadcast, mac).Start());
                        break;
                    case "--face":
                        string[] face = new string[6];
                        Array.Copy(args, i + 1, face, 0, 6);
                        starts.Add(() => new FaceDevice(face[0], int.Parse(face[1]), face[2], face[3], face[4], face[5].Split(',')).Start());
                        i += 6;
                        break;
                    default:
                        Console.Error.WriteLine("unknown argument: " + args[i]);
                        return;
                }
            }
            if (terminals.Count > 0)
            {
                new TerminalNetwork(broadcast, terminals).Start();
            }
            foreach (Action start in starts)
            {
                start();
            }
            Console.WriteLine("devices running");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
