// Stand-in for DOTween's shortcut extensions (DG.Tweening: DOMove, DOScale, DORotate, DOPunch..., DOColor, DOFade,
// DOFillAmount, DOOrthoSize, DOKill): own code written from the game's calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float k)
        {
            return a + (b - a) * k;
        }

        static Vector3 L(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(L(a.x, b.x, k), L(a.y, b.y, k), L(a.z, b.z, k));
        }

        static Color L(Color a, Color b, float k)
        {
            return new Color(L(a.r, b.r, k), L(a.g, b.g, k), L(a.b, b.b, k), L(a.a, b.a, k));
        }

        static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float d)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Make(target, d, () => from = get(), k => set(L(from, to, k)));
        }

        // Changes one axis (0 x, 1 y, 2 z) and leaves the others as they are at each step.
        static Tweener Axis(Transform t, bool local, int axis, float to, float d)
        {
            float from = 0;
            return DOTween.Make(t, d, () =>
            {
                Vector3 p = local ? t.localPosition : t.position;
                from = axis == 0 ? p.x : axis == 1 ? p.y : p.z;
            }, k =>
            {
                Vector3 p = local ? t.localPosition : t.position;
                float v = L(from, to, k);
                p = new Vector3(axis == 0 ? v : p.x, axis == 1 ? v : p.y, axis == 2 ? v : p.z);
                if (local)
                    t.localPosition = p;
                else
                    t.position = p;
            });
        }

        public static Tweener DOMove(this Transform t, Vector3 to, float d)
        {
            return Vector(t, () => t.position, v => t.position = v, to, d);
        }

        public static Tweener DOMoveX(this Transform t, float to, float d)
        {
            return Axis(t, false, 0, to, d);
        }

        public static Tweener DOMoveY(this Transform t, float to, float d)
        {
            return Axis(t, false, 1, to, d);
        }

        public static Tweener DOMoveZ(this Transform t, float to, float d)
        {
            return Axis(t, false, 2, to, d);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float d)
        {
            return Vector(t, () => t.localPosition, v => t.localPosition = v, to, d);
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float d)
        {
            return Axis(t, true, 0, to, d);
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float d)
        {
            return Vector(t, () => t.localScale, v => t.localScale = v, to, d);
        }

        public static Tweener DOScale(this Transform t, float to, float d)
        {
            return t.DOScale(new Vector3(to, to, to), d);
        }

        // Turns each Euler angle the short way round to its target, or by the whole difference (FastBeyond360).
        static Tweener Rotate(Transform t, bool local, Vector3 to, float d, RotateMode mode)
        {
            Vector3 from = Vector3.zero, by = Vector3.zero;
            return DOTween.Make(t, d, () =>
            {
                from = local ? t.localRotation.eulerAngles : t.eulerAngles;
                by = mode == RotateMode.FastBeyond360 ? new Vector3(to.x - from.x, to.y - from.y, to.z - from.z)
                    : new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
            }, k =>
            {
                Quaternion q = Quaternion.Euler(from.x + by.x * k, from.y + by.y * k, from.z + by.z * k);
                if (local)
                    t.localRotation = q;
                else
                    t.rotation = q;
            });
        }

        static float Turn(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }

        public static Tweener DORotate(this Transform t, Vector3 to, float d, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, false, to, d, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float d, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, true, to, d, mode);
        }

        // Swings vibrato times around the start, past it by elasticity on the way back, dying out to the start.
        static Tweener Punch(Transform t, bool scale, Vector3 punch, float d, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            var tw = DOTween.Make(t, d, () => from = scale ? t.localScale : t.localPosition, k =>
            {
                float s = (float)Math.Sin(Math.PI * Math.Max(vibrato, 1) * k) * (1 - k);
                if (s < 0)
                    s *= elasticity;
                Vector3 v = new Vector3(from.x + punch.x * s, from.y + punch.y * s, from.z + punch.z * s);
                if (scale)
                    t.localScale = v;
                else
                    t.localPosition = v;
            });
            tw.ease = Ease.Linear;
            return tw;
        }

        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1)
        {
            return Punch(t, false, punch, d, vibrato, elasticity);
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1)
        {
            return Punch(t, true, punch, d, vibrato, elasticity);
        }

        public static int DOKill(this Component c, bool complete = false)
        {
            // This stub ignores complete and kills each tween where it stands, while DOTween's
            // DOKill(true) first sends the tweens to their end.
            return DOTween.Kill(c);
        }

        public static Tweener DOColor(this Image img, Color to, float d)
        {
            Color from = Color.white;
            return DOTween.Make(img, d, () => from = img.color, k => img.color = L(from, to, k));
        }

        public static Tweener DOFade(this Image img, float to, float d)
        {
            float from = 0;
            return DOTween.Make(img, d, () => from = img.color.a, k =>
            {
                Color c = img.color;
                c.a = L(from, to, k);
                img.color = c;
            });
        }

        public static Tweener DOFillAmount(this Image img, float to, float d)
        {
            float from = 0;
            return DOTween.Make(img, d, () => from = img.fillAmount, k => img.fillAmount = L(from, to, k));
        }

        public static Tweener DOFade(this SpriteRenderer sr, float to, float d)
        {
            float from = 0;
            return DOTween.Make(sr, d, () => from = sr.color.a, k =>
            {
                Color c = sr.color;
                c.a = L(from, to, k);
                sr.color = c;
            });
        }

        public static Tweener DOOrthoSize(this Camera cam, float to, float d)
        {
            float from = 0;
            return DOTween.Make(cam, d, () => from = cam.orthographicSize, k => cam.orthographicSize = L(from, to, k));
        }
    }
}
