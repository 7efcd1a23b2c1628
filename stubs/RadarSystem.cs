// Stand-in for the radar component on the airplane and the truck: it draws nothing; the game
// only switches it off.
using UnityEngine;

public class RadarSystem : MonoBehaviour {
}
