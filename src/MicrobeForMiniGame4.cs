/*
 * Moves a spawned microbe left at constant speed and reports it to the playground once it comes
 * within 0.7 units of the main microbe; OnEnd sends it off to a random point instead.
 */
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
public class MicrobeForMiniGame4 : MonoBehaviour
{
    Tween moving;
    bool start = false;
    Transform mainMicrobeTR;
    public SkeletonAnimation animationBody;
    public SkeletonAnimation animationEye;
    int number;
    /// <summary>
    /// speed is the duration of the move to x = -10, not a rate; the object destroys itself on
    /// arrival.
    /// </summary>
    public void Activate(float speed, Transform mainMicrobe, int numberMicrobe)
    {
        number = numberMicrobe;
        mainMicrobeTR = mainMicrobe;
        start = true;
        moving = transform.DOMoveX(-10, speed).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
        animationBody.skeleton.SetSkin("microbe" + numberMicrobe);
        animationEye.skeleton.SetSkin("microbe" + numberMicrobe);
    }
    void OnEnd()
    {
        moving.Kill();
        transform.DOMove(new Vector3(UnityEngine.Random.Range(10, 20), UnityEngine.Random.Range(10, 20), 0), 1f).SetEase(Ease.Linear);
    }
    public void OnEnable()
    {
        MicrobeAtakPlayground.OnEnd += OnEnd;
    }
    public void OnDisable()
    {
        MicrobeAtakPlayground.OnEnd -= OnEnd;
    }
    public void Update()
    {
        // start is cleared after the first report, so ConsumeMicrobe runs once per microbe.
        if (mainMicrobeTR.gameObject && Vector2.Distance(mainMicrobeTR.position, transform.position) < 0.7f && start == true)
        {
            MicrobeAtakPlayground.Instance.ConsumeMicrobe(transform, number, 0.101f);
            start = false;
        }
    }
}
