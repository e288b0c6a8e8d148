/*
 * Holds size and emission ranges for ambient particles, all starting at zero.
 */
using UnityEngine;

class AmbientParticleSettings {

	public float minSize = 0;
	public float maxSize = 0;
	public float minEmission = 0;
	public float maxEmission = 0;

}
