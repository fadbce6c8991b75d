/*
 * Loads subscription settings, quitting on failure, then prints each command-line key's value,
 * with trace output going to the console.
 */
using System;
using System.Diagnostics;
using Rendavan.Util;

Trace.Listeners.Add(new ConsoleTraceListener());
if (!SubscriptionFile.InitSettings())
{
	Console.WriteLine("The subscription settings could not be loaded.");
	return;
}
foreach (string key in args)
{
	Console.WriteLine(key + "=" + SubscriptionFile.GetSetting(key));
}
