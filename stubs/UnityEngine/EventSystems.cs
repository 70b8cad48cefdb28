// Stand-in for Unity's event system types. Unity is the scripts' host and is not on this machine;
// see README.md.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
