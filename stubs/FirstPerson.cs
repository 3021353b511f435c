// Stand-in for Unity's first-person controller scripts: the player's input and movement are not rebuilt; the game's
// scripts only switch them on and off.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
}

public class CharacterMotor : MonoBehaviour
{
}
