/*
 * Empty marker component, one per object, that requires a ParticleSystem.
 */
using UnityEngine;
namespace ShapeFX
{
	[RequireComponent(typeof(ParticleSystem))]
	[DisallowMultipleComponent]
	public class ShFX_Variants : MonoBehaviour
	{ }
}
