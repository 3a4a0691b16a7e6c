/*
 * Fails the level when the player touches this object: entering its trigger fails the level at
 * once, and a physical collision fails it one second later, both through the game_Manager found by
 * tag.
 */
using UnityEngine;

public class OnHitGround : MonoBehaviour {

    public GameObject Manager;

    // Use this for initialization
    void Start () {
        Manager = GameObject.FindGameObjectWithTag("GamePlayManger");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("Level Failed");
            levelFailed();
        }
    }
    void OnCollisionEnter (Collision col)
    {
        if(col.gameObject.tag == "Player")
        {
            Invoke("levelFailed",1);
        }

    }

    public void levelFailed()
    {
		Manager.GetComponent<game_Manager> ().LevelFailed ();
    }
}
