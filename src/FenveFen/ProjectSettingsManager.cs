namespace FenveFen
{
    /// <summary>
    /// The project's settings: the managers' debug logs off, no store public key.
    /// </summary>
    public static class ProjectSettingsManager
    {
        public static readonly ProjectSettings settings = new ProjectSettings();
    }

    public class ProjectSettings
    {
        public bool analytics_manager_debug = false;
        public bool billing_manager_debug = false;
        public string public_key = "";
    }
}
