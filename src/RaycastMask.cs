/*
 * Filters UI raycasts so an Image counts as hit only where its sprite pixel has non-zero alpha.
 * IsRaycastLocationValid moves the screen point into the rect's local space, maps it to a texture
 * pixel for Simple or Sliced images (other types use the Simple mapping) and reads that pixel. If
 * GetPixel throws because the texture is not readable, the error is logged, this component is
 * destroyed and the point counts as a miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
{
    private Image _image;
    private Sprite _sprite;

    private void Start()
    {
        _image = GetComponent<Image>();
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        _sprite = _image.sprite;
        RectTransform _t = (RectTransform)transform;
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_t, sp, eventCamera, out localPoint);

        // Local points are relative to the pivot; adding pivot times size moves the origin to the
        // bottom-left, e.g. a 200x100 rect with pivot (0.5, 0.5) maps (0, 0) to (100, 50).
        Vector2 pivotAsPercent = new Vector2(_t.pivot.x * _t.rect.width, _t.pivot.y * _t.rect.height);
        localPoint += pivotAsPercent;

        Rect pixelUvRectSprite = _sprite.textureRect;
        Rect pixelUvRectImage = _t.rect;
        int u = 0;
        int v = 0;

        switch (_image.type)
        {
            case (Image.Type.Simple):
            default:
                // Proportional mapping offset by the sprite's place in its texture, e.g. a
                // 100-pixel-wide sprite in a 200-wide rect maps x 100 to pixel 50.
                u = Mathf.FloorToInt(pixelUvRectSprite.x + (localPoint.x * pixelUvRectSprite.width / pixelUvRectImage.width));
                v = Mathf.FloorToInt(pixelUvRectSprite.y + (localPoint.y * pixelUvRectSprite.height / pixelUvRectImage.height));
                break;
            case (Image.Type.Sliced):
                Vector4 border = _sprite.border;

                // border holds left, bottom, right, top in sprite pixels; inside a border points
                // map one to one, the right border counts back from the rect's right edge, and the
                // middle is stretched to fit.
                if (localPoint.x < border.x)
                    u = Mathf.FloorToInt(pixelUvRectSprite.x + localPoint.x);
                else if (localPoint.x > pixelUvRectImage.width - border.z)
                    u = Mathf.FloorToInt(pixelUvRectSprite.x + pixelUvRectSprite.width - (pixelUvRectImage.width - localPoint.x));
                else
                    u = Mathf.FloorToInt(pixelUvRectSprite.x + border.x + (((localPoint.x - border.x) / (pixelUvRectImage.width - border.x - border.z)) * (pixelUvRectSprite.width - border.x - border.z)));


                // Vertical Calc:
                if (localPoint.y < border.y)
                    v = Mathf.FloorToInt(pixelUvRectSprite.y + localPoint.y);
                else if (localPoint.y > pixelUvRectImage.height - border.w)
                    v = Mathf.FloorToInt(pixelUvRectSprite.y + pixelUvRectSprite.height - (pixelUvRectImage.height - localPoint.y));
                else
                    v = Mathf.FloorToInt(pixelUvRectSprite.y + border.y + (((localPoint.y - border.y) / (pixelUvRectImage.height - border.y - border.w)) * (pixelUvRectSprite.height - border.y - border.w)));
                break;
        }

        try
        {
            Color _color = _sprite.texture.GetPixel(u, v);
            return _color.a > 0;
        }
        catch (UnityException e)
        {
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'\n" + e);
            Destroy(this);
            return false;
        }
    }
}
