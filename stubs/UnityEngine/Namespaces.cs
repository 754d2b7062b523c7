// Stand-in for Unity's event-system pointer interfaces, and markers for Unity namespaces that src/ imports without using any of their members.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI { internal static class ImportedNamespace { } }
namespace UnityEngine.U2D { internal static class ImportedNamespace { } }
namespace UnityEngine.Events { internal static class ImportedNamespace { } }
namespace UnityEngine.Serialization { internal static class ImportedNamespace { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class ImportedNamespace { } }
