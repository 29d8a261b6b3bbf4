/*
 * Runs the microscope scene, where the player steers a pipette onto a microbe and drops the
 * mixture on it. Start reads the game mode, the microbe number and the mixture color from
 * BufferManager, sets the detection radius and microbe scale for the mode, starts the audio and
 * tutorial hints, and initializes the photo, pipette and microbe. Update watches the distance from
 * the pipette's sight to the microbe and calls TargetCapture or TargetLoss when it crosses the
 * radius. Spatter animates the drop and the spot, and takes one share of mixture per drop.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public partial class OpenMicroscopePlayground : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static OpenMicroscopePlayground Instance;
    public FotoBadMicrobe foto;
    public PipetteInOpenMicro pipette;
    public MicrobeInNewArea badMicrobe;
    /// <summary>
    /// Used when BufferManager holds no wanted-microbe number.
    /// </summary>
    int numberBadMicrobe = 3;
    Tween spotTween;
    Tween tmpTweenPipette;
    bool targetCapture;
    public Color32 colorMixture;
    float countMixtureInPipette;
    bool bedraggled;
    float radiusDetected = 0.5f;
    int numberOfHits = 0;
    int countHit;
    public EnumeratorsType.GameMod gameMode;
    

    public void Awake()
    {
	    Instance = this;
    }
	


	// Start is called before the first frame update
	public void Start()
    {
	    if(BufferManager.GetVar(BufferManager.Vars.GameMode) != null)
	    {
		    // The stored value is unboxed as int and then cast to the enum.
		    gameMode = (EnumeratorsType.GameMod) (int)BufferManager.GetVar(BufferManager.Vars.GameMode);
	    }

	    // Modes are matched by enum name. Any other mode keeps the radius of 0.5 and the scene's
	    // own scale.
	    if(gameMode.ToString() == "easy" )
	    {
		    radiusDetected = 1.5f;
		    badMicrobe.transform.localScale = Vector3.one * 1.6f;
	    }

	    if(gameMode.ToString() == "hard" )
	    {
		    radiusDetected = 1.0f;
		    badMicrobe.transform.localScale = Vector3.one * 1.3f;
	    }
	    
	    AudioController.ReleaseStreams();
		string[] rules = {"hp-59", "hp-62"};
		if (TutorialController.Instance.HelperIsActive())
		{AudioController.PlaySound(rules, 0);}
		AudioController.PlayMusic("Loop 6 song");

		#region SET PRIORITIES
		if (BufferManager.GetVar (BufferManager.Vars.NumberWantedMicrobe) != null)
		{numberBadMicrobe = (int)BufferManager.GetVar (BufferManager.Vars.NumberWantedMicrobe);}

		if (BufferManager.GetVar (BufferManager.Vars.MixtureColor) != null)
		{colorMixture = (Color32)BufferManager.GetVar (BufferManager.Vars.MixtureColor);}

		countHit = 0;
		numberOfHits = 0;
		bedraggled = false;
		countMixtureInPipette = 1;
		targetCapture = false;

		// The photo adds one inside Init, and the microbe is given numberBadMicrobe+1, so with the
		// default 3 both use the skin "microbe4".
		foto.Init(numberBadMicrobe);
		pipette.Init(colorMixture);
		badMicrobe.Init(colorMixture,numberBadMicrobe+1);
		#endregion

		TutorialController.Instance.HighlightTheObject(foto.transform.position,  1.5f, EnumeratorsType.PositionOnTheDcreen.Left);
		TutorialController.Instance.Swipe(Vector2.zero, badMicrobe.transform);

	}

	public void Spatter()
	{
		AudioController.PlaySound("dropp", false);

		pipette.Drib.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.3f);
		pipette.Drib.DOMove(pipette.Sight.position, 0.3f).OnComplete(() =>
		{
			TutorialController.Instance.DestroyAllHelps();
			pipette.Revert();

			// Stays true from the drop's arrival until the spot's shrink tween completes.
			bedraggled = true;

			spotTween = badMicrobe.Spot.DOScale(new Vector3(2, 2, 2), 0.1f).OnComplete(() => 
			{
				badMicrobe.GetPlasma.transform.DOScale(0.3f, 1.0f).OnComplete(() => 
				{
					// Starting from 1, three drops leave 0.67, 0.34 and then about 0.01.
					countMixtureInPipette -= 0.33f;
					NextPass();
					badMicrobe.GetSpriteSpot.color =  colorMixture;

					badMicrobe.Spot.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f).OnComplete(() =>
					{
						bedraggled = false;
					});
				});
			});
		});
	}

	void Win()
	{
		TutorialController.Instance.CurrentSceneTutorialEnd();

		AudioController.PlaySound("chwak", false);
		badMicrobe.IsKill();

		// The value PlaySound returns is used as the delay before the scene switch. The final true
		// argument makes the delay ignore Time.timeScale.
		DOVirtual.DelayedCall(AudioController.PlaySound("hp-17", false), () =>
		{
			BufferManager.SetVar(BufferManager.Vars.NumberEndminiGame, 0);
			FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Laboratory);
		}, true);
	}

	// Update is called once per frame
	void Update()
	{
		if (numberOfHits < 3)
		{
			// The targetCapture flag makes each crossing fire once: entering the radius calls
			// TargetCapture, and leaving it calls TargetLoss. In easy mode, for example, a
			// distance of 1.4 captures and 1.5 releases.
			if (Vector2.Distance(pipette.Sight.position, badMicrobe.gameObject.transform.position) < radiusDetected && !targetCapture)
			{
				targetCapture = true;
				TargetCapture();
			}
			if (Vector2.Distance(pipette.Sight.position, badMicrobe.gameObject.transform.position) >= radiusDetected && targetCapture) 
			{
				targetCapture = false;
				TargetLoss();
			}
		}
		else 
		{

		}
	}
}
