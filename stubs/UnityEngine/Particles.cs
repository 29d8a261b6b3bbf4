// Stand-in for Unity's ParticleSystem (UnityEngine): own code; keeps its colour and playing state, draws nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        private bool playing;

        public void Play()
        {
            playing = true;
        }
    }
}
