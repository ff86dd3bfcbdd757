namespace BravoNor.Application
{
    public class HeroesNimbleApplicationEnvironmentFactoryImpl : HeroesNimbleApplicationEnvironmentFactory
    {
        public HeroesNimbleApplicationEnvironmentFactoryImpl()
        {
        }

        public HeroesNimbleApplicationEnvironmentWrapper GetInstance()
        {
            return new HeroesNimbleApplicationEnvironment(NimbleBridge_ApplicationEnvironment.GetComponent());
        }
    }

    public class HeroesNimbleApplicationEnvironment : HeroesNimbleApplicationEnvironmentWrapper
    {
        private readonly NimbleBridge_ApplicationEnvironment ApplicationEnvironment;

        public HeroesNimbleApplicationEnvironment(NimbleBridge_ApplicationEnvironment wrappedApplicationEnvironment)
        {
            ApplicationEnvironment = wrappedApplicationEnvironment;
        }

        public void RefreshAgeCompliance()
        {
#if UNITY_ANDROID
            ApplicationEnvironment.RefreshAgeCompliance();
#endif
        }

        public int GetAgeCompliance()
        {
#if UNITY_ANDROID
            return ApplicationEnvironment.GetAgeCompliance();
#else
            return 0;
#endif
        }
    }
}
