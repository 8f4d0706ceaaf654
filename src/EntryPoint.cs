/*
 * Host entry point that builds a Serilog logger with HTTP, Sentry and host-log sinks, prepares the
 * view session, then starts SailPlayPlugin, which fills the shared subscriptions stack. Dispose
 * undoes this in reverse: it stops the plugin, releases subscriptions, shuts down the view session
 * and flushes the logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Attributes.JetBrains;
using Sentry;
using Sentry.Serilog;
// Do not remove this using
using System.Runtime.InteropServices;
using Serilog;

namespace Plugin
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	[PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
	public sealed class EntryPoint : IFrontPlugin
	{
		/// <summary>
		/// A stack, so Dispose releases subscriptions in the reverse of the order Run pushed them.
		/// </summary>
		private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
		{
			// Created outside the try, so Dispose can drain it even when initialization fails
			// partway.
			subscriptions = new Stack<IDisposable>();
			try
			{
				// The logger is configured first, since Serilog discards events written before
				// Log.Logger is set.
				InitializeComponents();
				ViewSession.Initialize();
				SailPlayPlugin.Plugin.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
			}
			catch (Exception e)
			{
				// A failure skips the remaining steps but is only logged, so construction itself
				// never throws.
				PluginContext.Log.Error(e.Message, e);
			}
		}

        private void InitializeComponents()
		{
			InitializeLogger();
			SailPlayPlugin.PluginContext.Initialize();
		}

		private static void InitializeLogger()
		{
			// Every event is sent to three sinks: the HTTP endpoint, Sentry and IikoSink.
			Log.Logger = new LoggerConfiguration()
			.Enrich.WithProperty("ProjectName", Consts.ProjectName)
			.Enrich.WithProperty("SourceName", Consts.SourceName)
			.Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
			.Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
			.WriteTo.Http(Consts.ElkUrl, queueLimitBytes: null)               // Логирование в Elasticsearch
			.WriteTo.Sentry(item =>
			{
				item.Dsn = Consts.SentryDsn;
				item.SendDefaultPii = true;
				item.StackTraceMode = StackTraceMode.Enhanced;
				item.MaxBreadcrumbs = 100;
				item.Environment = Consts.ReleaseType;
				item.Release = Consts.ReleaseVersion;
				// Information and above become Sentry breadcrumbs, but only Warning and above are
				// sent as Sentry events.
				item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
				item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
				item.DefaultTags.Add("ProjectName", Consts.ProjectName);
				item.DefaultTags.Add("SourceName", Consts.SourceName);
				item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
				item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
				AddIikoTags(item);
			})
			.WriteTo.IikoSink()
			.CreateLogger();
		}

		/// <summary>
		/// Reads the host terminal and restaurant once, while the logger is built, and stamps them
		/// on every Sentry event; if the host call throws, the constructor's catch handles it.
		/// </summary>
		private static void AddIikoTags(SentrySerilogOptions item)
		{
			var terminal = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
			item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
			item.DefaultTags.Add("TerminalName", terminal.Name);

			var restaurantInfo = Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
			item.DefaultTags.Add("RestaurantName", restaurantInfo.Name);
			item.DefaultTags.Add("DepartmentCode", restaurantInfo.DepartmentCode);
		}

		public void Dispose()
		{
			try
			{
				// The plugin is stopped before its subscriptions are released. An
				// InvalidComObjectException is ignored; other errors are logged and teardown
				// continues.
				SailPlayPlugin.Plugin.Stop();
			}
			catch (InvalidComObjectException)
			{ }
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}
			// Each subscription is disposed in its own try, so one failure does not keep the rest
			// from being released.
			while (subscriptions.Any())
			{
				try
				{
					subscriptions.Pop().Dispose();
				}
				catch (InvalidComObjectException)
				{ }
				catch (Exception e)
				{
					PluginContext.Log.Error(e.Message, e);
				}
			}
			try
			{
				ViewSession.Shutdown();
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}
			// Flushes the buffered sinks; Serilog is silent after this, so the last message goes
			// straight to PluginContext.Log.
			Log.CloseAndFlush();
			PluginContext.Log.Info("Plugin stopped.");
		}
	}
}
