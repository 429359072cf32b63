// Stand-in for the Android (Java) side of the platform: registers every Java-side stand-in with the Unity stand-in's AndroidJavaClass registry.
namespace JavaSide
{
    public static class Platform
    {
        /// <summary>
        /// Registers the SDK bridge, the native utilities and the push service under the Java class names the
        /// game uses. Call once before the game touches AndroidJavaClass (host and tests).
        /// </summary>
        public static void RegisterAll()
        {
            UnityEngine.AndroidJavaClass.Register(NmsdkBridge.ClassName, NmsdkBridge.Call);
            UnityEngine.AndroidJavaClass.Register(NativeUtilsBridge.ClassName, NativeUtilsBridge.Call);
            UnityEngine.AndroidJavaClass.Register(PushService.ClassName, PushService.Call);
        }
    }
}
