/*
 * Kinds of analytics event; SceneLoader logs LogScreen with each target scene's name.
 */
namespace FenveFen
{
    public enum AnalyticsEvents
    {
        LogScreen,
        Custom,
        StartApplication,
        CloseApplication,
        OpenPub,
        OpenPromo,
        LevelComplete,
    }
}
