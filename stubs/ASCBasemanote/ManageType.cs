// Stand-in for the ASCBasemanote.ManageType namespaces, which src/AdvansBoxMoudle.cs imports but uses nothing from;
// a namespace exists for another assembly only if it holds a type.
namespace ASCBasemanote.ManageType
{
    class ManageTypeNamespace { }
}

namespace ASCBasemanote.ManageType.IAction
{
    class IActionNamespace { }
}
