// The start: plays the menus on the engine stand-in, one typed line at a time.
System.Console.WriteLine("type: click NAME, key escape or wait SECONDS");
Menus.Play(System.Console.In);
