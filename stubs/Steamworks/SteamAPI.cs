// Stand-in for Steamworks.NET's SteamAPI (outside code, not in this repo): the Steam service is not there, no network; callbacks have nothing to deliver.

namespace Steamworks
{
    public static class SteamAPI
    {
        public static void RunCallbacks()
        {
        }
    }
}
