using UnityEngine;

/// <summary>
/// The rider on the bike.
/// </summary>
public class BikeAnimation : MonoBehaviour
{
    public static BikeAnimation instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The rewarded second chance: the rider rides on, with what ShowRewardPanel silenced back.
    /// </summary>
    public void GiveReward()
    {
        BikeCamera.instance.BreathingSound.SetActive(true);
        BikeControl.instance.bikeSounds.LowEngine.volume = 1;
        BikeControl.instance.bikeSounds.HighEngine.volume = 1;
    }
}
