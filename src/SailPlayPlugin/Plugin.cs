/*
 * Logs the start and stop of the loyalty integration through Serilog's static logger. Run stores
 * the project name so that Stop, called later, names the same project.
 */
using System;
using System.Collections.Generic;
using Serilog;

namespace SailPlayPlugin
{
	public static class Plugin
	{
		private static string projectName;

		public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
		{
			Plugin.projectName = projectName;
			Log.Information("Loyalty integration {ProjectName:l} {ReleaseVersion:l} ({ReleaseType:l}) started", projectName, releaseVersion, releaseType);
		}

		public static void Stop()
		{
			Log.Information("Loyalty integration {ProjectName:l} stopped", projectName);
		}
	}
}
