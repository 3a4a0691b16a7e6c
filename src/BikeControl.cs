using UnityEngine;

/// <summary>
/// The rider's bike; game_Manager silences its engine sounds when play stops.
/// </summary>
public class BikeControl : MonoBehaviour
{
    public static BikeControl instance;
    public BikeSounds bikeSounds;

    [System.Serializable]
    public class BikeSounds
    {
        public AudioSource LowEngine, HighEngine;
    }

    void Awake()
    {
        instance = this;
    }
}
