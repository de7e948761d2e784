// UIWeaponData imports the namespaces ItemsData and stage2 and uses nothing of them; a using needs
// one type in each.
namespace ItemsData
{
    internal static class NamespaceAnchor { }
}

namespace stage2
{
    internal static class NamespaceAnchor { }
}
