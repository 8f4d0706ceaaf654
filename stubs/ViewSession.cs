// Stand-in for the Awesome.Iiko.ViewSession library, which runs the plug-in's WPF views and no
// registry serves: it only starts and ends the session's own UI thread, with no views.
using System.Threading;

namespace Awesome.Iiko.ViewSession
{
	public static class ViewSession
	{
		private static Thread thread;
		private static ManualResetEventSlim ended;

		public static void Initialize()
		{
			var end = ended = new ManualResetEventSlim();
			thread = new Thread(() => end.Wait()) { IsBackground = true, Name = "ViewSession" };
			thread.Start();
		}

		public static void Shutdown()
		{
			if (thread == null)
				return;
			ended.Set();
			thread.Join();
			thread = null;
		}
	}
}
