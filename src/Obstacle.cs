/*
 * Drives an obstacle with a Spine skeleton animation. Once an obstacle marked dynamic is running,
 * it slides left each frame. It starts running when it comes within 11 units of the world origin
 * or when Go is called. Collision reacts by flag: solid obstacles play a sound and slide away, and
 * patients halt.
 */
using UnityEngine;
using DG.Tweening;

public class Obstacle : MonoBehaviour
{
    public bool isDinamic;
    public bool isPatient;
    bool run;
    Spine.Unity.SkeletonAnimation animation;
    public float speed = 1;

    private void Start()
    {
        run = false;
    }
    public void Awake()
    {
        // Cached here so that Go and Collision can use it.
        animation = GetComponent<Spine.Unity.SkeletonAnimation>();
    }
    public void Go()
    {
        animation.state.SetAnimation(1, "Walk", true);
        // Update moves the object left at this many units per second, so walking moves it at 2
        // units per second.
        speed = 2;
        run = true;
    }

	public void Collision()
    {
        if(!isDinamic && !isPatient)
        {
        	if(animation != null)
        	{
		        AudioController.PlaySound("collisionSolidObject");
		        animation.state.SetAnimation(0, "Riding", true);
		        gameObject.transform.DOMoveX(15, 2).OnComplete(() =>
		        {

		            // A zero duration makes the drop to y -10 immediate once the 2-second slide to
		            // x 15 ends.
		            gameObject.transform.DOMoveY(-10, 0);
		        });
        	}
        }
        if(isPatient)
        {
            // Update still runs, but a zero speed stops the leftward movement.
            speed = 0;
            animation.state.SetAnimation(0, "Idle1", true);
        }
    }

    void OnEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if(isPatient && run)
        {
            print(e.Data.name);
        }
        if(e.Data.name == "blow")
        {
        	AudioController.PlaySound("cane");
        }
    }

    void Update()
    {
        // Distance is measured from the world origin: an object at (10, 0) is 10 units away and
        // starts running.
        if(Vector2.Distance(Vector2.zero, gameObject.transform.position) < 11)
        {
            run = true;
        }

        if (isDinamic && run)
        {
            gameObject.transform.position += Vector3.right * Time.deltaTime * -1 * speed;
        }
    }

    void fa()
    {
        gameObject.transform.DOMoveY(-10, 0);
    }

    public void OnDisable()
    {
    }

    public void OnEnable()
    {
    }
}
