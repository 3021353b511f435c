using UnityEngine;

/// <summary>
/// The enemy's idle behaviour; FollowPlayer, FollowPlayer1 and FollowPlayer2 switch it off while they chase
/// and FollowPlayer1 on again beyond maxRange.
/// </summary>
public class AIChecking : MonoBehaviour
{
}
