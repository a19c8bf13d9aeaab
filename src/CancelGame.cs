using UnityEngine;

/// <summary>
/// Holds the name of the score card's high-score label.
/// </summary>
public class CancelGame : MonoBehaviour
{
    public const string HIGHSCORELABEL = "HighScoreLabel";
}
