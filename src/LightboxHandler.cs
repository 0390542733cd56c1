/*
 * Feeds a lightbox shader the spotlight focus point and a cutout rectangle, recomputed every frame
 * and, via ExecuteInEditMode, in the editor too. The rectangle comes from the square mask when one
 * is assigned, else from a Rect picked by device: Google Pixel, iPhone X, tablet orientation, then
 * portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using DeviceOrientation;

[ExecuteInEditMode]
public class LightboxHandler : MonoBehaviour {
  [SerializeField]
  private Material lightboxMaterial;
  [SerializeField]
  private Image squareMask;
  [SerializeField]
  private Transform[] spotlightPositions;
  [SerializeField]
  private Rect portraitRect;
  [SerializeField]
  private Rect landscapeRect;
  [SerializeField]
  private Rect iPhoneXRect;
  [SerializeField]
  private Rect GooglePixelXLRect;

  private Vector2 topLeftPoint;
  private Vector2 bottomRightPoint;

  void Start() {
    UpdateShaderParameters();
    // Turns off raycasting on this object's Image so the overlay does not catch pointer input.
    GetComponent<Image>().raycastTarget = false;
  }

  void Update() {
    UpdateShaderParameters();
  }

  private void UpdateShaderParameters() {
    if (spotlightPositions.Length != 0) {
      lightboxMaterial.SetVector("_FocusPos", new Vector4(spotlightPositions[0].position.x, spotlightPositions[0].position.y, 0, 0));
    } else {
      lightboxMaterial.SetVector("_FocusPos", new Vector4(999, 999, 999, 999));
    }

    if (squareMask != null) {
      var corners = new Vector3[4];
      // GetWorldCorners orders bottom-left, top-left, top-right, bottom-right, so this yields
      // left/top and right/bottom.
      squareMask.rectTransform.GetWorldCorners(corners);
      topLeftPoint.Set(corners[0].x, corners[1].y);
      bottomRightPoint.Set(corners[2].x, corners[3].y);
    } else if (GPXL.runningOnGooglePixel) {
      topLeftPoint.Set(GooglePixelXLRect.x, GooglePixelXLRect.y);
      // Width and height serve as the bottom-right corner, y negated: Rect(-1, 2, 1, 2) gives
      // top-left (-1,2) and bottom-right (1,-2).
      bottomRightPoint.Set(GooglePixelXLRect.width, GooglePixelXLRect.height * -1);
    } else if (iPhoneXAssetHandler.runningOnIphoneX) {
      topLeftPoint.Set(iPhoneXRect.x, iPhoneXRect.y);
      bottomRightPoint.Set(iPhoneXRect.width, iPhoneXRect.height * -1);
    } else if (DeviceRotationListener.runningOnTablet) {
      // A square screen falls to the landscape branch.
      if (Screen.width < Screen.height) {
        topLeftPoint.Set(portraitRect.x, portraitRect.y);
        bottomRightPoint.Set(portraitRect.width, portraitRect.height * -1);
      } else {
        topLeftPoint.Set(landscapeRect.x, landscapeRect.y);
        bottomRightPoint.Set(landscapeRect.width, landscapeRect.height * -1);
      }
    } else {
      topLeftPoint.Set(portraitRect.x, portraitRect.y);
      bottomRightPoint.Set(portraitRect.width, portraitRect.height * -1);
    }

    lightboxMaterial.SetVector("_TopLeftPoint", topLeftPoint);
    lightboxMaterial.SetVector("_BottomRightPoint", bottomRightPoint);
  }
}
