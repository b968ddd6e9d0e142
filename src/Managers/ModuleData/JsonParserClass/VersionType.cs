namespace Managers.ModuleData.JsonParserClass
{
    /// <summary>
    /// The server's updateFlag: 1 offers an update that can be cancelled, 2 forces it. Other values
    /// show no update prompt.
    /// </summary>
    public enum VersionType
    {
        OPTIONAL_UPDATE = 1,
        FORCE_UPDATE = 2
    }
}
