// Stand-in for the com.ootii.Messages plug-in: Popup_Review imports the namespace and uses none of its members.
namespace com.ootii.Messages { internal static class ImportedNamespace { } }
