namespace BravoNor.Application
{
	public class DefineReader
    {
        private static DefineReader Instance;

        public DefineReader(){ }
        
        public virtual bool IsAndroid()
        {
#if UNITY_ANDROID
            return true;
#else
            return false;
#endif
        }
        
        public virtual bool IsIOS()
        {
#if UNITY_IOS
            return true;
#else
            return false;
#endif
        }

        public virtual bool IsCheatsEnabled()
        {
#if CHEATS_ENABLED
            return true;
#else
            return false;
#endif
        }

        public virtual bool IsPerfTrackingEnabled()
        {
#if FPS_PERF_TRACKING_ENABLED
            return true;
#else
            return false;
#endif
        }

        public virtual bool IsTimeTrackingEnabled()
        {
#if GRAPHS_TIME_TRACKING_ENABLED
            return true;
#else
            return false;
#endif
        }

        public virtual bool IsDebug()
        {
#if UNITY_EDITOR || UNITY_DEBUG
            return true;
#else
            return false;
#endif
        }

        public virtual bool IsEditor()
        {
#if UNITY_EDITOR
            return true;
#else
            return false;
#endif
        }

        public static DefineReader GetInstance()
        {
            return Instance ?? (Instance = new DefineReader());
        }

        public virtual bool IsProfiling()
        {
#if PROFILER_ENABLED || UNITY_EDITOR
			return true;
#else
			return false;
#endif
        }
    }
}
