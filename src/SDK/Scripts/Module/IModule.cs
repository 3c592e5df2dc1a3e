namespace SDK.Scripts.Module
{
    /// <summary>
    /// Marker of an SDK module; ModuleManager creates one instance of each class implementing it.
    /// </summary>
    public interface IModule
    {
    }
}
