/*
 * Polls the attached particle system every half second and, once neither it nor its children are
 * alive, deactivates or destroys the whole GameObject.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }
	
    IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true)) {
                if(OnlyDeactivate) {
                    this.gameObject.SetActive(false);
                }
                else {
                    GameObject.Destroy(this.gameObject);
                }

                // break ends the coroutine, and OnEnable starts a fresh check whenever a
                // deactivated object is enabled again.
                break;
            }
        }
    }
}
