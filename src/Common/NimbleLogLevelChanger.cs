namespace BravoNor.Common
{
    public interface NimbleLogLevelChanger
    {
    }
}
