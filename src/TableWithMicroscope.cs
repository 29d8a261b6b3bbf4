/*
 * Plays the analysis animation picked by the shared NumberAnalyzis, schedules a voice line five
 * seconds in, and switches to Microscope when the animation ends.
 */
using DG.Tweening;
using FenveFen;
using FenveFen.UI;
using Spine;
using Spine.Unity;
using UnityEngine;
using AnimationState = Spine.AnimationState;

public class TableWithMicroscope : MonoBehaviour
{
    private int numAnalyzis;
    public SkeletonAnimation tableAnimation;

    private string[] nameAnalyzis;

    private void Start()
    {
        AudioController.PlayMusic("Loop 24 song");
            
        // Same order as the sample names in LaboratoryController, so index 0 to 2 shows the
        // matching sample; without a stored value, index 0 is used.
        nameAnalyzis = new string[] { "IdleFeces", "IdleBlood", "IdleUrine" };

        if (BufferManager.GetVar(BufferManager.Vars.NumberAnalyzis) != null)
            numAnalyzis = (int) BufferManager.GetVar(BufferManager.Vars.NumberAnalyzis);

        DOVirtual.DelayedCall(5, delegate
        {
            AudioController.PlaySound("hp-6");
        });
            
        tableAnimation.state.SetAnimation(0, nameAnalyzis[numAnalyzis], false).End +=  delegate(AnimationState state, int i)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Microscope);
        };
    }
}
