/*
 * Drives a countdown display made of a ring image and an arrow. Init resets the ring to green and
 * full and turns the arrow to its start angle. Restart reinitialises and starts a run of sizeTime,
 * and StopTimer kills the arrow, fill and colour tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class Timer : MonoBehaviour {

    public int sizeTime;
    public Image timerRing;
    public Transform arrow;

    Tweener tweenCB;
    Tweener tweenArrow;
    Tweener tweenColor;

    //Getters
    public Image TimerRing
    {
        set{ timerRing = value; }
        get{ return timerRing; }
    }
    public Transform GetArrow
    {
        set{ arrow = value; }
        get{ return arrow; }
    }
    public float AmountFloat
    {
        get { return timerRing.fillAmount; }
    }

    public void Amount(float value)
    {
        timerRing.fillAmount = value;
    }

    public void Init()
    {
        // A zero-length colour tween resets the ring to green.
        timerRing.DOColor(Color.green, 0).SetEase(Ease.Linear);
        timerRing.fillAmount = 1;
        arrow.rotation = Quaternion.Euler(0,0,359.1663f);
    }

    public void Restart()
    {
        Init();
        StartTimer(sizeTime);
    }

    public void StopTimer()
    {
        tweenArrow.Kill();
        tweenCB.Kill();
        tweenColor.Kill();
    }
}
