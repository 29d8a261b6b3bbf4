/*
 * Moves a microbe around with Rigidbody2D impulses and caps its speed at 1.2. A random push is
 * applied on enable, on every collision and whenever the body nearly stops. Init sets the Spine
 * skin, and for the evil variant also tints the spot and hides it. IsKill plays the kill particles
 * and hides the body.
 */
using UnityEngine;
using Spine.Unity;

public class MicrobeInNewArea : MonoBehaviour
{
	public bool isEvilMicrobe;
	[Header ("-=EvilMicrobe=-")]
	public Transform spot;
	public SpriteRenderer spotSprite;

	public ParticleSystem plasma;
	public ParticleSystem dxKill;
	public GameObject body;

	public float maximumSpeed = 4f;
	public Rigidbody2D _rigidbody;
	public SkeletonAnimation bodyAn;
	public SkeletonAnimation eyes;


	/// <summary>
	/// /GET EVIL MICROBE
	/// </summary>
	public ParticleSystem GetPlasma
	{
		get{ return plasma;}
	}
	public Transform Spot
	{
		get{ return spot;}
	}
	public SpriteRenderer GetSpriteSpot
	{
		get{ return spotSprite;}
	}

	public void IsKill()
	{
		dxKill.Play();
		body.SetActive(false);
	}

	public void Init(Color32 color, int numSkin)
	{
		if(isEvilMicrobe){
			spotSprite.color =  color;
			// The spot starts at zero scale. The scene controller's Spatter later grows it.
			spot.localScale = Vector3.zero;
		}
		bodyAn.skeleton.SetSkin("microbe" + numSkin);
		eyes.skeleton.SetSkin("microbe" + numSkin);
	}

	// Update is called once per frame
	void Update()
	{
		ClampVelocity();
		// Checked after clamping. Below 0.1 the body gets a fresh random impulse, so it never
		// stays at rest.
		if(Vector3.Magnitude(_rigidbody.velocity) < 0.1f){
			RandomForce();
		}
	}

	private void ClampVelocity(){
			_rigidbody.velocity = Vector2.ClampMagnitude(_rigidbody.velocity,1.2f);
	}

	public void OnEnable()
	{
		_rigidbody = GetComponent<Rigidbody2D>();
		RandomForce();
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		RandomForce();
	}

	public void FixedForse(float power)
	{
		_rigidbody.AddForce(new Vector2(power,power), ForceMode2D.Impulse);
	}



	private void RandomForce()
	{
		// The int overload of Random.Range excludes the maximum, so each component is between -5
		// and 4. A (0,0) result adds no push.
		_rigidbody.AddForce(new Vector2(Random.Range(-5,5),Random.Range(-5,5)), ForceMode2D.Impulse);
	}

}
