// Unity engine stand-in: pointer event data for UI clicks; there is no event system dispatching input.
namespace UnityEngine.EventSystems
{
    public class PointerEventData {}
}
