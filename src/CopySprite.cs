/*
 * Copies onto every target renderer the sprite of any renderer under this object's parent,
 * inactive ones included, whose sprite name contains spriteName.
 */
using UnityEngine;

public class CopySprite : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] targetRenderers;
    [SerializeField]
    private string                  spriteName;

    protected void OnEnable()
    {
        Util.FrameUtil.AtEndOfFrame(() =>
        {
            if (transform.parent != null)
            {
                SpriteRenderer[] branchRenderers = transform.parent.GetComponentsInChildren<SpriteRenderer>(true);

                foreach (SpriteRenderer rend in branchRenderers)
                {
                    UpdateSpriteRenderer(rend);
                }
            }
        });
    }

    protected void Start()
    {
        // Start follows OnEnable on first activation, so the copy is queued twice then.
        OnEnable();
    }

    private void UpdateSpriteRenderer(SpriteRenderer renderer)
    {
        // When several renderers match, later ones in the search overwrite earlier ones, so the
        // last match stays.
        if (renderer.sprite != null && renderer.sprite.name.Contains(spriteName))
        {
            foreach (SpriteRenderer img in targetRenderers)
            {
                img.sprite = renderer.sprite;
            }
        }
    }
}
