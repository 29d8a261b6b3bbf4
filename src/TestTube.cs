/*
 * Represents one tube: Init sets its colour and index, touches are forwarded to the controller
 * with its state, and Clear refills it to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestTube : MonoBehaviour {

	public Image colorObj;
	int number;
	bool isEmpty;

	public bool IsEmpty
	{
		get
		{
			return isEmpty;
		}
		set
		{
			isEmpty = value;
		}
	}

	public Image GetImage
	{
		get
		{
			return colorObj;
		}
	}

	public int GetNumber
	{
		get
		{
			return number;
		}
	}

	public void Clear()
	{
		isEmpty = false;
		colorObj.fillAmount = 1f;
	}

	public void Init(Color32 color, int num)
	{
		colorObj.color = color;
		number = num;
	}

	public void OnTouchDown()
	{
		// The controller decides from isEmpty and the index whether this tap draws colour or
		// returns it.
		LaboratoryTableController.Instance.TapToBottle(this, gameObject.transform.position, colorObj.color, number, isEmpty);
	}

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}
