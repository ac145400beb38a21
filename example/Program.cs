using System;

// Loads the front end, then reads one command a line until the input ends.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
    Host.Execute(line);
