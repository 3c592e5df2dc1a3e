/*
 * Empty IModule class; ModuleManager's reflection scan creates one per manager.
 */
using DG.Tweening;

namespace SDK.Scripts.Module
{
    public class BaseModule: IModule
    {
    }
}
