/*
 * A behaviour with empty Start and Update callbacks; it does nothing.
 */
using UnityEngine;

public class UIKFQY : MonoBehaviour {

    void Start ()
    {
	
	}

    void Update ()
    {
	
	}
}
