namespace Norremex.Communication
{
    /// <summary>
    /// Where the device runs, as RequestBootState answers it; NULL stands for no answer.
    /// </summary>
    public enum BootState : byte
    {
        NULL,
        Boot,
        Application
    }
}
