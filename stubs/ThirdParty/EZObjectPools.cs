// Stand-in for the EZ Object Pools asset-store package: the game only imports its namespace.
namespace EZObjectPools { internal static class NamespaceAnchor { } }
