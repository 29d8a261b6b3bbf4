/*
 * Holds pipette state, namely whether it carries colour and which colour index, plus its transform
 * and fill image, all read and written by the table controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pipette : MonoBehaviour {

	public Image colorOj;
	Color32 selectColor;
	int numSelectColor;
	bool used;

	public bool IsUsed
	{
		get
		{
			return used;
		}
		set
		{
			used = value;
		}
	}

	public int NumberSelection
	{
		get
		{
			return numSelectColor;
		}
		set
		{
			numSelectColor = value;
		}
	}

	public Transform GetTransform
	{
		get
		{
			return gameObject.transform;
		}
	}

	public Image GetImage
	{
		get
		{
			return colorOj;
		}
	}

	void Start () 
	{

	}
	
	void Update ()
	{
		
	}

}
