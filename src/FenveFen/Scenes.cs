namespace FenveFen
{
    /// <summary>
    /// The game's scenes, loaded by name. TutorialController saves ended scenes by their number.
    /// </summary>
    public enum Scenes
    {
        MainMenu,
        Office,
        Corridor,
        Elevator,
        nineTh_floor,
        Laboratory,
        TableWithMicroscope,
        Microscope,
        TableWithTestTubes,
        OpenMicroscope,
        OperatingRoom,
        OperatingScanner,
        OperatingScannerAndLaser,
        Microscope_microbiologist_protection,
        Microscope_microbiologist_attack
    }
}
