// Stand-in for the Pushwoosh push notification plug-in's base class: no push service here, and the
// game calls nothing of it.
using UnityEngine;

public class Pushwoosh : MonoBehaviour
{
}
