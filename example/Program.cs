using System;
using Resto.Front.Api;

// Plays the host: gives the plug-in a log on the console and the terminal and restaurant named
// by the arguments (terminal name, restaurant name, department code).
PluginContext.Log = new HostLog(Console.Out);
PluginContext.Operations = new HostOperations(
	new HostTerminal { Id = Guid.NewGuid(), Name = args[0] },
	new HostRestaurant { Name = args[1], DepartmentCode = args[2] });
var plugin = new Plugin.EntryPoint();
Console.ReadLine();
plugin.Dispose();
