namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Base of the modules; one instance of each is made by GDK.ModuleManger.Module.
    /// </summary>
    public class gdk_base_Imodule
    {
    }
}
