// Stands in for UnityEngine.UI's Text: src only keeps a field of this type.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
    }
}
