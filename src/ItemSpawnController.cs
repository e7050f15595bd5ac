using UnityEngine;

// Spawns the items of the playing scene.
public class ItemSpawnController : MonoBehaviour
{
}
