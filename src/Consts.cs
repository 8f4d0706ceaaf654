/*
 * Build-time constants: the license module id for the plugin attribute, the HTTP log and Sentry
 * endpoints, and the release and project names attached to every log event.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://PUBLIC_KEY@sentry.example/0";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.13.18";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "SailPlayPlugin";
    }
}
