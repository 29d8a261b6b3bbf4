/*
 * A component whose Init and Update methods are both empty.
 */
using UnityEngine;

public class Foto : MonoBehaviour
{
    public void Init()
	{

	}

    void Update()
    {

    }
}
