// Stand-in for the Unity engine (UnityEngine.EventSystems): plain .NET replacement so the game's scripts run; not the engine.
namespace UnityEngine.EventSystems
{
    // Base of the UI components; like Unity's UI, it gives its GameObject a RectTransform.
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour()
        {
            var go = m_GameObject;
            if (go != null && !(go.m_Transform is RectTransform)) EngineCore.ReplaceWithRectTransform(go);
        }
    }

    public partial class PointerEventData { }

    public partial interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public partial interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public partial interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public partial interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
