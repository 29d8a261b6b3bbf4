using DG.Tweening;
using UnityEngine;

/// <summary>
/// A germ of the scanner game: flies at the organ and drains its ring, unless a touch kills it first.
/// </summary>
public class MicrobeFromBigMicroscope : MonoBehaviour
{
    Tween moving;

    /// <summary>
    /// Flies from start to target in speed seconds, so a smaller speed is faster.
    /// </summary>
    public void Activate(Vector2 target, float speed, Vector2 start)
    {
        transform.position = start;
        moving = transform.DOMove(target, speed).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (!LaserAttak.Instance.GetReplacementOn && !LaserAttak.Instance.GetIsWin)
            {
                LaserAttak.Instance.MicrobeAttak();
            }
            Destroy(gameObject);
        });
    }

    public void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStart;
    }

    public void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
    }

    void OnTouchStart(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject)
        {
            moving.Kill();
            Destroy(gameObject);
        }
    }
}
