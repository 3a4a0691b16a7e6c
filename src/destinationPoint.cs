/*
 * Acts as a finish trigger: when a collider tagged Player enters, it marks itself triggered and
 * calls LevelComplete on the assigned game_Manager, and any collider leaving clears the flag.
 */
using UnityEngine;

public class destinationPoint : MonoBehaviour {
    public GameObject t;
    public GameObject game_manager;
    public bool isTriggered;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            isTriggered = true;
            LevelComplete();
        }
    }
    void OnTriggerExit(Collider other)
    {
        isTriggered = false;
    }
    void LevelComplete()
    {
        game_manager.GetComponent<game_Manager>().LevelComplete();
    }
}
