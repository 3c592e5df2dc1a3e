/*
 * Builds instances through reflection, either from a generic type argument or from a type name
 * resolved at run time. Failures are reported through Debuger.LogError and become a null result
 * rather than an exception.
 */
using System;

namespace SDK.Scripts.Utils
{
    public static class Factory
    {
        public static T Create<T>()
        {
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// 创建 泛型 工厂方法
        /// typeName 类型名称
        /// </summary>
        public static T Create<T>(string typeName) where T : class
        {
            return Create<T>(typeName, null);
        }

        public static T Create<T>(string typeName, object[] args) where T : class
        {
            T ret = null;
            try
            {
                // throwOnError is true, so an unknown name raises TypeLoadException, which is
                // logged below; a name without assembly qualification is searched only in the
                // calling assembly and the core library.
                Type type = Type.GetType(typeName, true);
                // A null args selects the parameterless constructor; an instance that is not a T
                // fails the cast and falls into the general catch.
                ret = (T)Activator.CreateInstance(type, args);
            }
            catch (TypeLoadException e)
            {
                Debuger.LogError("load type error "+ typeName + " ==> " + e.Message);
            }
            catch (System.Exception ex)
            {
                Debuger.LogError("type error " + ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Scans every loaded assembly and returns the first type whose direct base class is
        /// exactly T and whose simple name matches; assemblies whose types cannot be listed are
        /// skipped, and null is returned when nothing matches.
        /// </summary>
        private static T _Create<T>(string typeName) where T : class
        {
            T ret = null;
            System.Reflection.Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblys)
            {
                try
                {
                    Type[] types = assembly.GetTypes();
                    foreach (var type in types)
                    {
                        if (type.BaseType != typeof(T))
                            continue;
                        if (type.Name != typeName)
                            continue;
                        ret = Activator.CreateInstance(type) as T;
                        return ret;
                    }
                }
                catch
                { }
            }
            return ret;
        }
    }
}
