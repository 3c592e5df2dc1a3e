/// <summary>
/// Polled wait condition; each Tick call returns a bool.
/// </summary>
public interface gdk_iWait
{
    bool Tick();
}
