/*
 * Makes an object touchable: touching it, or calling DestroedTortik, stops its Animator, fades its
 * sprite to full opacity and passes it to MicroscopeMicrobiologist.FeedMicrobe. It destroys itself
 * when the OnCompleted event fires.
 */
using UnityEngine;
using DG.Tweening;

public class tortik : MonoBehaviour
{
    public SpriteRenderer sprite;
    private float timeActive;
    private static Animator _animator;
    private bool isHelpObject;

    public void IsTutorialObject()
    {
        isHelpObject = true;
    }
    void Awake()
    {
      _animator = GetComponent<Animator>();
    }
    public void DestroedTortik()
    {
        Go();
    }
    public void Start()
    {

    }
    void Activate()
    {
        TweenCallback t = () =>
        {

        };

        DOVirtual.DelayedCall(timeActive, t).SetLoops(-1);
    }

    /// <summary>
    /// Removes every handler OnEnable adds, so a destroyed object receives no further events.
    /// </summary>
    public void OnDisable()
    {
        MicroscopeMicrobiologist.OnCompleted -= OnCompleted;

        EasyTouch.On_TouchStart -= OnTouchStart;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }

    public void OnEnable()
    {
        MicroscopeMicrobiologist.OnCompleted += OnCompleted;

        EasyTouch.On_TouchStart += OnTouchStart;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    void OnCompleted()
    {
        Destroy(gameObject);
    }


    void Go()
    {
        GetComponent<Animator>().enabled = false;
        sprite.DOFade(1, 0.1f);
        MicroscopeMicrobiologist.Instance.FeedMicrobe(gameObject);
    }

    void OnTouchStart(Gesture gesture)
    {
        // EasyTouch raises this for every touch, so each instance checks that the picked object is
        // itself.
        if (gesture.pickedObject == gameObject)
        {
            Go();
        }
    }

    void OnTouchUp(Gesture gesture)
    {

    }
}
