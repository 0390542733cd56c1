// Stand-in for the Unity engine (UnityEngine.UI): Image.SetNativeSize, sizing the image's rect to its sprite.
namespace UnityEngine.UI
{
    public partial class Image
    {
        public void SetNativeSize()
        {
            if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }
}
