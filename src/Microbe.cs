/*
 * Moves a microbe by physics, giving it a random impulse on enable and on every collision, and
 * Update caps its speed at 1.2 each frame. An evil microbe within 1.5 of MicroscopePlayground's
 * PointCenter starts delighting there. Any microbe whose delight flag is set stops the delighting
 * once it is farther than radiusDetected. While delighting, it drags the playground's ring to its
 * own position.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Microbe : MonoBehaviour
{

    public Rigidbody2D _rigidbody;
    public SkeletonAnimation body, eyes;
    public bool isEvilMicrobe;
    public Image ring;
    public bool delight;
    public float maximumSpeed = 2f;
    public float radiusDetected = 1.5f;

    public float SetRadius
    {
        set
        {
            radiusDetected = value;
        }
    }

    public bool Delight
    {
        set
        {
            delight = value;
        }
    }

    void Start()
    {
        delight = false;
    }

    public void InitBadMicrobe(int numSkin)
    {
        // Both skeletons get skin "microbe" plus the number, e.g. 3 gives "microbe3".
        body.skeleton.SetSkin("microbe" + numSkin);
        eyes.skeleton.SetSkin("microbe" + numSkin);
    }

    void Update()
    {
        ClampVelocity();

        // The entry threshold is fixed at 1.5 and is separate from radiusDetected. With SetRadius
        // 2.5, delighting starts below 1.5 and stops above 2.5.
        if (isEvilMicrobe && !delight && Vector2.Distance(MicroscopePlayground.Instance.PointCenter, gameObject.transform.position) < 1.5f)
        {
            delight = true;
            MicroscopePlayground.Instance.StartDelighting();
        }

        if (Vector2.Distance(MicroscopePlayground.Instance.PointCenter, gameObject.transform.position) > radiusDetected && delight)
        {
            MicroscopePlayground.Instance.StopAndClearDelighting();
            delight = false;
        }

        if (delight)
        {
            MicroscopePlayground.Instance.GetRingDelight.gameObject.transform.position = gameObject.transform.position;
        }
    }

    void ClampVelocity()
    {
        _rigidbody.velocity = Vector2.ClampMagnitude(_rigidbody.velocity, 1.2f);
    }

    public void OnEnable()
    {
        // Uses the integer Range overload, so each axis gets -5..4 and a zero impulse is possible.
        _rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-5, 5)), ForceMode2D.Impulse);
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        _rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-5, 5)), ForceMode2D.Impulse);
    }
}
