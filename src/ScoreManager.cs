using UnityEngine;

/// <summary>
/// Keeps the player's points. GameManager sends AddBonusPoints with the remaining health when a
/// wave is cleared, and clears currentPoints when the player fails.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public static ScoreManager instance;

    public float currentPoints;

    void Awake()
    {
        instance = this;
    }

    public void AddBonusPoints(float bonus)
    {
        currentPoints += bonus;
    }
}
