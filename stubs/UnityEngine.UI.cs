/*
 * Stand-in for Unity's UI package (UnityEngine.UI): texts, images and the selectables, with the
 * click, change and end-edit events that the host wires to the game's methods.
 */
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : MonoBehaviour
    {
        public enum Type
        {
            Simple,
            Sliced
        }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1.0f;
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public SpriteState spriteState;
        public Action onClick;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
        public Action<bool> onValueChanged;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
        public Action<string> onEndEdit;
    }
}
