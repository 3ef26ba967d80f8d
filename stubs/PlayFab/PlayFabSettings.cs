// Stand-in for PlayFab's Unity client SDK: the title setting that the actions write.
namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }
}
