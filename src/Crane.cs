/*
 * Moves a crane to a selected organ, grabs it into its tongs and releases it back under
 * LaserAttak's organ parent. TakeOrgan tweens to the organ plus a fixed offset, pins z and plays
 * animation 1. CaptureSelectOrgan alternates between grabbing and releasing, and a release plays
 * animation 2. ResetOrgan chooses its action from whether an organ is currently held.
 */
using DG.Tweening;
using UnityEngine;

public class Crane : MonoBehaviour
{
    /// <summary>
    /// Because this field is static, the last Crane to run Awake supplies the Animator that every
    /// instance's PlayAnimation uses.
    /// </summary>
    private static Animator _animator;
    public Transform tongs;
    private Vector2 zeroPosition;
    private bool takeOrgan = false;
    private Transform organ;
    private Vector3 oldScale;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void Start()
    {
        takeOrgan = false;
        zeroPosition = new Vector2(0.26f, 9.09f);
    }

    public void TakeOrgan(Vector2 posOrgan)
    {
          transform.DOMove(posOrgan + zeroPosition,0.1f).OnComplete(() =>
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, -9.71f); 
                        PlayAnimation(1);
                    });
    }

    public void ResetOrgan()
    {
        
        if (takeOrgan)
        {
            LaserAttak.Instance.GetSelectOrgan.Reset();
        }
        else
        {
            LaserAttak.Instance.Resume();
        }
    }

    public void CaptureSelectOrgan()
    {
        if (!takeOrgan)
        {
            organ = LaserAttak.Instance.GetSelectOrgan.transform;
            // The scale is saved before reparenting so that a release can restore it. While held,
            // the organ sits at half scale in the tongs' local space.
            oldScale = organ.localScale;
            organ.parent = tongs;
            organ.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            takeOrgan = true;
        }
        else
        {
            takeOrgan = false;
            organ.parent = LaserAttak.Instance.GetParentOrgans;
            organ.localScale = oldScale;
            PlayAnimation(2);
        }
    }

    public void Init()
    {
    }

    public void PlayAnimation(int number)
    {
        _animator.SetInteger("return", number);
    }
}
