// Stand-in for Diffusion (a social sharing kit): only used as a field type, so it is empty.
using UnityEngine;

public class Diffusion : MonoBehaviour
{
}
