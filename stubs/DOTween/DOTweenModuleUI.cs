// Stand-in for DOTween's DG.Tweening.DOTweenModuleUI (tweening library): tweens on UI graphics, canvas groups and rect transforms.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = default(Color);
            return ShortcutExtensions.Make(target, duration, () => start = target.color, p => target.color = new Color(
                start.r + (endValue.r - start.r) * p,
                start.g + (endValue.g - start.g) * p,
                start.b + (endValue.b - start.b) * p,
                start.a + (endValue.a - start.a) * p));
        }

        // Changes only the alpha of the graphic's colour.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0f;
            return ShortcutExtensions.Make(target, duration, () => start = target.color.a, p =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, start + (endValue - start) * p);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0f;
            return ShortcutExtensions.Make(target, duration, () => start = target.alpha, p => target.alpha = start + (endValue - start) * p);
        }

        // The end value is held between 0 and 1.
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float end = Mathf.Clamp01(endValue);
            float start = 0f;
            return ShortcutExtensions.Make(target, duration, () => start = target.fillAmount, p => target.fillAmount = start + (end - start) * p);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = default(Vector2);
            return ShortcutExtensions.Make(target, duration, () => start = target.anchoredPosition, p => target.anchoredPosition =
                new Vector2(start.x + (endValue.x - start.x) * p, start.y + (endValue.y - start.y) * p));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = default(Vector2);
            return ShortcutExtensions.Make(target, duration, () => start = target.sizeDelta, p => target.sizeDelta =
                new Vector2(start.x + (endValue.x - start.x) * p, start.y + (endValue.y - start.y) * p));
        }
    }
}
