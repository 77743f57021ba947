// Stand-in for the listener of the Nibiru platform SDK, which no registry serves: its static
// Instance is there to be enabled, and listens to nothing.
using UnityEngine;

public class NibiruListener : MonoBehaviour
{
	public static readonly NibiruListener Instance = new GameObject("NibiruListener").AddComponent<NibiruListener>();
}
