// The start: builds the menu scene, then reads one command a line and prints what follows it.
using System;

Console.Write(Host.Start());
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
    Console.Write(Host.Run(line));
