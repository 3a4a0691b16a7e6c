/*
 * On enable, turns emission off on this object's and its children's particle systems, waits one
 * frame, then re-enables emission and restarts each system with its children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem ps in systems) {
            ps.enableEmission = false;
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
		yield return null;
        foreach(ParticleSystem ps in systems) {
            ps.enableEmission = true;
            ps.Play(true);
        }
    }
}
