using UnityEngine;

// A stickman that the automatic spawner sends.
public class AutomaticStickmanController : MonoBehaviour
{
}
