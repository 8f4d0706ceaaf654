/*
 * Runs the plug-in against a host context that logs into an in-memory writer, then asserts on the
 * lines that reached it. The constructor resets that static context before every test, since xUnit
 * makes a fresh instance for each test.
 */
using System;
using System.IO;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
	// One class: the host context and Serilog's Log.Logger are static.
	public class PluginTests
	{
		private readonly StringWriter hostLog = new StringWriter();

		public PluginTests()
		{
			PluginContext.Log = new HostLog(hostLog);
			PluginContext.Operations = new HostOperations(
				new HostTerminal { Id = Guid.NewGuid(), Name = "Till 2" },
				new HostRestaurant { Name = "Harbour Cafe", DepartmentCode = "D7" });
		}

		private string[] Lines() => hostLog.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

		[Fact]
		public void LoadAndUnloadLogTheLoyaltyIntegrationToTheHost()
		{
			new EntryPoint().Dispose();
			var lines = Lines();
			// The terminal id is a new Guid on each run, so only the text around it is matched.
			Assert.Contains(lines, l => l.StartsWith("INFO Loyalty context started on terminal Till 2 (") && l.EndsWith("restaurant Harbour Cafe, department D7"));
			Assert.Contains("INFO Loyalty integration iiko-sailplay 0.13.18 (dev) started", lines);
			Assert.DoesNotContain(lines, l => l.StartsWith("ERROR"));
			// lines[^2..] takes the last two lines, so both stop messages must come last and in
			// this order.
			Assert.Equal(new[] { "INFO Loyalty integration iiko-sailplay stopped", "INFO Plugin stopped." }, lines[^2..]);
		}

		[Fact]
		public void MissingHostApiIsLoggedAndUnloadStillStops()
		{
			PluginContext.Operations = null;
			var plugin = new EntryPoint();
			// HostLog.Error joins the message and the exception with a space, so the first line
			// starts with the exception's message followed by its type name.
			Assert.StartsWith("ERROR " + new NullReferenceException().Message + " System.NullReferenceException", Lines()[0]);
			plugin.Dispose();
			Assert.Equal("INFO Plugin stopped.", Lines()[^1]);
		}

		[Fact]
		public void HostLogSinkMapsLevels()
		{
			var error = new InvalidOperationException("bad");
			using (var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger())
			{
				logger.Information("i");
				logger.Warning("w");
				logger.Error("e");
				logger.Error(error, "x");
				logger.Fatal(error, "f");
			}
			Assert.Equal(new[] { "INFO i", "WARN w", "ERROR e", "ERROR x " + error, "ERROR f " + error }, Lines());
		}
	}
}
