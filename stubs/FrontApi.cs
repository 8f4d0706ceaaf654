// Stand-in for the host's plug-in API (the Resto.Front.Api assembly that the host ships): only the
// members that the plug-in calls. The host and its licence check are not rebuilt.
using System;
using System.IO;

namespace Resto.Front.Api
{
	public interface IFrontPlugin : IDisposable
	{
	}

	// Set by whoever plays the host before it creates the plug-in.
	public static class PluginContext
	{
		public static HostLog Log { get; set; }
		public static HostOperations Operations { get; set; }
	}

	public class HostLog
	{
		private readonly TextWriter writer;

		public HostLog(TextWriter writer)
		{
			this.writer = writer;
		}

		public void Info(string message) => writer.WriteLine("INFO " + message);
		public void Warn(string message) => writer.WriteLine("WARN " + message);
		public void Error(string message) => writer.WriteLine("ERROR " + message);
		public void Error(string message, Exception exception) => Error(message + " " + exception);
	}

	public class HostOperations
	{
		private readonly HostTerminal terminal;
		private readonly HostRestaurant restaurant;

		public HostOperations(HostTerminal terminal, HostRestaurant restaurant)
		{
			this.terminal = terminal;
			this.restaurant = restaurant;
		}

		public HostTerminal GetHostTerminal() => terminal;
		public HostRestaurant GetHostRestaurant() => restaurant;
	}

	public class HostTerminal
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
	}

	public class HostRestaurant
	{
		public string Name { get; set; }
		public string DepartmentCode { get; set; }
	}
}

namespace Resto.Front.Api.Attributes
{
	// Only marks the plug-in's licence module; the host checks the licence.
	public class PluginLicenseModuleIdAttribute : Attribute
	{
		public PluginLicenseModuleIdAttribute(int moduleId)
		{
		}
	}
}

namespace Resto.Front.Api.Attributes.JetBrains
{
	public enum ImplicitUseTargetFlags
	{
		WithMembers
	}

	public class UsedImplicitlyAttribute : Attribute
	{
		public UsedImplicitlyAttribute(ImplicitUseTargetFlags flags)
		{
		}
	}
}
