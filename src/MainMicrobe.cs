/*
 * Drives the player's Spine character: Start sets the "Big" skin and a looping idle, Eats plays a
 * one-shot eating clip with the idle queued behind it, and MoveTo tweens the height over half a
 * second.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Spine;
public class MainMicrobe : MonoBehaviour
{
    public SkeletonAnimation microbe;
    public Transform centerHead;
    private Tween moveTween;
    public SkeletonAnimation GetAnimations
    {
        get { return microbe;}
    }
    public Vector2 GetHeadCenter
    {
        get { return centerHead.position;}
    }
    public void Start()
    {
        microbe.skeleton.SetSkin("Big");
        microbe.state.SetAnimation(0, "IdleWithSuit", true);
    }
    private bool isEats = false;
    public void Eats(bool isBe = false)
    {
             // The "be" sound waits for the eating clip's End event, so it follows the bite.
             microbe.state.SetAnimation(0, "EatingWithSuit", false).End += delegate
             {
                 if(isBe==true)
                 {
                 AudioController.PlaySound("be");
                 }
             };

             microbe.state.AddAnimation(0,"IdleWithSuit",true,0f);
    }
    public void MoveTo(float yPosition)
    {
        transform.DOMoveY(yPosition, 0.5f);
    }
}
