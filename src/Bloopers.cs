/*
 * Gives each of two particle groups (a main system plus its child systems) one start color per
 * group, then plays both main systems.
 */
using UnityEngine;

public class Bloopers : MonoBehaviour
{
    [System.Serializable]
    public struct SetParticle
    {
        public ParticleSystem main;
        public ParticleSystem[] childrens;
    }

    public SetParticle particleBloopers1;
    public SetParticle particleBloopers2;

    public void PlayFX(Color32 color1, Color32 color2)
    {
        particleBloopers1.main.startColor = color1;
        particleBloopers2.main.startColor = color2;

        // Both children arrays are indexed by the first group's length, so the second group needs
        // at least as many children.
        for (int i = 0; i < particleBloopers1.childrens.Length; i++)
        {
            particleBloopers1.childrens[i].startColor  = color1;
            particleBloopers2.childrens[i].startColor = color2;
        }
        particleBloopers1.main.Play();
        particleBloopers2.main.Play();
    }
}
