using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1;


        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem system in systems)
            {
                // Size and speed scale by multiplier; lifetime scales by the midpoint of
                // multiplier and 1, e.g. 2 gives 1.5.
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clearing first discards particles emitted with the old values.
                system.Clear();
                system.Play();
            }
        }
    }
}
