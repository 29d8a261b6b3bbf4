namespace FenveFen
{
    /// <summary>
    /// Something that leads out of the game; ExternalLinksManager hides the non-static ones when
    /// the app goes to the background.
    /// </summary>
    public interface IExternalLink
    {
        bool IsStatic { get; }
        void Show(bool param);
    }
}
