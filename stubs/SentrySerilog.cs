// Replacement for Sentry.Serilog, which no registry here serves: a Serilog sink that hands its
// events on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
	public class SentrySerilogOptions : SentryOptions
	{
		public LogEventLevel MinimumBreadcrumbLevel { get; set; }
		public LogEventLevel MinimumEventLevel { get; set; }
	}
}

namespace Serilog
{
	public static class SentrySinkExtensions
	{
		public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configure)
		{
			var options = new SentrySerilogOptions();
			configure(options);
			return loggerConfiguration.Sink(new SentrySink(options, SentrySdk.Init(options)));
		}

		private class SentrySink : ILogEventSink, IDisposable
		{
			private readonly SentrySerilogOptions options;
			private readonly IDisposable sdk;

			public SentrySink(SentrySerilogOptions options, IDisposable sdk)
			{
				this.options = options;
				this.sdk = sdk;
			}

			public void Emit(LogEvent logEvent)
			{
				var message = logEvent.RenderMessage();
				// Sentry's levels start at Debug (0) and its breadcrumb levels at Debug (-1).
				if (logEvent.Level >= options.MinimumEventLevel)
					SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = (SentryLevel)Math.Max(0, (int)logEvent.Level - 1) });
				else if (logEvent.Level >= options.MinimumBreadcrumbLevel)
					SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)Math.Max(-1, (int)logEvent.Level - 2));
			}

			// Sends what the SDK still holds.
			public void Dispose() => sdk.Dispose();
		}
	}
}
