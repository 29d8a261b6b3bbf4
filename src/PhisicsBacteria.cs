/*
 * Bounces a bacterium around with random 2D impulses until it comes within 1.2 units of the good
 * microbe. It then reports itself to MicroscopeMicrobiologist and shrinks into that microbe. On
 * the TimeIsOver event it is pulled toward the microbe instead.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class PhisicsBacteria : MonoBehaviour
{
    private Transform _goodMicrobe;
    public Rigidbody2D _rigidbody;

    public SkeletonAnimation body;
    public SkeletonAnimation eyes;
    private bool isActive = false;
    private bool isFood = false;
    private bool end = false;
    public float maximumSpeed = 2f;
    float force = 6f;
    public void Activate(Vector2 goalPosition, float speed, Vector2 pointBack, Transform goodMicrobe)
    {
        isActive = true;
        isFood=false;
        _goodMicrobe = goodMicrobe;
        // The upper bound is exclusive, so the skin index runs from 1 to initialSkinName.Length −
        // 1.
        int randSkin = Random.Range(1, body.initialSkinName.Length);
        body.skeleton.SetSkin("microbe"+randSkin);
        eyes.skeleton.SetSkin("microbe"+randSkin);
        _rigidbody.AddForce(new Vector2(Random.Range(-5,5),Random.Range(-5,5)),ForceMode2D.Impulse);
    }
    public void Update()
    {
        // Only the first frame within range consumes it, since isActive flips to false. From then
        // on isFood restarts the shrink and move tweens each frame until the bacterium is within
        // 0.1 units and is destroyed.
        if (Vector2.Distance(_goodMicrobe.position, transform.position) < 1.2f && isActive == true)
        {
            MicroscopeMicrobiologist.Instance.ConsumeMicrobe(transform);
            isActive = false;
            isFood = true;
        }
        if (isFood == true)
        {
            transform.DOScale(new Vector2(0.2f, 0.2f), 0.3f);
            transform.DOMove(_goodMicrobe.position, 0.3f);

            if(Vector2.Distance(transform.position,_goodMicrobe.position)<0.1f)
            {
                Destroy(gameObject);
            }
        }

        if(end)
        {
            transform.DOMove(_goodMicrobe.position,Random.Range(0.5f,1.5f));
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(isActive)
        {
            // Each collision while active adds a random impulse of up to force (6) on each axis,
            // keeping the motion erratic.
            _rigidbody.AddForce(new Vector2(Random.Range(-force, force), Random.Range(-force, force)), ForceMode2D.Impulse);
        }
    }

    public void OnEnable()
    {
        MicroscopeMicrobiologist.TimeIsOver += TimeIsOver;
    }
    void TimeIsOver()
    {
        end = true;
    }
    public void OnDisable()
    {
         MicroscopeMicrobiologist.TimeIsOver -= TimeIsOver;
    }
}
