/*
 * Runs the corridor scene. Once Go is called, the track and obstacle containers scroll left, and a
 * progress marker and fill bar follow the elevator's x. When the marker reaches x 6, the hippo
 * walks to the elevator and calls it. Five seconds later the elevator opens, the hippo walks in
 * shrinking, and its click and the closing doors lead to the Elevator scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using FenveFen;

public class CorridorPlayground : MonoBehaviour
{

    public static CorridorPlayground Instance;

    [Header("distance")]
    public Transform passedWay;

    public Image passedFill;

    public Transform elevatorTR;

    [Header("________")]
    public HippoController hippo;

    public ElevatorController elevator;
    
    public float speedCorridor;
    public float speedObstacles;
    
    [Header("mehanic track")]
    public Transform track;
    public Transform trackObstacles;
   
    [Header("______________")]
	[Header("Generation obstacle")]
	public Transform[] pointsTrack;
	public Obstacle[] poolObstcle;
	[Header("______________")]
    private bool run;

	public float SetSpeed { set { speedCorridor = value; } }

    public void Awake()
    {
        Instance = this;
    }

	public void Go ()
	{
		run = true;
		speedCorridor = 3;
	}
    

    void Start ()
    {
        // The completion flag is written as soon as the scene starts, before the run itself has
        // ended.
        PlayerPrefs.SetInt("corridorCompleted", 1);
        run = false;

        AudioController.PlayMusic("Loop 23 song");
    }

    float PassedWay (float posElevator)
    {
        // Maps elevator x to marker x: an elevator at 16.6 gives 5, at 0 gives 6, and at -16.6
        // gives 7.
        return posElevator/ -16.6f + 6f;
    }

    void Looper (float speed)
    {
        // Both containers move left by speed units per second, kept frame-rate independent through
        // deltaTime.
        track.position += Vector3.right * Time.deltaTime * -1 * speed;
        trackObstacles.position += Vector3.right * Time.deltaTime * -1 * speed;
    }
	void HippoGoToElevator(){
        if (TutorialController.Instance.HelperIsActive()){
           AudioController.PlaySound("hp-54");
        }

        TutorialController.Instance.CurrentSceneTutorialEnd();

        hippo.SetControl = false;

		// Control is taken away first, then the two-second walk runs; only when it ends is the
		// elevator called and opening scheduled five seconds later.
		hippo.gameObject.transform.DOMove(new Vector2(-2.4f, 0.4f),2.0f).OnComplete(()=>{
           
			hippo.CallTheElevator ();
			elevator.CallTheElevator (true);

            DOVirtual.DelayedCall(5.0f, OpenElevator);
		});
	}

    void CallElevator()
    {
        hippo.CallTheElevator();
        elevator.CallTheElevator(true);
        DOVirtual.DelayedCall (5.0f, OpenElevator);
    }


    void OpenElevator()
    {
		// Each step hooks the End event of the previous Spine animation, so walk-in, click and
		// closing run strictly in order before the scene switch.
		elevator.GetAnimation.state.SetAnimation (0, "ElevatorOpening", false).End += (e, t) => {
            //She goes out
            hippo.Run();
			hippo.gameObject.transform.DOScale(new Vector2(0.7f,0.7f),2.0f);
			hippo.gameObject.transform.DOMove(elevator.transform.position + Vector3.forward * -5f, 2.0f).OnComplete(()=>{
                // The walk target sits 5 units before the elevator on z, so this push leaves the
                // hippo 5 units past it.
                hippo.transform.position += Vector3.forward * 10f;

                hippo.GetAnimation.state.SetAnimation(0, "Click", false).End += (ev, i) => 
				{
					elevator.GetAnimation.state.SetAnimation(0, "ElevatorClosing", false).End += (el, index) => 
					{
						// next corridor
						SceneLoader.Instance.SwitchToScene(Scenes.Elevator);
					};
				};
			});
		};

		// The call indicator is hidden at once, while the opening animation is still playing.
		elevator.CallTheElevator (false);
    } 

    void EnterElevator ()
    {
        hippo.transform.position += Vector3.forward * 10f;

        hippo.GetAnimation.state.SetAnimation(0, "Click", false).End += (e, t) => 
        {
            elevator.GetAnimation.state.SetAnimation(0, "ElevatorClosing", false).End += (ev, i) => 
            {
                // next corridor
                SceneLoader.Instance.SwitchToScene(Scenes.Elevator);
            };
        };
    }

   

 

	public void FixedUpdate ()
	{
	
		
	}

    void Update () 
    {
        if (run)
        {
            Looper(speedCorridor);

            // Once the marker reaches x 6 the run stops, so HippoGoToElevator is called only once.
            if (passedWay.position.x < 6f)
            {
                passedWay.position = new Vector2(PassedWay(elevatorTR.position.x), passedWay.position.y);
                // Fill follows the marker: x 0 gives 0.4 and x 6 gives 1.0.
                passedFill.fillAmount = passedWay.position.x/10f + 0.4f;
            }
            else
            {
                HippoGoToElevator();
                run = false;
            }

        }
    }
}
