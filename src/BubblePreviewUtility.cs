/*
 * Renders a GameObject into a cached Sprite. The first lookup from any instance builds a hidden
 * stage with a disabled orthographic camera. Each uncached target is cloned onto that stage,
 * rendered once into a temporary render texture, read back into a Texture2D and wrapped in a
 * sprite. Results are cached per target, and the created textures are kept so ReleaseTextures can
 * destroy them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubblePreviewUtility
{
    private const float DEFAULT_ORTHOGRAPHIC_SIZE = 0.248f;
    private const float ANIMATOR_DELTA_TIME = 1f / 30f;

    /// <summary>
    /// Shared by every instance and created by SetupPreviewStage during the first uncached lookup.
    /// </summary>
    private static Camera previewCamera;
    private static Transform previewStage;

    /// <summary>
    /// Static, so only the first LookupSprite call across all instances builds the stage.
    /// </summary>
    private static bool setupStage = true;

    private int textureSize;
    private float scaleFactor;

    /// <summary>
    /// Also caches null for targets with no Renderer, so those are not examined again.
    /// </summary>
    private Dictionary<GameObject, Sprite> spriteLookup = new Dictionary<GameObject, Sprite>();
    private List<Texture2D> textureList = new List<Texture2D>();

    public BubblePreviewUtility(int textureSize, float scaleFactor)
    {
        this.textureSize = textureSize;
        this.scaleFactor = scaleFactor;
    }

    #region Public Methods

    /// <summary>
    /// Returns the cached sprite, or renders the target by cloning it onto the stage, posing and
    /// layering the clone, then rendering and reading back the pixels.
    /// </summary>
    public Sprite LookupSprite(GameObject target)
    {
        Sprite sprite = null;
        if (!spriteLookup.TryGetValue(target, out sprite))
        {
            if (setupStage)
            {
                SetupPreviewStage();
                setupStage = false;
            }

            Renderer[] renderers = target.GetComponentsInChildren<Renderer>();

            if (renderers.Length > 0)
            {
                GameObject instance = Object.Instantiate(target.gameObject, previewStage) as GameObject;
                Animator[] anims = instance.GetComponentsInChildren<Animator>();

                foreach (Animator anim in anims)
                {
                    // Steps each animator by one 1/30 s frame so the clone is posed by its
                    // animator before the render.
                    anim.Update(ANIMATOR_DELTA_TIME);
                }

                // The camera's culling mask selects layer 30 only, so the clone has to move there
                // to be drawn.
                MoveToLayer(instance.transform, 30);

                Rect rect = new Rect(0, 0, textureSize, textureSize);
                var previewTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
                var pivot = new Vector2(0.5f, 0.5f);

                RenderTexture.active = RenderTexture.GetTemporary(textureSize, textureSize, 16, RenderTextureFormat.ARGB32);
                while (!RenderTexture.active.IsCreated()) ;
                previewCamera.targetTexture = RenderTexture.active;
                // A larger scaleFactor zooms in: with scaleFactor 2 the size is 0.124, and the
                // pixels-per-unit given to Sprite.Create becomes 250.
                previewCamera.orthographicSize = DEFAULT_ORTHOGRAPHIC_SIZE / scaleFactor;
                previewCamera.Render();
                // ReadPixels copies from RenderTexture.active, which is why the temporary texture
                // was made active before rendering.
                previewTexture.ReadPixels(rect, 0, 0, false);
                previewTexture.Apply();
                RenderTexture.ReleaseTemporary(previewCamera.targetTexture);
                previewCamera.targetTexture = RenderTexture.active = null;

                // The clone is needed only for the render; only the read-back texture is kept.
                Object.DestroyImmediate(instance);

                textureList.Add(previewTexture);

                sprite = Sprite.Create(previewTexture, rect, pivot, 125f * scaleFactor, 1u);
            }

            spriteLookup.Add(target, sprite);
        }

        return sprite;
    }

    /// <summary>
    /// Destroys every texture created by LookupSprite, including those behind sprites already
    /// returned.
    /// </summary>
    public void ReleaseTextures()
    {
        foreach (Texture2D tex in textureList)
        {
            Object.DestroyImmediate(tex, false);
        }
    }
    #endregion Public Methods

    /// <summary>
    /// Recursive, so every descendant of root gets the layer, not only root itself.
    /// </summary>
    private void MoveToLayer(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        foreach (Transform child in root)
        {
            MoveToLayer(child, layer);
        }
    }

    /// <summary>
    /// Builds a hidden root that is not saved. When the root has no camera, it adds one that is
    /// placed 10 units back and sees only layer 30, and leaves it disabled so it draws only on
    /// explicit Render calls.
    /// </summary>
    private void SetupPreviewStage()
    {

        var root = new GameObject("PreviewStage");
        root.hideFlags = HideFlags.HideAndDontSave;

        previewStage = root.transform;

        previewCamera = root.GetComponentInChildren<Camera>();

        if (previewCamera == null)
        {
            var cameraGO =
                new GameObject("PreviewCamera")
                {
                    hideFlags = HideFlags.HideAndDontSave,
                    transform =
                        {
                            parent = root.transform,
                            localPosition = new Vector3(0, 0, -10)
                        }
                };

            previewCamera = cameraGO.AddComponent<Camera>();
            previewCamera.cullingMask = 1 << 30;
            // The zero alpha leaves everything around the object transparent in the read-back
            // texture.
            previewCamera.backgroundColor = new Color(0, 0, 0, 0);
            previewCamera.clearFlags = CameraClearFlags.Color;
            previewCamera.orthographic = true;
            previewCamera.orthographicSize = DEFAULT_ORTHOGRAPHIC_SIZE;
            previewCamera.enabled = false;
            previewCamera.depth = -2;
        }
    }
}
