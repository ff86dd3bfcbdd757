// Stand-in for LanroNix.DraperClient.ShowCompletedDelegate, the Draper ad SDK's answer to a show request: whether the player clicked the ad.
namespace LanroNix.DraperClient
{
    public delegate void ShowCompletedDelegate(bool clicked);
}
