using System;
using System.Collections.Generic;
using Assets.Scripts.GDK;

namespace GDK
{
    /// <summary>
    /// One module instance per type, made on first use and kept for the life of the process, so
    /// module state survives scene loads.
    /// </summary>
    public static class ModuleManger
    {
        private static Dictionary<Type, gdk_base_Imodule> modules = new Dictionary<Type, gdk_base_Imodule>();

        public static T Module<T>() where T : gdk_base_Imodule, new()
        {
            gdk_base_Imodule module;
            if (!modules.TryGetValue(typeof(T), out module))
            {
                module = new T();
                modules[typeof(T)] = module;
            }
            return (T)module;
        }
    }
}
