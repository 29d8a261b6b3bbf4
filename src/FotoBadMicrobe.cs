using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class FotoBadMicrobe : MonoBehaviour
{
	public SkeletonAnimation microbeAn;
	public SkeletonAnimation microbeEyes;
	public bool useStartTransform;

	public Transform GetTransform
	{
		get
		{
			return gameObject.transform;
		}
	}
	/// <summary>
	/// The increment keeps this skin in step with MicrobeInNewArea's numberBadMicrobe + 1.
	/// Initialize(true) rebuilds the skeleton so the new skin applies.
	/// </summary>
	public void Init(int num)
	{
		num++;
		microbeAn.initialSkinName = "microbe" + num;
		microbeEyes.initialSkinName = "microbe" + num;
		microbeAn.Initialize(true);
		microbeEyes.Initialize(true);
	}

	// Start is called before the first frame update
	void Start()
	{
			if(useStartTransform){
			// After a 1 s delay, the photo grows to scale 2 over 1 s and shrinks back to 1.
			gameObject.transform.DOScale(2f,1).SetDelay(1).OnComplete(()=> 
			{
				gameObject.transform.DOScale(1,1);
			});
			}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
