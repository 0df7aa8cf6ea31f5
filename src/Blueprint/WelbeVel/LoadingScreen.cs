namespace WelbeVel
{
    public class LoadingScreen : Singleton<LoadingScreen>
    {
        // False once the player bought no ads.
        public bool EnableAd = true;
    }
}
