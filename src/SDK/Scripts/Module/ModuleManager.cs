/*
 * Keeps one instance of every IModule class found in the loaded assemblies, created when the
 * manager is built, and looks them up by exact type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SDK.Scripts.Module
{
    /// <summary>
    /// 模块管理器
    /// </summary>
    public class ModuleManager
    {
        /// <summary>
        /// 模块的集合
        /// </summary>
        private List<IModule> _moduleList = new List<IModule>();

        /// <summary>
        /// 初始化一个模块管理器
        /// </summary>
        public ModuleManager()
        {
            // Scans every type of every loaded assembly; Activator.CreateInstance needs a public
            // parameterless constructor on each matching class.
            foreach (var m in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
                a.GetTypes().Where(t => t.GetInterfaces().Contains(typeof(IModule)))))
            {
                // 如果所在的类文件是一个类
                // 并且类中实现了 IModule 的接口类
                if (m.IsClass)
                {
                // 去实例化这个实例
                    IModule inst = Activator.CreateInstance(m) as IModule;
                // 并将这个实例放到模块集合中去
                    _moduleList.Add(inst);
                }
            }
        }

        /// <summary>
        /// 从当前管理器的模块列表中查找是否存在该T类型的模块
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Module<T>()
        {
            foreach (var module in _moduleList)
            {
                // This is an exact runtime type match, so asking for a base type or for IModule
                // itself finds nothing; with no match it returns default, which is null for
                // classes.
                if (typeof(T) == module.GetType())
                {
                    return (T)module;
                }
            }
            return default(T);
        }
    }
}
