// Stand-in for DOTween: no frame loop runs here, so a tween lands on its end value at once.
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions {
    public static void DOAnchorPosY(this RectTransform t, float y, float duration) => t.anchoredPosition.y = y;
    public static void DOLocalRotate(this Transform t, Vector3 angles, float duration) => t.localRotation.eulerAngles = angles;
}
