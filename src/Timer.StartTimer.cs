using UnityEngine;
using DG.Tweening;

public partial class Timer
{
    /// <summary>
    /// Runs the ring down to empty, the arrow once round and the colour from green to red over
    /// seconds. An empty ring means the player held out: LaserAttak wins.
    /// </summary>
    public void StartTimer(int seconds)
    {
        sizeTime = seconds;
        tweenCB = timerRing.DOFillAmount(0, seconds).SetEase(Ease.Linear).OnComplete(() =>
        {
            LaserAttak.Instance.Win();
        });
        tweenArrow = arrow.DORotate(new Vector3(0, 0, arrow.eulerAngles.z - 360), seconds, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        timerRing.color = Color.green;
        tweenColor = timerRing.DOColor(Color.red, seconds).SetEase(Ease.Linear);
    }
}
