// Stand-in for UnityEngine.ParticleSystem (the Unity engine is not here): keeps whether it plays (a run lasts Unity's default 5 s unless looping) and its emission, loop and shape settings; nothing is drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        float shapeRadius = 1f;
        double playStart;
        bool playing;

        public float emissionRate { get; set; } = 10f;
        public bool loop { get; set; }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public void Play()
        {
            playing = true;
            playStart = Time.timeAsDouble;
        }

        public void Stop()
        {
            playing = false;
        }

        public struct ShapeModule
        {
            readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float radius
            {
                get { return system.shapeRadius; }
                set { system.shapeRadius = value; }
            }
        }
    }
}
