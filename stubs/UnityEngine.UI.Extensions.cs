/*
 * Stand-in for the UI Extensions line renderer: a graphic of which the scripts use only enabled.
 */
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MonoBehaviour
    {
    }
}
