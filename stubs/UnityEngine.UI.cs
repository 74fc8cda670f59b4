// Stand-in for Unity's Button.
namespace UnityEngine.UI;

public class Button : MonoBehaviour
{
    public bool interactable = true;
}
