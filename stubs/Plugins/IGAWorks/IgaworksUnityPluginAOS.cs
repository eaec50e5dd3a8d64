// Stand-in for the IGAWorks (Adbrix / LiveOps) Android plug-in: analytics calls are accepted and dropped.
namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        /// <summary>
        /// All bodies are empty here, while the IGAWorks plug-in passes these calls to its Android
        /// library.
        /// </summary>
        public static void InitPlugin() { }

        public static class Common
        {
            public static void startApplication() { }
            public static void startSession() { }
            public static void endSession() { }
            public static void setUserId(string userId) { }
        }

        public static class LiveOps
        {
            public static void initialize() { }
            public static void resume() { }
            public static void setNotificationIconName(string name) { }
        }

        public static class Adbrix
        {
            public static void buy(string productName) { }
            public static void retention(string activityName, string subActivityName) { }
            public static void firstTimeExperience(string activityName, string subActivityName) { }
        }
    }
}
