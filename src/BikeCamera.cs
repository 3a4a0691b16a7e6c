using UnityEngine;

/// <summary>
/// The camera that follows the bike, with the rider's breathing sound.
/// </summary>
public class BikeCamera : MonoBehaviour
{
    public static BikeCamera instance;
    public GameObject BreathingSound;

    void Awake()
    {
        instance = this;
    }
}
