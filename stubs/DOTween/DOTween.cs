// Stand-in for the DOTween tween plug-in: src/ imports DG.Tweening but calls none of its members, so only the namespace is here.
namespace DG.Tweening { internal static class ImportedNamespace { } }
