// Stand-in for the Unity engine: the components that the game uses. Art and sound are placeholders:
// nothing is drawn or heard, but every value that the game sets and reads is kept.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);

        public Material() { }

        public Material(Material source)
        {
            color = source.color;
        }

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color")
                color = value;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        private Renderer materialOwner;

        // The first use gives this renderer its own copy of the shared material, as in Unity.
        public Material material
        {
            get
            {
                if (!ReferenceEquals(materialOwner, this))
                {
                    sharedMaterial = new Material(sharedMaterial);
                    materialOwner = this;
                }
                return sharedMaterial;
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleSystem : Component
    {
        public uint randomSeed;

        public void Play()
        {
            // Placeholder art: there are no particles to emit.
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        // Placeholder sound: a silent clip that plays until it is stopped.
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Placeholder terrain: flat at its own height, the only collider of the stand-in.
    /// </summary>
    public class Terrain : Behaviour
    {
        public Material materialTemplate;
        public Terrain leftNeighbor { get; private set; }
        public Terrain topNeighbor { get; private set; }
        public Terrain rightNeighbor { get; private set; }
        public Terrain bottomNeighbor { get; private set; }

        public float SampleHeight(Vector3 worldPosition) => transform.position.y;

        public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
        {
            leftNeighbor = left;
            topNeighbor = top;
            rightNeighbor = right;
            bottomNeighbor = bottom;
        }
    }

    public class Canvas : Behaviour
    {
    }
}
